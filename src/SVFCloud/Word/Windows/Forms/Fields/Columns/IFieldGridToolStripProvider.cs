using SVFCloud.UI;
using SVFCloud.Word.Model.Fields;
using System.Windows.Forms;

namespace SVFCloud.Word.Windows.Forms.Fields.Columns
{
	/// <summary>
	/// フィールドアイテムグリッド列情報ツールストリッププロバイダ
	/// </summary>
	public interface IFieldGridToolStripProvider
	{
		/// <summary>
		/// ツールストリップ取得
		/// </summary>
		/// <param name="selectedItems">選択アイテム</param>
		/// <returns>ツールストリップ</returns>
		ToolStrip GetToolStrip(FieldGridItem[] selectedItems);
	}
}
