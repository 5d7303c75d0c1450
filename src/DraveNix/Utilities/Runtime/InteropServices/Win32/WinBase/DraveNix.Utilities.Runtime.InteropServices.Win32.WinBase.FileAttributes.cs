/*
 * Attribute, flag and security-quality bits for opening files, held in one unsigned enum.
 * Attributes use the low bits, the FILE_FLAG_ values use the high byte, and the SECURITY_ values
 * sit between them.
 */
using System;

namespace DraveNix.Utilities.Runtime.InteropServices.Win32.WinBase
{
    [Flags]
    public enum FileAttributes : uint
    {
        FILE_ATTRIBUTE_ARCHIVE = 0x00000020,
        FILE_ATTRIBUTE_ENCRYPTED = 0x00004000,
        FILE_ATTRIBUTE_HIDDEN = 0x00000002,
        FILE_ATTRIBUTE_NORMAL = 0x00000080,
        FILE_ATTRIBUTE_NOT_CONTENT_INDEXED = 0x00002000,
        FILE_ATTRIBUTE_OFFLINE = 0x00001000,
        FILE_ATTRIBUTE_READONLY = 0x00000001,
        FILE_ATTRIBUTE_SYSTEM = 0x00000004,
        FILE_ATTRIBUTE_TEMPORARY = 0x00000100,
        /// <summary>
        /// 0x80000000 sets the top bit, which is why the enum is backed by uint rather than int.
        /// </summary>
        FILE_FLAG_WRITE_THROUGH = 0x80000000,
        FILE_FLAG_OVERLAPPED = 0x40000000,
        FILE_FLAG_NO_BUFFERING = 0x20000000,
        FILE_FLAG_RANDOM_ACCESS = 0x10000000,
        FILE_FLAG_SEQUENTIAL_SCAN = 0x08000000,
        FILE_FLAG_DELETE_ON_CLOSE = 0x04000000,
        FILE_FLAG_BACKUP_SEMANTICS = 0x02000000,
        FILE_FLAG_POSIX_SEMANTICS = 0x01000000,
        FILE_FLAG_OPEN_REPARSE_POINT = 0x00200000,
        FILE_FLAG_OPEN_NO_RECALL = 0x00100000,
        /// <summary>
        /// Because this member is zero, a HasFlag test for it is always true, so test the level by
        /// masking with 0x00030000 instead.
        /// </summary>
        SECURITY_ANONYMOUS = 0x00000000,
        /// <summary>
        /// The levels are SECURITY_IMPERSONATION_LEVEL shifted left by 16, for example 2 &lt;&lt;
        /// 16 = 0x00020000, and delegation at 0x00030000 sets both level bits together.
        /// </summary>
        SECURITY_IDENTIFICATION = 0x00010000,
        SECURITY_IMPERSONATION = 0x00020000,
        SECURITY_DELEGATION = 0x00030000,
        SECURITY_CONTEXT_TRACKING = 0x00040000,
        SECURITY_EFFECTIVE_ONLY = 0x00080000,
        /// <summary>
        /// This has the same value as FILE_FLAG_OPEN_NO_RECALL, so ToString may print either name
        /// for 0x00100000.
        /// </summary>
        SECURITY_SQOS_PRESENT = 0x00100000
    }
}
