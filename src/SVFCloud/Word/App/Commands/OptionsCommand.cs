/*
 * Opens the modal settings dialog and passes it the controller's connection state, the message box
 * service and the default application settings.
 */
using SVFCloud.Word.WebAPI;
using SVFCloud.Word.Windows.Forms;
using System.Windows.Forms;

namespace SVFCloud.Word.App.Commands
{
    /// <summary>
    /// Controller must be assigned before execution, because DoExecute reads Controller.Connected.
    /// </summary>
    public class OptionsCommand : AbstractOwnerCommand<object>, IControllerCommand
    {
		#region プロパティ

		/// <summary>
		/// コントローラ
		/// </summary>
		public MainController Controller { get; set; }

		#endregion

		#region コマンド
		/// <summary>
		/// コマンド実行
		/// </summary>
		/// <param name="param">パラメータ</param>
		protected override void DoExecute(object param)
		{
			// The using block disposes the dialog when it closes.
			using (var dialog = new SettingForm()) {
				dialog.IsSalesforceLoggedIn = Controller.Connected;
				dialog.MessageBoxService = MessageBoxService;
				dialog.Settings = Properties.Settings.Default;
				// Shown modally over Owner, so the command returns only after the dialog is
				// closed.
				dialog.ShowDialog(Owner);
			}
		}
		#endregion

	}
}
