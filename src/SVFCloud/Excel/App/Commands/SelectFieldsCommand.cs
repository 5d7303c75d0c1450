/*
 * Inserts a batch of field tags, chosen in a FieldImportForm, into the sheet starting at the
 * active cell. Before anything is written, the names already used by List and Field tags are
 * collected from every used cell. This scan runs under a cancellable wait dialog. Each new field
 * takes its converted label as its name, or that name with a numbered suffix if it is already
 * taken. The tags are then written one per cell, moving down or right past merged areas. Any
 * failure shows an alert and returns false, which cancels the dialog's OK so the user can try
 * again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using SVFCloud.Excel.Models;
using SVFCloud.Excel.Models.Tag;
using SVFCloud.Excel.Models.Tag.Attribute;
using SVFCloud.Excel.Resources;
using SVFCloud.Excel.Windows.Forms;
using SVFCloud.UI;
using DraveNix.Utilities.Office.Interop.Excel;

namespace SVFCloud.Excel.App.Commands
{
    /// <summary>
    /// 変数一括挿入処理
    /// </summary>
    public class SelectFieldsCommand : AbstractItemCommand<Spreadsheet>
    {

        /// <summary>
        /// Guard order: a missing document first, then the first non-null message from the ready,
        /// protected-book and edit-mode checks. Only one message is shown.
        /// </summary>
        protected override void BeforeExecute(Spreadsheet param)
        {
            if (param == null)
            {
                MessageBoxService.Alert(Owner, Messages.DIALOG_TEXT_NO_DOCUMENT);
                throw new OperationCanceledException();
            }

            var err = CheckReady(param) ?? CheckProtectedBook(param) ?? CheckEditMode(param);
            if (err != null)
            {
                MessageBoxService.Alert(Owner, err);
                throw new OperationCanceledException();
            }

            base.BeforeExecute(param);
        }

        protected override void DoExecute(Spreadsheet param)
        {
            using (var dialog = new FieldImportForm(param, Controller))
            {
                dialog.MessageBoxService = MessageBoxService;
                // Setting e.Cancel when AddFields returns false keeps the dialog open after a
                // cancelled scan, a naming failure or a write failure.
                dialog.Okaying += (sender, e) => e.Cancel = !AddFields(dialog, param);
                dialog.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                dialog.ShowDialog(Owner);
            }
        }

        protected override void AfterExecute(Spreadsheet param)
        {
            base.AfterExecute(param);
            // Reactivates the target worksheet once the dialog work is finished.
            param.Worksheet.SetActivate();
        }

        /// <summary>
        /// 項目型からタグ型への対応表
        /// </summary>

        private static readonly
            Dictionary<string, string> TYPES = new Dictionary<string, string>
            {
                {"double", "number"},
                {"currency", "number"},
                {"int", "number"},
                {"date", "date"},
                {"datetime", "date"},
                {"time", "date"},
                {"boolean", "boolean"},
                {"image", "image"}
            };

        /// <summary>
        /// Holds a resolved name, a tag type and a value for one field between the naming pass and
        /// the writing pass.
        /// </summary>
        private class Tag
        {
            public string Name;
            public string Type;
            public string Value;
        }

        /// <summary>
        /// Works in two passes. The first gives every item a unique name and tag type. The second
        /// writes the tags, so a naming failure writes no cells at all.
        /// </summary>
        private bool AddFields(FieldImportForm dialog, Spreadsheet sheet)
        {
            var size = dialog.Items.Count();
            var maxRow = sheet.Worksheet.Rows.Count;
            var maxCol = sheet.Worksheet.Columns.Count;
            var row = sheet.ActiveCell.Row;
            var col = sheet.ActiveCell.Column;
            Exception writeError = null;
            // null means the user cancelled the name scan.
            ISet<string> namedSet = GetNameSet(sheet);
            if (namedSet == null)
            {
                return false;
            }

            var fields = new List<Tag>();
            foreach (var field in dialog.Items)
            {
                var tag = new Tag
                {
                    Name = "",
                    Type = TYPES.ContainsKey(field.Type) ? TYPES[field.Type] : "text"
                };

                // Names assigned earlier in this batch are in namedSet too, so two items with the
                // same label get distinct names.
                var name = NameAttr.ConvertName(field.Label);
                if (namedSet.Contains(name))
                {
                    var candidateName = "";
                    // The base is clipped to 26 before the "_" and three-digit suffix are added.
                    // The suffixes run "_001" to "_999", and the first one not in use is taken.
                    // For example, if "Amount" and "Amount_001" exist, the result is "Amount_002".
                    var baseName = NameAttr.Clip(name, 26);
                    for (var i = 1; i < 1000; i++)
                    {
                        candidateName = baseName + "_" + i.ToString("D3");
                        if (!namedSet.Contains(candidateName))
                        {
                            namedSet.Add(candidateName);
                            tag.Name = candidateName;
                            break;
                        }
                    }

                    // All 999 suffixes are taken, so the batch is abandoned before any cell is
                    // written.
                    if (string.IsNullOrEmpty(tag.Name))
                    {
                        MessageBoxService.Alert(dialog, string.Format(Messages.DIALOG_TEXT_ERR_NAME_SEQ_LIMIT_OVER, baseName), null, MessageBoxIconType.Error);
                        return false;
                    }
                }
                else
                {
                    namedSet.Add(name);
                    tag.Name = name;
                }

                tag.Value = field.Value;

                fields.Add(tag);
            }

            // fieldNumber is the 1-based number of the field being written, so on failure the
            // message shows which field in the batch failed.
            var fieldNumber = 1;
            // Cells written before a failure keep their new values. The loop stops at the first
            // exception of any kind.
            foreach (var field in fields)
            {
                try
                {
                    sheet.SetCellValue(row, col, FieldTag.CreateTag(field.Name, field.Type, "", field.Value).ToString());
                    fieldNumber++;

                }
                catch (System.Runtime.InteropServices.COMException ex)
                {
                    writeError = ex;
                    break;
                }
                catch(Exception ex)
                {
                    writeError = ex;
                    break;
                }

                // OutputStyle 1 lays the fields down a column. Any other value lays them along a
                // row. The step is the size of the merge area of the cell just written. For
                // example, a cell merged across two columns moves col from 3 to 5.
                if (dialog.OutputStyle == 1)
                {
                    row += sheet.GetCell(row, col).MergeArea.Rows.Count;
                }
                else
                {
                    col += sheet.GetCell(row, col).MergeArea.Columns.Count;
                }
            }

            if (writeError != null)
            {
                // The message shows the failed field's number and the batch size, such as 3 of 5.
                MessageBoxService.Alert(dialog, string.Format(Messages.DIALOG_TEXT_ERR_IMPORT_FAILED, fieldNumber, size), null, MessageBoxIconType.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 参照可能変数名の抽出
        /// 
        /// NOTE:
        /// 使用範囲の各セルの値をCellTagとしてパースし、含まれる変数名を収集します。
        /// 処理がキャンセルされた場合はnullを返却します。
        /// 変数名が一つもない場合は空のSetが返却されます。
        /// </summary>
        /// <param name="sheet">対象ワークシート</param>
        /// <returns>参照可能変数名のSet</returns>
        private ISet<string> GetNameSet(Spreadsheet sheet)
        {
            // Collects every non-empty name found on List and Field tags in the sheet's used
            // range. It returns null if the user cancels the wait dialog and an empty set if no
            // names are found.
            var namedSet = new HashSet<string>();
            using (var waitDialog = new WaitDialog())
            {
                waitDialog.Text = Messages.WAITDIALOG_TEXT_PROCESSING_CHECK_NAME;
                waitDialog.DoWork += (sender, e) =>
                {
                    int lastCol = 0, lastRow = 0;
                    Microsoft.Office.Interop.Excel.Range usedRange = null;
                    // Each Excel access, such as reading the used range or a row, goes through
                    // sender.Invoke rather than being made directly in the work handler.
                    sender.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                    {
                        usedRange = sheet.Worksheet.UsedRange;
                        lastRow = usedRange.EntireRow.Count;
                        lastCol = usedRange.EntireColumn.Count;
                    }));
                    var size = lastRow * lastCol;
                    int count = 0;

                    object[,] data = null;
                    for (int i = 1; i <= lastRow; i++)
                    {
                        sender.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                        {
                            // Each row is read as a formula array, so a formula cell is checked by
                            // its formula text. The array is 1-based, which is why it is indexed
                            // as [1, j].
                            data = usedRange.GetRow(i).GetFormulaArray();
                        }));

                        for (int j = 1; j <= lastCol; j++)
                        {
                            // Cancellation is checked before each cell, so a long scan stops
                            // promptly. It then makes ShowDialog return Cancel.
                            if (sender.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }

                            var value = data[1, j]?.ToString();
                            if (!string.IsNullOrEmpty(value))
                            {
                                sender.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                                {
                                    try
                                    {
                                        // Values that are not valid cell-tag XML throw
                                        // XmlException, which is swallowed, so ordinary text cells
                                        // are skipped.
                                        var cell = CellTag.CreateCell(value);
                                        if (cell.HasElements)
                                        {
                                            var set = GetNames(cell);
                                            if (set != null)
                                            {
                                                foreach (var name in set)
                                                {
                                                    namedSet.Add(name);
                                                }
                                            }
                                        }
                                    }
                                    catch (XmlException) { }
                                }));
                            }

                            count++;
                            // Integer percentage. For example, 3 of 8 cells gives 300 / 8 = 37.
                            // The zero check avoids dividing by zero for an empty range.
                            var percent = size == 0 ? 100 : (count * 100 / size);
                            sender.SetProgress(percent, string.Format(Messages.WAITDIALOG_PROGRESS_TEXT, percent.ToString(), count, size));
                        }
                    }
                };
                if (waitDialog.ShowDialog(Owner) == System.Windows.Forms.DialogResult.Cancel)
                {
                    return null;
                }

            }

            return namedSet;
        }

        /// <summary>
        /// 参照可能変数名の取得
        /// </summary>
        /// <param name="root">ルートタグ</param>
        /// <returns>参照可能変数名のリスト</returns>
        private List<string> GetNames(XElement root)
        {
            // Looks only at direct children of the root. The result is null, meaning the cell is
            // not counted, if any child is a text node or an element other than List or Field.
            // Comments are ignored, and List or Field tags with a missing or empty name are
            // skipped.
            var list = new List<string>();
            foreach (var node in root.Nodes())
            {
                switch (node.NodeType)
                {
                    case XmlNodeType.Text: return null;
                    case XmlNodeType.Element:
                        var element = node as XElement;
                        if (element.Name.LocalName == "List" || element.Name.LocalName == "Field")
                        {
                            var name = element.Attribute("name");
                            if (name != null && !string.IsNullOrEmpty(name.Value))
                            {
                                list.Add(name.Value);
                            }
                        }
                        else
                        {
                            return null;
                        }
                        break;
                    case XmlNodeType.Comment: break;
                }
            }

            return list;
        }
    }
}
