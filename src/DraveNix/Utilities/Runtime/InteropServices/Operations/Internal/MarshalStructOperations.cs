/*
 * Provides one MarshalOperations<T> class per primitive element type plus a generic one for
 * structures, each copying a run of elements between a managed array and unmanaged memory. The
 * primitive classes forward to Marshal.Copy; the unsigned types and SByte first view their array
 * as the same-size signed or Byte array, because Marshal.Copy has overloads only for those.
 * MarshalStructOperations<T> instead steps through memory one element at a time with
 * PtrToStructure and StructureToPtr. Unlike the primitive classes, it also overrides DestroyArray
 * to free what the elements refer to.
 */
using System;
using System.Runtime.InteropServices;

namespace DraveNix.Utilities.Runtime.InteropServices.Operations.Internal
{
    class MarshalUIntPtrOperations : MarshalOperations<UIntPtr>
    {
        public override void ReadArray(IntPtr source, UIntPtr[] destination, int startIndex, int length)
        {
            // Convert casts the same UIntPtr[] to IntPtr[] without copying, which the runtime
            // allows for same-size elements, so Marshal.Copy writes straight into the caller's
            // array with every value's bits unchanged.
            var dest = Convert<IntPtr>(destination);
            Marshal.Copy(source, dest, startIndex, length);
        }

        public override void WriteArray(UIntPtr[] source, int startIndex, IntPtr destination, int length, bool fDeleteOld)
        {
            // fDeleteOld is ignored here and in every primitive class, since plain numbers own
            // nothing to free.
            Marshal.Copy(Convert<IntPtr>(source), startIndex, destination, length);
        }

    }

    class MarshalUShortOperations : MarshalOperations<UInt16>
    {
        public override void ReadArray(IntPtr source, UInt16[] destination, int startIndex, int length)
        {
            // Same reinterpretation as for UIntPtr: a stored 0xFFFF is written as Int16 -1 through
            // dest and read back as 65535 through destination.
            var dest = Convert<Int16>(destination);
            Marshal.Copy(source, dest, startIndex, length);
        }

        public override void WriteArray(UInt16[] source, int startIndex, IntPtr destination, int length, bool fDeleteOld)
        {
            Marshal.Copy(Convert<Int16>(source), startIndex, destination, length);
        }
    }

    class MarshalULongOperations : MarshalOperations<UInt64>
    {
        public override void ReadArray(IntPtr source, UInt64[] destination, int startIndex, int length)
        {
            var dest = Convert<Int64>(destination);
            Marshal.Copy(source, dest, startIndex, length);
        }

        public override void WriteArray(UInt64[] source, int startIndex, IntPtr destination, int length, bool fDeleteOld)
        {
            Marshal.Copy(Convert<Int64>(source), startIndex, destination, length);
        }
    }

    class MarshalUIntOperations : MarshalOperations<UInt32>
    {
        public override void ReadArray(IntPtr source, UInt32[] destination, int startIndex, int length)
        {
            var dest = Convert<Int32>(destination);
            Marshal.Copy(source, dest, startIndex, length);
        }

        public override void WriteArray(UInt32[] source, int startIndex, IntPtr destination, int length, bool fDeleteOld)
        {
            Marshal.Copy(Convert<Int32>(source), startIndex, destination, length);
        }
    }

    class MarshalSByteOperations : MarshalOperations<SByte>
    {
        public override void ReadArray(IntPtr source, SByte[] destination, int startIndex, int length)
        {
            // SByte has no Marshal.Copy overload, so the array is viewed as Byte[]; an unmanaged
            // byte 0x80 lands in destination as -128.
            var dest = Convert<Byte>(destination);
            Marshal.Copy(source, dest, startIndex, length);
        }

        public override void WriteArray(SByte[] source, int startIndex, IntPtr destination, int length, bool fDeleteOld)
        {
            Marshal.Copy(Convert<Byte>(source), startIndex, destination, length);
        }
    }

    class MarshalCharOperations : MarshalOperations<Char>
    {
        public override void ReadArray(IntPtr source, Char[] destination, int startIndex, int length)
        {
            // Char maps directly to a Marshal.Copy overload, which copies two-byte units with no
            // text decoding.
            Marshal.Copy(source, destination, startIndex, length);
        }

        public override void WriteArray(Char[] source, int startIndex, IntPtr destination, int length, bool fDeleteOld)
        {
            Marshal.Copy(source, startIndex, destination, length);
        }
    }

    class MarshalIntOperations : MarshalOperations<Int32>
    {
        public override void ReadArray(IntPtr source, Int32[] destination, int startIndex, int length)
        {
            // Types with a matching Marshal.Copy overload copy all length elements in one call,
            // and Marshal.Copy does its own range checks on the managed array.
            Marshal.Copy(source, destination, startIndex, length);
        }

        public override void WriteArray(Int32[] source, int startIndex, IntPtr destination, int length, bool fDeleteOld)
        {
            Marshal.Copy(source, startIndex, destination, length);
        }
    }

