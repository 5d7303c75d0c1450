namespace SVFCloud.Windows.Forms
{
    using System;
    using System.Runtime.ExceptionServices;

    /// <summary>Provides the utility methods for the owner of Windows Forms (WinForms) dialogs.</summary>
    public static class OwnerWindowUtils
    {
        #region Static Methods (general)

        /// <summary>Converts value of the owner object to <see cref="System.Windows.Forms.IWin32Window"/> object.</summary>
        /// <param name="owner">The value of the owner object to convert (object reference or HWND).</param>
        /// <returns><see cref="System.Windows.Forms.IWin32Window"/> object if succeeded to convert, <c>null</c> if <paramref name="owner"/> is <c>null</c>.</returns>
        /// <exception cref="System.ArgumentException"><paramref name="owner"/> is neither a window object nor a window handle.</exception>
        public static System.Windows.Forms.IWin32Window ToWindow(this object owner)
        {
            switch (owner)
            {
                case null: return null;
                // Controls and forms implement IWin32Window, so they are returned as they are;
                // this case is tested before IntPtr.
                case System.Windows.Forms.IWin32Window window: return window;
                // A raw handle is wrapped here, and no check is made for IntPtr.Zero.
                case IntPtr hWnd: return DraveNix.Utilities.Windows.Forms.Win32Window.Create(hWnd);
                // Any other type, including a boxed number that is not an IntPtr, is rejected
                // instead of ignored.
                default: throw new ArgumentException($"Unknown owner class: {owner}");
            }
        }
        #endregion
        #region Static Methods (invoke)

        /// <summary>Invokes the specified function synchronously on the UI thread.</summary>
        /// <typeparam name="T">The type of the result of the function.</typeparam>
        /// <param name="owner">An object of a control on the UI thread.</param>
        /// <param name="action">The function to invoke.</param>
        /// <returns>The result of the function.</returns>
        /// <exception cref="System.Exception"><paramref name="action"/> threw an exception.</exception>
        /// <exception cref="System.NullReferenceException"><paramref name="action"/> is <c>null</c>.</exception>
        public static T Invoke<T>(object owner, Func<T> action)
        {
            var control = owner as System.Windows.Forms.Control;
            if ((control != null) && control.InvokeRequired)
            {
                var result = default(T);
                Exception cause = null;

                // Control.Invoke blocks the calling thread until the delegate has finished on the
                // UI thread, so result and cause are set before they are read below.
                control.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                {
                    try
                    {
                        result = action.Invoke();
                    }
                    catch (Exception e)
                    {
                        // The exception is caught here so that it surfaces on the calling thread
                        // without the wrapping Control.Invoke would add.
                        cause = e;
                    }
                }));
                if (cause != null)
                {
                    // Capture keeps the original stack trace when the exception is rethrown on the
                    // calling thread.
                    ExceptionDispatchInfo.Capture(cause).Throw();
                }
                return result;
            }
            else
            {
                // No marshaling is needed when the owner is not a Control or is already on its UI
                // thread; this includes a null owner.
                return action.Invoke();
            }
        }

        #endregion
    }
}
