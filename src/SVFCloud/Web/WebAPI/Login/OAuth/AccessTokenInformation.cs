using System.Collections.Specialized;
using Codeplex.Data;
using SVFCloud.Web.WebAPI.OAuth2;

namespace SVFCloud.Web.WebAPI.Login.OAuth
{
    /// <summary>
    /// Salesforce のトークン応答を表します。OAuth2 の項目に加えて、ID URL、インスタンス URL、
    /// 発行日時と署名を読み込みます。
    /// </summary>
    public class AccessTokenInformation : AccessTokenResult
    {
        /// <summary>
        /// クエリー文字列 (またはフラグメント) からトークン情報を読み込みます。
        /// </summary>
        /// <param name="query">クエリー コレクション。</param>
        /// <returns>トークン情報</returns>
        public new static AccessTokenInformation Parse(NameValueCollection query)
        {
            var obj = new AccessTokenInformation();
            obj.Load(query);
            return obj;
        }

        /// <summary>
        /// ID URL (identity サービスの URL) を取得または設定します。
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// インスタンス URL を取得または設定します。
        /// </summary>
        public string InstanceUrl { get; set; }

        /// <summary>
        /// 発行日時 (UNIX エポックからのミリ秒) を取得または設定します。
        /// </summary>
        public string IssuedAt { get; set; }

        /// <summary>
        /// 署名を取得または設定します。
        /// </summary>
        public string Signature { get; set; }

        /// <summary>
        /// クエリー文字列からの読み込みを行います。
        /// </summary>
        /// <param name="query">クエリー コレクション。</param>
        public override void Load(NameValueCollection query)
        {
            base.Load(query);
            this.Id = query["id"];
            this.InstanceUrl = query["instance_url"];
            this.IssuedAt = query["issued_at"];
            this.Signature = query["signature"];
        }

        /// <summary>
        /// JSON からの読み込みを行います。
        /// </summary>
        /// <param name="json">トークン情報を格納した JSON。</param>
        public override void Load(DynamicJson json)
        {
            base.Load(json);
            this.Id = json.Get<string>("id");
            this.InstanceUrl = json.Get<string>("instance_url");
            this.IssuedAt = json.Get<string>("issued_at");
            this.Signature = json.Get<string>("signature");
        }
    }
}
