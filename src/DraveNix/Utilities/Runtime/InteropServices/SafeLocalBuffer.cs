/*
 * Wraps memory from Marshal.AllocHGlobal in a SafeBuffer and frees it with Marshal.FreeHGlobal.
 * Wrap reads the size of an existing block with LocalSize, which matches because AllocHGlobal
 * allocates through LocalAlloc on Windows. When LocalSize returns 0, Wrap throws from the last
 * error. ReleaseHandle keeps the thread's last error across the free.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using DraveNix.Utilities.Runtime.InteropServices.Win32.WinBase;

namespace DraveNix.Utilities.Runtime.InteropServices
{
    /// <summary>
    /// LocalAlloc 呼出によるメモリ割当を用いた安全なバッファを提供します。
    /// </summary>
    public class SafeLocalBuffer : SafeMarshalBuffer
    {
        static class NativeMethods
        {
            /// <summary>
            /// 割り当ての現在のサイズを取得します。
            /// </summary>
            /// <param name="hMem">
            /// 割り当てのハンドル。 このオブジェクトは、 LocalAlloc関数からの戻り
            /// 値でなければなりません。
            /// NULL 値を指定すると、失敗の原因となります。
            /// </param>
            /// <returns>
            /// 割り当ての現在のサイズ (バイト単位)、または hMem がファイル マッピン
            /// グ オブジェクトとして有効でない場合は 0 を指定します。 拡張エラー情報を
            /// 取得するには、GetLastError 関数を呼び出します。
            /// </returns>
            /// <remarks>https://learn.microsoft.com/en-us/windows/win32/api/winbase/nf-winbase-localsize</remarks>
            [DllImport("kernel32", SetLastError = true)]
            public static extern IntPtr LocalSize(IntPtr hMem);
        }

        /// <summary>
        /// NULL を表すインスタンスを取得します。
        /// </summary>
        public static new SafeLocalBuffer InvalidHandle { get { return new SafeLocalBuffer(IntPtr.Zero, true); } }

        /// <summary>
        /// 指定したサイズでメモリ割当を行ったインスタンスを取得します。
        /// </summary>
        /// <param name="size">要求するバイト数。</param>
        /// <returns>割当結果を表すインスタンス。</returns>
        /// <exception cref="OutOfMemoryException">確保に失敗した。</exception>
        public static SafeLocalBuffer Alloc(int size)
        {
            var buffer = new SafeLocalBuffer();

            // Marshal.AllocHGlobal throws OutOfMemoryException itself, so no zero check follows;
            // it runs before the constrained region, which protects only the handoff to the
            // buffer.
            var ptr = Marshal.AllocHGlobal(size);

            RuntimeHelpers.PrepareConstrainedRegions();
            try { }
            finally
            {
                buffer.SetHandle(ptr);
                // The uint cast bounds the recorded length to 0 through uint.MaxValue, as in the
                // other buffers.
                buffer.Initialize((ulong)(uint)size);
            }

            return buffer;
        }

        /// <summary>
        /// 指定したポインタのサイズで既存のポインタをラップしたインスタンスを生成します。
        /// </summary>
        /// <param name="ptr">元となるポインタ。</param>
        /// <param name="ownsHandle">所有権を含めるかどうか。</param>
        public static SafeLocalBuffer Wrap(IntPtr ptr, bool ownsHandle = true)
        {
            if (ptr == IntPtr.Zero)
            {
                return InvalidHandle;
            }

            var size = NativeMethods.LocalSize(ptr);
            // LocalSize returns 0 on failure, and the throw helper never returns, so no buffer is
            // built.
            if (size == IntPtr.Zero)
            {
                MarshalExtensions.ThrowExceptionForLastWin32Error();
            }

            var buffer = new SafeLocalBuffer(ptr, ownsHandle);
            buffer.Initialize((ulong)size.ToInt64());

            return buffer;
        }
        
        protected SafeLocalBuffer() : base(ownsHandle: true)
        {

        }

        protected SafeLocalBuffer(IntPtr initialValue, bool ownsHandle) : base(ownsHandle: ownsHandle)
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
            // ハンドルを開放する
            using (MarshalExtensions.RestoreLastWin32Error())
            {
                Marshal.FreeHGlobal(handle);
            }
            // Always reports success; the result of the free is not checked.
            return true;
        }
    }
}
