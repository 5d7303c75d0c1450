namespace SVFCloud.UI
{
    /// <summary>
    /// 表示するボタンの種類を表します。
    /// </summary>
    public enum MessageBoxButtonsType
    {
        /// <summary>
        /// OK ボタンを表示します。
        /// </summary>
        OK,
        /// <summary>
        /// OK と Cancel を表示します。
        /// </summary>
        OKCancel,
        /// <summary>
        /// Yes と No を表示します。
        /// </summary>
        YesNo,
        /// <summary>
        /// Yes と No と Cancel を表示します。
        /// </summary>
        YesNoCancel,
    }
}
