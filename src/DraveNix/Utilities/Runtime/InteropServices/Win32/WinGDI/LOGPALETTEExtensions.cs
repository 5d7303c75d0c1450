/*
 * Copies a LOGPALETTE to and from native memory by hand, because its entry array has a length set
 * by palNumEntries.
 */
using System;
using System.Runtime.InteropServices;

namespace DraveNix.Utilities.Runtime.InteropServices.Win32.WinGDI
{
    /// <summary>
    /// <see cref="LOGPALETTE"/> とネイティブメモリの間の読み書きです。
    /// ネイティブの形は palVersion (WORD), palNumEntries (WORD) に続いて palNumEntries 個の PALETTEENTRY です。
    /// </summary>
    public static class LOGPALETTEExtensions
    {
        private const int HEADER_SIZE = sizeof(ushort) * 2;

        public static int GetSize(ref LOGPALETTE palette)
        {
            // The buffer passed to Write needs at least this many bytes: the 4-byte header plus
            // one PALETTEENTRY per entry.
            return HEADER_SIZE + Marshal.SizeOf<PALETTEENTRY>() * palette.palNumEntries;
        }

        public static void Write(ref LOGPALETTE palette, IntPtr ptr)
        {
            // The casts to short keep the bits, e.g. 0xFFFF is written as -1 and read back as
            // 0xFFFF.
            Marshal.WriteInt16(ptr, 0, (short)palette.palVersion);
            Marshal.WriteInt16(ptr, sizeof(ushort), (short)palette.palNumEntries);
            MarshalExtensions.Copy(palette.palPalEntry, 0, ptr + HEADER_SIZE, palette.palNumEntries);
        }

        public static void Read(ref LOGPALETTE palette, IntPtr ptr)
        {
            palette.palVersion = (ushort)Marshal.ReadInt16(ptr, 0);
            // The count is read first because it decides how many entries follow.
            palette.palNumEntries = (ushort)Marshal.ReadInt16(ptr, sizeof(ushort));
            palette.palPalEntry = MarshalExtensions.PtrToStructureArray<PALETTEENTRY>(ptr + HEADER_SIZE, palette.palNumEntries);
        }
    }
}
