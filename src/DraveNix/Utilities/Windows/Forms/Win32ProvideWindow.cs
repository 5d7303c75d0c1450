/*
 * Window wrapper that calls its provider on every Handle read, so each read returns whatever the
 * provider currently gives; nothing is cached.
 */
using System;
using System.Runtime.CompilerServices;

namespace DraveNix.Utilities.Windows.Forms
{
    public class Win32ProvideWindow : System.Windows.Forms.IWin32Window
    {
        private Func<IntPtr> hWndProvider;

        public IntPtr Handle => hWndProvider.Invoke();

        public Win32ProvideWindow(Func<IntPtr> hWndProvider)
        {
            this.hWndProvider = hWndProvider;
        }
    }
}
