// Stand-in for Office: Excel's Range (Microsoft.Office.Interop.Excel) over the cells of a stand-in sheet.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using OfficeStandIn;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Rectangular areas of one sheet. Cells hold constants or formula texts (not calculated). The
    /// sheet hands out one object per range, so equal ranges are the same object.
    /// </summary>
    public class Range : IEnumerable
    {
        internal readonly Worksheet sheet;
        internal readonly Area[] areas;
        internal readonly RangeMode mode;

        internal Range(Worksheet sheet, Area[] areas, RangeMode mode)
        {
            this.sheet = sheet;
            this.areas = areas;
            this.mode = mode;
        }

        private Area First => areas[0];

        public Application Application => sheet.Application;

        public Worksheet Worksheet => sheet;

        public Areas Areas => new AreaList(this);

        public Range Cells => sheet.GetRange(areas);

        /// <summary>
        /// A Rows range here keeps every area, so its Count adds up the rows of all of them. In
        /// Excel, the Rows of a multi-area range cover only the first area, and Columns works the
        /// same way.
        /// </summary>
        public Range Rows => sheet.GetRange(areas, RangeMode.Rows);

        public Range Columns => sheet.GetRange(areas, RangeMode.Columns);

        public Range EntireRow => sheet.GetRange(areas.Select(a => new Area(a.R1, 1, a.R2, Area.MaxColumn)).ToArray(), RangeMode.Rows);

        public Range EntireColumn => sheet.GetRange(areas.Select(a => new Area(1, a.C1, Area.MaxRow, a.C2)).ToArray(), RangeMode.Columns);

        /// <summary>The stand-in merges no cells, so this is the range itself.</summary>
        public Range MergeArea => Cells;

        public int Row => First.R1;

        public int Column => First.C1;

        /// <summary>Cells, or rows for <see cref="Rows"/>, or columns for <see cref="Columns"/>.</summary>
        public int Count => areas.Sum(a => mode == RangeMode.Rows ? a.Rows : mode == RangeMode.Columns ? a.Columns : a.Rows * a.Columns);

        /// <summary>The text of one cell ("" when empty), or a 1-based [row, column] array.</summary>
        public dynamic Formula
        {
            get => Read(v => v is null ? "" : v is bool b ? (b ? "TRUE" : "FALSE") : Convert.ToString(v, CultureInfo.InvariantCulture));
            set => Write(value);
        }

        public dynamic Value2
        {
            get => Read(v => v is DateTime d ? d.ToOADate() : v);
            set => Write(value);
        }

        /// <summary>Read as <c>Value[Type.Missing]</c>; written as <c>Value = x</c>.</summary>
        public dynamic Value
        {
            get => new RangeValue(this);
            set => Write(value);
        }

        /// <summary>
        /// Positions and sizes assume every row is 15 points high and every column 48 points wide.
        /// Excel uses the sheet's actual row heights and column widths.
        /// </summary>
        public dynamic Top => (First.R1 - 1) * 15.0;

        public dynamic Left => (First.C1 - 1) * 48.0;

        public dynamic Width => First.Columns * 48.0;

        public dynamic Height => First.Rows * 15.0;

        /// <summary>
        /// The stub returns the fixed values 15 and 8.43 whatever the range. Excel reports the
        /// rows' height and the columns' width as set on the sheet.
        /// </summary>
        public dynamic RowHeight => 15.0;

        public dynamic ColumnWidth => 8.43;

        /// <summary>
        /// Always false in this stub. Excel reports whether the rows or columns are hidden.
        /// </summary>
        public dynamic Hidden => false;

        /// <summary>The name that refers to exactly this range; COMException 0x800A03EC when there is none.</summary>
        public dynamic Name
        {
            get
            {
                foreach (var name in ((Workbook)sheet.Parent).Worksheets.items.SelectMany(s => s.Names.items))
                {
                    try
                    {
                        if (name.RefersToRange.Cells == Cells)
                        {
                            return name;
                        }
                    }
                    catch (COMException)
                    {
                    }
                }
                throw A1.Error();
            }
        }

        [IndexerName("_Default")]
        public Range this[object RowIndex, object ColumnIndex = null] => GetItem(RowIndex, ColumnIndex);

        /// <summary><c>Item[row, column]</c> (1-based, from the top left cell), or <c>Item[n]</c>: the n-th cell, row or column.</summary>
        public RangeIndexer Item => new RangeIndexer(GetItem);

        public RangeIndexer Offset => new RangeIndexer((r, c) => sheet.GetRange(areas.Select(a => a.Move(Number(r, 0), Number(c, 0))).ToArray(), mode));

        public RangeIndexer Resize => new RangeIndexer((r, c) => sheet.GetRange(new[] { new Area(First.R1, First.C1, First.R1 + Number(r, First.Rows) - 1, First.C1 + Number(c, First.Columns) - 1) }));

        /// <summary>
        /// With External true, the stub joins the book and sheet names without quotes. Excel puts
        /// quotes around that part when the sheet name contains spaces.
        /// </summary>
        public string get_Address(object RowAbsolute = null, object ColumnAbsolute = null, XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1, object External = null, object RelativeTo = null)
        {
            var type = A1.Type(!(RowAbsolute is bool row) || row, !(ColumnAbsolute is bool column) || column);
            var origin = RelativeTo as Range;
            var text = string.Join(",", areas.Select(a => a.ToString(type, ReferenceStyle, origin?.Row ?? 1, origin?.Column ?? 1)));
            return External is bool external && external ? "[" + ((Workbook)sheet.Parent).Name + "]" + sheet.Name + "!" + text : text;
        }

        /// <summary>
        /// Gives exactly the get_Address text. Excel's AddressLocal writes R1C1 references in the
        /// user's language.
        /// </summary>
        public string get_AddressLocal(object RowAbsolute = null, object ColumnAbsolute = null, XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1, object External = null, object RelativeTo = null)
            => get_Address(RowAbsolute, ColumnAbsolute, ReferenceStyle, External, RelativeTo);

        public void Activate()
        {
            sheet.Activate();
            // A range inside the selection leaves the selection as it is, as in Excel.
            if (!areas.All(a => sheet.selection.areas.Any(b => b.Contains(a.R1, a.C1) && b.Contains(a.R2, a.C2))))
            {
                sheet.selection = Cells;
            }
            sheet.activeCell = sheet.Cells[First.R1, First.C1];
        }

        public void Select()
        {
            sheet.selection = Cells;
            sheet.activeCell = sheet.Cells[First.R1, First.C1];
        }

        public void Clear()
        {
            foreach (var key in sheet.cells.Keys.Where(Contains).ToList())
            {
                sheet.cells.Remove(key);
            }
        }

        /// <summary>
        /// Empty body, so nothing changes. Excel's UnMerge splits merged cells back into single
        /// cells.
        /// </summary>
        public void UnMerge()
        {
        }

        /// <summary>Yields the cells, or the rows of <see cref="Rows"/>, or the columns of <see cref="Columns"/>.</summary>
        public IEnumerator GetEnumerator()
        {
            foreach (var a in areas)
            {
                if (mode == RangeMode.Rows)
                {
                    for (int r = a.R1; r <= a.R2; r++)
                        yield return sheet.GetRange(new[] { new Area(r, a.C1, r, a.C2) }, mode);
                }
                else if (mode == RangeMode.Columns)
                {
                    for (int c = a.C1; c <= a.C2; c++)
                        yield return sheet.GetRange(new[] { new Area(a.R1, c, a.R2, c) }, mode);
                }
                else
                {
                    for (int r = a.R1; r <= a.R2; r++)
                        for (int c = a.C1; c <= a.C2; c++)
                            yield return sheet.GetRange(new[] { new Area(r, c, r, c) });
                }
            }
        }

        internal IEnumerable<object> CellValues() => sheet.cells.Where(p => Contains(p.Key)).Select(p => p.Value);

        internal object GetValue() => Read(v => v);

        private bool Contains(long key) => areas.Any(a => a.Contains(Area.Row(key), Area.Column(key)));

        private Range GetItem(object RowIndex, object ColumnIndex)
        {
            int row = Number(RowIndex, 1), column = Number(ColumnIndex, 0);
            if (column == 0)
            {
                if (mode == RangeMode.Rows)
                    return sheet.GetRange(new[] { new Area(First.R1 + row - 1, First.C1, First.R1 + row - 1, First.C2) }, mode);
                if (mode == RangeMode.Columns)
                    return sheet.GetRange(new[] { new Area(First.R1, First.C1 + row - 1, First.R2, First.C1 + row - 1) }, mode);
                column = (row - 1) % First.Columns + 1;
                row = (row - 1) / First.Columns + 1;
            }
            int r = First.R1 + row - 1, c = First.C1 + column - 1;
            return sheet.GetRange(new[] { new Area(r, c, r, c) });
        }

        private static int Number(object value, int missing) => value == null || value == Type.Missing ? missing : Convert.ToInt32(value);

        private object Read(Func<object, object> convert)
        {
            var a = First;
            if (a.Rows == 1 && a.Columns == 1)
            {
                sheet.cells.TryGetValue(Area.Key(a.R1, a.C1), out var value);
                return convert(value);
            }
            var array = (object[,])Array.CreateInstance(typeof(object), new[] { a.Rows, a.Columns }, new[] { 1, 1 });
            foreach (var p in sheet.cells.Where(p => a.Contains(Area.Row(p.Key), Area.Column(p.Key))))
            {
                array[Area.Row(p.Key) - a.R1 + 1, Area.Column(p.Key) - a.C1 + 1] = p.Value;
            }
            for (int r = 1; r <= a.Rows; r++)
                for (int c = 1; c <= a.Columns; c++)
                    array[r, c] = convert(array[r, c]);
            return array;
        }

        /// <summary>An array fills the cells it covers from the top left; any other value fills every cell.</summary>
        private void Write(object value)
        {
            var a = First;
            var array = value as object[,];
            for (int r = 0; r < a.Rows; r++)
            {
                for (int c = 0; c < a.Columns; c++)
                {
                    var v = array == null ? value
                        : r < array.GetLength(0) && c < array.GetLength(1) ? array[array.GetLowerBound(0) + r, array.GetLowerBound(1) + c] : null;
                    var key = Area.Key(a.R1 + r, a.C1 + c);
                    if (v == null || "".Equals(v))
                        sheet.cells.Remove(key);
                    else
                        sheet.cells[key] = v;
                }
            }
        }
    }
}

