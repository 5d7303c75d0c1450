/*
 * Wraps memory from Marshal.AllocCoTaskMem in a SafeBuffer that frees it with
 * Marshal.FreeCoTaskMem. Alloc sets the handle and the byte length inside a constrained finally
 * block and throws if the handle is zero. Wrap adopts an existing pointer without recording a
 * length.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;

namespace DraveNix.Utilities.Runtime.InteropServices
{
    /// <summary>
    /// COM 呼出規約によるメモリ割当を用いた安全なバッファを提供します。
    /// </summary>
    public class SafeCoTaskMemBuffer : SafeMarshalBuffer
    {
        /// <summary>
        /// NULL を表すインスタンスを取得します。
        /// </summary>
        public static new SafeCoTaskMemBuffer InvalidHandle { get { return new SafeCoTaskMemBuffer(IntPtr.Zero, true); } }

        /// <summary>
        /// 指定したサイズでメモリ割当を行ったインスタンスを取得します。
        /// </summary>
        /// <param name="size">要求するバイト数。</param>
        /// <returns>割当結果を表すインスタンス。</returns>
        public static SafeCoTaskMemBuffer Alloc(int size)
        {
            var buffer = new SafeCoTaskMemBuffer();
            // With an empty try and the work in finally, a thread abort cannot land between
            // allocation and SetHandle and lose the pointer.
            RuntimeHelpers.PrepareConstrainedRegions();
            try { }
            finally
            {
                buffer.SetHandle(Marshal.AllocCoTaskMem(size));
                // The uint cast keeps the recorded length within 0 to uint.MaxValue, and
                // SafeBuffer's Read and Write are bounded by it.
                buffer.Initialize((ulong)(uint)size);
            }

            if (buffer.DangerousGetHandle() == IntPtr.Zero)
            {
                throw new OutOfMemoryException("Cannot allocate HGlobal: " + size);
            }

            return buffer;
        }

        public static SafeCoTaskMemBuffer Wrap(IntPtr ptr, bool ownsHandle = true)
        {
            if (ptr == IntPtr.Zero)
            {
                return InvalidHandle;
            }

            // Initialize is not called here, so SafeBuffer members that need a length throw
            // InvalidOperationException until a caller initializes the buffer.
            return new SafeCoTaskMemBuffer(ptr, ownsHandle);
        }

        protected SafeCoTaskMemBuffer() : base(ownsHandle: true)
        {

        }

        protected SafeCoTaskMemBuffer(IntPtr initialValue, bool ownsHandle) : base(ownsHandle: ownsHandle)
        {
            SetHandle(initialValue);
        }

        /// <summary>
        /// Release the <see cref="SafeHandle"/>.
        /// </summary>
        /// <returns>True if success.</returns>
        [ResourceExposure(ResourceScope.Machine)]
        [SecurityCritical]
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.MayFail)]
        protected override bool ReleaseHandle()
        {
            Marshal.FreeCoTaskMem(handle);
            return true;
        }
    }
}
