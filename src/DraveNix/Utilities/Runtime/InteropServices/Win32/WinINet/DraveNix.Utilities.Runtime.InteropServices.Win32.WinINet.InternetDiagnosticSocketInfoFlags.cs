/*
 * Bits describing a socket's state: kept alive, secure, through a proxy or tunnelled. None means
 * no bit is set.
 */
using System;

namespace DraveNix.Utilities.Runtime.InteropServices.Win32.WinINet
{
    [Flags]
    public enum InternetDiagnosticSocketInfoFlags : Int32
    {
        None = 0,
        IDSI_FLAG_KEEP_ALIVE = 0x00000001,
        IDSI_FLAG_SECURE = 0x00000002,
        IDSI_FLAG_PROXY = 0x00000004,
        IDSI_FLAG_TUNNEL = 0x00000008,
    }

    
}
