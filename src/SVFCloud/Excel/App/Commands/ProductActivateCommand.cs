/*
 * Runs an update check and then a product activation check as the base DoExecute step of the
 * command chain, and throws OperationCanceledException when either one stops the command.
 * AbstractCommand.Execute catches that exception and runs CancelExecute and then FinallyExecute,
 * so a cancelled check ends the command without an error reaching the caller. ProductActivator and
 * Updater must be set before Execute, because each helper reads them.
 */
using System;
using SVFCloud.Excel.WebAPI;
using SVFCloud.Excel.Update;

namespace SVFCloud.Excel.App.Commands {
    /// <summary>
    /// ユーザーインターフェースコマンド用のProductActivationServiceクラスです。
    /// </summary>
    /// <typeparam name="T">アクションのパラメーターとして使用するオプションのデータ型。</typeparam>
    public class ProductActivateCommand<T> : AbstractOwnerCommand<T>, IProductActivationServiceCommand, IApplicationUpdaterCommand {
        /// <summary>
        /// 製品アクティベーション用のインスタンスのプロパティを設定、取得を行う。
        /// </summary>
        public ProductActivationService ProductActivator { get; set; }

        /// <summary>
        /// Webサービス制御用デフォルトアップデータインスタンスのプロパティを設定、取得を行う。
        /// </summary>
        public ApplicationUpdater Updater { get; set; }

    
        /// <summary>
        /// プロダクト使用状態の確認。
        /// </summary>
        /// <returns>true:プロダクト使用状態 / false:プロダクト使用状態ではない</returns>
        protected bool IsProductActivated() {
            return ProductActivator.ProductActivated;
        }

        /// <summary>
        /// プロダクトの利用チェックを行う。
        /// </summary>
        /// <returns>プロダクトチェック成否情報</returns>
        protected virtual bool CheckProductActivated() {
            return CheckProductActivated(false);
        }

        /// <summary>
        /// プロダクトの利用チェックを行う。
        /// </summary>
        /// <param name="force">強制利用チェック</param>
        /// <returns>プロダクトチェック成否情報</returns>
        protected bool CheckProductActivated(bool force) {
            // With no owner window the activation call gets IntPtr.Zero, so Owner.Handle is never
            // read on a null Owner.
            return ProductActivator.ProductActivation(Owner == null ? IntPtr.Zero : Owner.Handle, force);
        }


        /// <summary>
        /// アップデート済みかを確認する。
        /// </summary>
        /// <returns>アップデート済みかどうか</returns>
        protected bool IsApplicationUpdated() {
            return Updater.Updated;
        }

        /// <summary>
        /// アプリケーションの更新(アップデート通信)を行う。
        /// </summary>
        /// <returns>アップデート通信成否情報</returns>
        protected bool ApplicationUpdate() {
            return Updater.TryUpdate(Owner);
        }

        /// <summary>
        /// アクションを送出します。
        /// </summary>
        /// <param name="param">アクションのパラメーターとして使用するオプションのデータ。</param>
        protected override void DoExecute(T param) {
            // アップデートチェック
            if (ApplicationUpdate()) {
                // When TryUpdate returns true the command is cancelled, so the activation check
                // and any steps in derived classes are skipped for this run.
                throw new OperationCanceledException("Updater");
            }

            // プロダクトチェック
            if (!CheckProductActivated()) {
                throw new OperationCanceledException("ProductActivation");
            }
        }
    }
}
