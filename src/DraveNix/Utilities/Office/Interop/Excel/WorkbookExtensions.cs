/*
 * Null-tolerant Workbook helpers. IsActivate compares the application's active workbook with ==,
 * which is a reference comparison on these interface types. SetActivate uses IsActivate to skip
 * Activate when the book is already active. CloseEx turns null arguments into Type.Missing, and
 * its cast to _Workbook selects the Close method rather than the Close event of the same name.
 */
using Microsoft.Office.Interop.Excel;
using System;

namespace DraveNix.Utilities.Office.Interop.Excel
{
    public static class WorkbookExtensions
    {
        public static Window GetActiveWindow(this Workbook book)
        {
            // Windows is 1-based. Checking Count first returns null for a book with no windows
            // instead of indexing an empty collection.
            if (book is null || book.Windows.Count <= 0)
            {
                return null;
            }

            // NOTE 200910: exception - Windows(0) は、Runtime Exception（が起こることがある）
            return book.Windows[1];
        }

        public static bool IsActivate(this Workbook book)
        {
            return !(book is null) && book.Application.GetActiveWorkbook() == book;
        }

        public static void SetActivate(this Workbook book)
        {
            if (book is null || book.IsActivate())
            {
                return;
            }

            book.Activate();
        }

        public static object GetActiveSheet(this Workbook book)
        {
            if (book is null)
            {
                return null;
            }

            return book.ActiveSheet;
        }

        public static Worksheet GetActiveWorksheet(this Workbook book)
        {
            return WorksheetExtensions.ToWorksheet(book.GetActiveSheet());
        }

        public static void CloseEx(this Workbook book
            , bool? SaveChanges = null
            , string Filename = null
            , bool? RouteWorkbook = null)
        {
            if (book is null)
            {
                return;
            }

            ((_Workbook)book).Close(SaveChanges ?? Type.Missing, Filename ?? Type.Missing, RouteWorkbook ?? Type.Missing);
        }
    }
}
