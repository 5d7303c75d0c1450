/*
 * Checks the Word field and range extensions and the custom document property wrappers on a new
 * document made for each fact. AddMergeField builds every field the same way: an empty field is
 * inserted, its code is shown and cleared, the caret moves to the code's end, the code is typed,
 * and the field updates. The facts then probe a field's outer range, which field encloses a caret
 * or another field, and adding, reading and deleting a string property.
 */
using System.Linq;
using DraveNix.Utilities.Office.Core;
using DraveNix.Utilities.Office.Interop.Word;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Xunit;

namespace Tests.Office
{
    /// <summary>DraveNix.Utilities.Office.Interop.Word's field and range extensions and DraveNix.Utilities.Office.Core's document properties on a document of the Office stand-in.</summary>
    public class WordExtensionsTests
    {
        private readonly Document document = new Application().Documents.Add();

        /// <summary>
        /// The selection is read afresh from the active window on each use, so caret moves made by
        /// SetRange are seen by later calls.
        /// </summary>
        private Selection Selection => document.ActiveWindow.Selection;

        /// <summary>Inserts a field at the caret the way the Word add-in does: empty field, then its code typed in.</summary>
        private Field AddMergeField(string name)
        {
            var field = Selection.Fields.AddEx(Selection.Range);
            field.ShowCodes = true;
            field.Code.Text = "";
            // Collapsing the selection to the code's end puts the typed text inside the field code
            // rather than after the field.
            Selection.SetRange(field.Code.End, field.Code.End);
            Selection.TypeText("MERGEFIELD " + name);
            field.Update();
            return field;
        }

        [Fact]
        public void AddExAndOuterRange()
        {
            Selection.TypeText("Dear ");
            var field = AddMergeField("Name");

            Assert.Equal(WdFieldType.wdFieldMergeField, field.Type);
            Assert.Equal("MERGEFIELD Name", field.Code.Text);
            var outer = field.GetOuterRange();
            // "Dear " is five characters, so the field starts at offset 5. The outer range spans
            // the field's start marker, code, separator, the «Name» result and the end marker,
            // while Code.Text holds only the code.
            Assert.Equal(5, outer.Start);
            Assert.Equal("\u0013MERGEFIELD Name\u0014\u00ABName\u00BB\u0015", outer.Text);
            Assert.Equal(1, document.StoryRanges.GetRanges(WdStoryType.wdMainTextStory).Single().Fields.Count);

            Selection.SetRange(outer.End, outer.End);
            // A field added with no code is just its three markers, and AddEx leaves the caret
            // right after it.
            var empty = Selection.Fields.AddEx(Selection.Range);
            Assert.Equal("\u0013\u0014\u0015", empty.GetOuterRange().Text);
            Assert.Equal(empty.GetOuterRange().End, Selection.Range.Start);
        }

        [Fact]
        public void OuterFieldAroundTheCaret()
        {
            Selection.TypeText("A ");
            var field = AddMergeField("First");
            Selection.SetRange(outerEnd(field), outerEnd(field));
            Selection.TypeText(" B ");
            var second = AddMergeField("Second");

            // Two characters into the first field's code lies inside that field, so it is the
            // enclosing one. The second field sits at top level and has no outer field, and offset
            // 0, before any field, gives null.
            Selection.SetRange(field.Code.Start + 2, field.Code.Start + 2);
            Assert.Same(field, Selection.Range.GetOuterField());
            Assert.Null(second.GetOuterField());
            Selection.SetRange(0, 0);
            Assert.Null(Selection.Range.GetOuterField());

            Selection.SetRange(second.Code.End, second.Code.End);
            // A field added at the end of the second field's code nests inside it. Its outer field
            // is the second field, and a caret at the nested code's start also resolves to the
            // second field.
            var nested = Selection.Fields.AddEx(Selection.Range);
            Assert.Equal(1, second.Code.Fields.Count);
            Assert.Same(second, nested.GetOuterField());
            Selection.SetRange(nested.Code.Start, nested.Code.Start);
            Assert.Same(second, Selection.Range.GetOuterField());

            var caret = Selection.Range;
            Assert.True(caret.IsCollapse());
            Assert.True(caret.InRangeEx(document.StoryRanges.ToEnumerable().First()));
            // Used above to move the caret past a field's end marker before typing the text
            // between the two fields.
            int outerEnd(Field f) => f.GetOuterRange().End;
        }

        [Fact]
        public void CustomDocumentProperties()
        {
            var properties = document.GetCustomDocumentProperties();
            // Adds an unlinked string property; the missing last argument leaves it with no link
            // source.
            properties.Add("sobject-name", false, MsoDocProperties.msoPropertyTypeString, "Account", System.Type.Missing);

            Assert.Equal("Account", properties["sobject-name"].Value);
            Assert.Equal(new[] { "sobject-name" }, properties.ToEnumerable().Select(p => p.Name));
            // Wrapping the raw CustomDocumentProperties yields the very object that
            // GetCustomDocumentProperties returned.
            Assert.Same(properties, DocumentPropertiesExtensions.Wrap(document.CustomDocumentProperties));

            // Deleting through a property wrapper removes the property from the collection,
            // leaving a count of zero.
            DocumentPropertyExtensions.Wrap(properties["sobject-name"]).Delete();
            Assert.Equal(0, properties.Count);
        }
    }
}
