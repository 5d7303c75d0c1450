using Microsoft.Office.Tools.Ribbon;
using System;
using System.Windows.Input;

namespace DraveNix.Utilities.Office.Tools.Ribbon.Binders
{
    /// <summary>
    /// RibbonControlにコマンドをバインドする機能を提供するインターフェイス
    /// </summary>
    public interface IRibbonControlCommandBinder : IDisposable
    {
        /// <summary>
        /// 処理が成功したときに発生するイベント
        /// </summary>
        event EventHandler<CommandEventArgs> ExecuteSuccessed;

        /// <summary>
        /// 処理が失敗したときに発生するイベント
        /// </summary>
        event EventHandler<CommandExceptionEventArgs> ExecuteFailed;

        /// <summary>
        /// 処理が完了したときに発生するイベント
        /// </summary>
        event EventHandler<CommandEventArgs> ExecuteCompleted;

        /// <summary>
        /// バインドするRibbonControl
        /// </summary>
        RibbonControl Control { get; }

        /// <summary>
        /// バインドするコマンド
        /// </summary>
        ICommand Command { get; }

        /// <summary>
        /// コマンドを実行できるかを評価する
        /// </summary>
        void CanExecute();

        /// <summary>
        /// CanExecuteメソッドを強制的に呼び出す
        /// </summary>
        void RaiseCanExecuteChanged();

        /// <summary>
        /// コマンドを実行する
        /// </summary>
        void Execute();
    }
}
