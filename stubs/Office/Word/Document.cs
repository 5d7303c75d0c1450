// Stand-in for Office: a Word document (Microsoft.Office.Interop.Word) kept in memory as one story text.
// Fields are stored in the text as Word stores them: begin (U+0013), code, separator (U+0014), result, end (U+0015).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using OfficeStandIn;

namespace Microsoft.Office.Interop.Word
{
    public class Document
    {
        internal const char Begin = '\u0013', Separator = '\u0014', End = '\u0015';
        internal readonly StringBuilder text = new StringBuilder("\r");
        internal readonly List<WordField> fields = new List<WordField>();
        private readonly List<WeakReference<WordRange>> ranges = new List<WeakReference<WordRange>>();

        internal Document(Application application, string name)
        {
            Application = application;
            Name = name;
            ActiveWindow = new Window(this);
            StoryRanges = new StoryRangeList(this);
            CustomDocumentProperties = new DocumentPropertyCollection(this, application);
            BuiltInDocumentProperties = new DocumentPropertyCollection(this, application);
        }

        public Application Application { get; }

        public string Name { get; }

        public Window ActiveWindow { get; }

        public StoryRanges StoryRanges { get; }

        /// <summary>
        /// A plain settable property in this stub, unlike Word, where ProtectionType is read-only
        /// and changes only through Protect and Unprotect; Fields.Add reads it to refuse inserting
        /// a field into a protected document.
        /// </summary>
        public WdProtectionType ProtectionType { get; set; } = WdProtectionType.wdNoProtection;

        public object CustomDocumentProperties { get; }

        public object BuiltInDocumentProperties { get; }

