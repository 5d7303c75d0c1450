/*
 * Opens the support address from the Messages resources with Process.Start, which hands it to the
 * shell; no login or activation check runs first.
 */
using SVFCloud.Excel.Resources;
using System.Diagnostics;

namespace SVFCloud.Excel.App.Commands {
    /// <summary>
    /// ヘルプを表示する際のユーザインターフェースコマンドのインスタンスを取得、設定するクラス
    /// </summary>
    public class HelpCommand : AbstractOwnerCommand<object> {
        /// <summary>
        /// ヘルプURLを起動処理
        /// </summary>
        /// <param name="param">アクションのパラメーターとして使用するオプションのデータ。</param>
        protected override void DoExecute(object param) {
            System.Diagnostics.Process.Start(Messages.SUPPORT_URL);
        }
    }
}
