/*
 * Session access types; these are exclusive values, not bits, and value 2 is not defined here.
 */
namespace DraveNix.Utilities.Runtime.InteropServices.Win32.WinINet
{
    public enum InternetAccessType : uint
    {
        INTERNET_OPEN_TYPE_PRECONFIG = 0x00000000,
        INTERNET_OPEN_TYPE_DIRECT = 0x00000001,
        INTERNET_OPEN_TYPE_PROXY = 0x00000003,
        INTERNET_OPEN_TYPE_PRECONFIG_WITH_NO_AUTOPROXY = 0x00000004,
    }

    
}
