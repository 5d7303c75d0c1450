// Stand-in for Office: the Word types (Microsoft.Office.Interop.Word) that the Word add-in and DraveNix.Utilities.Office.Interop.Word call.
// The members that the project's own declaration file (src/Microsoft/Office/Interop/Word/Microsoft.Office.Interop.Word.cs) lacks are added here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using OfficeStandIn;

namespace Microsoft.Office.Interop.Word
{
    public enum WdFieldType
    {
        wdFieldEmpty = -1,
        wdFieldRef = 3,
        wdFieldIf = 7,
        wdFieldDate = 31,
        wdFieldPage = 33,
        wdFieldMergeField = 59,
        wdFieldDisplayBarcode = 99
    }

    public enum WdCollapseDirection
    {
        wdCollapseEnd = 0,
        wdCollapseStart = 1
    }

    public enum WdProtectionType
    {
        wdNoProtection = -1,
        wdAllowOnlyRevisions = 0,
        wdAllowOnlyComments = 1,
        wdAllowOnlyFormFields = 2,
        wdAllowOnlyReading = 3
    }

    public enum WdStoryType
    {
        wdMainTextStory = 1,
        wdFootnotesStory = 2,
        wdEndnotesStory = 3,
        wdCommentsStory = 4,
        wdTextFrameStory = 5,
        wdEvenPagesHeaderStory = 6,
        wdPrimaryHeaderStory = 7,
        wdEvenPagesFooterStory = 8,
        wdPrimaryFooterStory = 9,
        wdFirstPageHeaderStory = 10,
        wdFirstPageFooterStory = 11
    }

    public enum WdInformation
    {
        wdActiveEndAdjustedPageNumber = 1,
        wdWithInTable = 12
    }

    public partial interface Range
    {
        int Start { get; set; }
        int End { get; set; }
        Range Duplicate { get; }
        void WholeStory();
        Document Document { get; }
        WdStoryType StoryType { get; }
        Range NextStoryRange { get; }
        void Collapse(object Direction = null);
        RangeInformation Information { get; }
    }

    public partial interface Field
    {
        Range Result { get; }
        bool ShowCodes { get; set; }
        bool Update();
        WdFieldType Type { get; }
    }

    public partial interface Selection
    {
        Fields Fields { get; }
        void SetRange(int Start, int End);
        void Select();
        object Parent { get; }
    }

    public partial interface StoryRanges
    {
        Range this[WdStoryType Index] { get; }
    }

    public delegate void ApplicationEvents4_QuitEventHandler();
    public delegate void ApplicationEvents4_WindowActivateEventHandler(Document Doc, Window Wn);
    public delegate void ApplicationEvents4_WindowDeactivateEventHandler(Document Doc, Window Wn);
    public delegate void ApplicationEvents4_WindowSizeEventHandler(Document Doc, Window Wn);
    public delegate void ApplicationEvents4_ProtectedViewWindowOpenEventHandler(ProtectedViewWindow PvWindow);
    public delegate void ApplicationEvents4_ProtectedViewWindowActivateEventHandler(ProtectedViewWindow PvWindow);
    public delegate void ApplicationEvents4_ProtectedViewWindowDeactivateEventHandler(ProtectedViewWindow PvWindow);
    public delegate void ApplicationEvents4_ProtectedViewWindowSizeEventHandler(ProtectedViewWindow PvWindow);

    public interface ApplicationEvents4_Event
    {
        event ApplicationEvents4_QuitEventHandler Quit;
        event ApplicationEvents4_DocumentChangeEventHandler DocumentChange;
        event ApplicationEvents4_WindowActivateEventHandler WindowActivate;
        event ApplicationEvents4_WindowDeactivateEventHandler WindowDeactivate;
        event ApplicationEvents4_WindowSizeEventHandler WindowSize;
        event ApplicationEvents4_ProtectedViewWindowOpenEventHandler ProtectedViewWindowOpen;
        event ApplicationEvents4_ProtectedViewWindowActivateEventHandler ProtectedViewWindowActivate;
        event ApplicationEvents4_ProtectedViewWindowDeactivateEventHandler ProtectedViewWindowDeactivate;
        event ApplicationEvents4_ProtectedViewWindowSizeEventHandler ProtectedViewWindowSize;
    }

    /// <summary>
    /// The Word application. A host makes one with <c>new Application()</c> and a document with
    /// <c>Documents.Add()</c>.
    /// </summary>
    public class Application : ApplicationEvents4_Event
    {
        internal readonly List<Document> documents = new List<Document>();
        private Document active;

        public Application()
        {
            Documents = new Documents(this);
        }

        public event ApplicationEvents4_QuitEventHandler Quit;
        public event ApplicationEvents4_DocumentChangeEventHandler DocumentChange;
        public event ApplicationEvents4_WindowActivateEventHandler WindowActivate;
        public event ApplicationEvents4_WindowDeactivateEventHandler WindowDeactivate;
        public event ApplicationEvents4_WindowSizeEventHandler WindowSize;
        public event ApplicationEvents4_ProtectedViewWindowOpenEventHandler ProtectedViewWindowOpen;
        public event ApplicationEvents4_ProtectedViewWindowActivateEventHandler ProtectedViewWindowActivate;
        public event ApplicationEvents4_ProtectedViewWindowDeactivateEventHandler ProtectedViewWindowDeactivate;
        public event ApplicationEvents4_ProtectedViewWindowSizeEventHandler ProtectedViewWindowSize;

