/*
 * Gives commands a parent window for dialogs and a message box service, both assigned by the
 * caller before execution.
 */
using System.Windows.Forms;
using SVFCloud.UI;

namespace SVFCloud.Word.App.Commands
{
    public abstract class AbstractOwnerCommand<T> : AbstractCommand<T>, IOwnerCommand, IMessageBoxCommand
    {
        public IMessageBoxService MessageBoxService { get; set; }

        public IWin32Window Owner { get; set; }
    }

}
