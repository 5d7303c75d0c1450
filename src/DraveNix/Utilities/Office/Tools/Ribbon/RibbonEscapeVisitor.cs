/*
 * Rewrites the visible text of each Ribbon control that a RibbonVisitWalker hands to it, turning
 * backslash escape sequences into real characters. Each Visit override reads a text property
 * (Label, ScreenTip, SuperTip and, for some control types, Description), passes it through
 * ReplaceEscape and writes the result back. Types without an override here, such as RibbonBox,
 * RibbonButtonGroup and RibbonControl, fall through to the empty methods of RibbonVisitor and are
 * left unchanged. The visitor keeps no state, so it does not matter how many controls it visits or
 * in what order.
 */
using Microsoft.Office.Tools.Ribbon;

namespace DraveNix.Utilities.Office.Tools.Ribbon
{
	/// <summary>
	/// Ribbonで使用するLabelプロパティに対する設定をする、エスケープシーケンスを置換を実施するビジター
	/// </summary>
	public class RibbonEscapeVisitor : Traversal.RibbonVisitor
	{

		/// <summary>
		/// Ribbonで使用するLabelプロパティに対する設定をする、エスケープシーケンスを置換を実施するビジター
		/// </summary>
		public RibbonEscapeVisitor()
		{
		}

		/// <summary>
		/// 指定したテキストのエスケープシーケンスを置き換えます
		/// </summary>
		/// <param name="text">置換対象のテキスト</param>
		/// <returns>エスケープシーケンスを置き換えたテキスト</returns>
		protected string ReplaceEscape(string text)
		{
			// Delegates to the string extension in RibbonExtensions, which returns null or empty
			// input unchanged, so the property assignments below write a null back as null.
			return RibbonExtensions.ReplaceEscape(text);
		}

		/// <summary>
		/// タブコントロールのラベルに対してエスケープシーケンスの置換を実施する
		/// </summary>
		public override void Visit(RibbonTab tab)
		{
			// Only the tab's Label is rewritten; tabs get no tip or description handling here.
			tab.Label = ReplaceEscape(tab.Label);
		}

		/// <summary>
		/// ボタングループコントロールのラベルに対してエスケープシーケンスの置換を実施する
		/// </summary>
		public override void Visit(RibbonGroup group)
		{
			group.Label = ReplaceEscape(group.Label);
		}

		/// <summary>
		/// ボタンコントロールのラベルに対してエスケープシーケンスの置換を実施する
		/// </summary>
		public override void Visit(RibbonButton button)
		{
			// Every listed property is written back, even when it holds no escape; such text comes
			// back equal. For example, a Label holding the characters S,a,v,e,\,n,A,l,l becomes
			// "Save", a newline, then "All".
			button.Label = ReplaceEscape(button.Label);
			button.ScreenTip = ReplaceEscape(button.ScreenTip);
			button.SuperTip = ReplaceEscape(button.SuperTip);
			// Description is converted only for buttons, check boxes, galleries, menus, split
			// buttons and toggle buttons; the other control types stop at SuperTip.
			button.Description = ReplaceEscape(button.Description);
		}

		/// <summary>
		/// チェックボックスコントロールのラベルに対してエスケープシーケンスの置換を実施する
		/// </summary>
		public override void Visit(RibbonCheckBox checkbox)
		{
			checkbox.Label = ReplaceEscape(checkbox.Label);
			checkbox.ScreenTip = ReplaceEscape(checkbox.ScreenTip);
			checkbox.SuperTip = ReplaceEscape(checkbox.SuperTip);
			checkbox.Description = ReplaceEscape(checkbox.Description);
		}

		/// <summary>
		/// コンボボックスコントロールのラベルに対してエスケープシーケンスの置換を実施する
		/// </summary>
		public override void Visit(RibbonComboBox comboBox)
		{
			// Combo boxes, drop-downs, drop-down items, edit boxes and labels get Label, ScreenTip
			// and SuperTip only.
			comboBox.Label = ReplaceEscape(comboBox.Label);
			comboBox.ScreenTip = ReplaceEscape(comboBox.ScreenTip);
			comboBox.SuperTip = ReplaceEscape(comboBox.SuperTip);
		}

