using SVFCloud.Word.WebAPI;

namespace SVFCloud.Word.App.Commands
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
