// Stand-in for Office: Excel's workbooks, sheets and windows (Microsoft.Office.Interop.Excel), kept in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public interface _Workbook
    {
        void Close(object SaveChanges, object Filename, object RouteWorkbook);
    }

    public class Workbook : _Workbook
    {
        internal Worksheet active;

        internal Workbook(Application application, string name)
        {
            Application = application;
            Name = name;
            Worksheets = new Sheets(this);
            Windows = new Windows(new[] { new Window(this) });
            CustomDocumentProperties = new OfficeStandIn.DocumentPropertyCollection(this, application);
            active = Worksheets.AddSheet(null);
        }

        public Application Application { get; }

        public string Name { get; set; }

        public Sheets Worksheets { get; }

        public dynamic ActiveSheet => active;

        public Windows Windows { get; }

        public bool ProtectStructure { get; set; }

        public bool ProtectWindows { get; set; }

        /// <summary>
        /// Always false here; Excel returns true while the workbook is open as a shared workbook.
        /// </summary>
        public bool MultiUserEditing => false;

        public object CustomDocumentProperties { get; }

        public void Activate() => Application.Activate(this);

        /// <summary>
        /// SaveChanges, Filename and RouteWorkbook are ignored here, while Excel uses them to save
        /// the workbook under a name and to route it.
        /// </summary>
        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null) => Application.OnClose(this);
    }

    public class Sheets : IEnumerable
    {
        private readonly Workbook book;
        internal readonly List<Worksheet> items = new List<Worksheet>();

        internal Sheets(Workbook book)
        {
            this.book = book;
        }

        /// <summary>Adds worksheets before <paramref name="Before"/>, after <paramref name="After"/> or before the active sheet; returns the last one added, now active.</summary>
        public object Add(object Before = null, object After = null, object Count = null, object Type = null)
        {
            int count = Count == null || Count == System.Type.Missing ? 1 : Convert.ToInt32(Count);
            // Type is ignored, so only worksheets are added; Excel adds the chart or macro sheet
            // that Type names.
            int index = Before is Worksheet before ? items.IndexOf(before)
                : After is Worksheet after ? items.IndexOf(after) + 1
                : items.IndexOf(book.active);
            Worksheet sheet = null;
            for (int i = 0; i < count; i++)
            {
                sheet = AddSheet(index++);
            }
            sheet.Activate();
            return sheet;
        }

        internal Worksheet AddSheet(int? index)
        {
            int n = items.Count + 1;
            while (items.Any(s => s.Name == "Sheet" + n))
            {
                n++;
            }
            var sheet = new Worksheet(book, "Sheet" + n);
            items.Insert(index ?? items.Count, sheet);
            return sheet;
        }

        public IEnumerator GetEnumerator() => items.ToList().GetEnumerator();
    }

    public class Window
    {
        internal Window(Workbook book)
        {
            Parent = book;
        }

        public dynamic Parent { get; }

        public dynamic ActiveSheet => Parent.ActiveSheet;

        /// <summary>The selected cells of the active sheet.</summary>
        public Range RangeSelection => ((Workbook)Parent).active.selection;

        /// <summary>The active cell of the active sheet: the first cell of the selection, or the cell activated in it.</summary>
        public Range ActiveCell => ((Workbook)Parent).active.activeCell;

        private string caption;

        public dynamic Caption
        {
            get => caption ?? ((Workbook)Parent).Name;
            set => caption = value;
        }

        /// <summary>
        /// Each workbook has just one window here, so Index is fixed at 1; Excel numbers the
        /// windows of a workbook shown in more than one.
        /// </summary>
        public int Index => 1;
    }

    public class Windows : IEnumerable
    {
        private readonly List<Window> items;

        internal Windows(IEnumerable<Window> items)
        {
            this.items = items.ToList();
        }

        public int Count => items.Count;

        public Window this[object Index] => items.ElementAtOrDefault(Convert.ToInt32(Index) - 1) ?? throw OfficeStandIn.A1.Error();

        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    /// <summary>The stand-in opens no file in protected view, so there is never such a window.</summary>
    public class ProtectedViewWindow
    {
        public string Caption { get; set; }

        public string SourcePath => "";

        public string SourceName => "";

        public Workbook Workbook => null;
    }

    public class ProtectedViewWindows : IEnumerable
    {
        public IEnumerator GetEnumerator() => Enumerable.Empty<ProtectedViewWindow>().GetEnumerator();
    }
}
