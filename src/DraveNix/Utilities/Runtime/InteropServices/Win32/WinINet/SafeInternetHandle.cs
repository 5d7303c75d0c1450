/*
 * Wraps a WinINet handle so the runtime closes it with InternetCloseHandle when it is released,
 * while zero and -1 count as invalid and are not closed. OrNull turns a null reference into a
 * non-owning zero handle for calls that accept one.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace DraveNix.Utilities.Runtime.InteropServices.Win32.WinINet
{
    /// <summary>
    /// WinINet のインターネットハンドル (HINTERNET) です。解放時に InternetCloseHandle を呼び出します。
    /// </summary>
    public class SafeInternetHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        /// <summary>
        /// P/Invoke の戻り値として生成されます。
        /// </summary>
        public SafeInternetHandle() : base(true) { }

        internal SafeInternetHandle(IntPtr handle, bool ownsHandle) : base(ownsHandle)
        {
            SetHandle(handle);
        }

        /// <summary>
        /// Only zero counts as null here; -1 is also invalid, but IsNull returns false for it.
        /// </summary>
        public bool IsNull() => handle == IntPtr.Zero;

        protected override bool ReleaseHandle()
        {
            return InternetCloseHandle(handle);
        }

        [DllImport("wininet.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool InternetCloseHandle(IntPtr hInternet);
    }

    public static class SafeInternetHandleExtensions
    {
        /// <summary>
        /// null のときは NULL ハンドル (プロセス全体の設定を表す) を返します。
        /// </summary>
        public static SafeInternetHandle OrNull(this SafeInternetHandle hInternet)
        {
            // The zero handle is not owned, so disposing it never reaches ReleaseHandle.
            return hInternet ?? new SafeInternetHandle(IntPtr.Zero, false);
        }
    }
}
