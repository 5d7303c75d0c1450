/*
 * Creation dispositions numbered 1 to 5; with no zero member, default(FileMode) matches no name.
 */
namespace DraveNix.Utilities.Runtime.InteropServices.Win32.WinBase
{
    public enum FileMode : uint
    {
        CREATE_NEW = 1,
        CREATE_ALWAYS = 2,
        OPEN_EXISTING = 3,
        OPEN_ALWAYS = 4,
        TRUNCATE_EXISTING = 5,
    }

}
