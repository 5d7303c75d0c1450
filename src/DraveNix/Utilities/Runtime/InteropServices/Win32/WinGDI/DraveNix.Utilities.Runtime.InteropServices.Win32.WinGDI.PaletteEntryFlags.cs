using System;

namespace DraveNix.Utilities.Runtime.InteropServices.Win32.WinGDI
{
    /// <summary>
    /// The byte base type lets the value fit in the single flags byte of a palette entry. Bits can
    /// be combined.
    /// </summary>
    [Flags]
    public enum PaletteEntryFlags : byte
    {
        PC_RESERVED = 0x00000001,  /* palette index used for animation */
        PC_EXPLICIT = 0x00000002, /* palette index is explicit to device */
        PC_NOCOLLAPSE = 0x00000004  /* do not match color to system palette */
    }

    
}
