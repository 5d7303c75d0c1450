/*
 * Shows the settings form as a modal dialog over Owner. The form receives the current Salesforce
 * connection state, the message box service and the default settings object. The using block
 * disposes the form when ShowDialog returns.
 */
using SCRG.Properties;
using SVFCloud.Excel.Windows.Forms;

namespace SVFCloud.Excel.App.Commands {
    /// <summary>
    /// オプションを開く際のユーザインターフェースコマンドのインスタンスを取得、設定するクラス
    /// </summary>
    public class OptionsCommand : AbstractOwnerCommand<object>, IControllerCommand {
        /// <summary>
        /// ログインするコントローラインスタンスを設定する。
        ///  </summary>
        public MainController Controller { get; set; }

        /// <summary>
        /// オプションシートの起動
        /// </summary>
        /// <param name="param">アクションのパラメーターとして使用するオプションのデータ。</param>
        protected override void DoExecute(object param) {
            using (var form = new SettingForm()) {
                form.IsSalesforceLoggedIn = Controller.Connected;
                form.MessageBoxService = MessageBoxService;
                form.Settings = SCRG.Properties.Settings.Default;
                form.ShowDialog(Owner);
            }
        }
    }
}
