/*
 * Reads a Word window's native handle through a late-bound IDispatch property get. It returns
 * IntPtr.Zero for a null window or for the one HRESULT the code treats as the protected view case,
 * and throws for other failures.
 */
using Microsoft.Office.Interop.Word;
using System;
using DraveNix.Utilities;
using DraveNix.Utilities.Runtime.InteropServices;
using DraveNix.Utilities.Runtime.InteropServices.ComTypes;
using DraveNix.Utilities.Runtime.InteropServices.ComTypes.OAIdl;
using EXCEPINFO = System.Runtime.InteropServices.ComTypes.EXCEPINFO;

namespace DraveNix.Utilities.Office.Interop.Word
{
    public static class WindowExtensions
    {
        /// <summary>
        /// ウィンドウハンドルを取得する
        /// </summary>
        /// <remarks>
        /// ProtectedViewWindow でこのプロパティを使用すると 0 が返る場合がある
        /// </remarks>
        /// <param name="window">ウィンドウオブジェクト</param>
        /// <returns>ウィンドウハンドル（保護ビューの場合は 0）</returns>
        public static IntPtr GetHwnd(this Window window)
        {
            if (window == null)
                return IntPtr.Zero;
            var value = new OptionalOut<int>();
            var excepinfo = new OptionalOut<EXCEPINFO>();
            // Dispatch ID 39 is read as a 32-bit int and then converted to IntPtr.
            var result = ((IDispatch)window).TryGetProperty<int>(39, null, value, excepinfo);

            if (HResult.Succeeded(result))
                return unchecked((IntPtr)value.Result);
            else if (result == unchecked((int)0x80020003))
                return IntPtr.Zero; // 保護ビュー
            // Reached for any other HRESULT; WindowManager's WindowContext falls back to a caption
            // search whenever this method returns zero.
            MarshalExtensions.ThrowExceptionForHR(result, excepinfo.Result, window);
            return IntPtr.Zero;
        }
    }
}
