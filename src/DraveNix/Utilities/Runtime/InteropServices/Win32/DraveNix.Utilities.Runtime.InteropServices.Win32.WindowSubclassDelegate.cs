using System;
using DraveNix.Utilities.Runtime.InteropServices.Win32.WinUser;

namespace DraveNix.Utilities.Runtime.InteropServices.Win32
{
    #region WindowSubclassCallback

    /// <summary>
    /// ウィンドウプロシージャのデリゲートに渡す前に挟みこむウィンドウプロシージャのデリゲート
    /// </summary>
    public delegate bool WindowSubclassCallback(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam, ref IntPtr lResult);
    /// <summary>
    /// ウィンドウプロシージャのデリゲートに渡す前に挟みこむウィンドウプロシージャのデリゲート
    /// </summary>
    /// <param name="wndProc">ウィンドウプロシージャの値を受け取る</param>
    public delegate bool WindowSubclassCallback2(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam, ref IntPtr lResult, WndProc wndProc);

    #endregion    
}
