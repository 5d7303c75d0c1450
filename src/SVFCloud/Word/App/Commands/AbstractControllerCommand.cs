/*
 * Turns the login command's own main step into a pre-step, so subclasses write only their action,
 * which runs after activation and a login that shows no already-logged-in message.
 */
using Codeplex.Data;
using SVFCloud.UI;

namespace SVFCloud.Word.App.Commands
{
    public abstract class AbstractControllerCommand<T> : LoginCommand<T>
    {
        /*
         * メイン処理
         */
        protected abstract override void DoExecute(T param);

        protected override bool Login()
        {
            return Login(false);
        }

        protected override void BeforeExecute(T param)
        {
            base.BeforeExecute(param);
            // 親のメイン処理を実行する
            base.DoExecute(param);
        }
    }

}
