/*
 * Logs out through MainController once LoginCommand's BeforeExecute has found Controller set;
 * because DoExecute is overridden, no update, activation or login step runs.
 */
using SVFCloud.Excel.Resources;

namespace SVFCloud.Excel.App.Commands {

    /// <summary>
    /// ログアウトを行うユーザインターフェースコマンドのインスタンスを取得、設定するクラスです。
    /// </summary>
    public class LogoutCommand : LoginCommand<object> {
        /// <summary>
        /// ログアウト処理
        /// </summary>
        /// <param name="param">アクションのパラメーターとして使用するオプションのデータ。</param>
        protected override void DoExecute(object param) {
            Controller.Logout(Owner);
        }
    }
}
