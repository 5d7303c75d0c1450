using System;
using System.Windows.Forms;

namespace DraveNix.Utilities.Runtime.InteropServices.Win32
{
    /// <summary>
    /// comctl32 のサブクラス化が使えないときに、ウィンドウプロシージャを <see cref="NativeWindow"/> で置き換えてサブクラス化します。
    /// </summary>
    public class WndProcWindowSubclass : WindowSubclass
    {
        private readonly SubclassWindow window;

        public WndProcWindowSubclass(IntPtr hWnd, WindowSubclassCallback2 callback)
        {
            window = new SubclassWindow(callback);
            window.AssignHandle(hWnd);
        }

        protected override void Release(bool disposing)
        {
            // Only the thread that owns the window may restore its procedure, so the finalizer
            // leaves it alone.
            if (disposing && window.Handle != IntPtr.Zero)
                window.ReleaseHandle();
        }

        private class SubclassWindow : NativeWindow
        {
            private static readonly bool IsMono = Type.GetType("Mono.Runtime") != null;

            private readonly WindowSubclassCallback2 callback;

            public SubclassWindow(WindowSubclassCallback2 callback)
            {
                this.callback = callback;
            }

            protected override void WndProc(ref Message m)
            {
                IntPtr result = IntPtr.Zero;
                if (callback(m.HWnd, (uint)m.Msg, m.WParam, m.LParam, ref result, CallDefWndProc))
                {
                    m.Result = result;
                    return;
                }
                // Under Mono the window's own procedure gets WM_NCCALCSIZE as well; computing it
                // here too would take the borders off the client area a second time.
                if (m.Msg == WinUser.WM.NCCALCSIZE && IsMono)
                    return;
                base.WndProc(ref m);
            }

            private IntPtr CallDefWndProc(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam)
            {
                var m = Message.Create(hWnd, (int)msg, wParam, lParam);
                DefWndProc(ref m);
                return m.Result;
            }
        }
    }
}
