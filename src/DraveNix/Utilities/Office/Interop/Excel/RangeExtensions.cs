/*
 * Null-tolerant wrappers around Excel Range members. When the range is null, each gives null, 0 or
 * false or does nothing, except FlatAreas; otherwise each forwards to the COM member and turns
 * omitted optional arguments into Type.Missing. The address getters take the reference style from
 * the application when none is given. The area getters walk every rectangle through FlatAreas. The
 * array getters pass Value, Value2 or Formula to ToArray, so a single cell also comes back as a
 * 1-based two-dimensional array.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DraveNix.Utilities.Office.Interop.Excel
{
    public static partial class RangeExtensions
    {
        /// <summary>
        /// The sheet is activated first, which also activates its workbook, because Excel's
        /// Range.Activate fails on a sheet that is not active.
        /// </summary>
        public static void SetActivate(this Range range)
        {
            if (range is null)
            {
                return;
            }

            range.Worksheet.SetActivate();
            range.Activate();
        }

        public static bool? GetHidden(this Range range)
        {
            if (range is null)
            {
                return null;
            }

            return range.Hidden;
        }

        /// <summary>
        /// A null range counts as not hidden.
        /// </summary>
        public static bool IsHidden(this Range range) => range.GetHidden() ?? false;

        public static Range GetItem(this Range range, int RowIndex, int? ColumnIndex = null)
        {
            if (range is null)
            {
                return null;
            }

            // A null column index becomes Type.Missing, so Item[n] selects the n-th cell instead
            // of a row and column pair.
            return range.Item[RowIndex, ColumnIndex ?? Type.Missing];
        }

        public static string GetAddress(this Range range
            , XlReferenceType Absolute = XlReferenceType.xlAbsolute
            , XlReferenceStyle ReferenceStyle = XlReferenceStyleExtensions.Missing
            , bool? External = null
            , Range RelativeTo = null)
        {
            if (range is null)
            {
                return null;
            }

            // Application.ReferenceStyle, Missing の場合は、Application.ReferenceStyle と同じ
            if (ReferenceStyle.IsMissing())
            {
                // The default ReferenceStyle is the Missing sentinel, never a real style, so it is
                // replaced here. It takes the application's style, or A1 when Application is null.
                ReferenceStyle = range.Application?.ReferenceStyle ?? XlReferenceStyle.xlA1;
            }

            // The reference type is split into two flags. For example, xlAbsRowRelColumn gives an
            // absolute row and a relative column, as in B$2. The XlReferenceType Missing sentinel
            // matches neither flag and gives B2.
            return range.get_Address(Absolute.IsRowAbsolute(), Absolute.IsColumnAbsolute()
                , ReferenceStyle, External ?? Type.Missing, RelativeTo ?? Type.Missing);
        }

        public static string GetAddressLocal(this Range range
            , XlReferenceType Absolute = XlReferenceType.xlAbsolute
            , XlReferenceStyle ReferenceStyle = XlReferenceStyleExtensions.Missing
            , bool? External = null
            , Range RelativeTo = null)
        {
            if (range is null)
            {
                return null;
            }

            // Application.ReferenceStyle, Missing の場合は、Application.ReferenceStyle と同じ
            if (ReferenceStyle.IsMissing())
            {
                ReferenceStyle = range.Application?.ReferenceStyle ?? XlReferenceStyle.xlA1;
            }

            // Takes the same arguments as GetAddress and handles them the same way; only the Excel
            // member called differs.
            return range.get_AddressLocal(Absolute.IsRowAbsolute(), Absolute.IsColumnAbsolute()
                , ReferenceStyle, External ?? Type.Missing, RelativeTo ?? Type.Missing);
        }

        // NOTE 200526: Top, Left は、Worksheet全体でのTop, Leftになる。
        public static double GetTop(this Range range)
        {
            if (range is null)
            {
                return 0;
            }

            return range.Top;
        }

        public static double GetLeft(this Range range)
        {
            if (range is null)
            {
                return 0;
            }

            return range.Left;
        }

        public static double GetWidth(this Range range)
        {
            if (range is null)
            {
                return 0;
            }

            return range.Width;
        }

        public static double GetHeight(this Range range)
        {
            if (range is null)
            {
                return 0;
            }

            return range.Height;
        }

        public static double? GetRowHeight(this Range range)
        {
            if (range is null)
            {
                return null;
            }

            // RowHeight is read as an object. Anything that is not a double gives null instead of
            // throwing.
            return range.RowHeight as double?;
        }

        public static double? GetColumnWidth(this Range range)
        {
            if (range is null)
            {
                return null;
            }

            // As in GetRowHeight, a ColumnWidth that is not a double becomes null.
            return range.ColumnWidth as double?;
        }

        public static Range GetRow(this Range range, int rowIndex)
        {
            if (range is null)
            {
                return null;
            }

            return range.Rows[rowIndex];
        }

        public static Range GetColumn(this Range range, int columnIndex)
        {
            if (range is null)
            {
                return null;
            }

            return range.Columns[columnIndex];
        }

        public static Range GetCell(this Range range, int row, int column)
        {
            if (range is null)
            {
                return null;
            }

            return range.Cells[row, column];
        }

        public static object GetValue(this Range range)
        {
            if (range is null)
            {
                return null;
            }

            // Value is a parameterized property; passing Type.Missing reads it with its default
            // data type.
            return range.Value[Type.Missing];
        }

        public static object GetValue2(this Range range)
        {
            if (range is null)
            {
                return null;
            }

            return range.Value2;
        }

        public static object GetFormula(this Range range)
        {
            if (range is null)
            {
                return null;
            }

            return range.Formula;
        }

        // NOTE 200520: 連続した範囲(Rectangle?)の場合は、Top, Left, Bottom, Right, Width, Height と同じ。
        public static double GetAreasTop(this Range range)
        {
            if (range is null)
            {
                return 0;
            }

            // Measured in points from the top of the sheet. For example, areas with tops 45 and 15
            // give 15.
            return range.FlatAreas().Select(a => a.GetTop()).Min();
        }

        public static double GetAreasBottom(this Range range)
        {
            if (range is null)
            {
                return 0;
            }

            // Each area's bottom edge is its Top plus its Height; the largest one wins.
            return range.FlatAreas().Select(a => a.GetTop() + a.GetHeight()).Max();
        }

        public static double GetAreasLeft(this Range range)
        {
            if (range is null)
            {
                return 0;
            }

            return range.FlatAreas().Select(a => a.GetLeft()).Min();
        }

        public static double GetAreasRight(this Range range)
        {
            if (range is null)
            {
                return 0;
            }

            return range.FlatAreas().Select(a => a.GetLeft() + a.GetWidth()).Max();
        }

        /// <summary>
        /// In Excel, Rows.Count and Columns.Count describe only the first area. So a multi-area
        /// range whose first area is one cell also counts as single.
        /// </summary>
        public static bool IsSingle(this Range range)
        {
            return !(range is null) && range.Rows.Count == 1 && range.Columns.Count == 1;
        }

        public static bool IsArray(this Range range)
        {
            if (range is null)
            {
                return false;
            }

            int rowCount = range.Rows.Count;
            int columnCount = range.Columns.Count;

            // True for any block of more than one cell, such as 1x3 or 2x2; a single cell gives
            // false.
            return 0 < rowCount && 0 < columnCount && !(rowCount == 1 && columnCount == 1);
        }

        public static string GetText(this Range range)
        {
            // Null for a null or multi-cell range and for an empty cell. Otherwise the result is
            // Value's ToString, so a date or number is formatted with the current culture.
            if (!range.IsSingle())
            {
                return null;
            }

            var value = range.GetValue();
            if (value is null)
            {
                return null;
            }

            return value.ToString();
        }

        public static object[,] GetArray(this Range range)
        {
            if (range is null)
            {
                return null;
            }

            // Value gives a scalar for one cell and an array otherwise. ToArray wraps the scalar,
            // so both cases come back as object[,].
            return range.GetValue().ToArray(range);
        }

        public static object[,] GetArray2(this Range range)
        {
            if (range is null)
            {
                return null;
            }

            return range.GetValue2().ToArray(range);
        }

        public static object[,] GetFormulaArray(this Range range)
        {
            if (range is null)
            {
                return null;
            }

            return range.GetFormula().ToArray(range);
        }

        /// <summary>
        /// There is no null check here. The body runs lazily, so a null range throws only when
        /// enumeration starts.
        /// </summary>
        public static IEnumerable<Range> FlatAreas(this Range range)
        {
            foreach (Range item in range.Areas)
            {
                // An item that still reports several areas is split again, so each range yielded
                // is a single rectangle.
                if (item.Areas.Count > 1)
                {
                    foreach (Range area in item.FlatAreas())
                    {
                        yield return area;
                    }
                }
                else
                {
                    yield return item;
                }
            }
        }
    }
}
