/*
 * Exercises the Range, Worksheet, Sheets and Application extensions on a workbook that the
 * constructor creates. xunit builds a new instance for each fact, so each fact gets its own
 * application. The facts cover address text in several reference styles, item and cell lookup
 * inside a range, containment and identity, text and formula arrays, and worksheet activation. A
 * last fact answers an input box through the static handler.
 */
using System;
using DraveNix.Utilities.Office.Interop.Excel;
using Microsoft.Office.Interop.Excel;
using Xunit;

namespace Tests.Office
{
    /// <summary>DraveNix.Utilities.Office.Interop.Excel's Range, Worksheet and Application extensions on a sheet of the Office stand-in.</summary>
    public class ExcelExtensionsTests
    {
        private readonly Application application = new Application();
        private readonly Worksheet sheet;

        public ExcelExtensionsTests()
        {
            sheet = application.Workbooks.Add().GetActiveWorksheet();
        }

        [Fact]
        public void AddressText()
        {
            // Resize[3, 3] from A1 spans A1 to C3. The default address is absolute A1 style,
            // xlRelative drops the dollar signs, xlAbsRowRelColumn fixes only the row, and a whole
            // row reads as $2:$2.
            var range = sheet.GetCell(1, 1).Resize[3, 3];
            Assert.Equal("$A$1:$C$3", range.GetAddress());
            Assert.Equal("A1:C3", range.GetAddress(XlReferenceType.xlRelative));
            Assert.Equal("B$2", sheet.GetCell(2, 2).GetAddressLocal(XlReferenceType.xlAbsRowRelColumn));
            Assert.Equal("R1C1:R3C3", range.GetAddress(ReferenceStyle: XlReferenceStyle.xlR1C1));
            Assert.Equal("$2:$2", sheet.GetRow(2).GetAddress());
        }

        [Fact]
        public void ItemCellAndContains()
        {
            var range = sheet.GetCell(2, 2).Resize[2, 3];
            // The range is B2:D3, and Assert.Same shows that lookups return the sheet's own cell
            // object. A single GetItem index counts along the first row, so item 2 is C2; two
            // indexes and GetCell count from the top-left, so (2, 3) is D3 and (2, 1) is B3.
            Assert.Same(sheet.GetCell(2, 3), range.GetItem(2));
            Assert.Same(sheet.GetCell(3, 4), range.GetItem(2, 3));
            Assert.Same(sheet.GetCell(3, 2), range.GetCell(2, 1));
            // D3 lies inside B2:D3 and D4 is one row below it; a single cell does not contain the
            // larger range.
            Assert.True(range.Contains(sheet.GetCell(3, 4)));
            Assert.False(range.Contains(sheet.GetCell(4, 4)));
            Assert.False(sheet.GetCell(3, 4).Contains(range));
            Assert.True(range.Same(sheet.GetCell(2, 2).Resize[2, 3]));
            Assert.True(range.IsArray());
            Assert.True(sheet.GetCell(3, 4).IsSingle());
        }

        [Fact]
        public void ValuesAndArrays()
        {
            sheet.GetCell(1, 1).Value = "<List name=\"LIST_a\"/>";
            sheet.GetCell(1, 2).Formula = "=A1";
            Assert.Equal("<List name=\"LIST_a\"/>", sheet.GetCell(1, 1).GetText());
            var formulas = sheet.GetCell(1, 1).Resize[1, 3].GetFormulaArray();
            // The formula array is indexed from 1: [1, 2] is B1's formula, and the empty C1 gives
            // an empty string rather than null.
            Assert.Equal("=A1", formulas[1, 2]);
            Assert.Equal("", formulas[1, 3]);
        }

        [Fact]
        public void ActivationAndInputBox()
        {
            // Adding a worksheet makes it active, and activating a cell of the first sheet makes
            // that sheet active again and the application's active worksheet.
            var second = ((Sheets)sheet.GetWorkbook().Worksheets).AddWorksheet();
            Assert.True(second.IsActivate());
            sheet.GetCell(2, 2).SetActivate();
            Assert.True(sheet.IsActivate());
            Assert.Same(sheet, application.GetActiveWorksheet());

            // The handler is static and shared by every test, so the finally block resets it. It
            // answers only a range request (type 8) whose default text is $B$2, and returns null
            // otherwise.
            Application.InputBoxHandler = (prompt, title, text, type) => type == 8 && text == "$B$2" ? "B2:C3" : null;
            try
            {
                var answer = application.InputBoxEx("Range", Default: sheet.GetCell(2, 2), Type: XlInputType.xlRange);
                Assert.Same(sheet.GetCell(2, 2).Resize[2, 2], answer);
                // With no default the handler returns null, which InputBoxEx reports as false.
                Assert.Equal(false, application.InputBoxEx("Range", Type: XlInputType.xlRange));
            }
            finally
            {
                Application.InputBoxHandler = null;
            }
        }
    }
}