namespace OfficeStandIn
{
    using Microsoft.Office.Interop.Excel;

    internal enum RangeMode
    {
        Cells,
        Rows,
        Columns
    }

    /// <summary>A rectangle of cells, 1-based and inclusive.</summary>
    internal struct Area
    {
        public const int MaxRow = 1048576, MaxColumn = 16384;
        public static readonly Area Sheet = new Area(1, 1, MaxRow, MaxColumn);
        public readonly int R1, C1, R2, C2;

        public Area(int r1, int c1, int r2, int c2)
        {
            if (r1 < 1 || c1 < 1 || r2 > MaxRow || c2 > MaxColumn || r1 > r2 || c1 > c2)
            {
                throw A1.Error();
            }
            R1 = r1; C1 = c1; R2 = r2; C2 = c2;
        }

        public int Rows => R2 - R1 + 1;

        public int Columns => C2 - C1 + 1;

        public bool Contains(int r, int c) => R1 <= r && r <= R2 && C1 <= c && c <= C2;

        public Area Move(int rows, int columns) => new Area(R1 + rows, C1 + columns, R2 + rows, C2 + columns);

        public static long Key(int row, int column) => (long)row << 16 | (uint)column;

        public static int Row(long key) => (int)(key >> 16);

        public static int Column(long key) => (int)(key & 0xFFFF);

