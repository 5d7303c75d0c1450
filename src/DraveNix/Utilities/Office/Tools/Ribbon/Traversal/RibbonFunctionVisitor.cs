using System;

using Microsoft.Office.Tools.Ribbon;

namespace DraveNix.Utilities.Office.Tools.Ribbon.Traversal
{
	/// <summary>
	/// コールバック関数を訪問順に呼び出すビジター
	/// </summary>
	public class RibbonFunctionVisitor : IRibbonVisitor
	{
		/// <summary>
		/// The callback may be null, in which case every Visit does nothing.
		/// </summary>
		private Action<object> callback;

		/// <summary>
		/// コールバック関数を訪問順に呼び出すビジター
		/// </summary>
		public RibbonFunctionVisitor(Action<object> callback)
		{
			this.callback = callback;
		}

		/// <summary>
		/// タブコントロールの探索を実施する
		/// </summary>
		public void Visit(RibbonTab tab)
		{
			callback?.Invoke(tab);
		}

		/// <summary>
		/// オフィスメニューコントロールの探索を実施する
		/// </summary>
		public void Visit(OfficeRibbon menu)
		{
			callback?.Invoke(menu);
		}

		/// <summary>
		/// コントロールの探索を実施する
		/// </summary>
		public void Visit(RibbonControl control)
		{
			callback?.Invoke(control);
		}

		/// <summary>
		/// ボタンコントロールの探索を実施する
		/// </summary>
		public void Visit(RibbonButton button)
		{
			callback?.Invoke(button);
		}

		/// <summary>
		/// チェックボックスコントロールの探索を実施する
		/// </summary>
		public void Visit(RibbonCheckBox checkbox)
		{
			callback?.Invoke(checkbox);
		}

		/// <summary>
		/// ドロップダウンコントロールの探索を実施する
		/// </summary>
		public void Visit(RibbonDropDown dropDown)
		{
			callback?.Invoke(dropDown);
		}

		/// <summary>
		/// エディットボックスコントロールの探索を実施する
		/// </summary>
		public void Visit(RibbonEditBox editBox)
		{
			callback?.Invoke(editBox);
		}

		/// <summary>
		/// ラベルコントロールの探索を実施する
		/// </summary>
		public void Visit(RibbonLabel label)
		{
			callback?.Invoke(label);
		}

		/// <summary>
		/// セパレーターコントロールの探索を実施する
		/// </summary>
		public void Visit(RibbonSeparator separator)
		{
			callback?.Invoke(separator);
		}

		/// <summary>
		/// トグルボタンコントロールの探索を実施する
		/// </summary>
		public void Visit(RibbonToggleButton button)
		{
			callback?.Invoke(button);
		}

		/// <summary>
		/// 分割ボタンコントロールの探索を実施する
		/// </summary>
		public void Visit(RibbonSplitButton button)
		{
			callback?.Invoke(button);
		}

		/// <summary>
		/// メニューコントロールの探索を実施する
		/// </summary>
		public void Visit(RibbonMenu menu)
		{
			callback?.Invoke(menu);
		}

		/// <summary>
		/// ギャラリーコントロールの探索を実施する
		/// </summary>
		public void Visit(RibbonGallery gallery)
		{
			callback?.Invoke(gallery);
		}

		/// <summary>
		/// ドロップダウンアイテムコントロールの探索を実施する
		/// </summary>
		public void Visit(RibbonDropDownItem dropDownItem)
		{
			callback?.Invoke(dropDownItem);
		}

		/// <summary>
		/// コンボボックスコントロールの探索を実施する
		/// </summary>
		public void Visit(RibbonComboBox comboBox)
		{
			callback?.Invoke(comboBox);
		}

		/// <summary>
		/// ボタングループコントロールの探索を実施する
		/// </summary>
		public void Visit(RibbonButtonGroup group)
		{
			callback?.Invoke(group);
		}

		/// <summary>
		/// ボックスコントロールの探索を実施する
		/// </summary>
		public void Visit(RibbonBox box)
		{
			callback?.Invoke(box);
		}

		/// <summary>
		/// オフィスメニューコントロールの探索を実施する
		/// </summary>
		public void Visit(RibbonOfficeMenu menu)
		{
			callback?.Invoke(menu);
		}

		/// <summary>
		/// グループコントロールの探索を実施する
		/// </summary>
		public void Visit(RibbonGroup group)
		{
			callback?.Invoke(group);
		}

		/// <summary>
		/// コンポーネントの探索を実施する
		/// </summary>
		public void Visit(RibbonComponent component)
		{
			callback?.Invoke(component);
		}

		/// <summary>
		/// リボンコンポーネントの探索を実施する
		/// </summary>
		public void Visit(RibbonBase ribbon)
		{
			callback?.Invoke(ribbon);
		}
	}
}
