/*
 * Static helpers that sit beside System.Runtime.InteropServices.Marshal: word packing for 32-bit
 * values, char-set resolution, HRESULT and last-Win32-error handling, sizing, array and string
 * copying to unmanaged memory, and shortcuts to the safe buffer classes. Array copies pick a
 * MarshalOperations instance by element type and hand the work to it. The type comes either at run
 * time from the array or statically from the generic parameter. For the same non-null text and any
 * char set WriteString accepts, SizeOfString gives the byte count WriteString writes. The global
 * and local buffers' ReleaseHandle overrides wrap their free calls in RestoreLastWin32Error so the
 * thread's last error survives the release.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using DraveNix.Utilities.Runtime.InteropServices.ComTypes;
using DraveNix.Utilities.Runtime.InteropServices.Operations;
using DraveNix.Utilities.Runtime.InteropServices.Win32;
using DraveNix.Utilities.Runtime.InteropServices.Win32.WinBase;
using DraveNix.Utilities.Runtime.InteropServices.Win32.WinError;

namespace DraveNix.Utilities.Runtime.InteropServices
{
    public static class MarshalExtensions
    {
        /// <summary>
        /// Besides its name, this value serves as the 16-bit shift count in HiWord and MakeDword.
        /// </summary>
        public const int VARIANT_SIZE = 16;
        public const int LOCALE_SYSTEM_DEFAULT = 0x800;

        /// <summary>
        /// Returns bits 16 to 31 of n as a value from 0 to 0xFFFF; the mask after the arithmetic
        /// shift drops copied sign bits, so 0x12345678 gives 0x1234 and -1 gives 0xFFFF.
        /// </summary>
        public static int HiWord(int n)
        {
            return n >> VARIANT_SIZE & 0xFFFF;
        }

        public static int HiWord(long n)
        {
            // The cast keeps only the low 32 bits of n, so bits above 31 never reach the result.
            return HiWord((int)n);
        }

        public static int HiWord(this IntPtr n)
        {
            // IntPtr.ToInt32 throws OverflowException in a 64-bit process when the value does not
            // fit in an int, so callers must pass pointer values within that range.
            return HiWord(n.ToInt32());
        }

        public static int LoWord(int n)
        {
            // Keeps bits 0 to 15, so 0x12345678 gives 0x5678.
            return n & 0xFFFF;
        }

        public static int LoWord(long n)
        {
            return LoWord((int)n);
        }

        public static int LoWord(this IntPtr n)
        {
            return LoWord(n.ToInt32());
        }

        public static int MakeDword(int loWord, int hiWord)
        {
            // Masks each half to 16 bits before packing, so MakeDword(0x5678, 0x1234) is
            // 0x12345678; a high word of 0x8000 or more sets the sign bit and gives a negative
            // int.
            return loWord & 0xFFFF | (hiWord & 0xFFFF) << VARIANT_SIZE;
        }

        public static IntPtr MakeIntPtr(int loWord, int hiWord)
        {
            // The IntPtr(int) constructor sign-extends in a 64-bit process, so a high word of
            // 0xFFFF yields a pointer with all upper bits set.
            return new IntPtr(MakeDword(loWord, hiWord));
        }

        public static CharSet NormalizeCharSet(CharSet charSet = CharSet.Auto)
        {
            // Auto becomes Ansi when the default char is one byte and Unicode when it is two;
            // other requested values, and Auto on a platform reporting neither size, come back
            // unchanged.
            if (charSet == CharSet.Auto)
            {
                switch (Marshal.SystemDefaultCharSize)
                {
                    case 1:
                        return CharSet.Ansi;
                    case 2:
                        return CharSet.Unicode;
                }
            }

            return charSet;
        }

        public static void ThrowExceptionForHR(int errorCode, System.Runtime.InteropServices.ComTypes.EXCEPINFO excepInfo, object unknown)
        {
            // For DISP_E_EXCEPTION the exception takes its message and HRESULT from excepInfo, so
            // its code is scode rather than errorCode; every other code goes down the IErrorInfo
            // path.
            if (errorCode == ErrorCodes.DISP_E_EXCEPTION)
            {
                throw new COMException(excepInfo.bstrDescription, excepInfo.scode);
            }

            ThrowExceptionForHR(errorCode, unknown);
        }

        public static void ThrowExceptionForHR(int errorCode, object unknown)
        {
            // Error info is attached only when the object implements ISupportErrorInfo and answers
            // S_OK for the IErrorInfo interface ID; otherwise the HRESULT alone is thrown.
            if (unknown is DraveNix.Utilities.Runtime.InteropServices.ComTypes.OAIdl.ISupportErrorInfo supportErrorInfo)
            {
                var guid = typeof(DraveNix.Utilities.Runtime.InteropServices.ComTypes.OAIdl.IErrorInfo).GUID;
                if (supportErrorInfo.InterfaceSupportsErrorInfo(ref guid) == Win32Consts.S_OK)
                {
                    // Marshal.ThrowExceptionForHR throws only for failure codes, so a success
                    // errorCode returns quietly from either branch.
                    Marshal.ThrowExceptionForHR(errorCode, Marshal.GetComInterfaceForObject(unknown, typeof(DraveNix.Utilities.Runtime.InteropServices.ComTypes.OAIdl.IErrorInfo)));
                    return;
                }
            }

            Marshal.ThrowExceptionForHR(errorCode);
        }

        public static int GetHRForLastWin32Error(int lastWin32Error)
        {
            // Negative values already carry the failure bit and pass through unchanged; others
            // keep their low 16 bits under the Win32 facility, so 5 becomes 0x80070005 and 0
            // becomes 0x80070000.
            if (lastWin32Error < 0)
            {
                return lastWin32Error;
            }

            return lastWin32Error & 0xFFFF | unchecked((int)0x80070000);
        }

        public static bool HasLastWin32Error()
        {
            // Marshal.GetLastWin32Error reports the code saved after the latest P/Invoke declared
            // with SetLastError, so the result reflects only such calls.
            return Marshal.GetLastWin32Error() != 0;
        }

        public static void SetLastWin32Error(int error)
        {
            DraveNix.Utilities.Runtime.InteropServices.Win32.WinBase.Kernel32Methods.SetLastError(error);
        }

        public static IDisposable RestoreLastWin32Error()
        {
            // Captures the current last error and returns a disposable that writes it back, so a
            // native call made inside a using block cannot replace the code a caller reads
            // afterward.
            return RestoreLastWin32Error(Marshal.GetLastWin32Error());
        }

        public static IDisposable RestoreLastWin32Error(int error)
        {
            var disposable = new EventDisposable();
            // The lambda closes over error, so the restored value is the one captured here,
            // whatever native calls run in between.
            disposable.Disposed += (sender, e) => SetLastWin32Error(error);
            return disposable;
        }

        public static void ThrowExceptionForLastWin32Error()
        {
            // Throws unconditionally; the buffers' Wrap methods rely on it never returning.
            throw new WindowsException();
        }

        public static void TryThrowExceptionForLastWin32Error()
        {
            if (HasLastWin32Error())
            {
                ThrowExceptionForLastWin32Error();
            }
        }

        public static int SizeOf(object structure)
        {
            if (structure == null)
            {
                throw new ArgumentNullException("structure");
            }

            return SizeOf(structure.GetType());
        }

        public static int SizeOf(Type type)
        {
            // char is sized by the platform's default char size, one or two bytes, not by the
            // value Marshal.SizeOf gives for char; every other type goes to Marshal.SizeOf.
            if (type == typeof(char))
            {
                return Marshal.SystemDefaultCharSize;
            }

            return Marshal.SizeOf(type);
        }

        public static int SizeOf<T>()
        {
            return SizeOf(typeof(T));
        }

        public static void Copy(Array source, int startIndex, IntPtr destination, int length)
        {
            Copy(source, startIndex, destination, length, false);
        }

        public static void Copy<T>(T[] source, int startIndex, IntPtr destination, int length)
        {
            Copy(source, startIndex, destination, length, false);
        }

        public static void Copy(Array source, int startIndex, IntPtr destination, int length, bool fDeletedOld)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            // The element type is read from the array at run time, and fDeletedOld is forwarded
            // unchanged; the shorter overloads pass false.
            MarshalOperations.GetDefault(source.GetType().GetElementType())
                .WriteArray(source, startIndex, destination, length, fDeletedOld);
        }

        public static void Copy<T>(T[] source, int startIndex, IntPtr destination, int length, bool fDeletedOld)
        {
            // Operations come from T at compile time rather than from the array, and there is no
            // null check of source here.
            MarshalOperations<T>.Default
                .WriteArray(source, startIndex, destination, length, fDeletedOld);
        }

        public static void Copy(IntPtr source, Array destination, int startIndex, int length)
        {
            if (destination == null)
            {
                throw new ArgumentNullException("destination");
            }

            // Reading mirrors the write path: the destination array's element type picks the
            // operations that fill it from index startIndex.
            MarshalOperations.GetDefault(destination.GetType().GetElementType())
                .ReadArray(source, destination, startIndex, length);
        }

        public static void Copy<T>(IntPtr source, T[] destination, int startIndex, int length)
        {
            MarshalOperations<T>.Default
                .ReadArray(source, destination, startIndex, length);
        }

        public static void DestroyStructures<T>(IntPtr ptr, int length)
        {
            MarshalOperations<T>.Default.DestroyArray(ptr, length);
        }

        public static void DestroyStructures(Type structureType, IntPtr ptr, int length)
        {
            // Primitive element types return at once without reaching the operations object; the
            // generic overload has no such shortcut and always calls DestroyArray.
            if (structureType.IsPrimitive)
            {
                return;
            }

            MarshalOperations.GetDefault(structureType).DestroyArray(ptr, length);
        }

        public static Array PtrToStructureArray(IntPtr ptr, Type elementType, int count)
        {
            // Reads count consecutive elements from ptr into a new array; element size and layout
            // come from the MarshalOperations chosen for elementType.
            Array array = Array.CreateInstance(elementType, count);
            Copy(ptr, array, 0, array.Length);
            return array;
        }

        public static T[] PtrToStructureArray<T>(IntPtr ptr, int count)
        {
            var array = new T[count];
            Copy(ptr, array, 0, array.Length);
            return array;
        }

        public static int WriteString(IntPtr ptr, int offset, string text, CharSet charSet)
        {
            // Returns the bytes written, terminator included; CharSet.None and any other unlisted
            // value throw InvalidOperationException.
            switch (charSet)
            {
                case CharSet.Auto:
                    return WriteStringAuto(ptr, offset, text);

                case CharSet.Ansi:
                    return WriteStringAnsi(ptr, offset, text);

                case CharSet.Unicode:
                    return WriteStringUni(ptr, offset, text);

                default:
                    throw new InvalidOperationException();
            }
        }

        public static int WriteStringAuto(IntPtr ptr, int offset, string text)
        {
            if (Marshal.SystemDefaultCharSize == 2)
            {
                return WriteStringUni(ptr, offset, text);
            }

            return WriteStringAnsi(ptr, offset, text);
        }

        /// <summary>
        /// Encodes with Encoding.Default and appends one zero byte, so "abc" in a single-byte code
        /// page writes 4 bytes; null writes nothing and returns 0. The caller must provide
        /// SizeOfStringAnsi bytes of room at ptr + offset.
        /// </summary>
        public static int WriteStringAnsi(IntPtr ptr, int offset, string text)
        {
            if (text == null)
            {
                return 0;
            }

            IntPtr destination = ptr + offset;
            byte[] bytes = Encoding.Default.GetBytes(text);
            Marshal.Copy(bytes, 0, destination, bytes.Length);
            destination += bytes.Length;
            Marshal.WriteByte(destination, (byte)0);
            return bytes.Length + 1;
        }

        /// <summary>
        /// Copies UTF-16 code units plus a two-byte terminator, so "abc" writes 8 bytes; a
        /// surrogate pair counts as two units.
        /// </summary>
        public static int WriteStringUni(IntPtr ptr, int offset, string text)
        {
            if (text == null)
            {
                return 0;
            }

            IntPtr destination = ptr + offset;
            char[] chars = text.ToCharArray();
            Marshal.Copy(chars, 0, destination, chars.Length);
            destination += chars.Length * 2;
            Marshal.WriteInt16(destination, 0, 0);
            return (chars.Length + 1) * 2;
        }

        public static string PtrToString(IntPtr ptr, CharSet charSet)
        {
            switch (charSet)
            {
                case CharSet.Auto:
                    return Marshal.PtrToStringAuto(ptr);

                case CharSet.Ansi:
                    return Marshal.PtrToStringAnsi(ptr);

                case CharSet.Unicode:
                    return Marshal.PtrToStringUni(ptr);

                default:
                    throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// length counts characters, not bytes.
        /// </summary>
        public static string PtrToString(IntPtr ptr, int length, CharSet charSet)
        {
            switch (charSet)
            {
                case CharSet.Auto:
                    return Marshal.PtrToStringAuto(ptr, length);

                case CharSet.Ansi:
                    return Marshal.PtrToStringAnsi(ptr, length);

                case CharSet.Unicode:
                    return Marshal.PtrToStringUni(ptr, length);

                default:
                    throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// The returned memory belongs to the caller and must be freed with Marshal.FreeHGlobal.
        /// </summary>
        public static IntPtr StringToHGlobal(string s, CharSet charSet)
        {
            switch (charSet)
            {
                case CharSet.Auto:
                    return Marshal.StringToHGlobalAuto(s);

                case CharSet.Ansi:
                    return Marshal.StringToHGlobalAnsi(s);

                case CharSet.Unicode:
                    return Marshal.StringToHGlobalUni(s);

                default:
                    throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// The returned memory belongs to the caller and must be freed with Marshal.FreeCoTaskMem.
        /// </summary>
        public static IntPtr StringToCoTaskMem(string s, CharSet charSet)
        {
            switch (charSet)
            {
                case CharSet.Auto:
                    return Marshal.StringToCoTaskMemAuto(s);

                case CharSet.Ansi:
                    return Marshal.StringToCoTaskMemAnsi(s);

                case CharSet.Unicode:
                    return Marshal.StringToCoTaskMemUni(s);

                default:
                    throw new InvalidOperationException();
            }
        }

        public static int SizeOfString(string target, CharSet charSet)
        {
            // The null check comes before the switch, so null returns 0 even for a char set that
            // would otherwise throw.
            if (target == null)
            {
                return 0;
            }
            
            switch (charSet)
            {
                case CharSet.Auto:
                    return SizeOfStringAuto(target);

                case CharSet.Ansi:
                    return SizeOfStringAnsi(target);

                case CharSet.Unicode:
                    return SizeOfStringUni(target);

                default:
                    throw new InvalidOperationException();
            }
        }

        public static int SizeOfStringAuto(string target)
        {
            if (Marshal.SystemDefaultCharSize == 2)
            {
                return SizeOfStringUni(target);
            }

            return SizeOfStringAnsi(target);
        }

        public static int SizeOfStringAnsi(string target)
        {
            if (target == null)
            {
                return 0;
            }

            // The count starts at 1 for the terminator; an empty string skips encoding and needs
            // only that byte.
            int result = 1;
            if (target.Length > 0)
            {
                result += Encoding.Default.GetByteCount(target);
            }

            return result;
        }

        public static int SizeOfStringUni(string target)
        {
            if (target == null)
            {
                return 0;
            }

            // For "abc" this is (3 + 1) * 2 = 8 bytes, the same count WriteStringUni returns.
            return (target.Length + 1) * 2;
        }

        public static SafeCoTaskMemBuffer AllocCoTaskMemBuffer(int cb)
        {
            return SafeCoTaskMemBuffer.Alloc(cb);
        }

        /// <summary>
        /// Returns a SafeLocalBuffer, whose Alloc takes memory from Marshal.AllocHGlobal.
        /// </summary>
        public static SafeLocalBuffer AllocHGlobalBuffer(int cb)
        {
            return SafeLocalBuffer.Alloc(cb);
        }

        /// <summary>
        /// The wrapper does not own ptr, so disposing it leaves the memory alone.
        /// </summary>
        public static SafeWrapBuffer WrapBuffer(IntPtr ptr, int size)
        {
            return SafeWrapBuffer.Wrap(ptr, size);
        }

        public static void AddRefComObject(object com)
        {
            // Null and non-COM objects are ignored.
            if (com != null && Marshal.IsComObject(com))
            {
                var ptr = Marshal.GetIUnknownForObject(com);
                if (ptr != IntPtr.Zero)
                {
                    // The pointer from GetIUnknownForObject carries its own reference, which the
                    // finally releases, so only the effect of GetObjectForIUnknown lasts; its
                    // return value is discarded.
                    try
                    {
                        // AddRef COM object
                        Marshal.GetObjectForIUnknown(ptr);
                    }
                    finally
                    {
                        // Release IUnknown
                        Marshal.Release(ptr);
                    }
                }
            }
        }
    }
}