        public override string ToString() => R1 + "," + C1 + "," + R2 + "," + C2;

        public string ToString(XlReferenceType type, XlReferenceStyle style, int originRow, int originColumn)
        {
            bool absRow = type == XlReferenceType.xlAbsolute || type == XlReferenceType.xlAbsRowRelColumn;
            bool absColumn = type == XlReferenceType.xlAbsolute || type == XlReferenceType.xlRelRowAbsColumn;
            if (style == XlReferenceStyle.xlR1C1)
            {
                string R(int r) => absRow ? "R" + r : r == originRow ? "R" : "R[" + (r - originRow) + "]";
                string C(int c) => absColumn ? "C" + c : c == originColumn ? "C" : "C[" + (c - originColumn) + "]";
                return C1 == 1 && C2 == MaxColumn ? R(R1) + (R1 == R2 ? "" : ":" + R(R2))
                    : R1 == 1 && R2 == MaxRow ? C(C1) + (C1 == C2 ? "" : ":" + C(C2))
                    : R(R1) + C(C1) + (Rows == 1 && Columns == 1 ? "" : ":" + R(R2) + C(C2));
            }
            string row(int r) => (absRow ? "$" : "") + r;
            string column(int c) => (absColumn ? "$" : "") + A1.ColumnName(c);
            return C1 == 1 && C2 == MaxColumn ? row(R1) + ":" + row(R2)
                : R1 == 1 && R2 == MaxRow ? column(C1) + ":" + column(C2)
                : column(C1) + row(R1) + (Rows == 1 && Columns == 1 ? "" : ":" + column(C2) + row(R2));
        }
    }

