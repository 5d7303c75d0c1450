/*
 * Cancelable event data that also names the control the event concerns; the one-argument
 * constructor leaves Cancel false.
 */
using System.Windows.Forms;

namespace DraveNix.Utilities.Windows.Forms
{
    public class ControlCancelEventArgs :
        System.ComponentModel.CancelEventArgs
    {
        public Control Control { get; private set; }


        public ControlCancelEventArgs(Control control)
        {
            Control = control;
        }

        public ControlCancelEventArgs(Control control, bool cancel)
            : base(cancel)
        {
            Control = control;
        }
    }
}
