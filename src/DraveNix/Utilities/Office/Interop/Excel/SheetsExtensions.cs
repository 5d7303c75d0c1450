/*
 * Wraps Sheets.Add so that omitted arguments can be passed as null and reach Excel as
 * Type.Missing; a null collection gives null. AddWorksheet adds a sheet with the default type and
 * casts the result, so a result that is not a Worksheet comes back as null.
 */
using Microsoft.Office.Interop.Excel;
using System;

namespace DraveNix.Utilities.Office.Interop.Excel
{
    public static class SheetsExtensions
    {
        public static object AddEx(this Sheets sheets
            , object Before = null
            , object After = null
            , int? Count = null
            , object Type = null)
        {
            if (sheets is null)
            {
                return null;
            }

            return sheets.Add(Before ?? System.Type.Missing, After ?? System.Type.Missing, Count ?? System.Type.Missing, Type ?? System.Type.Missing);
        }

        public static Worksheet AddWorksheet(this Sheets sheets
            , object Before = null
            , object After = null
            , int? Count = null)
        {
            return sheets.AddEx(Before, After, Count, null) as Worksheet;
        }
    }
}
