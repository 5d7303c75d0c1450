/*
 * Root of the selection types; ToSelection throws NotImplementedException unless a subclass
 * overrides it.
 */
using System;

namespace SVFCloud.Word.Models.Selections
{
	/// <summary>
	/// ドキュメント生成のための選択項目の基底クラスになります。
	/// </summary>
	public class SelectionItem : ISelectionItem
	{
		public virtual string ToSelection()
		{
			throw new NotImplementedException();
		}
	}
}
