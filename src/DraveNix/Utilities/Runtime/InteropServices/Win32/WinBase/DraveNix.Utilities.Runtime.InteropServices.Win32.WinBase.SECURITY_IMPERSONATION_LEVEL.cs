/*
 * Impersonation levels numbered 0 to 3, where a higher value lets the server act more fully as the
 * client.
 */
namespace DraveNix.Utilities.Runtime.InteropServices.Win32.WinBase
{
    public enum SECURITY_IMPERSONATION_LEVEL : uint
    {
        SecurityAnonymous = 0,
        SecurityIdentification = 1,
        SecurityImpersonation = 2,
        SecurityDelegation = 3,
    }
}
