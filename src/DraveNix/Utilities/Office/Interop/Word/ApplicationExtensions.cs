/*
 * Reads the active window and the active protected view window of a Word application by late-bound
 * IDispatch property gets. This lets the one COM error raised when no document is open become a
 * null result instead of an exception. Both methods follow the same steps: a null application
 * gives null, and success returns the fetched value. A DISP_E_EXCEPTION whose EXCEPINFO scode
 * equals the fixed code gives null. Any other HRESULT goes to
 * MarshalExtensions.ThrowExceptionForHR.
 */
using Microsoft.Office.Interop.Word;
using DraveNix.Utilities;
using DraveNix.Utilities.Runtime.InteropServices;
using DraveNix.Utilities.Runtime.InteropServices.ComTypes;
using DraveNix.Utilities.Runtime.InteropServices.ComTypes.OAIdl;
using DraveNix.Utilities.Runtime.InteropServices.Win32.WinError;
using EXCEPINFO = System.Runtime.InteropServices.ComTypes.EXCEPINFO;

namespace DraveNix.Utilities.Office.Interop.Word
{
    public static class ApplicationExtensions
    {
        /// <summary>
        /// アクティブなウィンドウオブジェクトを返す
        /// 
        /// ドキュメントが開かれていない場合は null を返す
        /// </summary>
        /// <param name="application">Word アプリケーションオブジェクト</param>
        /// <returns>ウィンドウオブジェクト</returns>
        public static Window GetActiveWindow(this Application application)
        {
            if (application == null)
                return null;
            var value = new OptionalOut<Window>();
            var excepinfo = new OptionalOut<EXCEPINFO>();
            // The property is read by dispatch ID through IDispatch, so a failure comes back as an
            // HRESULT plus exception info that can be inspected here instead of being thrown at
            // once.
            var result = ((IDispatch)application).TryGetProperty<Window>(4, null, value, excepinfo);

            if (HResult.Succeeded(result))
                return value.Result;
            else if (result == ErrorCodes.DISP_E_EXCEPTION && excepinfo.Result.scode == unchecked((int)0x800A1098))
                return null; // ドキュメントが開かれていない
            // Every other failure is handed to ThrowExceptionForHR; the return below is reached
            // only if that call returns without throwing.
            MarshalExtensions.ThrowExceptionForHR(result, excepinfo.Result, application);
            return null;
        }

        /// <summary>
        /// アクティブな保護ビューウィンドウオブジェクトを返す
        /// 
        /// ドキュメントが開かれていない場合は null を返す
        /// </summary>
        /// <param name="application">Word アプリケーションオブジェクト</param>
        /// <returns>保護ビューウィンドウオブジェクト</returns>
        public static ProtectedViewWindow GetActiveProtectedViewWindow(this Application application)
        {
            if (application == null)
                return null;
            var value = new OptionalOut<ProtectedViewWindow>();
            var excepinfo = new OptionalOut<EXCEPINFO>();
            // Same sequence as GetActiveWindow, with dispatch ID 491 and the same no-document
            // scode mapped to null.
            var result = ((IDispatch)application).TryGetProperty<ProtectedViewWindow>(491, null, value, excepinfo);

            if (HResult.Succeeded(result))
                return value.Result;
            else if (result == ErrorCodes.DISP_E_EXCEPTION && excepinfo.Result.scode == unchecked((int)0x800A1098))
                return null; // ドキュメントが開かれていない
            MarshalExtensions.ThrowExceptionForHR(result, excepinfo.Result, application);
            return null;
        }
    }
}
