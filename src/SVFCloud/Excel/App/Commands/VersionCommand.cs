/*
 * Shows the version dialog, centred over Owner, for the assembly passed as the command parameter,
 * and hands the dialog the message box and activation services. It runs no update, activation or
 * login check first.
 */
using System.Reflection;
using System.Windows.Forms;
using SVFCloud.Excel.Windows.Forms;
using SVFCloud.Excel.WebAPI;

namespace SVFCloud.Excel.App.Commands {
    /// <summary>
    /// アプリケーションのバージョンを表示する際のユーザインターフェースコマンドを管理するクラスです。
    /// プロダクトの管理も行う。
    /// </summary>
    public class VersionCommand : AbstractOwnerCommand<Assembly>, IProductActivationServiceCommand {
        /// <summary>
        /// Webサービス制御用ProductActivationServiceインスタンスを設定、取得を行う。
        /// </summary>
        public ProductActivationService ProductActivator { get; set; }

        /// <summary>
        /// バージョンダイアログの起動
        /// </summary>
        /// <param name="param">アクションのパラメーターとして使用するオプションのデータ。</param>
        protected override void DoExecute(Assembly param) {
            using (var form = new VersionDialog()) {
                form.Assembly = param;
                form.MessageBoxService = MessageBoxService;
                form.ProductActivator = ProductActivator;
                form.StartPosition = FormStartPosition.CenterParent;
                form.ShowDialog(Owner);
            }
        }
    }
}
