/*
 * Checks that a document is open and not in edit mode, after the base class's own checks. It then
 * shows the shared ValidationForm instance without blocking, owned by the window given to the
 * constructor.
 */
using System.Windows.Forms;
using SVFCloud.Excel.Models;
using SVFCloud.Excel.Resources;
using SVFCloud.Excel.Windows.Forms;
using SVFCloud.UI;

namespace SVFCloud.Excel.App.Commands
{
    /// <summary>
    /// 帳票検査実行
    /// </summary>
    public class ValidationCheckCommand : ProductActivateCommand<Spreadsheet>
    {
        /// <summary>
        /// Owner window for the validation form, which may differ from Owner.
        /// </summary>
        private readonly IWin32Window parent;

        public ValidationCheckCommand(IWin32Window parent)
        {
            this.parent = parent;
        }

        protected override void BeforeExecute(Spreadsheet param)
        {
            // The base checks run before the document checks here.
            base.BeforeExecute(param);

            if (param == null)
            {
                MessageBoxService.Alert(Owner, Messages.DIALOG_TEXT_NO_DOCUMENT);
                throw new System.OperationCanceledException();
            }

            if (param.IsInEditMode())
            {
                MessageBoxService.Alert(Owner, Messages.DIALOG_TEXT_IS_EDIT_MODE);
                throw new System.OperationCanceledException();
            }
        }

        protected override void DoExecute(Spreadsheet param)
        {
            base.DoExecute(param);
            // Show, unlike ShowDialog, returns at once, so the command finishes while the form
            // stays open.
            SVFCloud.Excel.Windows.Forms.ValidationForm.Instance.Show(parent, MessageBoxService, param);
        }
    }
}
