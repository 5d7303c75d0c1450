/*
 * Binds the repeat helper to a WinForms control: it subscribes to the control's key, mouse and
 * capture events, and the control's Enabled state decides whether a press counts.
 */
using SWF = System.Windows.Forms;

namespace DraveNix.Utilities.Windows.Forms
{
    public class RepeatControlHelper
        : RepeatComponentHelper<SWF.Control>
    {
        public RepeatControlHelper(SWF.Control control)
            : base(control)
        {
            control.KeyDown += this.ProcessKeyDown;
            control.KeyUp += this.ProcessKeyUp;
            control.MouseDown += this.ProcessMouseDown;
            control.MouseUp += this.ProcessMouseUp;
            control.MouseCaptureChanged += this.ProcessMouseCaptureChanged;
        }

        protected override bool IsEnabled()
        {
            return this.Target.Enabled;
        }
    }
}
