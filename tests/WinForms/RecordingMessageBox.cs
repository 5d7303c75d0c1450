/*
 * Replaces real message boxes in form tests. Nothing is displayed; each message text is appended
 * to Shown in call order. The answer depends only on the buttons requested, so a form's code can
 * run through its confirmation paths with no user.
 */
using System.Collections.Generic;
using SVFCloud.UI;

namespace Tests.WinForms
{
    /// <summary>
    /// Records each message and answers Yes to questions and OK otherwise.
    /// </summary>
    internal class RecordingMessageBox : IMessageBoxService
    {
        public List<string> Shown { get; } = new List<string>();

        public MessageBoxButtonType Show(object owner, string message, string title = null, MessageBoxButtonsType buttons = MessageBoxButtonsType.OK, MessageBoxIconType icon = MessageBoxIconType.Information, MessageBoxButtonType defaultButton = MessageBoxButtonType.None)
        {
            Shown.Add(message);
            // A YesNo question gets Yes, and every other button set gets OK. Title, icon and
            // default button are ignored.
            return buttons == MessageBoxButtonsType.YesNo ? MessageBoxButtonType.Yes : MessageBoxButtonType.OK;
        }
    }
}
