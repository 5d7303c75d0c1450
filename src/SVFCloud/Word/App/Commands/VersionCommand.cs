/*
 * Shows the version dialog for the assembly passed in, along with the message box service and the
 * product activation service. The dialog is centred on the owner window and disposed when it
 * closes.
 */
using SVFCloud.Word.WebAPI;
using SVFCloud.Word.Windows.Forms;
using System.Reflection;
using System.Windows.Forms;

namespace SVFCloud.Word.App.Commands
{
    /// <summary>
    /// バージョン情報コマンド
    /// </summary>
    public class VersionCommand : AbstractOwnerCommand<Assembly>, IProductActivationServiceCommand
    {
		#region プロパティ

		/// <summary>
		/// プロダクトアクティベーション
		/// </summary>
		public ProductActivationService ProductActivator { get; set; }

		#endregion

		#region AbstractOwnerCommand<Assembly> 実装

		/// <summary>
		/// バージョン情報をダイアログで表示
		/// </summary>
		/// <param name="param">アセンブリ</param>
		protected override void DoExecute(Assembly param)
		{
			// The using block disposes the dialog once ShowDialog returns.
			using (var dialog = new VersionDialog()) {
				dialog.Assembly = param;
				dialog.MessageBoxService = MessageBoxService;
				// Passes the injected activation service on to the dialog.
				dialog.ProductActivator = ProductActivator;
				// CenterParent centres the dialog over the owner passed to ShowDialog.
				dialog.StartPosition = FormStartPosition.CenterParent;
				dialog.ShowDialog(Owner);
			}
		}
		#endregion
	}
}