    class MarshalLongOperations : MarshalOperations<Int64>
    {
        public override void ReadArray(IntPtr source, Int64[] destination, int startIndex, int length)
        {
            Marshal.Copy(source, destination, startIndex, length);
        }

        public override void WriteArray(Int64[] source, int startIndex, IntPtr destination, int length, bool fDeleteOld)
        {
            Marshal.Copy(source, startIndex, destination, length);
        }
    }

    class MarshalFloatOperations : MarshalOperations<Single>
    {
        public override void ReadArray(IntPtr source, Single[] destination, int startIndex, int length)
        {
            Marshal.Copy(source, destination, startIndex, length);
        }

        public override void WriteArray(Single[] source, int startIndex, IntPtr destination, int length, bool fDeleteOld)
        {
            Marshal.Copy(source, startIndex, destination, length);
        }
    }
    class MarshalDoubleOperations : MarshalOperations<Double>
    {
        public override void ReadArray(IntPtr source, Double[] destination, int startIndex, int length)
        {
            Marshal.Copy(source, destination, startIndex, length);
        }

        public override void WriteArray(Double[] source, int startIndex, IntPtr destination, int length, bool fDeleteOld)
        {
            Marshal.Copy(source, startIndex, destination, length);
        }
    }

    class MarshalIntPtrOperations : MarshalOperations<IntPtr>
    {
        public override void ReadArray(IntPtr source, IntPtr[] destination, int startIndex, int length)
        {
            Marshal.Copy(source, destination, startIndex, length);
        }

        public override void WriteArray(IntPtr[] source, int startIndex, IntPtr destination, int length, bool fDeleteOld)
        {
            Marshal.Copy(source, startIndex, destination, length);
        }
    }

    /// <summary>
    /// Serves any T without a primitive class. T must be accepted by Marshal.SizeOf&lt;T&gt;, and
    /// the distance between elements is that unmanaged size, not the managed one.
    /// </summary>
    class MarshalStructOperations<T> : MarshalOperations<T>
    {
        public override void ReadArray(IntPtr source, T[] destination, int startIndex, int length)
        {
            if (destination == null)
                throw new ArgumentNullException("destination");
            if (startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex");
            if (length < 0)
                throw new ArgumentOutOfRangeException("length");
            // Rejects a run past the end before touching memory: with 5 elements, startIndex 3 and
            // length 3, 5 - 3 = 2 is less than 3, so it throws. A startIndex past the end gives a
            // negative difference and throws as well.
            if (destination.Length - startIndex < length)
                throw new ArgumentException("length");

            var ptr = source;
            // Elements are taken to lie back to back at this stride. With size 8 and length 3,
            // reads come from source, source+8 and source+16 into destination[startIndex] through
            // destination[startIndex+2].
            var size = Marshal.SizeOf<T>();
            for (int i = 0; i < length; i++)
            {
                destination[i + startIndex] = Marshal.PtrToStructure<T>(ptr);
                ptr += size;
            }
        }

        public override void WriteArray(T[] source, int startIndex, IntPtr destination, int length, bool fDeleteOld)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            if (startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex");
            if (length < 0)
                throw new ArgumentOutOfRangeException("length");
            if (source.Length - startIndex < length)
                throw new ArgumentException("length");

            var ptr = destination;
            var size = Marshal.SizeOf<T>();
            for (int i = 0; i < length; i++)
            {
                // With fDeleteOld true, StructureToPtr first frees what the old unmanaged element
                // at ptr refers to, so it should be set only when that memory already holds a
                // valid structure.
                Marshal.StructureToPtr<T>(source[startIndex + i], ptr, fDeleteOld);
                ptr += size;
            }
        }

        /// <summary>
        /// Frees the data that each of the length packed elements refers to, but not the block at
        /// ptr itself. Nothing is checked, and a length of 0 does nothing.
        /// </summary>
        public override void DestroyArray(IntPtr ptr, int length)
        {
            var size = Marshal.SizeOf<T>();
            for (int i = 0; i < length; i++)
            {
                Marshal.DestroyStructure<T>(ptr);
                ptr += size;
            }
        }

    }

    class MarshalShortOperations : MarshalOperations<Int16>
    {
        public override void ReadArray(IntPtr source, Int16[] destination, int startIndex, int length)
        {
            Marshal.Copy(source, destination, startIndex, length);
        }

        public override void WriteArray(Int16[] source, int startIndex, IntPtr destination, int length, bool fDeleteOld)
        {
            Marshal.Copy(source, startIndex, destination, length);
        }
    }

    class MarshalByteOperations : MarshalOperations<Byte>
    {
        public override void ReadArray(IntPtr source, Byte[] destination, int startIndex, int length)
        {
            Marshal.Copy(source, destination, startIndex, length);
        }

        public override void WriteArray(Byte[] source, int startIndex, IntPtr destination, int length, bool fDeleteOld)
        {
            Marshal.Copy(source, startIndex, destination, length);
        }
    }

}
