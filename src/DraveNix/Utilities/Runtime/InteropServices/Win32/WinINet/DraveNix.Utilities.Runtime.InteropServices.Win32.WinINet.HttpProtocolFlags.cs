/*
 * Protocol selectors where zero means plain HTTP and 0x2 requests HTTP/2.
 */
using System;

namespace DraveNix.Utilities.Runtime.InteropServices.Win32.WinINet
{
    public enum HttpProtocolFlags : Int32
    {
        HTTP_PROTOCOL_FLAG_HTTP = 0,
        HTTP_PROTOCOL_FLAG_HTTP2 = 0x00000002,
    }

    
}
