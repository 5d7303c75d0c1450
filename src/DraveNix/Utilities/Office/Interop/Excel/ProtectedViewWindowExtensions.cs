/*
 * Reaches the Excel application of a protected view window through the workbook it shows.
 */
namespace DraveNix.Utilities.Office.Interop.Excel
{
    using Excel = Microsoft.Office.Interop.Excel;

    public static class ProtectedViewWindowExtensions
    {
        public static Excel.Application GetApplication(this Excel.ProtectedViewWindow window)
        {
            return window.Workbook.Application;
        }
    }
}
