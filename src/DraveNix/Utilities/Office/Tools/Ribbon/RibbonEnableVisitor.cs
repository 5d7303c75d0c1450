using Microsoft.Office.Tools.Ribbon;

namespace DraveNix.Utilities.Office.Tools.Ribbon
{
	/// <summary>
	/// Ribbonで使用するEnableプロパティを設定するビジター
	/// </summary>
	public class RibbonEnableVisitor : Traversal.RibbonVisitor
	{
		/// <summary>
		/// 渡されたコントロールに設定する値
		/// </summary>
		private bool enable;

		/// <summary>
		/// Ribbonで使用するEnableプロパティを設定するビジターのコンストラクタ
		/// </summary>
		/// <param name="enable">渡されたコントロールに設定する値</param>
		public RibbonEnableVisitor(bool enable)
		{
			this.enable = enable;
		}

		/// <summary>
		/// サブメニューなどのコンテナ以外のUIを設定します
		/// </summary>
		/// <param name="control">設定対象のコンポーネント</param>
		public override void Visit(RibbonControl control)
		{
			control.Enabled = enable;
		}
	}
}
