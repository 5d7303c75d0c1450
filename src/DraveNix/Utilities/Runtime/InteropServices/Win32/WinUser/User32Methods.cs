using System;
using System.Runtime.InteropServices;
using System.Text;

namespace DraveNix.Utilities.Runtime.InteropServices.Win32.WinUser
{
    /// <summary>
    /// <see cref="User32Methods.EnumWindows"/> がトップレベルウィンドウごとに呼び出すデリゲートです。
    /// false を返すと列挙を終えます。
    /// </summary>
    public delegate bool EnumWindowsProc(IntPtr hWnd);

    /// <summary>
    /// user32.dll の関数です。
    /// </summary>
    public static class User32Methods
    {
        public static bool EnumWindows(EnumWindowsProc callback)
        {
            // The native callback takes an lParam that the managed one does not need. The
            // delegate lives on the stack for the whole call, so it cannot be collected early.
            NativeMethods.EnumWindowsProc proc = (hWnd, lParam) => callback(hWnd);
            return NativeMethods.EnumWindows(proc, IntPtr.Zero);
        }

        public static string GetClassName(IntPtr hWnd)
        {
            // Window class names are at most 256 characters.
            var buffer = new StringBuilder(257);
            return NativeMethods.GetClassName(hWnd, buffer, buffer.Capacity) > 0 ? buffer.ToString() : string.Empty;
        }

        public static string GetWindowText(IntPtr hWnd)
        {
            var buffer = new StringBuilder(NativeMethods.GetWindowTextLength(hWnd) + 1);
            NativeMethods.GetWindowText(hWnd, buffer, buffer.Capacity);
            return buffer.ToString();
        }

        private static class NativeMethods
        {
            private const string MODULE_NAME = "user32.dll";

            public delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

            [DllImport(MODULE_NAME)]
            [return: MarshalAs(UnmanagedType.Bool)]
            public static extern bool EnumWindows(EnumWindowsProc lpEnumFunc, IntPtr lParam);

            [DllImport(MODULE_NAME, CharSet = CharSet.Unicode)]
            public static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

            [DllImport(MODULE_NAME, CharSet = CharSet.Unicode)]
            public static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

            [DllImport(MODULE_NAME, CharSet = CharSet.Unicode)]
            public static extern int GetWindowTextLength(IntPtr hWnd);
        }
    }
}
