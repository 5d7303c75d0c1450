/*
 * Gives every form derived from this class the application's favicon resource as its window icon.
 */
using System.Windows.Forms;
using DraveNix.Utilities.Windows.Forms;
using System.Drawing;

namespace SVFCloud.Word.Windows.Forms
{
    /// <summary>
    /// ファビコンを統一したフォーム
    /// </summary>
    public class FaviconForm : BaseForm
    {
        public FaviconForm()
        {
            Icon = Properties.Resources.FAVICON;

        }
    }
}
