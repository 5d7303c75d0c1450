/*
 * Wraps a raw window handle as an IWin32Window, for WinForms calls that take an owner window.
 */
using System;
using System.Windows.Forms;

namespace DraveNix.Utilities.Windows.Forms
{
    /// <summary>
    /// ウィンドウハンドルを <see cref="IWin32Window"/> として扱います。
    /// </summary>
    public class Win32Window : IWin32Window
    {
        public IntPtr Handle { get; }

        public Win32Window(IntPtr hWnd)
        {
            Handle = hWnd;
        }

        /// <summary>
        /// Does the same as the constructor.
        /// </summary>
        public static Win32Window Create(IntPtr hWnd)
        {
            return new Win32Window(hWnd);
        }
    }
}
