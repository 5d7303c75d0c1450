using Codeplex.Data;
using SVFCloud.Configuration;

namespace SVFCloud.Web.Update
{
    /// <summary>
    /// アプリケーションアップデーター設定を表します。
    /// </summary>
    public class ApplicationUpdaterConfig
    {
        private readonly DynamicJson json;

        /// <summary>
        /// 既定のアプリケーションアップデーター設定を取得します。
        /// </summary>
        public static ApplicationUpdaterConfig Default { get { return Get(ApplicationConfig.Default); } }

        /// <summary>
        /// アプリケーション設定を返します。
        /// </summary>
        /// <param name="config">アプリケーション設定</param>
        /// <returns>アプリケーション自動更新設定</returns>
        public static ApplicationUpdaterConfig Get(ApplicationConfig config)
        {
            return new ApplicationUpdaterConfig(config.Get<DynamicJson>("autoUpdate", (DynamicJson)null));
        }

        /// <summary>
        /// <see cref="ApplicationUpdaterConfig"/> クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="json">設定</param>
        protected ApplicationUpdaterConfig(DynamicJson json)
        {
            this.json = json;
        }


        /// <summary>
        /// 有効かどうかを取得します。
        /// </summary>
        /// <returns>有効かどうか</returns>
        public bool? GetEnabled()
        {
            return json?.Get<bool?>("enabled");
        }


        /// <summary>
        /// アップデート情報 Url を取得します。
        /// </summary>
        /// <returns>アップデート情報 Url</returns>
        public string GetUpdateUrl()
        {
            return json?.Get<string>("updateUrl");
        }


        /// <summary>
        /// アップデートファイル Url を取得します。
        /// </summary>
        /// <returns>アップデートファイル Url</returns>
        public string GetFileUrl()
        {
            return json?.Get<string>("fileUrl");
        }
    }
}
