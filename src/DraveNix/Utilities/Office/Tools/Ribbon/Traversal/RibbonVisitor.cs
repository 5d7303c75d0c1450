using Microsoft.Office.Tools.Ribbon;

namespace DraveNix.Utilities.Office.Tools.Ribbon.Traversal
{
	/// <summary>
	/// Ribbonコントローラへの操作を切り離すために使用するビジター
	/// Ribbon独自のComponentとControlのデザイン上の問題で、
	/// 実際に訪問する親クラスな操作する事が少ない(AcceptするだけしてWalkerで操作される)
	/// </summary>
	public class RibbonVisitor : IRibbonVisitor
	{
		/// <summary>
		/// リボンコンポーネントの探索を実施する
		/// </summary>
		public virtual void Visit(RibbonBase ribbon)
		{

		}

		/// <summary>
		/// コンポーネントの探索を実施する
		/// </summary>
		public virtual void Visit(RibbonComponent component)
		{

		}

		/// <summary>
		/// タブコントロールの探索を実施する
		/// </summary>
		public virtual void Visit(RibbonTab tab)
		{

		}

		/// <summary>
		/// グループコントロールの探索を実施する
		/// </summary>
		public virtual void Visit(RibbonGroup group)
		{

		}

		/// <summary>
		/// オフィスメニューコントロールの探索を実施する
		/// </summary>
		public virtual void Visit(OfficeRibbon menu)
		{

		}

		/// <summary>
		/// オフィスメニューコントロールの探索を実施する
		/// </summary>
		public virtual void Visit(RibbonOfficeMenu menu)
		{

		}

		/// <summary>
		/// コントロールの探索を実施する
		/// </summary>
		public virtual void Visit(RibbonControl control)
		{

		}

		/// <summary>
		/// ボックスコントロールの探索を実施する
		/// </summary>
		public virtual void Visit(RibbonBox box)
		{

		}

		/// <summary>
		/// ボタンコントロールの探索を実施する
		/// </summary>
		public virtual void Visit(RibbonButton button)
		{

		}

		/// <summary>
		/// ボタングループコントロールの探索を実施する
		/// </summary>
		public virtual void Visit(RibbonButtonGroup group)
		{

		}

		/// <summary>
		/// チェックボックスコントロールの探索を実施する
		/// </summary>
		public virtual void Visit(RibbonCheckBox checkbox)
		{

		}

		/// <summary>
		/// コンボボックスコントロールの探索を実施する
		/// </summary>
		public virtual void Visit(RibbonComboBox comboBox)
		{

		}

		/// <summary>
		/// ドロップダウンコントロールの探索を実施する
		/// </summary>
		public virtual void Visit(RibbonDropDown dropDown)
		{

		}

		/// <summary>
		/// ドロップダウンアイテムコントロールの探索を実施する
		/// </summary>
		public virtual void Visit(RibbonDropDownItem dropDownItem)
		{

		}

		/// <summary>
		/// エディットボックスコントロールの探索を実施する
		/// </summary>
		public virtual void Visit(RibbonEditBox editBox)
		{

		}

		/// <summary>
		/// ギャラリーコントロールの探索を実施する
		/// </summary>
		public virtual void Visit(RibbonGallery gallery)
		{

		}

		/// <summary>
		/// ラベルコントロールの探索を実施する
		/// </summary>
		public virtual void Visit(RibbonLabel label)
		{

		}

		/// <summary>
		/// メニューコントロールの探索を実施する
		/// </summary>
		public virtual void Visit(RibbonMenu menu)
		{

		}

		/// <summary>
		/// セパレーターコントロールの探索を実施する
		/// </summary>
		public virtual void Visit(RibbonSeparator separator)
		{

		}

		/// <summary>
		/// 分割ボタンコントロールの探索を実施する
		/// </summary>
		public virtual void Visit(RibbonSplitButton button)
		{

		}

		/// <summary>
		/// トグルボタンコントロールの探索を実施する
		/// </summary>
		public virtual void Visit(RibbonToggleButton button)
		{

		}

	}
}
