using SVFCloud.Word.Update;

namespace SVFCloud.Word.App.Commands
{
    /// <summary>
    /// アプリケーションアップデータコマンドインターフェース
    /// </summary>
    public interface IApplicationUpdaterCommand
	{
		/// <summary>
		/// アプリケーションアップデータ
		/// </summary>
		ApplicationUpdater Updater { get; set; }

	}
}
