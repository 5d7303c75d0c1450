namespace SVFCloud.UI
{
    /// <summary>
    /// メッセージ表示処理を提供します。
    /// </summary>
    public interface IMessageBoxService
    {
        /// <summary>
        /// メッセージを表示します。
        /// </summary>
        /// <param name="owner">親ウィンドウ。</param>
        /// <param name="message">表示したいメッセージ。</param>
        /// <param name="title">ウィンドウタイトル。省略可能です。</param>
        /// <param name="buttons">表示するボタン。省略可能です。
        /// 既定は <see cref="MessageBoxButtonsType.OK" />。
        /// </param>
        /// <param name="icon">メッセージボックスの背景に表示するアイコン。省略可能です。
        /// 既定は <see cref="MessageBoxIconType.Information" />。
        /// </param>
        /// <param name="defaultButton">既定として選択するボタン。省略可能です。
        /// 既定は <see cref="MessageBoxButtonType.None" />。
        /// </param>
        /// <returns>クリックされたボタン。</returns>
        MessageBoxButtonType Show(
            object owner,
            string message,
            string title = null,
            MessageBoxButtonsType buttons = MessageBoxButtonsType.OK,
            MessageBoxIconType icon = MessageBoxIconType.Information,
            MessageBoxButtonType defaultButton = MessageBoxButtonType.None
        );
    }
}
