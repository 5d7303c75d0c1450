// The example host, standing in for Office: its Word part. It makes the stand-in Word Application with a new
// document, loads SVFCloud.Word.ThisAddIn as VSTO would, and shows the document as text with its field codes,
// written { code | result }, where the caret is the stand-in's Selection and typing edits the document.
using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Media;
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;

namespace Host
{
    public class WordWindow : HostWindow
    {
        private readonly Word.Application application = new Word.Application();
        private readonly Word.Document document;
        private readonly TextBox view;
        private string story = "\r";

        public WordWindow()
            : this(new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, BackColor = SystemColors.Window, HideSelection = false, ScrollBars = ScrollBars.Vertical, Font = new Font(FontFamily.GenericMonospace, 10) })
        {
        }

        private WordWindow(TextBox view)
            : base("Word (stand-in)", view)
        {
            this.view = view;
            document = application.Documents.Add();
            view.KeyPress += (s, e) =>
            {
                e.Handled = true;
                if (e.KeyChar == '\b')
                    Type("", -1);
                else if (e.KeyChar == '\r' || !char.IsControl(e.KeyChar))
                    Type(e.KeyChar.ToString(), 0);
            };
            view.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Delete)
                {
                    e.Handled = true;
                    Type("", 1);
                }
            };
            view.KeyUp += (s, e) => TakeSelection();
            view.MouseUp += (s, e) => TakeSelection();
        }

        private Word.Selection Selection => document.ActiveWindow.Selection;

        protected override object CreateAddIn(ServiceContainer services)
        {
            services.AddService(typeof(Word.Application), application);
            return new SVFCloud.Word.ThisAddIn(new Microsoft.Office.Tools.Word.ApplicationFactory(), services);
        }

        /// <summary>Word raises Quit when it closes, before it unloads the add-in.</summary>
        public override void UnloadAddIn()
        {
            application.PerformQuit();
            base.UnloadAddIn();
        }

        /// <summary>Writes the document text with its field codes.</summary>
        public override void Print()
        {
            Console.Write(Show(document.StoryRanges[Word.WdStoryType.wdMainTextStory].Text, Environment.NewLine));
        }

        protected override void ShowDocument()
        {
            story = document.StoryRanges[Word.WdStoryType.wdMainTextStory].Text;
            view.Text = Show(story, "\r\n");
            var range = Selection.Range;
            view.Select(ToView(range.Start), ToView(range.End) - ToView(range.Start));
            view.ScrollToCaret();
        }

        protected override void TakeSelection()
        {
            Selection.SetRange(ToStory(view.SelectionStart), ToStory(view.SelectionStart + view.SelectionLength));
        }

        /// <summary>
        /// Replaces the selection by the text (or, when nothing is selected, deletes one character before or after
        /// the caret), through the stand-in's Selection. An edit that would cut a field apart is refused.
        /// </summary>
        private void Type(string text, int delete)
        {
            TakeSelection();
            var range = Selection.Range;
            int start = range.Start, end = range.End;
            if (start == end && delete != 0)
            {
                start = delete < 0 ? Math.Max(0, start - 1) : start;
                end = delete > 0 ? Math.Min(story.Length - 1, end + 1) : end;
            }
            if (!Whole(story.Substring(start, end - start)))
            {
                SystemSounds.Beep.Play();
                return;
            }
            Selection.SetRange(start, end);
            Selection.TypeText(text);
            ShowDocument();
            RefreshRibbon();
        }

        /// <summary>Whether the text holds whole fields only: each begin with its end, no separator outside them.</summary>
        private static bool Whole(string text)
        {
            int depth = 0;
            foreach (var ch in text)
            {
                if (ch == '\u0013')
                    depth++;
                else if (ch == '\u0015' && --depth < 0 || ch == '\u0014' && depth == 0)
                    return false;
            }
            return depth == 0;
        }

        private static string Show(string text, string newLine)
            => text.Replace('\u0013', '{').Replace('\u0014', '|').Replace('\u0015', '}').Replace("\r", newLine);

        /// <summary>The text box shows each paragraph mark as two characters, CR LF.</summary>
        private int ToView(int position) => position + story.Take(position).Count(ch => ch == '\r');

        private int ToStory(int position)
        {
            int p = 0;
            for (int v = 0; p < story.Length - 1 && v + (story[p] == '\r' ? 2 : 1) <= position; p++)
                v += story[p] == '\r' ? 2 : 1;
            return p;
        }
    }
}
