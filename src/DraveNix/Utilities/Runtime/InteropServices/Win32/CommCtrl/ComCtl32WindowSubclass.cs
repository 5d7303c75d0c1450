/*
 * Hooks a window's messages through the comctl32 subclassing functions, sending each message first
 * to a supplied callback. When the callback does not handle a message, it falls back to the
 * default subclass procedure. The constructor installs the hook and Release removes it. The
 * delegate is kept in a field so it stays reachable for as long as this object is.
 */
using System;

using DraveNix.Utilities.Runtime.InteropServices.Win32.WinUser;

namespace DraveNix.Utilities.Runtime.InteropServices.Win32.CommCtrl
{
    public class ComCtl32WindowSubclass : WindowSubclass
    {
        private WindowSubclassCallback2 callback;

        private SubclassProc subclassProcDelegate;

        private IntPtr hWnd = IntPtr.Zero;

        private IntPtr uIdSubclass = IntPtr.Zero;

        public ComCtl32WindowSubclass(IntPtr hWnd, WindowSubclassCallback2 callback)
        {
            this.hWnd = hWnd;
            this.callback = callback;

            this.subclassProcDelegate = new SubclassProc(this.OnSubclassProc);

            this.SetSubclass();
        }

        private void SetSubclass()
        {
            // The id starts at zero and becomes one only once the subclass is installed; Release
            // treats zero as "not installed", so a failed install (no comctl32) is never removed.
            var uIdSubclass = this.uIdSubclass + 1;

            if (!ComCtl32Methods.SetWindowSubclass(this.hWnd, this.subclassProcDelegate, uIdSubclass, IntPtr.Zero))
            {
                throw new InvalidOperationException("Cannot subclass: " + this.hWnd);
            }
            this.uIdSubclass = uIdSubclass;
        }

        protected override void Release(bool disposing)
        {
            var uIdSubclass = this.uIdSubclass;
            if (uIdSubclass == IntPtr.Zero)
                return;

            // Cleared before removal so a second Release returns early.
            this.uIdSubclass = IntPtr.Zero;
            ComCtl32Methods.RemoveWindowSubclass(this.hWnd, this.subclassProcDelegate, uIdSubclass);
        }

        private IntPtr OnSubclassProc(IntPtr hWnd, UInt32 uMsg, IntPtr wParam, IntPtr lParam, IntPtr uIdSubclass, IntPtr dwRefData)
        {
            IntPtr result = IntPtr.Zero;
            // The callback receives DefWndProc so it can pass a message on itself. Returning true
            // makes result the answer; returning false sends the message to DefSubclassProc below.
            if (this.callback.Invoke(hWnd, uMsg, wParam, lParam, ref result, new WndProc(this.DefWndProc)))
            {
                return result;
            }
            return this.DefWndProc(hWnd, uMsg, wParam, lParam);
        }

        private IntPtr DefWndProc(IntPtr hWnd, UInt32 uMsg, IntPtr wParam, IntPtr lParam)
        {
            return ComCtl32Methods.DefSubclassProc(hWnd, uMsg, wParam, lParam);
        }
    }
}
