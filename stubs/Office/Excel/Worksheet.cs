// Stand-in for Office: Excel's worksheet, names and tables (Microsoft.Office.Interop.Excel), kept in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    public class Worksheet
    {
        internal readonly Dictionary<long, object> cells = new Dictionary<long, object>();
        private readonly Dictionary<string, Range> ranges = new Dictionary<string, Range>();
        internal Range selection;
        internal Range activeCell;

        internal Worksheet(Workbook book, string name)
        {
            Parent = book;
            Name = name;
            Names = new Names(this);
            ListObjects = new OfficeStandIn.ListObjectCollection(this);
            selection = activeCell = Cells[1, 1];
        }

        public Application Application => ((Workbook)Parent).Application;

        public dynamic Parent { get; }

        public string Name { get; set; }

        public XlSheetType Type => XlSheetType.xlWorksheet;

        /// <summary>
        /// Settable in this stub; in Excel ProtectContents is read-only and changes only through
        /// Protect and Unprotect.
        /// </summary>
        public bool ProtectContents { get; set; }

        public Names Names { get; }

        public ListObjects ListObjects { get; }

        public Range Cells => GetRange(new[] { OfficeStandIn.Area.Sheet });

        public Range Rows => GetRange(new[] { OfficeStandIn.Area.Sheet }, OfficeStandIn.RangeMode.Rows);

        public Range Columns => GetRange(new[] { OfficeStandIn.Area.Sheet }, OfficeStandIn.RangeMode.Columns);

        /// <summary>The bounding box of the non-empty cells; A1 on an empty sheet.</summary>
        public Range UsedRange
        {
            get
            {
                // Only cells held in the value store count here, whereas Excel's UsedRange also
                // takes in cells that are formatted but empty.
                var keys = cells.Keys.Select(OfficeStandIn.Area.Row).ToList();
                var columns = cells.Keys.Select(OfficeStandIn.Area.Column).ToList();
                return keys.Count == 0 ? Cells[1, 1]
                    : GetRange(new[] { new OfficeStandIn.Area(keys.Min(), columns.Min(), keys.Max(), columns.Max()) });
            }
        }

        public void Activate()
        {
            var book = (Workbook)Parent;
            book.Activate();
            if (book.active != this)
            {
                book.active = this;
                Application.OnSheetActivate(this);
            }
        }

        /// <summary>One object per range: the same cells in the same mode give the same object.</summary>
        internal Range GetRange(OfficeStandIn.Area[] areas, OfficeStandIn.RangeMode mode = OfficeStandIn.RangeMode.Cells)
        {
            var key = mode + ":" + string.Join(",", areas);
            if (!ranges.TryGetValue(key, out var range))
            {
                ranges[key] = range = new Range(this, areas, mode);
            }
            return range;
        }

        /// <summary>The range named by an A1 reference such as <c>'Sheet 1'!$A$1:$C$3,D5</c>, on this sheet unless it names another.</summary>
        internal Range Resolve(string reference)
        {
            int bang = reference.LastIndexOf('!');
            var sheet = this;
            if (bang >= 0)
            {
                var name = reference.Substring(0, bang).Trim();
                if (name.Length > 1 && name[0] == '\'' && name[name.Length - 1] == '\'')
                {
                    name = name.Substring(1, name.Length - 2).Replace("''", "'");
                }
                sheet = ((Workbook)Parent).Worksheets.items.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase))
                    ?? throw OfficeStandIn.A1.Error();
            }
            return sheet.GetRange(reference.Substring(bang + 1).Split(',').Select(OfficeStandIn.A1.ParseArea).ToArray());
        }

        /// <summary>The sheet name as a reference writes it, quoted when needed.</summary>
        internal string ReferenceName => Name.All(c => char.IsLetterOrDigit(c) || c == '_') && !char.IsDigit(Name[0])
            ? Name : "'" + Name.Replace("'", "''") + "'";
    }

    public class Names : IEnumerable
    {
        private readonly Worksheet sheet;
        internal readonly List<OfficeStandIn.NameObject> items = new List<OfficeStandIn.NameObject>();

        internal Names(Worksheet sheet)
        {
            this.sheet = sheet;
        }

        public int Count => items.Count;

        /// <summary>A 1-based index, or a name with or without its sheet; a missing name throws COMException 0x800A03EC.</summary>
        public Name Item(object Index = null, object IndexLocal = null, object RefersTo = null)
        {
            var key = Index ?? IndexLocal;
            Name name = key is string text
                ? items.FirstOrDefault(n => string.Equals(n.Name, text, StringComparison.OrdinalIgnoreCase) || string.Equals(n.LocalName, Local(text), StringComparison.OrdinalIgnoreCase) && Scope(text))
                : key is int || key is short || key is long || key is double ? items.ElementAtOrDefault(Convert.ToInt32(key) - 1) : null;
            return name ?? throw OfficeStandIn.A1.Error();
        }

        /// <summary>Adds (or redefines) a name local to this sheet; <paramref name="RefersTo"/> is a reference text such as <c>='Sheet'!$A$1:$C$3</c> or a Range.</summary>
        public Name Add(object Name = null, object RefersTo = null, object Visible = null, object MacroType = null, object ShortcutKey = null, object Category = null, object NameLocal = null, object RefersToLocal = null, object CategoryLocal = null, object RefersToR1C1 = null, object RefersToR1C1Local = null)
        {
            // Only Name or NameLocal and RefersTo or RefersToLocal are read here; RefersToR1C1,
            // Visible and the other arguments are ignored, whereas Excel uses them.
            var local = Local((string)(Name ?? NameLocal));
            var name = items.FirstOrDefault(n => string.Equals(n.LocalName, local, StringComparison.OrdinalIgnoreCase));
            if (name == null)
            {
                items.Add(name = new OfficeStandIn.NameObject(this, sheet, local));
            }
            name.RefersTo = RefersTo ?? RefersToLocal;
            return name;
        }

        private static string Local(string name) => name.Substring(name.LastIndexOf('!') + 1);

        private bool Scope(string name)
        {
            int bang = name.LastIndexOf('!');
            return bang < 0 || string.Equals(name.Substring(0, bang).Trim('\'').Replace("''", "'"), sheet.Name, StringComparison.OrdinalIgnoreCase);
        }

        public IEnumerator GetEnumerator() => items.ToList().GetEnumerator();
    }

    public interface Name
    {
        /// <summary>The name qualified by its sheet, e.g. <c>Sheet1!LOCAL</c>.</summary>
        string Name { get; }

        dynamic RefersTo { get; set; }

        /// <summary>The range referred to; throws COMException 0x800A03EC when the reference does not resolve.</summary>
        Range RefersToRange { get; }

        void Delete();
    }
}

