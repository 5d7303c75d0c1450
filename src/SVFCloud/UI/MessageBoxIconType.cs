namespace SVFCloud.UI
{
    /// <summary>
    /// 表示するメッセージボックスアイコンの種類を表します。
    /// </summary>
    public enum MessageBoxIconType
    {
        /// <summary>
        /// Information アイコンと同じです。
        /// </summary>
#pragma warning disable CS1591
        Asterisk,
        /// <summary>
        /// Error, Stop and Warning carry no doc comment. Members are numbered by position, so new
        /// ones must be appended at the end to keep existing values.
        /// </summary>
        Error,
#pragma warning restore CS1591
        /// <summary>
        /// Warning アイコンと同じです。
        /// </summary>
        Exclamation,
        /// <summary>
        /// Error アイコンと同じです。
        /// </summary>
#pragma warning disable CS1591
        Hand,
#pragma warning restore CS1591
        /// <summary>
        /// 文字 'i' を丸で囲んだようなアイコン。
        /// </summary>
        Information,
        /// <summary>
        /// アイコンなし。
        /// </summary>
#pragma warning disable CS1591
        None,
        /// <summary>
        /// Stop and Warning follow None, so the order here is not grouped by icon.
        /// </summary>
        Stop,
        Warning,
#pragma warning restore CS1591
    }
}
