using SVFCloud.UI;
using System.Windows.Forms;

namespace SVFCloud.Excel.App.Commands {
    /// <summary>
    /// 所有者を保有できるコマンドユーザーインターフェースの抽象クラスです。
    /// </summary>
    /// <typeparam name="T">アクションのパラメーターとして使用するオプションのデータ型。</typeparam>
    public abstract class AbstractOwnerCommand<T> : AbstractCommand<T>, IOwnerCommand,IMessageBoxCommand{
        /// <summary>
        /// メッセージボックスのインスタンスを設定する。
        /// </summary>
        public IMessageBoxService MessageBoxService { get; set; }

        /// <summary>
        /// Formの親クラスとなるインスタンスを設定する。
        /// </summary>
        public IWin32Window Owner { get; set; }
    }
}
