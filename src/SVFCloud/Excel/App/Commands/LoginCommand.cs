/*
 * Adds a login step on top of the update and activation checks. DoExecute runs the inherited step
 * first. If ProductInitialActivated was false before that step and ProductActivated is true after
 * it, and the controller is not connected, it shows a notice that login follows. It then logs in.
 * Every login path calls CheckSalesforceLogin, which throws OperationCanceledException when the
 * Salesforce setting is off; AbstractCommand.Execute catches that and runs CancelExecute.
 */
using SCRG.Properties;
using SVFCloud.Excel.Resources;
using SVFCloud.UI;
using System;
using System.Windows.Forms;

namespace SVFCloud.Excel.App.Commands {
    /// <summary>
    /// アプリケーションへのログインの際にログイン可能かを確認するコマンドユーザーインターフェースのクラスです。
    /// </summary>
    /// <typeparam name="T">アクションのパラメーターとして使用するオプションのデータ型。</typeparam>
    public class LoginCommand<T> : ProductActivateCommand<T>, IControllerCommand {
        /// <summary>
        /// ログインするコントローラインスタンスを設定する。
        ///  </summary>
        public MainController Controller { get; set; }

        /// <summary>
        /// アプリケーションへのログインを実行する。
        /// </summary>
        /// <returns>ログイン成否</returns>
        protected virtual bool Login() {
            return Login(true);
        }
        /// <summary>
        /// アプリケーションへのログインを実行する。
        /// </summary>
        /// <param name="showStatus">ステータスを表示するか</param>
        /// <returns>ログイン成否</returns>
        protected virtual bool Login(bool showStatus) {
            CheckSalesforceLogin();
            Controller.Login(Owner, showStatus);
            // This returns true on every path that does not throw, so the failure branch in
            // DoExecute is reached only through an override that returns false.
            return true;
        }

        /// <summary>
        /// アプリケーションへのログイン継続の案内を表示する。
        /// </summary>
        protected virtual void ShowLoginContinue() {
            CheckSalesforceLogin();
            MessageBoxService.Alert(Owner, Messages.DIALOG_TEXT_SUBSEQUENTLY_LOGIN, null, MessageBoxIconType.Information);
        }

        /// <summary>
        /// SFDCの認証チェックを行う。
        /// </summary>
        protected void CheckSalesforceLogin() {
            if (Settings.Default.UseSalesforce()) {
                return;
            }
            MessageBoxService.Alert(Owner, Messages.DIALOG_TEXT_CANNOT_USED_SFDC_OPERATION, null, MessageBoxIconType.Warning);
            throw new OperationCanceledException();
        }

        /// <summary>
        /// アクションを事前実行します。
        /// </summary>
        /// <param name="param">アクションのパラメーターとして使用するオプションのデータ。</param>
        protected override void BeforeExecute(T param) {
            base.BeforeExecute(param);
            // This check runs before DoExecute, which reads Controller.Connected and calls
            // Controller.Login. Execute catches only OperationCanceledException, so this
            // ArgumentException reaches the caller after FinallyExecute has run.
            if (Controller == null) {
                throw new ArgumentException("Controller is null");
            }
        }
        /// <summary>
        /// アクションを送出します。
        /// </summary>
        /// <param name="param">アクションのパラメーターとして使用するオプションのデータ。</param>
        protected override void DoExecute(T param) {

            // 未ログインの場合はログインを行う
            var wasActivatedBefore = ProductActivator.ProductInitialActivated;
            base.DoExecute(param);
            if (!wasActivatedBefore && IsProductActivated() && !Controller.Connected) {
                ShowLoginContinue();
            }
            if (!Login()) {
                throw new OperationCanceledException("Login");
            }
        }
    }
}
