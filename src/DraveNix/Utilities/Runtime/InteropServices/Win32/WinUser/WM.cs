/*
 * Keeps window message numbers as uint constants, the same type as the msg parameter of WndProc.
 */
namespace DraveNix.Utilities.Runtime.InteropServices.Win32.WinUser
{
    /// <summary>
    /// ウィンドウメッセージです。
    /// </summary>
    public static class WM
    {
        public const uint GETMINMAXINFO = 0x0024;

        public const uint NCCALCSIZE = 0x0083;
    }
}
