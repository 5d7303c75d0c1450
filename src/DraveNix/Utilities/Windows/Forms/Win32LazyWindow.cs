/*
 * Window wrapper whose handle factory runs on the first Handle read only; every later read returns
 * that cached value.
 */
using System;
using System.Windows.Forms;

namespace DraveNix.Utilities.Windows.Forms
{
    public class Win32LazyWindow : IWin32Window
    {
        private Lazy<IntPtr> hWnd;

        public IntPtr Handle => hWnd.Value;

        public Win32LazyWindow(Func<IntPtr> hWndFactory)
        {
            hWnd = new Lazy<IntPtr>(hWndFactory);
        }
    }
}
