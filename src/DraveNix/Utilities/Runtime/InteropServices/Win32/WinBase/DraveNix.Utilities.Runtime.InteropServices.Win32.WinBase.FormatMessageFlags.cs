/*
 * Flags for formatting a system or module message. The enum has no [Flags] attribute, yet its
 * values are meant to be combined.
 */
namespace DraveNix.Utilities.Runtime.InteropServices.Win32.WinBase
{
    public enum FormatMessageFlags
    {
        None = 0,
        FORMAT_MESSAGE_ALLOCATE_BUFFER = 0x0100,
        FORMAT_MESSAGE_IGNORE_INSERTS = 0x0200,
        FORMAT_MESSAGE_FROM_STRING = 0x0400,
        FORMAT_MESSAGE_FROM_HMODULE = 0x0800,
        FORMAT_MESSAGE_FROM_SYSTEM = 0x1000,
        FORMAT_MESSAGE_ARGUMENT_ARRAY = 0x2000,
        /// <summary>
        /// The low byte is a line-width field, not a single flag, so it is masked out and read as a
        /// number.
        /// </summary>
        FORMAT_MESSAGE_MAX_WIDTH_MASK = 0x00FF,
    }
}
