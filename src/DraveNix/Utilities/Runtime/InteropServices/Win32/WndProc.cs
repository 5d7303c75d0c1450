using System;

namespace DraveNix.Utilities.Runtime.InteropServices.Win32
{
    /// <summary>
    /// ウィンドウプロシージャのデリゲートです。
    /// </summary>
    public delegate IntPtr WndProc(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);
}
