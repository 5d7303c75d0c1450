/*
 * Parses the active cell's value as a cell tag and opens an edit dialog matched to the tag it
 * holds. If the value fails to parse or validate, or holds no editable tag, it shows an alert and
 * cancels. A cell with two child elements first goes through a picker that asks whether to edit
 * the List or the Field tag. Each edit form gets a FormClosing handler that, on OK, writes the
 * edited element back into the active cell through ExecuteRecord, keeping any untouched sibling
 * tag. Cancellation at every step is signalled by throwing OperationCanceledException, and the
 * caller handles it.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using SVFCloud.Excel.Models;
using SVFCloud.Excel.Models.Tag;
using SVFCloud.Excel.Resources;
using SVFCloud.Excel.Windows.Forms.SvfItemEdit;
using SVFCloud.UI;

namespace SVFCloud.Excel.App.Commands
{
    /// <summary>
    /// 帳票オブジェクトタグ編集処理
    /// </summary>
    public class EditItemCommand : AbstractChangeItemCommand
    {
        protected override void DoExecute(Spreadsheet param)
        {
            XElement cell;
            try
            {
                // An unparseable cell value ends up the same way as an invalid tag: an alert, then
                // cancellation.
                cell = CellTag.CreateCell(param.GetActiveCellValue());
            }
            catch (XmlException)
            {
                MessageBoxService.Alert(Owner, Messages.DIALOG_TEXT_EDIT_ITEM_NO_EDITABLE_TAG);
                throw new OperationCanceledException();
            }

            if (!ValidationUtil.IsValidCell(cell))
            {
                MessageBoxService.Alert(Owner, Messages.DIALOG_TEXT_EDIT_ITEM_NO_EDITABLE_TAG);
                throw new OperationCanceledException();
            }

            // The dialog is modal, so the cell is written from the FormClosing handler before
            // ShowDialog returns and the form is disposed.
            using (var dialog = CreateEditForm(cell, param))
            {
                dialog.ShowDialog(Owner);
            }
        }

        /// <summary>
        /// タグ編集画面の作成
        /// </summary>
        /// <param name="cell">入力セル</param>
        /// <param name="param">帳票オブジェクト</param>
        /// <returns>タグ編集画面</returns>
        private SvfItemEditForm CreateEditForm(XElement cell, Spreadsheet param)
        {
            SvfItemEditForm form;

            var sub = cell.Elements();
            // Exactly two child elements take the picker path. Any other count goes on to use only
            // the first child.
            if (sub.Count() == 2)
            {
                return CreateEditFormAfterSelection(cell, param);
            }

            var element = sub.First();
            if (ValidationUtil.IsListTag(element))
            {
                form = new SvfListTagEditForm
                {
                    Element = element,
                    Spreadsheet = param,
                };
            }
            else if (ValidationUtil.IsFormTag(element))
            {
                form = new SvfFormTagEditForm
                {
                    Element = element,
                    Spreadsheet = param,
                };
            }
            else if (ValidationUtil.IsFieldTag(element))
            {
                form = CreateFieldEditForm(element);
            }
            else
            {
                MessageBoxService.Alert(Owner, Messages.DIALOG_TEXT_EDIT_ITEM_NO_EDITABLE_TAG);
                throw new OperationCanceledException();
            }

            // The handler runs on every close, but WriteToCell writes only on OK. With the default
            // empty previous and following strings, the cell ends up holding just the edited
            // element.
            form.FormClosing += (sender, e) => WriteToCell(param, form);
            return form;
        }

        /// <summary>
        /// 変数配置タグ編集画面の作成
        /// </summary>
        /// <param name="cell">入力セル</param>
        /// <param name="param">帳票オブジェクト</param>
        /// <returns>変数配置タグ編集画面</returns>
        private SvfItemEditForm CreateEditFormAfterSelection(XElement cell, Spreadsheet param)
        {
            // Sorts the cell's children into a List tag and a Field tag, asks the user which one
            // to edit, and opens the matching form. The other tag's text is kept in the cell when
            // it is written back.
            SvfItemEditForm form;

            var target = "";
            XElement listElement = null;
            XElement fieldElement = null;
            foreach (var element in cell.Elements())
            {
                if (ValidationUtil.IsListTag(element))
                {
                    listElement = element;
                }
                else if (ValidationUtil.IsFieldTag(element))
                {
                    fieldElement = element;
                }
            }

            using (var pickerForm = new SvfEditTargetPickerForm())
            {
                // target is set only when the picker closes with OK. Cancelling leaves it as "",
                // which matches neither branch below and reaches the cancellation throw.
                pickerForm.FormClosing += (sender, e) =>
                {
                    if (pickerForm.DialogResult == System.Windows.Forms.DialogResult.OK)
                    {
                        target = pickerForm.TargetTag;
                    }
                };
                pickerForm.ShowDialog(Owner);
            }

            if (ValidationUtil.CompareIgnore("List", target))
            {
                form = new SvfListTagEditForm
                {
                    Element = listElement,
                    Spreadsheet = param,
                };
                // The List form writes its element followed by the Field text. The Field branch
                // below writes the List text followed by its element. Either way the cell is
                // rewritten with the List tag first and the Field tag second.
                form.FormClosing += (sender, e) => WriteToCell(param, form, "", fieldElement.ToString());
            }
            else if (ValidationUtil.CompareIgnore("Field", target))
            {
                form = CreateFieldEditForm(fieldElement);
                form.FormClosing += (sender, e) => WriteToCell(param, form, listElement.ToString(), "");
            }
            else
            {
                throw new OperationCanceledException();
            }

            return form;
        }

        /// <summary>
        /// タグ編集用テキスト値を選択セルに使用
        /// </summary>
        /// <param name="param">帳票オブジェクト</param>
        /// <param name="form">タグ編集画面</param>
        /// <param name="previous">前半部用文字列</param>
        /// <param name="following">後半部用文字列</param>
        private void WriteToCell(Spreadsheet param, SvfItemEditForm form, string previous = "", string following = "")
        {
            if (form.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                // The write is passed as a lambda to the inherited ExecuteRecord, with the form
                // title. For example, previous "<List a/>", element "<Field b/>" and following ""
                // produce "<List a/><Field b/>".
                ExecuteRecord(param.Application, form.Text,
                    () => param.ActiveCell.Value = string.Format("{0}{1}{2}", previous, form.Element, following));
            }
        }

        /// <summary>
        /// 変数編集画面の作成
        /// </summary>
        /// <param name="fieldElement">編集用フィールドタグ</param>
        /// <returns>変数編集画面</returns>
        private SvfItemEditForm CreateFieldEditForm(XElement fieldElement)
        {
            // The field's type attribute selects one of six field forms. Any other type cancels
            // the edit.
            var type = fieldElement.Attribute("type").Value;
            if (ValidationUtil.CompareIgnore("text", type))
            {
                return new SvfTextFieldEditForm() { Element = fieldElement };
            }
            else if (ValidationUtil.CompareIgnore("number", type))
            {
                return new SvfNumberFieldEditForm() { Element = fieldElement };
            }
            else if (ValidationUtil.CompareIgnore("date", type))
            {
                return new SvfDateFieldEditForm() { Element = fieldElement };
            }
            else if (ValidationUtil.CompareIgnore("boolean", type))
            {
                return new SvfBooleanFieldEditForm() { Element = fieldElement };
            }
            else if (ValidationUtil.CompareIgnore("image", type))
            {
                return new SvfImageFieldEditForm() { Element = fieldElement };
            }
            else if (ValidationUtil.CompareIgnore(type, "barcode"))
            {
                return new SvfBarcodeFieldEditForm() { Element = fieldElement };
            }

            throw new OperationCanceledException();
        }
    }
}