        /// <summary>
        /// The document as Flat OPC XML, as Word gives it: the package relationships and
        /// <c>/word/document.xml</c>, one paragraph per paragraph mark, each field as a complex field.
        /// </summary>
        public string WordOpenXML
        {
            // Holds only the package relationships and document.xml, with runs that carry no
            // formatting and no section properties, unlike Word's WordOpenXML, which also includes
            // parts such as styles, settings and the theme.
            get
            {
                const string pkg = "http://schemas.microsoft.com/office/2006/xmlPackage";
                const string w = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
                var sb = new StringBuilder();
                using (var x = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = true }))
                {
                    x.WriteStartElement("pkg", "package", pkg);
                    x.WriteStartElement("pkg", "part", pkg);
                    x.WriteAttributeString("pkg", "name", pkg, "/_rels/.rels");
                    x.WriteAttributeString("pkg", "contentType", pkg, "application/vnd.openxmlformats-package.relationships+xml");
                    x.WriteStartElement("pkg", "xmlData", pkg);
                    x.WriteStartElement("Relationships", "http://schemas.openxmlformats.org/package/2006/relationships");
                    x.WriteStartElement("Relationship", "http://schemas.openxmlformats.org/package/2006/relationships");
                    x.WriteAttributeString("Id", "rId1");
                    x.WriteAttributeString("Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument");
                    x.WriteAttributeString("Target", "word/document.xml");
                    x.WriteEndElement();
                    x.WriteEndElement();
                    x.WriteEndElement();
                    x.WriteEndElement();
                    x.WriteStartElement("pkg", "part", pkg);
                    x.WriteAttributeString("pkg", "name", pkg, "/word/document.xml");
                    x.WriteAttributeString("pkg", "contentType", pkg, "application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml");
                    x.WriteStartElement("pkg", "xmlData", pkg);
                    x.WriteStartElement("w", "document", w);
                    x.WriteStartElement("w", "body", w);
                    x.WriteStartElement("w", "p", w);
                    var inCode = new Stack<bool>();
                    var run = new StringBuilder();
                    void Flush()
                    {
                        if (run.Length == 0)
                            return;
                        x.WriteStartElement("w", "r", w);
                        x.WriteStartElement("w", inCode.Count > 0 && inCode.Peek() ? "instrText" : "t", w);
                        x.WriteAttributeString("xml", "space", null, "preserve");
                        x.WriteString(run.ToString());
                        x.WriteEndElement();
                        x.WriteEndElement();
                        run.Clear();
                    }
                    void FieldChar(string type)
                    {
                        Flush();
                        x.WriteStartElement("w", "r", w);
                        x.WriteStartElement("w", "fldChar", w);
                        x.WriteAttributeString("w", "fldCharType", w, type);
                        x.WriteEndElement();
                        x.WriteEndElement();
                    }
                    var story = text.ToString();
                    for (int i = 0; i < story.Length; i++)
                    {
                        switch (story[i])
                        {
                            case Begin:
                                FieldChar("begin");
                                inCode.Push(true);
                                break;
                            case Separator:
                                FieldChar("separate");
                                if (inCode.Count > 0) { inCode.Pop(); inCode.Push(false); }
                                break;
                            case End:
                                FieldChar("end");
                                if (inCode.Count > 0) inCode.Pop();
                                break;
                            case '\r':
                                Flush();
                                x.WriteEndElement();
                                if (i < story.Length - 1)
                                    x.WriteStartElement("w", "p", w);
                                break;
                            default:
                                run.Append(story[i]);
                                break;
                        }
                    }
                    x.WriteEndElement();
                    x.WriteEndElement();
                    x.WriteEndElement();
                    x.WriteEndElement();
                    x.WriteEndElement();
                }
                return "<?xml version=\"1.0\" standalone=\"yes\"?>\r\n<?mso-application progid=\"Word.Document\"?>\r\n" + sb;
            }
        }

        /// <summary>Closes the document (used by the host).</summary>
        public void Close(object SaveChanges = null, object OriginalFormat = null, object RouteDocument = null) => Application.OnClose(this);

        internal int Length => text.Length;

        internal WordRange NewRange(int start, int end)
        {
            var range = new WordRange(this, start, end);
            ranges.RemoveAll(r => !r.TryGetTarget(out _));
            ranges.Add(new WeakReference<WordRange>(range));
            return range;
        }

        /// <summary>The begin, separator and end positions of each field, in the order of their begin characters.</summary>
        internal List<(int begin, int separator, int end)> Layout()
        {
            var layout = new List<(int begin, int separator, int end)>();
            var open = new Stack<int>();
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == Begin)
                {
                    open.Push(layout.Count);
                    layout.Add((i, -1, -1));
                }
                else if (text[i] == Separator && open.Count > 0)
                {
                    var f = layout[open.Peek()];
                    layout[open.Peek()] = (f.begin, i, -1);
                }
                else if (text[i] == End && open.Count > 0)
                {
                    var f = layout[open.Peek()];
                    layout[open.Pop()] = (f.begin, f.separator < 0 ? i : f.separator, i);
                }
            }
            return layout;
        }

        /// <summary>The fields wholly inside [start, end).</summary>
        internal IEnumerable<Field> Fields(int start, int end)
        {
            var layout = Layout();
            return fields.Where((f, i) => i < layout.Count && start <= layout[i].begin && layout[i].end < end);
        }

        /// <summary>Replaces [start, end) by plain text; the fields inside go, and the live ranges move.</summary>
        internal void Replace(int start, int end, string value)
        {
            value = value ?? "";
            var story = text.ToString();
            int first = story.Substring(0, start).Count(c => c == Begin);
            int removed = story.Substring(start, end - start).Count(c => c == Begin);
            fields.RemoveRange(first, removed);
            text.Remove(start, end - start).Insert(start, value);
            foreach (var r in ranges)
            {
                if (r.TryGetTarget(out var range))
                {
                    range.start = Move(range.start, start, end, value.Length);
                    range.end = Move(range.end, start, end, value.Length);
                }
            }
        }

        private static int Move(int position, int start, int end, int length)
            => position < start ? position : position < end ? start : position + length - (end - start);

        internal Field InsertField(int start, int end, string code, WdFieldType type)
        {
            Replace(start, end, "");
            int index = text.ToString().Substring(0, start).Count(c => c == Begin);
            Replace(start, start, Begin + code + Separator + End);
            var field = new WordField(this, type);
            fields.Insert(index, field);
            return field;
        }
    }
}
