/*
 * Logs out through the controller. Overriding DoExecute skips the inherited activation and login,
 * while the null-controller check still runs.
 */
using System.Windows.Forms;
using SVFCloud.Word.Properties;

namespace SVFCloud.Word.App.Commands
{

    public class LogoutCommand : LoginCommand<object>
    {
        protected override void DoExecute(object param)
        {
            // ログアウトする
            Controller.Logout(Owner);
        }
    }
}
