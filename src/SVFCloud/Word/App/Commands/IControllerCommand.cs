using SVFCloud.UI;

namespace SVFCloud.Word.App.Commands
{
    /// <summary>
    /// コントローラコマンドインターフェース
    /// </summary>
    public interface IControllerCommand
	{
		#region プロパティ
		/// <summary>
		/// コントローラ
		/// </summary>
		MainController Controller { get; set; }
		#endregion
	}
}
