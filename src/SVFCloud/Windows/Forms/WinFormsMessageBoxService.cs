namespace SVFCloud.Windows.Forms
{
    using System;
    using System.Reflection;

    using SVFCloud.UI;
    using DraveNix.Utilities.Windows.Forms;

    /// <summary>Implements the message box service for Windows Forms (WinForms).</summary>
    public class WinFormsMessageBoxService : IMessageBoxService
    {
        #region Properties

        /// <summary>Gets or sets the default title of the message box. This property can be <c>null</c>.</summary>
        public string DefaultTitle { get; set; }

        #endregion
        #region Implement Methods (IMessageBoxService)

        /// <summary>Displays a message box. This message box can have an owner window.</summary>
        /// <param name="owner">The owner window of the message box. This argument can be <c>null</c>.</param>
        /// <param name="message">The message to display.</param>
        /// <param name="title">The title of the message box. This argument can be <c>null</c>.</param>
        /// <param name="buttons">The buttons to display in the message box.</param>
        /// <param name="icon">The icon type to display in the message box.</param>
        /// <param name="defaultButton">The default button in the message box.</param>
        /// <returns>The result of the message box.</returns>
        public MessageBoxButtonType Show(object owner, string message, string title = null, MessageBoxButtonsType buttons = MessageBoxButtonsType.OK, MessageBoxIconType icon = MessageBoxIconType.Information, MessageBoxButtonType defaultButton = MessageBoxButtonType.None)
        {
            // An explicit title wins; DefaultTitle is used only when title is null, and both may
            // be null.
            var result = this.ShowInvoke(owner, message, title ?? this.DefaultTitle, buttons, icon, defaultButton);

            // A button result outside Cancel, No, None, OK and Yes makes this conversion throw
            // InvalidCastException.
            return this.ToMessageBoxButtonType(result);
        }

        #endregion
        #region Common Methods

        private System.Windows.Forms.DialogResult ShowInvoke(object owner, string message, string title, MessageBoxButtonsType buttons, MessageBoxIconType icon, MessageBoxButtonType defaultButton)
        {
            var control = this.ToControl(owner);
            // A message box must be shown on the thread that owns its owner window, so calls from
            // worker threads are marshaled.
            if ((control != null) && control.InvokeRequired)
            {
                var result = System.Windows.Forms.DialogResult.None;

                // Invoke blocks until the dialog closes, so result holds the clicked button when
                // read below.
                control.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                {
                    // The converters run inside the delegate, so an InvalidCastException from them
                    // is raised on the UI thread and propagates back through Invoke.
                    result = this.ShowImpl(control, message, title, buttons, icon, defaultButton);
                }));

                return result;
            }
            else
            {
                // When no Control is found, for instance a handle from another process or a
                // non-Control IWin32Window, the raw owner is used; a null owner shows an unowned
                // box.
                return this.ShowImpl(control ?? this.ToWin32Window(owner), message, title, buttons, icon, defaultButton);
            }
        }
        private System.Windows.Forms.DialogResult ShowImpl(System.Windows.Forms.IWin32Window owner, string message, string title, MessageBoxButtonsType buttons, MessageBoxIconType icon, MessageBoxButtonType defaultButton)
        {
            // None selects the overload without a default button, so the system default, the first
            // button, applies.
            if (defaultButton == MessageBoxButtonType.None)
            {
                return System.Windows.Forms.MessageBox.Show(owner, message, title, this.ToMessageBoxButtons(buttons), this.ToMessageBoxIcon(icon));
            }
            else
            {
                return System.Windows.Forms.MessageBox.Show(owner, message, title, this.ToMessageBoxButtons(buttons), this.ToMessageBoxIcon(icon), this.ToMessageBoxDefaultButton(defaultButton, buttons));
            }
        }

        #endregion
        #region Protected Methods

        /// <summary>Converts value of the owner object to WinForms control object.</summary>
        /// <param name="window">The value of the owner object to convert (WinForms control object or HWND).</param>
        /// <returns>WinForms control object if succeeded to convert, <c>null</c> otherwise; or <paramref name="window"/> is <c>null</c> or <c>IntPtr.Zero</c>.</returns>
        protected virtual System.Windows.Forms.Control ToControl(object window)
        {
            switch (window)
            {
                case System.Windows.Forms.Control control: return control;
                // FromChildHandle also finds the Control that owns a child window handle. It
                // returns null for a handle no Control owns, and the caller then falls back to a
                // raw window.
                case IntPtr hWnd: return (hWnd != IntPtr.Zero) ? System.Windows.Forms.Control.FromChildHandle(hWnd) : null;
                default: return null;
            }
        }

        /// <summary>Converts value of the owner object to <see cref="System.Windows.Forms.IWin32Window"/> object.</summary>
        /// <param name="window">The value of the owner object to convert (WinForms IWin32Window object or HWND).</param>
        /// <returns><see cref="System.Windows.Forms.IWin32Window"/> object if succeeded to convert, <c>null</c> otherwise; or <paramref name="window"/> is <c>null</c> or <c>IntPtr.Zero</c>.</returns>
        protected virtual System.Windows.Forms.IWin32Window ToWin32Window(object window)
        {
            switch (window)
            {
                // A window whose handle is still zero, such as an uncreated control, is treated as
                // no owner.
                case System.Windows.Forms.IWin32Window w32: return (w32.Handle != IntPtr.Zero) ? w32 : null;
                // A zero handle yields null, so the message box is shown without an owner.
                case IntPtr hWnd: return (hWnd != IntPtr.Zero) ? new Win32Window(hWnd) : null;
                default: return null;
            }
        }

        /// <summary>Converts <see cref="SVFCloud.UI.MessageBoxButtonsType"/> value to <see cref="System.Windows.Forms.MessageBoxButtons"/> value.</summary>
        /// <param name="buttons">The set of message box buttons.</param>
        /// <returns><see cref="System.Windows.Forms.MessageBoxButtons"/> value corresponding to <paramref name="buttons"/>.</returns>
        protected virtual System.Windows.Forms.MessageBoxButtons ToMessageBoxButtons(MessageBoxButtonsType buttons)
        {
            switch (buttons)
            {
                case MessageBoxButtonsType.OK: return System.Windows.Forms.MessageBoxButtons.OK;
                case MessageBoxButtonsType.OKCancel: return System.Windows.Forms.MessageBoxButtons.OKCancel;
                case MessageBoxButtonsType.YesNo: return System.Windows.Forms.MessageBoxButtons.YesNo;
                case MessageBoxButtonsType.YesNoCancel: return System.Windows.Forms.MessageBoxButtons.YesNoCancel;
            }
            // Any enum value not listed, including an undefined numeric one, throws
            // InvalidCastException.
            throw new InvalidCastException($"Cannot cast to MessageBoxButtons: {buttons}");
        }

        /// <summary>Converts <see cref="SVFCloud.UI.MessageBoxIconType"/> value to <see cref="System.Windows.Forms.MessageBoxIcon"/> value.</summary>
        /// <param name="icon">The icon type of message box.</param>
        /// <returns><see cref="System.Windows.Forms.MessageBoxIcon"/> value corresponding to <paramref name="icon"/>.</returns>
        protected virtual System.Windows.Forms.MessageBoxIcon ToMessageBoxIcon(MessageBoxIconType icon)
        {
            switch (icon)
            {
                // Several service icons share one standard icon: Asterisk and Information map to
                // Asterisk, Error, Hand and Stop map to Hand, and Exclamation and Warning map to
                // Exclamation.
                case MessageBoxIconType.Asterisk: return System.Windows.Forms.MessageBoxIcon.Asterisk;
                case MessageBoxIconType.Error: return System.Windows.Forms.MessageBoxIcon.Hand;
                case MessageBoxIconType.Exclamation: return System.Windows.Forms.MessageBoxIcon.Exclamation;
                case MessageBoxIconType.Hand: return System.Windows.Forms.MessageBoxIcon.Hand;
                case MessageBoxIconType.Information: return System.Windows.Forms.MessageBoxIcon.Asterisk;
                case MessageBoxIconType.None: return System.Windows.Forms.MessageBoxIcon.None;
                case MessageBoxIconType.Stop: return System.Windows.Forms.MessageBoxIcon.Hand;
                case MessageBoxIconType.Warning: return System.Windows.Forms.MessageBoxIcon.Exclamation;
            }
            throw new InvalidCastException($"Cannot cast to MessageBoxIcon: {icon}");
        }

        /// <summary>Converts <see cref="SVFCloud.UI.MessageBoxButtonType"/> value to <see cref="System.Windows.Forms.MessageBoxDefaultButton"/> value.</summary>
        /// <param name="defaultButton">The type of the default button in message box.</param>
        /// <param name="buttons">The set of message box buttons.</param>
        /// <returns><see cref="System.Windows.Forms.MessageBoxDefaultButton"/> value corresponding to <paramref name="defaultButton"/> and <paramref name="buttons"/>.</returns>
        protected virtual System.Windows.Forms.MessageBoxDefaultButton ToMessageBoxDefaultButton(MessageBoxButtonType defaultButton, MessageBoxButtonsType buttons)
        {
            // The default button is a position rather than a name. For YesNoCancel, No is the
            // second button, so it maps to Button2. A button that is not in the set, such as
            // Cancel with YesNo, falls through to the exception.
            switch (buttons)
            {
                case MessageBoxButtonsType.OK:
                    switch (defaultButton)
                    {
                        case MessageBoxButtonType.OK:
                        // None maps to the first button in every set, although ShowImpl never
                        // passes None here.
                        case MessageBoxButtonType.None: return System.Windows.Forms.MessageBoxDefaultButton.Button1;
                    }
                    break;
                case MessageBoxButtonsType.OKCancel:
                    switch (defaultButton)
                    {
                        case MessageBoxButtonType.OK:
                        case MessageBoxButtonType.None: return System.Windows.Forms.MessageBoxDefaultButton.Button1;
                        case MessageBoxButtonType.Cancel: return System.Windows.Forms.MessageBoxDefaultButton.Button2;
                    }
                    break;
                case MessageBoxButtonsType.YesNo:
                    switch (defaultButton)
                    {
                        case MessageBoxButtonType.Yes:
                        case MessageBoxButtonType.None: return System.Windows.Forms.MessageBoxDefaultButton.Button1;
                        case MessageBoxButtonType.No: return System.Windows.Forms.MessageBoxDefaultButton.Button2;
                    }
                    break;
                case MessageBoxButtonsType.YesNoCancel:
                    switch (defaultButton)
                    {
                        case MessageBoxButtonType.Yes:
                        case MessageBoxButtonType.None: return System.Windows.Forms.MessageBoxDefaultButton.Button1;
                        case MessageBoxButtonType.No: return System.Windows.Forms.MessageBoxDefaultButton.Button2;
                        case MessageBoxButtonType.Cancel: return System.Windows.Forms.MessageBoxDefaultButton.Button3;
                    }
                    break;
            }
            // This is reached only for a button that the given set lacks, or for an unknown set.
            throw new InvalidCastException($"Cannot cast to MessageBoxDefaultButton: {defaultButton}");
        }

        /// <summary>Converts <see cref="System.Windows.Forms.DialogResult"/> value to <see cref="SVFCloud.UI.MessageBoxButtonType"/> value.</summary>
        /// <param name="result">The result value to convert.</param>
        /// <returns><see cref="SVFCloud.UI.MessageBoxButtonType"/> value corresponding to <paramref name="result"/>.</returns>
        protected virtual MessageBoxButtonType ToMessageBoxButtonType(System.Windows.Forms.DialogResult result)
        {
            switch (result)
            {
                // Abort, Retry and Ignore have no matching value and throw, but the button sets
                // used here never produce them.
                case System.Windows.Forms.DialogResult.Cancel: return MessageBoxButtonType.Cancel;
                case System.Windows.Forms.DialogResult.No: return MessageBoxButtonType.No;
                case System.Windows.Forms.DialogResult.None: return MessageBoxButtonType.None;
                case System.Windows.Forms.DialogResult.OK: return MessageBoxButtonType.OK;
                case System.Windows.Forms.DialogResult.Yes: return MessageBoxButtonType.Yes;
            }
            // This is reached only for a result outside the five mapped values.
            throw new InvalidCastException($"Cannot cast to MessageBoxResult: {result}");
        }

        #endregion
    }
}
