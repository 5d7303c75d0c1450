/*
 * Forwards messages only while the pointer is over the target control and that control could take
 * focus but does not have it. A flag set by MouseEnter and cleared by MouseLeave or Leave records
 * whether the pointer is over the control. These handlers are hooked after the base attach and
 * unhooked after the base detach.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace DraveNix.Utilities.Windows.Forms
{
    [ToolboxItem(false)]
    public class MouseOverMessageForwarder : FilterMessageForwarder
    {
        private bool isMouseOverControl;

        public MouseOverMessageForwarder()
        {
        }

        public MouseOverMessageForwarder(IContainer container) : base(container)
        {
            
        }

        protected override void AttachControl(Control control)
        {
            base.AttachControl(control);
            HookEvents(control);
        }

        protected override void DetachControl(Control control)
        {
            base.DetachControl(control);
            UnhookEvents(control);
        }

        protected override bool IsForwardMessage(Control control, ref Message msg)
        {
            // For example, with the pointer over an enabled, visible, unfocused target, messages
            // pass these checks; once the target gains focus or the pointer leaves, this returns
            // false.
            return
                base.IsForwardMessage(control, ref msg) &&
                isMouseOverControl &&
                control.CanFocus &&
                control.Focused == false;
        }

        private void HookEvents(Control control)
        {
            if(control == null)
            {
                return;
            }

            control.MouseEnter += new EventHandler(control_MouseEnter);
            control.MouseLeave += new EventHandler(control_MouseLeave);
            control.Leave += new EventHandler(control_Leave);
        }

        private void UnhookEvents(Control control)
        {
            if(control == null)
            {
                return;
            }
            // The reset keeps the hover state of one target from carrying over to the next.
            isMouseOverControl = false;

            control.MouseEnter -= new EventHandler(control_MouseEnter);
            control.MouseLeave -= new EventHandler(control_MouseLeave);
            control.Leave -= new EventHandler(control_Leave);
        }

        private void control_MouseEnter(object sender, EventArgs e)
        {
            isMouseOverControl = true;
        }

        private void control_MouseLeave(object sender, EventArgs e)
        {
            isMouseOverControl = false;
        }

        private void control_Leave(object sender, EventArgs e)
        {
            isMouseOverControl = false;
        }
    }
}
