/*
 * Wraps GlobalAlloc memory in a SafeBuffer. Alloc requests a fixed block and records the requested
 * size, Wrap adopts an existing block with the size GlobalSize reports, and ReleaseHandle frees it
 * with GlobalFree. The native calls set the last error, which Wrap turns into an exception through
 * MarshalExtensions and which ReleaseHandle restores to its earlier value.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security.Permissions;
using DraveNix.Utilities.Runtime.InteropServices.Win32;
using DraveNix.Utilities.Runtime.InteropServices.Win32.WinBase;

namespace DraveNix.Utilities.Runtime.InteropServices
{
    /// <summary>
    /// GlobalAlloc 呼出によるメモリ割当を用いた安全なバッファを提供します。
    /// </summary>
    public class SafeGlobalBuffer : SafeMarshalBuffer
    {
        /// <summary>
        /// SetLastError on each import lets Marshal.GetLastWin32Error see the failure code after a
        /// call.
        /// </summary>
        static class NativeMethods
        {
            /// <summary>
            /// 指定したサイズでヒープから移動可能なメモリ ブロックを割り当てます。
            /// </summary>
            /// <param name="uFlags">メモリ割り当ての方法を指定するオブジェクト。このパラメーターには、次の値に示すフラグを指定できます。</param>
            /// <param name="dwBytes">割り当てるバイト数。</param>
            /// <returns>成功の場合、新しく割り当てられたメモリ オブジェクトのハンドル。それ以外の場合は NULL。</returns>
            /// <remarks>https://learn.microsoft.com/en-us/windows/win32/api/winbase/nf-winbase-globalalloc</remarks>
            [DllImport("kernel32", SetLastError = true)]
            public static extern IntPtr GlobalAlloc(uint uFlags, IntPtr dwBytes);

            /// <summary>
            /// 指定したグローバル メモリ オブジェクトのサイズをバイト単位で取得します。
            /// </summary>
            /// <param name="hMem">グローバル メモリ オブジェクトのハンドル。</param>
            /// <returns>成功の場合、メモリ オブジェクトのサイズ。</returns>
            /// <remarks>https://learn.microsoft.com/en-us/windows/win32/api/winbase/nf-winbase-globalsize</remarks>
            [DllImport("kernel32", SetLastError = true)]
            public static extern IntPtr GlobalSize(IntPtr hMem);

            /// <summary>
            /// 指定した GlobalAlloc、または GlobalReAlloc 関数でグローバル メモリー オブジェクトを開放します。
            /// </summary>
            /// <param name="hMem">グローバル メモリー オブジェクトのハンドル。</param>
            /// <returns>成功の場合、NULL。</returns>
            /// <remarks>https://learn.microsoft.com/en-us/windows/win32/api/winbase/nf-winbase-globalfree</remarks>
            [DllImport("kernel32", SetLastError = true)]
            public static extern IntPtr GlobalFree(IntPtr hMem);
        }

        /// <summary>
        /// NULL を表すインスタンスを取得します。
        /// </summary>
        public static new SafeGlobalBuffer InvalidHandle { get { return new SafeGlobalBuffer(IntPtr.Zero, true); } }

        /// <summary>
        /// 指定したサイズでメモリ割当を行ったインスタンスを取得します。
        /// </summary>
        /// <param name="size">要求するバイト数。</param>
        /// <returns>割当結果を表すインスタンス。</returns>
        /// <exception cref="OutOfMemoryException">確保に失敗した。</exception>
        public static SafeGlobalBuffer Alloc(int size)
        {
            var buffer = new SafeGlobalBuffer();

            RuntimeHelpers.PrepareConstrainedRegions();
            try { }
            finally
            {
                // Flags 0 is GMEM_FIXED, so the returned handle is itself the usable pointer; the
                // int size is sign-extended into IntPtr, while Initialize records it through uint.
                buffer.SetHandle(NativeMethods.GlobalAlloc(0, new IntPtr(size)));
                buffer.Initialize((ulong)(uint)size);
            }

            // GlobalAlloc signals failure by returning NULL instead of throwing; a zero handle is
            // invalid for SafeHandle, so the abandoned buffer never reaches ReleaseHandle.
            if (buffer.DangerousGetHandle() == IntPtr.Zero)
            {
                throw new OutOfMemoryException("Cannot allocate GlobalAlloc: " + size);
            }

            return buffer;
        }

        /// <summary>
        /// 指定したポインタのサイズで既存のポインタをラップしたインスタンスを生成します。
        /// </summary>
        /// <param name="ptr">元となるポインタ。</param>
        /// <param name="ownsHandle">所有権を含めるかどうか。</param>
        public static SafeGlobalBuffer Wrap(IntPtr ptr, bool ownsHandle = true)
        {
            // A zero pointer yields a new invalid instance instead of an exception.
            if (ptr == IntPtr.Zero)
            {
                return InvalidHandle;
            }

            var size = NativeMethods.GlobalSize(ptr);

            // GlobalSize returns 0 on failure; ThrowExceptionForLastWin32Error always throws, so
            // no buffer is built for such a pointer.
            if (size == IntPtr.Zero)
            {
                MarshalExtensions.ThrowExceptionForLastWin32Error();
            }

            var buffer = new SafeGlobalBuffer(ptr, ownsHandle);
            // The recorded length is the block's size as the heap reports it, not a size supplied
            // by the caller.
            buffer.Initialize((ulong)size.ToInt64());

            return buffer;
        }

        protected SafeGlobalBuffer() : base(ownsHandle: true)
        {

        }

        protected SafeGlobalBuffer(IntPtr initialValue, bool ownsHandle) : base(ownsHandle: ownsHandle)
        {
            SetHandle(initialValue);
        }

        /// <summary>
        /// Release the <see cref="SafeHandle"/>.
        /// </summary>
        /// <returns>True if success.</returns>
        [ResourceExposure(ResourceScope.Machine)]
        [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.MayFail)]
        protected override bool ReleaseHandle()
        {
            // GlobalFree sets the last error, and restoring it on dispose keeps Dispose or
            // finalization from changing the code a caller reads afterward.
            using (MarshalExtensions.RestoreLastWin32Error())
            {
                // GlobalFree returns NULL on success and the handle on failure, so a non-NULL
                // result reports a failed release; a zero handle counts as released.
                if (handle != IntPtr.Zero && NativeMethods.GlobalFree(handle) != IntPtr.Zero)
                {
                    return false;
                }

                return true;
            }
        }
    }
}
