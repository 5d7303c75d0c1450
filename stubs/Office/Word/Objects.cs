// Stand-in for Office: the Word objects behind the interfaces of src/Microsoft/Office/Interop/Word/Microsoft.Office.Interop.Word.cs
// (Range, Selection, Field, StoryRanges, UndoRecord, Find), over a stand-in document.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Word;

namespace OfficeStandIn
{
    /// <summary>A range of the main story; it moves with edits made before it, as Word's ranges do.</summary>
    public class WordRange : Range
    {
        private readonly Document document;
        internal int start, end;

        internal WordRange(Document document, int start, int end)
        {
            this.document = document;
            this.start = start;
            this.end = end;
        }

        /// <summary>The text, with the field characters U+0013, U+0014 and U+0015 where fields are.</summary>
        public string Text
        {
            get => document.text.ToString(start, end - start);
            set
            {
                int at = start;
                document.Replace(start, end, value);
                start = at;
                end = at + (value ?? "").Length;
            }
        }

        public Fields Fields => new Fields(document, start, end);

        public Find Find => new FindObject();

        public bool InRange(Range Range) => Range.Document == document && Range.Start <= start && end <= Range.End;

        public int Start
        {
            get => start;
            set
            {
                start = Clamp(value);
                end = Math.Max(start, end);
            }
        }

        public int End
        {
            get => end;
            set
            {
                end = Clamp(value);
                start = Math.Min(start, end);
            }
        }

        public Range Duplicate => document.NewRange(start, end);

        public void WholeStory()
        {
            start = 0;
            end = document.Length;
        }

        public Document Document => document;

        public WdStoryType StoryType => WdStoryType.wdMainTextStory;

        public Range NextStoryRange => null;

        public void Collapse(object Direction = null)
        {
            if (Direction is WdCollapseDirection direction && direction == WdCollapseDirection.wdCollapseEnd || Direction is int i && i == 0)
                start = end;
            else
                end = start;
        }

        public RangeInformation Information => new RangeInformation();

        private int Clamp(int position) => Math.Max(0, Math.Min(position, document.Length));
    }

    /// <summary>The value of <c>Range.Information</c>: the stand-in has no layout, so every item is null.</summary>
    public class RangeInformation
    {
        public object this[WdInformation Type] => null;
    }

    public class FindObject : Find
    {
        public bool HitHighlight(ref object FindText, ref object HighlightColor, ref object TextColor, ref object MatchCase, ref object MatchWholeWord, ref object MatchPrefix, ref object MatchSuffix, ref object MatchPhrase, ref object MatchWildcards, ref object MatchSoundsLike, ref object MatchAllWordForms, ref object MatchByte, ref object MatchFuzzy, ref object MatchKashida, ref object MatchDiacritics, ref object MatchAlefHamza, ref object MatchControl, ref object IgnoreSpace, ref object IgnorePunct, ref object HanjaPhoneticHangul) => false;

        public bool ClearHitHighlight() => true;
    }

    /// <summary>The selection of a document window: the caret when collapsed.</summary>
    public class WordSelection : Selection
    {
        private readonly WordRange range;
        private readonly Pane pane;

        internal WordSelection(Document document, Window window)
        {
            range = document.NewRange(0, 0);
            pane = new Pane(window);
        }

        public string Text
        {
            get => range.Text;
            set => range.Text = value;
        }

        public Range Range => range.Duplicate;

        public Application Application => range.Document.Application;

        /// <summary>Replaces the selection by the text and leaves the caret after it.</summary>
        public void TypeText(string Text)
        {
            range.Text = Text;
            range.Collapse(WdCollapseDirection.wdCollapseEnd);
        }

        public Fields Fields => range.Fields;

        public void SetRange(int Start, int End)
        {
            range.End = Math.Max(Start, End);
            range.Start = Start;
            range.End = End;
        }

        public void Select()
        {
        }

        public object Parent => pane;
    }

    /// <summary>A field of a document: one object per field.</summary>
    public class WordField : Field
    {
        private readonly Document document;

        internal WordField(Document document, WdFieldType type)
        {
            this.document = document;
            Type = type;
        }

        private (int begin, int separator, int end) Layout => document.Layout()[document.fields.IndexOf(this)];

        /// <summary>The code, between the begin character and the separator.</summary>
        public Range Code
        {
            get => document.NewRange(Layout.begin + 1, Layout.separator);
            set => throw new NotSupportedException();
        }

        /// <summary>
        /// The result, between the separator and the end character; an empty result is collapsed
        /// after the end character, as in Word.
        /// </summary>
        public Range Result => Layout.separator + 1 < Layout.end ? document.NewRange(Layout.separator + 1, Layout.end) : document.NewRange(Layout.end + 1, Layout.end + 1);

        public bool ShowCodes { get; set; }

        public WdFieldType Type { get; private set; }

        /// <summary>Takes the type from the code's first word; a MERGEFIELD shows «name» as its result.</summary>
        public bool Update()
        {
            var words = Code.Text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            var keyword = words.FirstOrDefault()?.ToUpperInvariant();
            Type = Enum.GetValues(typeof(WdFieldType)).Cast<WdFieldType>().FirstOrDefault(t => Keyword(t) == keyword);
            if (Type == 0)
            {
                Type = WdFieldType.wdFieldEmpty;
            }
            if (Type == WdFieldType.wdFieldMergeField && words.Length > 1)
            {
                var layout = Layout;
                document.Replace(Math.Min(layout.separator + 1, layout.end), layout.end, "\u00AB" + words[1].Trim('"') + "\u00BB");
            }
            return true;
        }

        internal static string Keyword(WdFieldType type)
        {
            switch (type)
            {
                case WdFieldType.wdFieldRef: return "REF";
                case WdFieldType.wdFieldIf: return "IF";
                case WdFieldType.wdFieldDate: return "DATE";
                case WdFieldType.wdFieldPage: return "PAGE";
                case WdFieldType.wdFieldMergeField: return "MERGEFIELD";
                case WdFieldType.wdFieldDisplayBarcode: return "DISPLAYBARCODE";
                default: return null;
            }
        }
    }

    /// <summary>The stories of a document: the stand-in has the main text story only.</summary>
    public class StoryRangeList : StoryRanges
    {
        private readonly Document document;

        internal StoryRangeList(Document document)
        {
            this.document = document;
        }

        public Range this[WdStoryType Index] => Index == WdStoryType.wdMainTextStory ? document.NewRange(0, document.Length) : null;

        public IEnumerator GetEnumerator()
        {
            yield return this[WdStoryType.wdMainTextStory];
        }
    }

    /// <summary>Brackets edits as one undo step; the stand-in keeps no undo history, so both do nothing.</summary>
    public class UndoRecordObject : UndoRecord
    {
        public void StartCustomRecord(string Name = "")
        {
        }

        public void EndCustomRecord()
        {
        }
    }
}
