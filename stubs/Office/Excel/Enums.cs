// Stand-in for Office: the Excel enums (Microsoft.Office.Interop.Excel) that the code uses, with Excel's values.
namespace Microsoft.Office.Interop.Excel
{
    public enum XlReferenceStyle
    {
        xlA1 = 1,
        xlR1C1 = -4150
    }

    public enum XlReferenceType
    {
        xlAbsolute = 1,
        xlAbsRowRelColumn = 2,
        xlRelRowAbsColumn = 3,
        xlRelative = 4
    }

    public enum XlSheetType
    {
        xlChart = -4109,
        xlDialogSheet = -4116,
        xlExcel4IntlMacroSheet = 4,
        xlExcel4MacroSheet = 3,
        xlWorksheet = -4167
    }

    public enum XlListObjectSourceType
    {
        xlSrcExternal = 0,
        xlSrcRange = 1,
        xlSrcXml = 2,
        xlSrcQuery = 3,
        xlSrcModel = 4
    }

    public enum XlYesNoGuess
    {
        xlGuess = 0,
        xlYes = 1,
        xlNo = 2
    }

    /// <summary>
    /// Excel defines many more condition types; only these two are declared here.
    /// </summary>
    public enum XlFormatConditionType
    {
        xlCellValue = 1,
        xlExpression = 2
    }
}
