// Stand-in for Office: Excel's Application (Microsoft.Office.Interop.Excel), kept in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Excel
{
    public delegate void AppEvents_WorkbookActivateEventHandler(Workbook Wb);
    public delegate void AppEvents_WorkbookDeactivateEventHandler(Workbook Wb);
    public delegate void AppEvents_WorkbookOpenEventHandler(Workbook Wb);
    public delegate void AppEvents_NewWorkbookEventHandler(Workbook Wb);
    public delegate void AppEvents_SheetActivateEventHandler(object Sh);
    public delegate void AppEvents_WindowActivateEventHandler(Workbook Wb, Window Wn);
    public delegate void AppEvents_WindowDeactivateEventHandler(Workbook Wb, Window Wn);
    public delegate void AppEvents_WorkbookBeforeCloseEventHandler(Workbook Wb, ref bool Cancel);
    public delegate void AppEvents_ProtectedViewWindowActivateEventHandler(ProtectedViewWindow Pvw);

    /// <summary>
    /// This stub interface declares nine events, while Excel's AppEvents_Event has more, among them
    /// WindowResize and the ProtectedViewWindowOpen, ProtectedViewWindowDeactivate and
    /// ProtectedViewWindowResize events, none of which exist here.
    /// </summary>
    public interface AppEvents_Event
    {
        event AppEvents_WorkbookActivateEventHandler WorkbookActivate;
        event AppEvents_WorkbookDeactivateEventHandler WorkbookDeactivate;
        event AppEvents_WorkbookOpenEventHandler WorkbookOpen;
        event AppEvents_NewWorkbookEventHandler NewWorkbook;
        event AppEvents_SheetActivateEventHandler SheetActivate;
        event AppEvents_WindowActivateEventHandler WindowActivate;
        event AppEvents_WindowDeactivateEventHandler WindowDeactivate;
        event AppEvents_WorkbookBeforeCloseEventHandler WorkbookBeforeClose;
        event AppEvents_ProtectedViewWindowActivateEventHandler ProtectedViewWindowActivate;
    }

    /// <summary>
    /// The Excel application. A host makes one with <c>new Application()</c> and a workbook with
    /// <c>Workbooks.Add()</c>.
    /// </summary>
    public class Application : AppEvents_Event
    {
        internal readonly List<Workbook> books = new List<Workbook>();
        private Workbook active;

        public Application()
        {
            Workbooks = new Workbooks(this);
        }

        /// <summary>
        /// Answers <see cref="InputBox"/>: gets the prompt, the title, the default text and the Type
        /// argument, and returns the text typed (an address for Type 8) or null for Cancel. Without it
        /// every input box is cancelled. The host sets it to show a prompt; tests set it to answer.
        /// </summary>
        public static Func<string, string, string, int, string> InputBoxHandler { get; set; }

        public event AppEvents_WorkbookActivateEventHandler WorkbookActivate;
        public event AppEvents_WorkbookDeactivateEventHandler WorkbookDeactivate;
        public event AppEvents_WorkbookOpenEventHandler WorkbookOpen;
        public event AppEvents_NewWorkbookEventHandler NewWorkbook;
        public event AppEvents_SheetActivateEventHandler SheetActivate;
        public event AppEvents_WindowActivateEventHandler WindowActivate;
        public event AppEvents_WindowDeactivateEventHandler WindowDeactivate;
        public event AppEvents_WorkbookBeforeCloseEventHandler WorkbookBeforeClose;
        public event AppEvents_ProtectedViewWindowActivateEventHandler ProtectedViewWindowActivate;

        public Workbooks Workbooks { get; }

        public Workbook ActiveWorkbook => active;

        public dynamic ActiveSheet => active?.ActiveSheet;

        public Window ActiveWindow => active?.Windows[1];

        /// <summary>
        /// Always null in this stub, unlike Excel, which gives the active protected view window
        /// when one has focus.
        /// </summary>
        public ProtectedViewWindow ActiveProtectedViewWindow => null;

        public bool Ready => true;

        public bool ScreenUpdating { get; set; } = true;

        /// <summary>
        /// Always 0 in this stub, unlike Excel, which gives the handle of its main window.
        /// </summary>
        public int Hwnd => 0;

        public XlReferenceStyle ReferenceStyle { get; set; } = XlReferenceStyle.xlA1;

        public Windows Windows => new Windows(books.Select(b => b.Windows[1]));

        public ProtectedViewWindows ProtectedViewWindows { get; } = new ProtectedViewWindows();

        public WorksheetFunction WorksheetFunction { get; } = new WorksheetFunction();

        public Microsoft.Office.Core.CommandBars CommandBars { get; } = new Microsoft.Office.Core.CommandBars();

        internal void Activate(Workbook book)
        {
            if (active == book)
            {
                return;
            }
            var previous = active;
            if (previous != null)
            {
                WindowDeactivate?.Invoke(previous, previous.Windows[1]);
                WorkbookDeactivate?.Invoke(previous);
            }
            active = book;
            if (book != null)
            {
                WorkbookActivate?.Invoke(book);
                WindowActivate?.Invoke(book, book.Windows[1]);
            }
        }

        internal void OnNewWorkbook(Workbook book)
        {
            books.Add(book);
            NewWorkbook?.Invoke(book);
            Activate(book);
        }

        internal void OnSheetActivate(object sheet) => SheetActivate?.Invoke(sheet);

        internal bool OnClose(Workbook book)
        {
            bool cancel = false;
            WorkbookBeforeClose?.Invoke(book, ref cancel);
            if (cancel)
            {
                return false;
            }
            books.Remove(book);
            if (active == book)
            {
                Activate(books.LastOrDefault());
            }
            return true;
        }

        /// <summary>The common cells of two ranges of one sheet, or null when they do not meet.</summary>
        public Range Intersect(Range Arg1, Range Arg2)
        {
            if (Arg1.Worksheet != Arg2.Worksheet)
            {
                throw new COMException("Intersect method of Application class failed", unchecked((int)0x800A03EC));
            }
            var areas = (from a in Arg1.areas
                         from b in Arg2.areas
                         let r1 = Math.Max(a.R1, b.R1)
                         let c1 = Math.Max(a.C1, b.C1)
                         let r2 = Math.Min(a.R2, b.R2)
                         let c2 = Math.Min(a.C2, b.C2)
                         where r1 <= r2 && c1 <= c2
                         select new OfficeStandIn.Area(r1, c1, r2, c2)).ToArray();
            return areas.Length == 0 ? null : Arg1.Worksheet.GetRange(areas);
        }

        /// <summary>
        /// Asks <see cref="InputBoxHandler"/>. Type 8 returns the <see cref="Range"/> named by the answer
        /// (on the active sheet unless it names one), 1 a number, 4 a boolean, otherwise the text;
        /// Cancel, or an answer that does not fit the type, returns false.
        /// </summary>
        public object InputBox(string Prompt, object Title = null, object Default = null, object Left = null, object Top = null, object HelpFile = null, object HelpContextID = null, object Type = null)
        {
            int type = Type == null || Type == System.Type.Missing ? 2 : Convert.ToInt32(Type);
            string title = Title as string ?? "Microsoft Excel";
            string text = Default is Range range ? range.get_Address() : Default == System.Type.Missing ? null : Default?.ToString();
            string answer = InputBoxHandler?.Invoke(Prompt, title, text, type);
            if (answer == null)
            {
                return false;
            }
            try
            {
                if ((type & 8) != 0)
                {
                    return ((Worksheet)ActiveSheet).Resolve(answer.TrimStart('='));
                }
                if ((type & 1) != 0)
                {
                    return double.Parse(answer, CultureInfo.CurrentCulture);
                }
                if ((type & 4) != 0)
                {
                    return bool.Parse(answer);
                }
            }
            catch (Exception e) when (e is COMException || e is FormatException)
            {
                return false;
            }
            return answer;
        }

        /// <summary>Converts the cell references of a formula between A1 and R1C1 style.</summary>
        public object ConvertFormula(object Formula, XlReferenceStyle FromReferenceStyle, object ToReferenceStyle = null, object ToAbsolute = null, object RelativeTo = null)
        {
            var to = ToReferenceStyle is XlReferenceStyle style ? style : FromReferenceStyle;
            // In this stub an omitted ToAbsolute makes every reference absolute, whereas Excel
            // leaves the reference type unchanged.
            var absolute = ToAbsolute is XlReferenceType type ? type : XlReferenceType.xlAbsolute;
            var text = (string)Formula;
            if (FromReferenceStyle == XlReferenceStyle.xlA1)
            {
                return Regex.Replace(text, @"\$?([A-Z]{1,3})\$?([0-9]+)", m =>
                    OfficeStandIn.A1.Cell(int.Parse(m.Groups[2].Value), OfficeStandIn.A1.ColumnNumber(m.Groups[1].Value), absolute, to));
            }
            // Only the R1C1 form with plain numbers is matched in this stub; Excel also converts
            // relative forms such as R[1]C[-1].
            return Regex.Replace(text, @"R([0-9]+)C([0-9]+)", m =>
                OfficeStandIn.A1.Cell(int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value), absolute, to));
        }
    }

    /// <summary>The open workbooks (used by the host to make one).</summary>
    public class Workbooks : IEnumerable
    {
        private readonly Application application;

        internal Workbooks(Application application)
        {
            this.application = application;
        }

        public int Count => application.books.Count;

        public Workbook Add(object Template = null)
        {
            // Template is ignored in this stub, while Excel bases the new workbook on the given
            // template.
            var book = new Workbook(application, "Book" + (application.books.Count + 1));
            application.OnNewWorkbook(book);
            return book;
        }

        public IEnumerator GetEnumerator() => application.books.ToList().GetEnumerator();
    }

    public class WorksheetFunction
    {
        /// <summary>Counts the non-empty cells of the arguments.</summary>
        public double CountA(object Arg1, params object[] Args)
        {
            return new[] { Arg1 }.Concat(Args).Sum(a => a is Range r ? r.CellValues().Count(v => v != null && !"".Equals(v))
                : a == null || a == System.Type.Missing ? 0 : 1);
        }
    }

    public class FormatConditions : IEnumerable
    {
        private readonly List<FormatCondition> items = new List<FormatCondition>();

        /// <summary>
        /// This stub ignores every argument and stores a blank condition, while Excel builds the
        /// condition from the type, operator and formulas.
        /// </summary>
        public object Add(XlFormatConditionType Type, object Operator = null, object Formula1 = null, object Formula2 = null, object String = null, object TextOperator = null, object DateOperator = null, object ScopeType = null)
        {
            var condition = new FormatCondition();
            items.Add(condition);
            return condition;
        }

        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class FormatCondition
    {
    }
}
