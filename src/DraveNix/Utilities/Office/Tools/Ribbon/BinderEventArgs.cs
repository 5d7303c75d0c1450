using System;

namespace DraveNix.Utilities.Office.Tools.Ribbon
    .Binders
{
    /// <summary>
    /// Event data that names which binder raised a manager-level event.
    /// </summary>
    public class BinderEventArgs : EventArgs
    {
        /// <summary>
        /// The binder that raised the event.
        /// </summary>
        public IRibbonControlCommandBinder Binder
        {
            get;
        }
        /// <summary>
        /// 初期化。
        /// </summary>
        /// <param name="binder">UIコンポーネントとコマンドをバインドするインスタンス</param>
        public BinderEventArgs (IRibbonControlCommandBinder binder)
        {
            // null is stored as given, without a check.
            this.Binder = binder;
            return;
        }
    }
}
