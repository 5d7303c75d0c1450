using SVFCloud.Excel.Update;

namespace SVFCloud.Excel.App.Commands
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
