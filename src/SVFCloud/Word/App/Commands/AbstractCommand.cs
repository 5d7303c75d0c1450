/*
 * Runs a command through a fixed chain of hooks: BeforeExecute, the abstract DoExecute, then
 * AfterExecute, with FinallyExecute always last. Subclasses end a run early by throwing
 * OperationCanceledException from any of the first three hooks, which sends control to
 * CancelExecute instead of to the caller.
 */
using System;
using DraveNix.Utilities.Windows.Input;

namespace SVFCloud.Word.App.Commands
{

    /*
     * 汎用コマンドクラス
     */
    public abstract class AbstractCommand<T> : CommandBase<T>
    {
        /*
         * コマンド実行
         */
        public override void Execute(T parameter)
        {
            // Only OperationCanceledException is caught. If BeforeExecute throws it, DoExecute and
            // AfterExecute are skipped and CancelExecute runs. Any other exception still reaches
            // the caller, but only after FinallyExecute.
            try
            {
                // 実行前に呼び出される
                BeforeExecute(parameter);

                // メイン処理
                DoExecute(parameter);

                // 実行後に呼び出される
                AfterExecute(parameter);
            }
            catch (OperationCanceledException)
            {
                // キャンセルの場合に呼び出される
                CancelExecute(parameter);
            }
            finally
            {
                // 最後に呼び出される
                FinallyExecute(parameter);
            }
        }

        /*
         * メイン処理
         */
        protected abstract void DoExecute(T param);

        /*
         * 実行前に呼び出される
         */
        protected virtual void BeforeExecute(T param)
        {
        }

        /*
         * メインが呼び出された後に呼び出される
         */
        protected virtual void AfterExecute(T param)
        {
        }

        /*
         * キャンセルの場合に呼び出される
         */
        protected virtual void CancelExecute(T param)
        {
        }

        /*
         * 最後に呼び出される
         */
        protected virtual void FinallyExecute(T param)
        {
        }

    }
}
