using SVFCloud.UI;

namespace SVFCloud.Word.App.Commands
{
    /// <summary>
    /// メッセージボックスコマンドインターフェース
    /// </summary>
    public interface IMessageBoxCommand
	{
		#region プロパティ
		/// <summary>
		/// メッセージボックスサービス
		/// </summary>
		IMessageBoxService MessageBoxService { get; set; }
		#endregion
	}
}
