/*
 * Mirrors the native MSG layout in field order for marshalling to message-loop calls.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace DraveNix.Utilities.Runtime.InteropServices.Win32.WinUser
{
    /// <summary>
    /// スレッドのメッセージキューのメッセージ情報です。
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MSG
    {
        public IntPtr hwnd;
        public uint message;
        public IntPtr wParam;
        public IntPtr lParam;
        public uint time;
        /// <summary>
        /// Point holds two ints, like the native POINT.
        /// </summary>
        public Point pt;
    }
}
