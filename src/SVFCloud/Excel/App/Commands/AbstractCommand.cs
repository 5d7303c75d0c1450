using System;

namespace SVFCloud.Excel.App.Commands {
    /// <summary>
    /// 拡張機能のアクションのベースとなるユーザインターフェースの抽象クラスです。
    /// </summary>
    /// <typeparam name="T">アクションのパラメーターとして使用するオプションのデータ型。</typeparam>
    public abstract class AbstractCommand<T> : DraveNix.Utilities.Windows.Input.CommandBase<T>
    {

        /// <summary>
        /// Executeメソッドが実行する処理。
        /// </summary>
        /// <param name="param">アクションのパラメーターとして使用するオプションのデータ。</param>
        protected abstract void DoExecute(T param);

        /// <summary>
        /// Executeメソッドが実行する処理の前に実行される処理。
        /// </summary>
        /// <param name="param">アクションのパラメーターとして使用するオプションのデータ。</param>
        protected virtual void BeforeExecute(T param) { }

        /// <summary>
        /// Executeメソッドが実行する処理の後に実行される処理。
        /// </summary>
        /// <param name="param">アクションのパラメーターとして使用するオプションのデータ。</param>
        protected virtual void AfterExecute(T param) { }

        /// <summary>
        /// Executeメソッドが実行する処理をキャンセルした際に実行される処理。
        /// </summary>
        /// <param name="param">アクションのパラメーターとして使用するオプションのデータ。</param>
        protected virtual void CancelExecute(T param) { }

        /// <summary>
        /// Executeメソッドの最後に実行される処理。
        /// </summary>
        /// <param name="param">アクションのパラメーターとして使用するオプションのデータ。</param>
        protected virtual void FinallyExecute(T param) { }

        /// <summary>
        /// コマンドを実行します。
        /// </summary>
        /// <param name="parameter">アクションのパラメーターとして使用するオプションのデータ。</param>
        public override void Execute(T parameter) {
            // The order is fixed: Before, then Do, then After. A throw in any step skips the
            // remaining steps.
            try {
                BeforeExecute(parameter);
                DoExecute(parameter);
                AfterExecute(parameter);
            } catch (OperationCanceledException) {
                // Only OperationCanceledException is turned into a cancel. Any other exception
                // still runs FinallyExecute and then propagates to the caller.
                CancelExecute(parameter);
            } finally {
                // This runs on success, on cancel and on failure alike, so cleanup placed here
                // always happens.
                FinallyExecute(parameter);
            }
        }
    }
}
