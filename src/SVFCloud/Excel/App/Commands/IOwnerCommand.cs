using System.Windows.Forms;

namespace SVFCloud.Excel.App.Commands
{
    /// <summary>
    /// ダイアログ表示親ウィンドウコマンドインターフェース
    /// </summary>
    public interface IOwnerCommand
	{
		#region プロパティ
		/// <summary>
		/// オーナー
		/// </summary>
		IWin32Window Owner { get; set; }
		#endregion

	}
}
