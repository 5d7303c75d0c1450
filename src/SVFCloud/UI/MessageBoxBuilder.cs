/*
 * Holds message box options so several boxes can share them, formats the message with
 * string.Format and its arguments, and passes everything to the wrapped service. Icon starts as
 * Information; Buttons and DeaultButton start at their enums' default values. Example: Show(owner,
 * "{0} files", 3) displays "3 files".
 */
namespace SVFCloud.UI
{
    public class MessageBoxBuilder
    {
        private IMessageBoxService messageBox;

        public virtual MessageBoxButtonsType Buttons { get; set; }

        public virtual MessageBoxButtonType DeaultButton { get; set; }

        public virtual MessageBoxIconType Icon { get; set; } = MessageBoxIconType.Information;

        public virtual string Title { get; set; }

        public MessageBoxBuilder(IMessageBoxService messageBox)
        {
            this.messageBox = messageBox;
        }

        public virtual MessageBoxButtonType Show(object owner, string message, params object[] args)
        {
            return messageBox.Show(owner, string.Format(message, args), this.Title, this.Buttons, this.Icon, this.DeaultButton);
        }
    }
}
