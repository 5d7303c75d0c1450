namespace DraveNix.Utilities.Office.Tools.Windows
{
    /// <summary>
    /// ウィンドウの種類
    /// </summary>
    public enum WindowType
    {
        /// <summary>
        /// アプリケーション
        /// </summary>
        Application = 0,
        /// <summary>
        /// Window
        /// </summary>
        Window,
        /// <summary>
        /// 保護ビュー
        /// </summary>
        ProtectedViewWindow,
    }
}
