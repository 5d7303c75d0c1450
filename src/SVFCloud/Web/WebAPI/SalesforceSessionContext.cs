namespace SVFCloud.Web.WebAPI
{
    /// <summary>
    /// Salesforceのセッション情報です。
    /// </summary>
    public class SalesforceSessionContext
    {
        /// <summary>
        /// Salesforce WebAPIのURL
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// WebAPIのバージョン
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Salesforce WebAPIのセッションID
        /// </summary>
        public string SessionId { get; set; }

        /// <summary>
        /// Salesforce WebAPIがサンドボックスか。
        /// </summary>
        public bool Sandbox { get; set; }

        /// <summary>
        /// Salesforce WebAPIのログイン用のURL
        /// </summary>
        public string LoginUrl { get; set; }

        /// <summary>
        /// Salesforce WebAPIのユーザー名
        /// </summary>
        public string User { get; set; }
    }
}
