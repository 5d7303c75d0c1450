/*
 * Brings a selection into use by focusing its owning pane, which focuses that pane's window first,
 * and then selecting it.
 */
using System.Linq;

namespace DraveNix.Utilities.Office.Interop.Word
{
    public static class SelectionExtensions
    {
        /// <summary>
        /// 選択範囲オブジェクトの親を取得する
        /// </summary>
        /// <param name="selection">選択範囲オブジェクト</param>
        /// <returns>親ウィンドウ枠オブジェクト</returns>
        public static Microsoft.Office.Interop.Word.Pane GetParent(this Microsoft.Office.Interop.Word.Selection selection)
        {
            // Parent is an untyped COM object; the cast throws if the selection's parent is not a
            // Pane.
            return (Microsoft.Office.Interop.Word.Pane)selection.Parent;
        }

        /// <summary>
        /// Pane.SetFocus を実施し、選択範囲オブジェクトを選択する
        /// </summary>
        /// <param name="selection">選択範囲オブジェクト</param>
        public static void SetFocus(this Microsoft.Office.Interop.Word.Selection selection)
        {
            selection.GetParent().SetFocus();
            selection.Select();
        }
    }
}
