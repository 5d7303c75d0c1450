/*
 * Share-mode bits combined with OR; FILE_SHARE_NONE is zero and requests no sharing.
 */
using System;

namespace DraveNix.Utilities.Runtime.InteropServices.Win32.WinBase
{
    [Flags]
    public enum FileShare : uint
    {
        FILE_SHARE_NONE = 0,
        FILE_SHARE_READ = 1,
        FILE_SHARE_WRITE = 2,
        FILE_SHARE_DELETE = 4
    }

}
