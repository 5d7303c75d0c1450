/*
 * Inserts Word fields for several data fields chosen at once in a picker dialog, all as one
 * recorded action. BeforeExecute refuses to run unless the document is writable, the selection is
 * collapsed and outside any field, and an object name is stored. DoExecute shows the picker for
 * that object; on OK, AddFields turns each chosen entry into an SVF item field with a unique name
 * and types the fields at the cursor. AfterExecute gives keyboard focus back to the document
 * selection.
 */
using SVFCloud.UI;
using SVFCloud.Word.Model.Fields;
using SVFCloud.Word.Models;
using SVFCloud.Word.Models.Salesforce;
using SVFCloud.Word.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DraveNix.Utilities.Linq;
using DraveNix.Utilities.Office.Interop.Word;
using WordApp = Microsoft.Office.Interop.Word.Application;
using Message = SVFCloud.Word.Resources.Messages;

namespace SVFCloud.Word.App.Commands
{
    /// <summary>
    /// SVF項目一括追加コマンドを定義します。
    /// </summary>
    public class SelectFieldsCommand : AbstractItemCommand<DocumentContent>
    {
        protected override void BeforeExecute(DocumentContent param)
        {
            if (param == null)
            {
                MessageBoxService.Alert(Owner, Message.DIALOG_TEXT_NO_DOCUMENT);
                throw new OperationCanceledException();
            }
            if (param.IsDocumentProtected())
            {
                MessageBoxService.Alert(Owner, Message.DIALOG_TEXT_EDIT_PROTECTION);
                throw new OperationCanceledException();
            }
            // The document and protection checks run before the base checks, and the selection
            // checks run after them.
            base.BeforeExecute(param);
            // Fields are inserted at the cursor, so a selection that spans text is refused.
            if (!param.IsSelectionCollapse())
            {
                MessageBoxService.Alert(Owner, Message.DIALOG_TEXT_CHANGE_ITEM_ON_SELECTION);
                throw new OperationCanceledException();
            }
            // Adding inside an existing field would nest the new fields in it, so a cursor within
            // a field is refused.
            if (param.Selection.Range.GetOuterField() != null)
            {
                MessageBoxService.Alert(Owner, Message.DIALOG_TEXT_ADD_ITEM_IN_RANGE);
                throw new OperationCanceledException();
            }
            // The picker lists the fields of this stored object name, which is the value that
            // SelectObjectCommand sets.
            if (string.IsNullOrEmpty(param.GetSobjectName()))
            {
                MessageBoxService.Alert(Owner, Message.DIALOG_TEXT_NO_SOBJECT_NAME);
                throw new OperationCanceledException();
            }
        }

        protected override void DoExecute(DocumentContent param)
        {
            using (var dialog = new FieldSelectionForm())
            {
                dialog.MessageBoxService = MessageBoxService;
                dialog.Retrievable = Controller;
                dialog.Target = param.GetSobjectName();
                dialog.StartPosition = FormStartPosition.CenterParent;
                // Fields are added from this button handler, before ShowDialog returns. When
                // AddFields returns false, e.Cancel is set.
                dialog.ButtonControlClick += (sender, e) =>
                {
                    if (dialog.DialogResult != DialogResult.OK)
                        return;
                    if (!AddFields(param, dialog.SelectedItems))
                        e.Cancel = true;
                };
                // Any result other than OK is raised as a cancellation.
                if (dialog.ShowDialog(Owner) != DialogResult.OK)
                    throw new OperationCanceledException();
            }
        }

        protected override void AfterExecute(DocumentContent param)
        {
            base.AfterExecute(param);
            param.Selection.SetFocus();
        }

        protected bool AddFields(DocumentContent content, List<FieldListItem> fields)
        {
            var selection = content.Selection;
            // ToList runs the lazy name assignment exactly once, before the recorded action
            // starts, so each name is made unique and registered a single time.
            var itemFields = CreateItemFields(content, fields).ToList();
            ExecuteRecord(selection.Application, string.Format(Message.ITEM_TEXT_ADD, Message.ITEM_TEXT_TYPE_ITEM), () =>
            {
                itemFields.Select((f, i) => new { Field = f, Index = i }).ForEach(e =>
                {
                    // A line break goes between fields but not before the first. For example,
                    // three fields give field, CRLF, field, CRLF, field.
                    if (e.Index > 0)
                        selection.TypeText("\r\n");
                    e.Field.Add(selection);
                });
            });
            return true;
        }

        protected IEnumerable<SvfItemField> CreateItemFields(DocumentContent content, List<FieldListItem> fields)
        {
            // The collector starts with the names already in the document. Each new field is added
            // right after its name is chosen, so two chosen entries with the same converted label
            // still get different names. This happens only when the result is enumerated.
            var names = SvfItemFieldNameCollector.Create(content.Document);
            return CreateItemFields(fields).Select(f =>
            {
                f.Name = names.GetUniqueName(f.Name);
                names.Add(f);
                return f;
            });
        }

        protected IEnumerable<SvfItemField> CreateItemFields(List<FieldListItem> fields)
        {
            return fields.Select(CreateItemField);
        }

        protected SvfItemField CreateItemField(FieldListItem field)
        {
            var itemField = CreateItemField(field.Type);
            // The converted label is only the first choice of name; the caller may still change it
            // to keep it unique.
            itemField.Name = SvfFieldNameConverter.Convert(field.Label);
            itemField.Value = field.Value;
            return itemField;
        }

        protected SvfValueItemField CreateItemField(string fieldType)
        {
            switch (fieldType)
            {
                // Type strings map to field kinds. double, currency and int become number fields,
                // date and datetime become date fields, and time becomes a date field built for
                // time values. boolean and image get their own kinds, and anything else, including
                // null, becomes a text field.
                case "double":
                case "currency":
                case "int":
                    return SvfNumberField.Create();
                case "date":
                case "datetime":
                    return SvfDateField.Create();
                case "time":
                    return SvfDateField.CreateForTimeType();
                case "boolean":
                    return SvfBooleanField.Create();
                case "image":
                    return SvfImageField.Create();
                default:
                    return SvfTextField.Create();
            }
        }
    }
}
