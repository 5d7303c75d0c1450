using SVFCloud.Excel.WebAPI;

namespace SVFCloud.Excel.App.Commands
{
    /// <summary>
    /// プロダクトアクティベートコマンドインターフェース
    /// </summary>
    public interface IProductActivationServiceCommand
	{
		/// <summary>
		/// プロダクトアクティベーション
		/// </summary>
		ProductActivationService ProductActivator { get; set; }
	}
}
