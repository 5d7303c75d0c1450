/*
 * Opens an edit dialog for the SVF item field that encloses the current Word selection, and
 * applies the changes as one recorded action. DoExecute finds the outer field and parses it.
 * CreateEditForm then picks a dialog by the parsed field's runtime type. Item field dialogs also
 * get a name collection built from every other parsable item field in all story ranges of the
 * document. Any refusal is shown in a message box and then raised as OperationCanceledException.
 */
using SVFCloud.UI;
using SVFCloud.Word.Model.Fields;
using SVFCloud.Word.Models;
using SVFCloud.Word.Models.Word;
using SVFCloud.Word.Windows.Forms.SvfFields;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DraveNix.Utilities.Linq;
using DraveNix.Utilities.Office.Interop.Word;
using DraveNix.Utilities.Runtime.InteropServices.ComTypes.Extensions;
using WordApp = Microsoft.Office.Interop.Word.Application;
using WordDocument = Microsoft.Office.Interop.Word.Document;
using WordField = Microsoft.Office.Interop.Word.Field;
using WordRange = Microsoft.Office.Interop.Word.Range;
using WordSelection = Microsoft.Office.Interop.Word.Selection;
using Message = SVFCloud.Word.Resources.Messages;

namespace SVFCloud.Word.App.Commands
{
    /// <summary>
    /// SVF項目編集コマンドを定義します。
    /// </summary>
    public class EditItemCommand : AbstractChangeItemCommand<SvfImageField>
    {
        protected override void DoExecute(DocumentContent param)
        {
            var content = param;
            // The field around the selection is what gets edited; the parse below decides whether
            // it is an SVF item field.
            var field = content.Selection.Range.GetOuterField();
            try
            {
                var itemField = new SvfItemFieldParser().Parse(field);
                using (var dialog = CreateEditForm(itemField))
                {
                    if (dialog is SvfItemFieldEditForm itemFieldEditForm)
                    {
                        itemFieldEditForm.MessageBoxService = MessageBoxService;
                        // The edited field is left out of the collection so that its own current
                        // name is not counted as already taken.
                        itemFieldEditForm.NameCollection = CreateNameCollection(content.Document, field);
                    }
                    dialog.FormClosing += (sender, e) =>
                    {
                        if (dialog.DialogResult == DialogResult.OK)
                        {
                            // The edit runs only when the dialog closes with OK. It runs inside
                            // ExecuteRecord, which receives the dialog caption as its label.
                            ExecuteRecord(content.Application, dialog.Text, () => itemField.Edit(content.Selection));
                        }
                    };
                    dialog.ShowDialog(Owner);
                }
            }
            catch (WordFieldParseException ex)
            {
                // A malformed field is reported to the user and then turned into a cancellation,
                // so the caller handles it like any other aborted command.
                MessageBoxService.Alert(Owner, ex.Message);
                throw new OperationCanceledException(ex.Message, ex);
            }
        }

        protected SvfItemFieldNameCollector CreateNameCollection(WordDocument document, WordField excludeField)
        {
            // The range is released when this using ends. That works only because the predicate is
            // called during the inner CreateNameCollection, which enumerates every field before it
            // returns.
            var fieldRange = excludeField.GetOuterRange();
            using (fieldRange.ToComRelease())
                return CreateNameCollection(document, f =>
                {
                    var range = f.GetOuterRange();
                    using (range.ToComRelease())
                        return !fieldRange.InRange(range);
                });
        }

        protected SvfItemFieldNameCollector CreateNameCollection(WordDocument document, Predicate<WordField> predicate)
        {
            var names = new SvfItemFieldNameCollector();
            var parser = new SvfItemFieldParser();
            // Fields are visited across every story range (body, headers, footnotes and so on),
            // and the predicate is tested before any parse is tried.
            foreach (var field in GetFields(document))
            {
                if (!predicate(field))
                    continue;
                try
                {
                    var itemField = parser.Parse(field);
                    // A null parse result adds nothing to the collection.
                    if (itemField == null)
                        continue;
                    names.Add(itemField);
                }
                catch (WordFieldParseException)
                {
                    // A malformed field is skipped rather than aborting the scan, so one bad field
                    // does not stop the other names from being collected.
                    continue;
                }
            }
            return names;
        }

        protected IEnumerable<WordField> GetFields(WordDocument document)
        {
            // Nothing is materialized here: each field is yielded only when the caller reaches it,
            // so a caller that stops early never reads later stories.
            foreach (WordRange range in document.StoryRanges.ToEnumerable())
            {
                foreach (WordField field in range.Fields.ToEnumerable())
                {
                    yield return field;
                }
            }
        }

        protected Form CreateEditForm(SvfItemField itemField)
        {
            // A null item field is reported with the not-found message and cancels the command.
            if (itemField == null)
            {
                MessageBoxService.Alert(Owner, Message.DIALOG_TEXT_EDIT_ITEM_NOT_FOUND);
                throw new OperationCanceledException();
            }
            // The first matching type wins, so the order of these checks decides the form if one
            // field type derives from another. A type matched by none of them falls through to the
            // not-editable alert.
            if (itemField is SvfTextField)
                return new SvfTextFieldEditForm { Field = (SvfTextField)itemField };
            if (itemField is SvfDateField)
                return new SvfDateFieldEditForm { Field = (SvfDateField)itemField };
            if (itemField is SvfNumberField)
                return new SvfNumberFieldEditForm { Field = (SvfNumberField)itemField };
            if (itemField is SvfImageField)
                return new SvfImageFieldEditForm { Field = (SvfImageField)itemField };
            if (itemField is SvfBarcodeField)
                return new SvfBarcodeFieldEditForm { Field = (SvfBarcodeField)itemField };
            if (itemField is SvfBooleanField)
                return new SvfBooleanFieldEditForm { Field = (SvfBooleanField)itemField };
            MessageBoxService.Alert(Owner, Message.DIALOG_TEXT_EDIT_ITEM_NOT_EDIT);
            throw new OperationCanceledException();
        }
    }
}
