/*
 * Null-tolerant Worksheet helpers. SetActivate does nothing when the sheet is already active.
 * Otherwise it activates the workbook before the sheet, so a sheet in an inactive workbook still
 * becomes active. ToWorksheet narrows the loosely typed sheet objects Excel returns, and the
 * GetActiveWorksheet helpers of windows and workbooks rely on it.
 */
using Microsoft.Office.Interop.Excel;
using System;

namespace DraveNix.Utilities.Office.Interop.Excel
{
    public static class WorksheetExtensions
    {
        public static Workbook GetWorkbook(this Worksheet sheet)
        {
            if (sheet is null)
            {
                return null;
            }

            return (Workbook)sheet.Parent;
        }

        public static bool IsActivate(this Worksheet sheet)
        {
            // True only when GetActiveSheet returns this very object, since == compares references
            // here.
            return !(sheet is null) && sheet.Application.GetActiveSheet() == sheet;
        }

        public static void SetActivate(this Worksheet sheet)
        {
            if (sheet is null || sheet.IsActivate())
            {
                return;
            }

            sheet.GetWorkbook()?.SetActivate();

            sheet.Activate();
        }

        public static Range GetColumn(this Worksheet sheet, int column)
        {
            if (sheet is null)
            {
                return null;
            }

            return sheet.Columns[column];
        }

        public static Range GetRow(this Worksheet sheet, int row)
        {
            if (sheet is null)
            {
                return null;
            }

            return sheet.Rows[row];
        }

        public static Range GetCell(this Worksheet sheet, int row, int column)
        {
            if (sheet is null)
            {
                return null;
            }

            return sheet.Cells[row, column];
        }

        /// <summary>
        /// Null, Type.Missing and chart sheets give null. So does a Worksheet object whose Type is
        /// not xlWorksheet.
        /// </summary>
        public static Worksheet ToWorksheet(object sheet)
        {
            // NOTE 200918: 自身が Worksheet ならば自身を返し、それ以外（含むMissing）はnullを返す（XlSheetType.xlWorksheet）
            return sheet is Worksheet worksheet && worksheet.Type == XlSheetType.xlWorksheet ? worksheet : null;
        }
    }
}
