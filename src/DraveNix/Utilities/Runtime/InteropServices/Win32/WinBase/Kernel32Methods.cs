/*
 * Declares kernel32.dll's SetLastError for setting the calling thread's last Win32 error code.
 */
using System.Runtime.InteropServices;

namespace DraveNix.Utilities.Runtime.InteropServices.Win32.WinBase
{
    /// <summary>
    /// kernel32.dll の関数です。
    /// </summary>
    public static class Kernel32Methods
    {
        [DllImport("kernel32.dll")]
        public static extern void SetLastError(int dwErrCode);
    }
}
