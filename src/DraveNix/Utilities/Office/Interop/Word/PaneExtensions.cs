/*
 * Moves focus to a pane by first focusing the Word window that owns it and then activating the
 * pane inside that window.
 */
namespace DraveNix.Utilities.Office.Interop.Word
{
    using Microsoft.Office.Interop.Word;

    public static class PaneExtensions
    {
        /// <summary>
        /// 親を取得する
        /// </summary>
        /// <param name="pane">ウィンドウオブジェクト</param>
        /// <returns>親ウィンドウオブジェクト</returns>
        public static Window GetParent(this Pane pane)
        {
            // Parent is an untyped COM object; the cast throws if it is not a Window.
            return (Window)pane.Parent;
        }

        /// <summary>
        /// フォーカスを移動する
        /// </summary>
        /// <param name="pane">アクティブにするウィンドウ枠オブジェクト</param>
        public static void SetFocus(this Pane pane)
        {
            pane.GetParent().SetFocus();
            pane.Activate();
        }
    }
}
