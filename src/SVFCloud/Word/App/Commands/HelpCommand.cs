/*
 * Opens the support address from the message resources with the shell's default handler, with no
 * controller or login step.
 */
using System.Diagnostics;
using Codeplex.Data;
using SVFCloud.UI;
using SVFCloud.Word.Resources;

namespace SVFCloud.Word.App.Commands
{
    public class HelpCommand : AbstractOwnerCommand<object>
    {
        protected override void DoExecute(object param)
        {
            // URLを開く
            Process.Start(Messages.SUPPORT_URL);
        }
    }
}