		/// <summary>
		/// ドロップダウンコントロールのラベルに対してエスケープシーケンスの置換を実施する
		/// </summary>
		public override void Visit(RibbonDropDown dropDown)
		{
			dropDown.Label = ReplaceEscape(dropDown.Label);
			dropDown.ScreenTip = ReplaceEscape(dropDown.ScreenTip);
			dropDown.SuperTip = ReplaceEscape(dropDown.SuperTip);
		}

		/// <summary>
		/// ドロップダウンアイテムコントロールのラベルに対してエスケープシーケンスの置換を実施する
		/// </summary>
		public override void Visit(RibbonDropDownItem dropDownItem)
		{
			dropDownItem.Label = ReplaceEscape(dropDownItem.Label);
			dropDownItem.ScreenTip = ReplaceEscape(dropDownItem.ScreenTip);
			dropDownItem.SuperTip = ReplaceEscape(dropDownItem.SuperTip);
		}

		/// <summary>
		/// エディットボックスコントロールのラベルに対してエスケープシーケンスの置換を実施する
		/// </summary>
		public override void Visit(RibbonEditBox editBox)
		{
			editBox.Label = ReplaceEscape(editBox.Label);
			editBox.ScreenTip = ReplaceEscape(editBox.ScreenTip);
			editBox.SuperTip = ReplaceEscape(editBox.SuperTip);
		}

		/// <summary>
		/// ギャラリーコントロールのラベルに対してエスケープシーケンスの置換を実施する
		/// </summary>
		public override void Visit(RibbonGallery gallery)
		{
			gallery.Label = ReplaceEscape(gallery.Label);
			gallery.ScreenTip = ReplaceEscape(gallery.ScreenTip);
			gallery.SuperTip = ReplaceEscape(gallery.SuperTip);
			gallery.Description = ReplaceEscape(gallery.Description);
		}

		/// <summary>
		/// ラベルコントロールのラベルに対してエスケープシーケンスの置換を実施する
		/// </summary>
		public override void Visit(RibbonLabel label)
		{
			label.Label = ReplaceEscape(label.Label);
			label.ScreenTip = ReplaceEscape(label.ScreenTip);
			label.SuperTip = ReplaceEscape(label.SuperTip);
		}

		/// <summary>
		/// メニューコントロールのラベルに対してエスケープシーケンスの置換を実施する
		/// </summary>
		public override void Visit(RibbonMenu menu)
		{
			menu.Label = ReplaceEscape(menu.Label);
			menu.ScreenTip = ReplaceEscape(menu.ScreenTip);
			menu.SuperTip = ReplaceEscape(menu.SuperTip);
			menu.Description = ReplaceEscape(menu.Description);
		}

		/// <summary>
		/// セパレーターコントロールのラベルに対してエスケープシーケンスの置換を実施する
		/// </summary>
		public override void Visit(RibbonSeparator separator)
		{
			// Null or empty titles skip the assignment entirely, so the Title setter is not called
			// for them.
			if (!string.IsNullOrEmpty(separator.Title))
			{
				// Calls the same extension that ReplaceEscape wraps, so the conversion matches
				// that of every other control.
				separator.Title = RibbonExtensions.ReplaceEscape(separator.Title);
			}
		}

		/// <summary>
		/// 分割ボタンコントロールのラベルに対してエスケープシーケンスの置換を実施する
		/// </summary>
		public override void Visit(RibbonSplitButton button)
		{
			button.Label = ReplaceEscape(button.Label);
			button.ScreenTip = ReplaceEscape(button.ScreenTip);
			button.SuperTip = ReplaceEscape(button.SuperTip);
			button.Description = ReplaceEscape(button.Description);
		}

		/// <summary>
		/// トグルボタンコントロールのラベルに対してエスケープシーケンスの置換を実施する
		/// </summary>
		public override void Visit(RibbonToggleButton button)
		{
			button.Label = ReplaceEscape(button.Label);
			button.ScreenTip = ReplaceEscape(button.ScreenTip);
			button.SuperTip = ReplaceEscape(button.SuperTip);
			button.Description = ReplaceEscape(button.Description);
		}

	}
}
