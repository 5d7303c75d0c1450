/*
 * Mask bits that turn on extended error handling; None is zero, so no extension is enabled.
 */
using System;

namespace DraveNix.Utilities.Runtime.InteropServices.Win32.WinINet
{
    [Flags]
    public enum InternetErrorMask : Int32
    {
        None = 0,
        INTERNET_ERROR_MASK_INSERT_CDROM = 0x00000001,
        INTERNET_ERROR_MASK_COMBINED_SEC_CERT = 0x00000002,
        INTERNET_ERROR_MASK_NEED_MSN_SSPI_PKG = 0x00000004,
        INTERNET_ERROR_MASK_LOGIN_FAILURE_DISPLAY_ENTITY_BODY = 0x00000008,
    }

    
}