        public Documents Documents { get; }

        /// <summary>The active document; throws COMException 0x800A1098 when none is open, as Word does.</summary>
        public Document ActiveDocument => active ?? throw new System.Runtime.InteropServices.COMException("This command is not available because no document is open.", unchecked((int)0x800A1098));

        /// <summary>
        /// Only stored in this stub; nothing is drawn, so setting it to false changes nothing,
        /// unlike Word, where false stops the window from redrawing until it is set back to true.
        /// </summary>
        public bool ScreenUpdating { get; set; } = true;

        public UndoRecord UndoRecord { get; } = new UndoRecordObject();

        public string Caption { get; set; } = "Word";

        public Windows Windows => new Windows(documents.Select(d => d.ActiveWindow));

        public ProtectedViewWindows ProtectedViewWindows { get; } = new ProtectedViewWindows();

        internal void OnNewDocument(Document document)
        {
            documents.Add(document);
            Activate(document);
        }

        internal void Activate(Document document)
        {
            if (active == document)
            {
                return;
            }
            if (active != null)
            {
                WindowDeactivate?.Invoke(active, active.ActiveWindow);
            }
            active = document;
            DocumentChange?.Invoke();
            if (document != null)
            {
                WindowActivate?.Invoke(document, document.ActiveWindow);
            }
        }

        internal void OnClose(Document document)
        {
            documents.Remove(document);
            if (active == document)
            {
                Activate(documents.LastOrDefault());
            }
        }

        /// <summary>Raises <see cref="Quit"/> (called by the host when it closes).</summary>
        public void PerformQuit() => Quit?.Invoke();
    }

    /// <summary>The open documents (used by the host to make one).</summary>
    public class Documents : IEnumerable
    {
        private readonly Application application;

        internal Documents(Application application)
        {
            this.application = application;
        }

        public int Count => application.documents.Count;

        /// <summary>
        /// Ignores all four arguments, so no template is attached and the new document is always
        /// visible and made active, unlike Word, which uses Template and Visible; the name is
        /// Document followed by the open count plus one, so with two documents open the new one is
        /// Document3.
        /// </summary>
        public Document Add(object Template = null, object NewTemplate = null, object DocumentType = null, object Visible = null)
        {
            var document = new Document(application, "Document" + (application.documents.Count + 1));
            application.OnNewDocument(document);
            return document;
        }

        public IEnumerator GetEnumerator() => application.documents.ToList().GetEnumerator();
    }

    public class Window
    {
        internal Window(Document document)
        {
            Document = document;
            Selection = new WordSelection(document, this);
        }

        public Application Application => Document.Application;

        public Document Document { get; }

        public Selection Selection { get; }

        public string Caption { get; set; }

        public int Index => Application.documents.IndexOf(Document) + 1;

        public bool Active => Application.Documents.Count > 0 && Application.ActiveDocument == Document;

        public void SetFocus() => Application.Activate(Document);
    }

    public class Pane
    {
        internal Pane(Window window)
        {
            Parent = window;
        }

        public object Parent { get; }

        public void Activate() => ((Window)Parent).SetFocus();
    }

    public class Windows : IEnumerable
    {
        private readonly List<Window> items;

        internal Windows(IEnumerable<Window> items)
        {
            this.items = items.ToList();
        }

        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    /// <summary>The stand-in opens no file in protected view, so there is never such a window.</summary>
    public class ProtectedViewWindow
    {
        public string Caption { get; set; }

        public int Index => 0;

        public bool Active => false;
    }

    public class ProtectedViewWindows : IEnumerable
    {
        public IEnumerator GetEnumerator() => Enumerable.Empty<ProtectedViewWindow>().GetEnumerator();
    }

    /// <summary>The fields of a range, in document order.</summary>
    public class Fields : IEnumerable
    {
        private readonly Document document;
        private readonly int start, end;

        internal Fields(Document document, int start, int end)
        {
            this.document = document;
            this.start = start;
            this.end = end;
        }

        private IEnumerable<Field> Items => document.Fields(start, end);

        public int Count => Items.Count();

        /// <summary>
        /// Inserts a field in place of <paramref name="Range"/>: the code is <paramref name="Text"/>,
        /// after the field keyword unless the type is wdFieldEmpty. A protected document rejects it
        /// with COMException 0x800A11FD, as Word does.
        /// </summary>
        public Field Add(Range Range, object Type = null, object Text = null, object PreserveFormatting = null)
        {
            if (document.ProtectionType != WdProtectionType.wdNoProtection)
            {
                throw new System.Runtime.InteropServices.COMException("This method or property is not available because the object refers to a protected area of the document.", unchecked((int)0x800A11FD));
            }
            var type = Type is WdFieldType t ? t : WdFieldType.wdFieldEmpty;
            var text = Text as string;
            // PreserveFormatting is ignored, and the code is the keyword set off by spaces, so
            // type wdFieldMergeField with text Name gives the code " MERGEFIELD Name ".
            var code = type == WdFieldType.wdFieldEmpty ? text ?? "" : " " + WordField.Keyword(type) + " " + text + " ";
            // The field is inserted with an empty result and is not updated, unlike Word's
            // Fields.Add, which evaluates the field on insertion; a caller must call Field.Update
            // to get a result, which for a MERGEFIELD is the name in guillemets.
            return document.InsertField(Range.Start, Range.End, code, type);
        }

        public IEnumerator GetEnumerator() => Items.ToList().GetEnumerator();
    }
}