namespace OfficeStandIn
{
    using Microsoft.Office.Interop.Excel;

    /// <summary>Stand-in for an Excel name local to a sheet.</summary>
    public class NameObject : Name
    {
        private readonly Names owner;
        private readonly Worksheet sheet;
        private string refersTo;

        internal NameObject(Names owner, Worksheet sheet, string localName)
        {
            this.owner = owner;
            this.sheet = sheet;
            LocalName = localName;
        }

        internal string LocalName { get; }

        public string Name => sheet.ReferenceName + "!" + LocalName;

        public dynamic RefersTo
        {
            get => refersTo;
            set => refersTo = value is Range range ? "=" + range.Worksheet.ReferenceName + "!" + range.get_Address() : (string)value;
        }

        public Range RefersToRange => sheet.Resolve((refersTo ?? "").TrimStart('='));

        public void Delete() => owner.items.Remove(this);
    }

    /// <summary>Stand-in for Excel's table collection of a sheet.</summary>
    public class ListObjectCollection : ListObjects
    {
        private readonly Worksheet sheet;
        internal readonly List<ListObjectItem> items = new List<ListObjectItem>();

        internal ListObjectCollection(Worksheet sheet)
        {
            this.sheet = sheet;
        }

        public int Count => items.Count;

        public ListObject this[object Index] => (Index is string name ? items.FirstOrDefault(t => t._Default == name) : items.ElementAtOrDefault(Convert.ToInt32(Index) - 1))
            ?? throw A1.Error();

        /// <summary>
        /// Makes a table over the source range. With headers (xlYes, xlGuess) its first row is the
        /// header; with xlNo a header row is written above it.
        /// </summary>
        public ListObject AddEx(XlListObjectSourceType SourceType = XlListObjectSourceType.xlSrcRange, object Source = null, object LinkSource = null, XlYesNoGuess XlListObjectHasHeaders = XlYesNoGuess.xlGuess, object Destination = null, object TableStyleName = null)
        {
            var range = (Range)Source;
            if (range.Worksheet != sheet || range.areas.Length != 1 || items.Any(t => sheet.Application.Intersect(t.Range, range) != null))
            {
                throw A1.Error();
            }
            if (XlListObjectHasHeaders == XlYesNoGuess.xlNo && range.Row > 1)
            {
                var header = range.Offset[-1].Resize[1];
                int i = 1;
                foreach (Range cell in header)
                {
                    cell.Value = "Column" + i++;
                }
                range = range.Offset[-1].Resize[range.Rows.Count + 1];
            }
            int n = 1;
            while (sheet.Application.books.SelectMany(b => b.Worksheets.items).SelectMany(s => ((ListObjectCollection)s.ListObjects).items).Any(t => t._Default == "Table" + n))
            {
                n++;
            }
            var table = new ListObjectItem(this, "Table" + n, range);
            items.Add(table);
            return table;
        }

        public IEnumerator GetEnumerator() => items.ToList().GetEnumerator();
    }

    /// <summary>Stand-in for one Excel table: a header row and its data rows.</summary>
    public class ListObjectItem : ListObject
    {
        private readonly ListObjectCollection owner;

        internal ListObjectItem(ListObjectCollection owner, string name, Range range)
        {
            this.owner = owner;
            _Default = name;
            Range = range;
        }

        public string _Default { get; }

        public Range Range { get; }

        public Range DataBodyRange => Range.Rows.Count < 2 ? null : Range.Offset[1].Resize[Range.Rows.Count - 1];

        /// <summary>Deletes the table with its cells, as Excel does.</summary>
        public void Delete()
        {
            Range.Clear();
            owner.items.Remove(this);
        }
    }
}
