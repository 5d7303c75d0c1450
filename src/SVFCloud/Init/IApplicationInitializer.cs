namespace SVFCloud.Init
{
    /// <summary>
    /// アプリケーションの初期化処理を提供します。
    /// </summary>
    public interface IApplicationInitializer
    {
        /// <summary>
        /// 初期化を行います。
        /// </summary>
        void Initialize();
    }
}
