/*
 * Lets the user pick the data object a document is bound to and stores its name in the document.
 * After the null-document and protection checks, DoExecute opens the picker with the current name
 * as its starting path and saves the chosen path. Closing without OK, or with an empty path,
 * cancels the command and leaves the stored name unchanged.
 */
using SVFCloud.UI;
using SVFCloud.Word.Models;
using SVFCloud.Word.Windows.Forms;
using System;
using System.Windows.Forms;
using Message = SVFCloud.Word.Resources.Messages;

namespace SVFCloud.Word.App.Commands
{
    /// <summary>
    /// オブジェクト選択コマンドを定義します。
    /// </summary>
    public class SelectObjectCommand : AbstractControllerCommand<DocumentContent>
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
            base.BeforeExecute(param);
        }

        protected override void DoExecute(DocumentContent param)
        {
            using (var dialog = new SObjectPickerForm(Controller))
            {
                string sobjectName = param.GetSobjectName();
                // An empty stored name is passed to the picker as null.
                dialog.Path = string.IsNullOrEmpty(sobjectName) ? null : sobjectName;
                dialog.StartPosition = FormStartPosition.CenterParent;
                if (dialog.ShowDialog(Owner) != DialogResult.OK)
                    throw new OperationCanceledException();
                // An OK with nothing chosen still counts as a cancellation.
                if (string.IsNullOrEmpty(dialog.Path))
                    throw new OperationCanceledException();
                param.SetSobjectName(string.Join(".", dialog.Path));
            }
        }
    }
}
