using System.Windows.Forms;

namespace SVFCloud.Word.App.Commands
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
