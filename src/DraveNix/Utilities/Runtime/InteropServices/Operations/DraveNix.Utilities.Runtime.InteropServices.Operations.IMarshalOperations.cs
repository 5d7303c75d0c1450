/*
 * Contract for copying element ranges between a managed array and native memory and for destroying
 * native copies. The generic form adds typed overloads for T[] on top of the untyped Array methods
 * it inherits, so one implementation serves both kinds of caller.
 */
using System;

namespace DraveNix.Utilities.Runtime.InteropServices.Operations
{
    public interface IMarshalOperations
    {
        void ReadArray(IntPtr source, Array destination, int startIndex, int length);
        void WriteArray(Array source, int startIndex, IntPtr destination, int length, bool fDeleteOld);
        void DestroyArray(IntPtr ptr, int length);
    }
    public interface IMarshalOperations<T> : IMarshalOperations
    {
        void ReadArray(IntPtr source, T[] destination, int startIndex, int length);
        void WriteArray(T[] source, int startIndex, IntPtr destination, int length, bool fDeleteOld);
    }
}
