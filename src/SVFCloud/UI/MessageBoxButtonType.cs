namespace SVFCloud.UI
{
    /// <summary>
    /// クリックされたボタンの種類を表します。
    /// </summary>
    public enum MessageBoxButtonType
    {
        /// <summary>
        /// なし。
        /// </summary>
        None,
        /// <summary>
        /// OK。
        /// </summary>
        OK,
        /// <summary>
        /// Cancel。
        /// </summary>
        Cancel,
        /// <summary>
        /// Yes。
        /// </summary>
        Yes,
        /// <summary>
        /// No。
        /// </summary>
        No,
    }
}
