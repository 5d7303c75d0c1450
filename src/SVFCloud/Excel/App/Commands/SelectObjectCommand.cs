/*
 * Lets the user pick a path in an SObjectPickerForm and stores it on the spreadsheet with
 * SetSobjectName. The dialog opens at the stored path, if there is one. Before that, it refuses a
 * missing document or any failure from the ready, protected-book and edit-mode checks. A dialog
 * that is not closed with OK, or returns an empty path, cancels with OperationCanceledException.
 */
using System;
using SVFCloud.Excel.Resources;
using SVFCloud.Excel.Windows.Forms;
using SVFCloud.UI;
using DraveNix.Utilities.Office.Interop.Excel;

namespace SVFCloud.Excel.App.Commands
{
    /// <summary>
    /// 帳票オブジェクト選択処理
    /// </summary>
    public class SelectObjectCommand : AbstractItemCommand<Models.Spreadsheet>
    {
        protected override void BeforeExecute(Models.Spreadsheet param)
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

        protected override void DoExecute(Models.Spreadsheet param)
        {
            using (var dialog = new SObjectPickerForm(Controller))
            {
                var storedName = param.GetSobjectName();
                // An empty stored name is passed as null, so the picker gets no starting path.
                dialog.Path = string.IsNullOrEmpty(storedName) ? null : storedName;
                dialog.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                if (dialog.ShowDialog(Owner) != System.Windows.Forms.DialogResult.OK)
                {
                    throw new OperationCanceledException();
                }

                if (string.IsNullOrEmpty(dialog.Path))
                {
                    throw new OperationCanceledException();
                }

                // Joining a single-element array returns dialog.Path itself.
                param.SetSobjectName(string.Join(".", new string[] { dialog.Path }));
            }
        }
    }
}