    /// <summary>A1 references and Excel's error.</summary>
    internal static class A1
    {
        /// <summary>Excel's "application-defined or object-defined error", HRESULT 0x800A03EC.</summary>
        public static COMException Error() => new COMException("Exception from HRESULT: 0x800A03EC", unchecked((int)0x800A03EC));

        public static string ColumnName(int column)
        {
            var name = "";
            for (; column > 0; column = (column - 1) / 26)
            {
                name = (char)('A' + (column - 1) % 26) + name;
            }
            return name;
        }

        public static int ColumnNumber(string name) => name.ToUpperInvariant().Aggregate(0, (n, ch) => n * 26 + ch - 'A' + 1);

        public static XlReferenceType Type(bool row, bool column) => row
            ? (column ? XlReferenceType.xlAbsolute : XlReferenceType.xlAbsRowRelColumn)
            : (column ? XlReferenceType.xlRelRowAbsColumn : XlReferenceType.xlRelative);

        public static string Cell(int row, int column, XlReferenceType type, XlReferenceStyle style)
            => new Area(row, column, row, column).ToString(type, style, 1, 1);

        /// <summary>Parses <c>A1</c>, <c>$A$1:$C$3</c>, <c>A:C</c> or <c>1:3</c>.</summary>
        public static Area ParseArea(string text)
        {
            var parts = text.Replace("$", "").Trim().Split(':');
            if (parts.Length > 2 || parts.Any(p => p.Length == 0))
            {
                throw Error();
            }
            var first = Parse(parts[0]);
            var last = Parse(parts[parts.Length - 1]);
            if (first.row == 0 && last.row == 0 && first.column > 0 && last.column > 0 && parts.Length == 2)
            {
                return new Area(1, Math.Min(first.column, last.column), Area.MaxRow, Math.Max(first.column, last.column));
            }
            if (first.column == 0 && last.column == 0 && first.row > 0 && last.row > 0 && parts.Length == 2)
            {
                return new Area(Math.Min(first.row, last.row), 1, Math.Max(first.row, last.row), Area.MaxColumn);
            }
            if (first.row == 0 || first.column == 0 || last.row == 0 || last.column == 0)
            {
                throw Error();
            }
            return new Area(Math.Min(first.row, last.row), Math.Min(first.column, last.column), Math.Max(first.row, last.row), Math.Max(first.column, last.column));
        }

        private static (int row, int column) Parse(string text)
        {
            int i = 0;
            while (i < text.Length && char.IsLetter(text[i]) && text[i] < 128) i++;
            var letters = text.Substring(0, i);
            var digits = text.Substring(i);
            if (i > 3 || !digits.All(char.IsDigit) || digits.Length > 7)
            {
                throw Error();
            }
            return (digits.Length == 0 ? 0 : int.Parse(digits), letters.Length == 0 ? 0 : ColumnNumber(letters));
        }
    }

    /// <summary>The value of <c>Range.Offset</c>, <c>Resize</c> and <c>Item</c>: an indexer.</summary>
    public class RangeIndexer
    {
        private readonly Func<object, object, Range> get;

        internal RangeIndexer(Func<object, object, Range> get)
        {
            this.get = get;
        }

        public Range this[object RowIndex, object ColumnIndex = null] => get(RowIndex, ColumnIndex);
    }

    /// <summary>The value read from <c>Range.Value</c>: <c>Value[Type.Missing]</c> gives the cell value or array.</summary>
    public class RangeValue
    {
        private readonly Range range;

        internal RangeValue(Range range)
        {
            this.range = range;
        }

        public object this[object RangeValueDataType] => range.GetValue();
    }

    /// <summary>The areas of a range.</summary>
    internal class AreaList : Areas
    {
        private readonly Range range;

        internal AreaList(Range range)
        {
            this.range = range;
        }

        public int Count => range.areas.Length;

        public IEnumerator GetEnumerator() => range.areas.Select(a => range.sheet.GetRange(new[] { a })).GetEnumerator();
    }
}
