namespace SVFCloud.Excel.Models.Selections
{
	/// <summary>
	/// 帳票生成のための選択項目です。
	/// </summary>
	public interface ISelectionItem
	{
		/// <summary>
		/// 選択項目の文字列表現を返します。
		/// </summary>
		string ToSelection();
	}
}
