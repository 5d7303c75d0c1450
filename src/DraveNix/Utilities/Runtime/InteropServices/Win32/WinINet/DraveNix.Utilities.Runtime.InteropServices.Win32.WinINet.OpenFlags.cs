/*
 * Flags for opening a session; FROM_CACHE and OFFLINE share 0x01000000, so they are one bit under
 * two names.
 */
using System;

namespace DraveNix.Utilities.Runtime.InteropServices.Win32.WinINet
{
    [Flags]
    public enum InternetOpenFlags : uint
    {
        None = 0x00000000,
        INTERNET_FLAG_ASYNC = 0x10000000,
        INTERNET_FLAG_FROM_CACHE = 0x01000000,
        INTERNET_FLAG_OFFLINE = 0x01000000,
    }

    
}
