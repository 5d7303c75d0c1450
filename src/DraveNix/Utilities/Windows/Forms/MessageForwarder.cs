/*
 * Redirects messages from the application's message loop to one target control. While the target
 * has a parent, this object is registered as an application message filter. PreFilterMessage then
 * sends each message addressed to another window on to the target and swallows it, unless
 * IsForwardMessage declines or a PreviewForwardMessage handler cancels. Setting Control detaches
 * the old target's events and filter before attaching the new one, and disposing the target
 * disposes the forwarder.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using DraveNix.Utilities.Runtime.InteropServices;

namespace DraveNix.Utilities.Windows.Forms
{
    /// <summary>
    /// メッセージを他のコントロールへ転送する
    /// </summary>
    [ToolboxItem(false)]
    [DesignerCategory("Code")]
    public class MessageForwarder : Component, IMessageFilter
    {
        private Control control;
        /// <summary>
        /// This tracks whether the object is registered with Application, so registration and
        /// removal stay paired and are never repeated.
        /// </summary>
        private bool isMessageFiltering = false;

        public event EventHandler ControlChanged;
        public event PreviewForwardMessageHandler PreviewForwardMessage;

        public Control Control
        {
            get
            {
                return control;
            }
            set
            {
                SetControl(value);
            }
        }

        public MessageForwarder()
        {
        }

        public MessageForwarder(IContainer container)
        {
            container.Add(this);
        }

        protected void SetControl(Control value)
        {
            // Without this check, reassigning the same control would hook its events a second
            // time.
            if(control == value)
            {
                return;
            }

            // The old control is detached before the field changes, so its handlers and the filter
            // registration are released even when the new value is null.
            DetachControl(control);
            control = value;
            if(value != null)
            {
                AttachControl(value);
            }

            OnControlChanged(EventArgs.Empty);
        }

        protected virtual void AttachControl(Control control)
        {
            if(control == null)
            {
                return;
            }

            HookEvents(control);
            // Filtering starts only if the control already has a parent; otherwise ParentChanged
            // turns it on later.
            SwitchMessageFilter(control);
        }

        protected virtual void DetachControl(Control control)
        {
            if(control == null)
            {
                return;
            }

            UnhookEvents(control);
            RemoveMessageFilter();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if(disposing)
            {
                // Clearing Control detaches the target, which unhooks its events, removes the
                // filter and raises ControlChanged.
                Control = null;
            }
        }

        private void HookEvents(Control control)
        {
            if(control == null)
            {
                return;
            }

            control.ParentChanged += new EventHandler(control_ParentChanged);
            control.Disposed += new EventHandler(control_Disposed);
        }

        private void UnhookEvents(Control control)
        {
            if(control == null)
            {
                return;
            }

            // Removing a new delegate works because delegates bound to the same method on the same
            // instance compare equal.
            control.ParentChanged -= new EventHandler(control_ParentChanged);
            control.Disposed -= new EventHandler(control_Disposed);
        }

        protected void SwitchMessageFilter(Control control)
        {
            if(control == null || control.Parent == null)
            {
                RemoveMessageFilter();
            }
            else
            {
                AddMessageFilter();
            }
        }

        protected void AddMessageFilter()
        {
            if(isMessageFiltering)
            {
                return;
            }

            Application.AddMessageFilter(this);
            isMessageFiltering = true;
        }

        protected void RemoveMessageFilter()
        {
            if(!isMessageFiltering)
            {
                return;
            }

            Application.RemoveMessageFilter(this);
            isMessageFiltering = false;
        }

        protected virtual bool IsForwardMessage(Control control, ref Message msg)
        {
            // Messages are forwarded only to a control whose handle exists, and only when they are
            // addressed elsewhere, so the target's own messages are never sent back to it.
            return
                control != null &&
                control.IsHandleCreated &&
                control.Handle != msg.HWnd;
        }

        protected virtual void ForwardMessage(Control control, ref Message msg)
        {
            if(control != null)
            {
                control.SendMessage(ref msg);
            }
        }

        protected virtual void OnControlChanged(EventArgs e)
        {
            if(ControlChanged != null)
            {
                ControlChanged(this, e);
            }
        }

        protected virtual bool OnPreviewForwardMessage(PreviewForwardMessageEventArgs e)
        {
            if(PreviewForwardMessage != null)
            {
                PreviewForwardMessage(this, e);
            }

            // Forwarding goes ahead unless a handler set Cancel; with no handlers it always goes
            // ahead.
            return e.Cancel == false;
        }

        #region IMessageFilter

        public bool PreFilterMessage(ref Message msg)
        {
            var control = Control;
            if(IsForwardMessage(control, ref msg))
            {
                // Returning true tells Application the message was handled, so it is not
                // dispatched to its original window.
                if(OnPreviewForwardMessage(new PreviewForwardMessageEventArgs(control, ref msg)))
                {
                    ForwardMessage(control, ref msg);
                    return true; // 処理済み
                }
            }
            return false; // 未処理
        }

        #endregion
        #region イベントハンドラ

        private void control_ParentChanged(object sender, EventArgs e)
        {
            // NOTE: コントロールがインスタンス化されない場合、Dispose されないため
            // Application.RemoveMessageFilter で削除する。
            SwitchMessageFilter(Control);
        }

        private void control_Disposed(object sender, EventArgs e)
        {
            // When the target is disposed, the forwarder disposes itself, which clears Control and
            // unregisters the filter.
            Dispose();
        }

        #endregion
    }
}
