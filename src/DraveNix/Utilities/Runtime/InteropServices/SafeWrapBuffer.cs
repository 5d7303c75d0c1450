/*
 * Gives an existing pointer and a caller-stated length a SafeBuffer view without taking ownership,
 * so disposal never frees the memory.
 */
using System;
using System.Runtime.ConstrainedExecution;
using System.Security;

namespace DraveNix.Utilities.Runtime.InteropServices
{
    public class SafeWrapBuffer : SafeMarshalBuffer
    {
        public static SafeWrapBuffer Wrap(IntPtr ptr, int size)
        {
            var buffer = new SafeWrapBuffer();
            buffer.SetHandle(ptr);
            // A negative size converts to a very large ulong, so callers must pass the real byte
            // count.
            buffer.Initialize((ulong)size);
            return buffer;
        }

        protected SafeWrapBuffer() : base(false)
        { }

        /// <summary>
        /// Release the <see cref="System.Runtime.InteropServices.SafeHandle"/>.
        /// </summary>
        /// <returns>True if success.</returns>
        [SecurityCritical]
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.MayFail)]
        protected override bool ReleaseHandle()
        {
            return true;
        }
    }
}
