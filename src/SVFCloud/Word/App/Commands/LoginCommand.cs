/*
 * Adds Salesforce login to the product activation command. Before execution it requires a
 * controller. Its main step runs activation and then asks the controller to log in. Every login
 * attempt first checks that Salesforce use is enabled, and cancels the command with a warning when
 * it is off.
 */
using System.Windows.Forms;
using SVFCloud.UI;
using SVFCloud.Word.Properties;

namespace SVFCloud.Word.App.Commands
{
    public class LoginCommand<T> : ProductActivateCommand<T>, IControllerCommand
    {

        public MainController Controller { get; set; }

        protected virtual bool Login()
        {
            return Login(true);
        }

        protected virtual bool Login(bool showStatus)
        {
            CheckSalesforceLogin();
            Controller.Login(Owner, showStatus);
            return true;
        }

        protected virtual void ShowLoginContinue()
        {
            CheckSalesforceLogin();
            MessageBoxService.Alert(Owner, Resources.Messages.DIALOG_TEXT_SUBSEQUENTLY_LOGIN, null, MessageBoxIconType.Information);
        }

        protected void CheckSalesforceLogin()
        {
            if (!Settings.Default.UseSalesforce())
            {
                MessageBoxService.Alert(Owner, Resources.Messages.DIALOG_TEXT_CANNOT_USED_SFDC_OPERATION, null, MessageBoxIconType.Warning);
                // Throwing cancellation lets AbstractCommand.Execute end the run through
                // CancelExecute rather than as an error.
                throw new System.OperationCanceledException();
            }
        }

        /*
         * 実行前に呼び出される
         */
        protected override void BeforeExecute(T param)
        {
            base.BeforeExecute(param);
            if (Controller == null)
            {
                throw new System.ArgumentException("Controller is null");
            }
        }

        /*
         * メイン処理
         */
        protected override void DoExecute(T param)
        {
            // 初回契約切れ状況を確認
            var oldActivated = ProductActivator.ProductInitialActivated;

            // 親メソッド呼び出し
            base.DoExecute(param);

            // 初回契約切れ状況を確認
            if (!oldActivated && IsProductActivated())
            {
                // Reached only when the first-activation flag was false before activation and the
                // product now reports activated. An unconnected user is told a login follows
                // before the login dialog appears.
                if (!Controller.Connected)
                {
                    ShowLoginContinue();
                }
            }

            // ログインする
            if (!Login())
            {
                throw new System.OperationCanceledException("Login");
            }
        }
    }
}
