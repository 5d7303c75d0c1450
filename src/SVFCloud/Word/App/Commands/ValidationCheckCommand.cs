/*
 * Shows the validation window for the active document once the base checks and the document guards
 * pass. The base BeforeExecute runs before the null and protection checks. Alerts go to Owner,
 * while the window itself is shown over the parent passed to the constructor.
 */
using SVFCloud.UI;
using SVFCloud.Word.Models;
using SVFCloud.Word.Windows.Forms;
using System;
using System.Globalization;
using System.Windows.Forms;
using Message = SVFCloud.Word.Resources.Messages;

namespace SVFCloud.Word.App.Commands
{
    /// <summary>
    /// バリデーションコマンドを定義します。
    /// </summary>
    public class ValidationCheckCommand : ProductActivateCommand<DocumentContent>
    {
        /// <summary>
        /// This is the window the validation form is shown over.
        /// </summary>
        private readonly IWin32Window parent;
        /// <summary>
        /// This culture is passed through to the validation form unchanged.
        /// </summary>
        private readonly CultureInfo culture;

        /// <summary>
        /// <see cref="SVFCloud.Word.App.Commands.ValidationCheckCommand" />の新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="parent">親ウィンドウ</param>
        /// <param name="culture">カルチャ</param>
        public ValidationCheckCommand(IWin32Window parent, CultureInfo culture)
        {
            this.parent = parent;
            this.culture = culture;
        }

        protected override void BeforeExecute(DocumentContent param)
        {
            // The base checks run first, before the document is checked for null.
            base.BeforeExecute(param);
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
        }

        protected override void DoExecute(DocumentContent param)
        {
            base.DoExecute(param);
            // One shared ValidationForm instance is shown and receives the document, the message
            // box service and the culture.
            ValidationForm.Instance.Show(parent, MessageBoxService, param, culture);
        }
    }
}
