/*
 * A form subclass that takes its window icon from the FAVICON resource when constructed.
 */
using System.Windows.Forms;
using SVFCloud.Excel.Properties;
using DraveNix.Utilities;
using DraveNix.Utilities.Windows.Forms;

namespace SVFCloud.Excel.Windows.Forms
{
    public class FaviconForm : BaseForm
    {
        public FaviconForm()
        {
            Icon = Properties.Resources.FAVICON;
        }
    }
}
