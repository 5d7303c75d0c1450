namespace SVFCloud.Excel.App.Commands {
    /// <summary>
    /// ControllerCommand用のベースとなるユーザインターフェースの抽象クラスです。
    /// </summary>
    /// <typeparam name="T">アクションのパラメーターとして使用するオプションのデータ型。</typeparam>

    public abstract class AbstractControllerCommand<T> : LoginCommand<T> {
        /// <summary>
        /// アクション文義送出メソッドです。
        /// </summary>
        /// <param name="param">アクションのパラメーターとして使用するオプションのデータ。</param>
        protected abstract override void DoExecute(T param);

        /// <summary>
        /// ログイン確認メソッド
        /// </summary>
        /// <returns>true:ログイン済み /false:未ログイン</returns>
        protected override bool Login() {
            // Controller commands log in without showing a status display.
            return Login(false);
        }

        /// <summary>
        /// 事前実行時に呼び出されるメソッドです。
        /// </summary>
        /// <param name="param">アクションのパラメーターとして使用するオプションのデータ。</param>
        protected override void BeforeExecute(T param) {
            base.BeforeExecute(param);
            // This runs the update, activation and login checks from LoginCommand before the
            // derived DoExecute. The derived DoExecute therefore never calls base itself.
            base.DoExecute(param);
        }
    }
}
