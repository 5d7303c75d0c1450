/*
 * Carries a binder together with the exception its command threw; the manager builds it in
 * BinderExecuteFailed and passes it to its own ExecuteFailed event.
 */
using System;

namespace DraveNix.Utilities.Office.Tools.Ribbon
    .Binders
{
    public class BinderExceptionEventArgs : BinderEventArgs
    {
        public Exception Exception
        {
            get;
        }
        /// <summary>
        /// 初期化。
        /// </summary>
        /// <param name="binder">UIコンポーネントとコマンドをバインドするインスタンス</param>
        /// <param name="e">バインド対象コマンドの最終送出</param>
        public BinderExceptionEventArgs (IRibbonControlCommandBinder binder, Exception e) : base (binder)
        {
            this.Exception = e;
            return;
        }
    }
}
