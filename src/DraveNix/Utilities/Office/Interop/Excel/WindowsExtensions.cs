/*
 * Exposes Excel's Windows collection as a typed sequence. Each item is cast to Window lazily, so
 * an item of another type throws only when it is reached.
 */
using Microsoft.Office.Interop.Excel;
using System.Collections.Generic;
using System.Linq;

namespace DraveNix.Utilities.Office.Interop.Excel
{
    public static class WindowsExtensions
    {
        public static IEnumerable<Window> ToEnumerable(this Microsoft.Office.Interop.Excel.Windows windows)
        {
            return windows.Cast<Window>();
        }
    }
}
