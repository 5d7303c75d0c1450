/*
 * Draws ToolStrip item text with caller-chosen TextFormatFlags instead of the system renderer's
 * layout, and falls back to the system rendering when the flags are Default or an item has no
 * text.
 */
using System.Windows.Forms;

namespace DraveNix.Utilities.Windows.Forms
{
    public class ItemTextFormatToolStripRenderer : ToolStripSystemRenderer
    {
        private TextFormatFlags flags;

        public ItemTextFormatToolStripRenderer(TextFormatFlags flags = TextFormatFlags.Default)
        {
            this.flags = flags;
        }

        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            // Default flags mean no custom layout was asked for, so the base renderer handles the
            // item.
            if(flags != TextFormatFlags.Default &&
                string.IsNullOrEmpty(e.Text) == false )
            {
                // テキスト表示位置の指定
                TextRenderer.DrawText(
                    e.Graphics, e.Text, e.TextFont,
                    e.TextRectangle, e.TextColor,
                    flags);
            }
            else
            {
                base.OnRenderItemText(e);
            }
        }
    }
}
