/*
 * Turns Excel's untyped ProtectedViewWindows collection into a typed sequence with a lazy Cast, so
 * each item is cast only when enumerated.
 */
using System.Collections.Generic;
using System.Linq;

namespace DraveNix.Utilities.Office.Interop.Excel
{
    using Excel = Microsoft.Office.Interop.Excel;

    public static class ProtectedViewWindowsExtensions
    {
        public static IEnumerable<Excel.ProtectedViewWindow> ToEnumerable(this Excel.ProtectedViewWindows windows)
        {
            return windows.Cast<Excel.ProtectedViewWindow>();
        }
    }
}
