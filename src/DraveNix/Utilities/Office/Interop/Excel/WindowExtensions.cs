/*
 * Reads a window's workbook, active sheet and handle without throwing for a null window or for the
 * COM error code the NOTE describes. The Parent and ActiveSheet reads turn that code into null and
 * rethrow every other COMException. The handle is read late-bound through IDispatch by dispatch
 * id. A window object lacking that member gives zero, and any other failed result goes to
 * ThrowExceptionForHR with the exception info the call filled in.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Runtime.InteropServices;
using DraveNix.Utilities.Runtime.InteropServices;
using DraveNix.Utilities.Runtime.InteropServices.ComTypes;
using DraveNix.Utilities.Runtime.InteropServices.ComTypes.OAIdl;

namespace DraveNix.Utilities.Office.Interop.Excel
{
    public static class WindowExtensions
    {
        public static Workbook GetWorkbook(this Window window)
        {
            if (window is null)
            {
                return null;
            }

            try
            {
                return (Workbook)window.Parent;
            }
            catch (COMException comExc)
            {
                if (comExc.ErrorCode == unchecked((int)0x800A01A8))
                {
                    // NOTE 211019: exception - Excel.Application が存在しない状態の、親取得
                    return null;
                }
                else
                {
                    throw;
                }
            }
        }

        public static object GetActiveSheet(this Window window)
        {
            if (window is null)
            {
                return null;
            }

            try
            {
                return window.ActiveSheet;
            }
            catch (COMException comExc)
            {
                if (comExc.ErrorCode == unchecked((int)0x800A01A8))
                {
                    return null;
                }
                else
                {
                    throw;
                }
            }
        }

        public static Worksheet GetActiveWorksheet(this Window window)
        {
            // No null check is needed here. A null window gives null from GetActiveSheet, and
            // ToWorksheet turns null, a chart or any other non-worksheet into null.
            return WorksheetExtensions.ToWorksheet(window.GetActiveSheet());
        }

        // NOTE 211019: patch - 静的 COM への依存を排除するため、IDispatch.GetProperty を使用
        public static nint GetHwnd(this Window window)
        {
            if (window is null)
            {
                return IntPtr.Zero;
            }

            var output = new OptionalOut<int>();
            var exceptionInfo = new OptionalOut<System.Runtime.InteropServices.ComTypes.EXCEPINFO>();
            // The property is received as an int and widened to nint on return.
            var hr = ((IDispatch)window).TryGetProperty(/* Window.Hwnd */ 1950, null, output, exceptionInfo);
            if (HResult.Succeeded(hr))
            {
                return output.Result;
            }

            // DISP_E_MEMBERNOTFOUND
            if (hr == unchecked((int)0x80020003))
            {
                return IntPtr.Zero;
            }
            else
            {
                // The return below is reached only if this call comes back without throwing.
                MarshalExtensions.ThrowExceptionForHR(hr, exceptionInfo.Result, window);
                return IntPtr.Zero;
            }
        }
    }
}
