using System.Collections.Specialized;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using SVFCloud.Web.WebAPI.OAuth2;
using DraveNix.Utilities.Web;

namespace SVFCloud.Web.WebAPI.Login.OAuth
{
    /// <summary>
    /// Salesforce の OAuth2 クライアントです。エンドポイントは <see cref="Host"/> の
    /// /services/oauth2/authorize, token, revoke です。
    /// </summary>
    public class OAuth2Client : OAuth2ClientBase
    {
        /// <summary>
        /// 認証サーバーのホスト (ポートを含むことがあります) を取得、設定します。
        /// </summary>
        public string Host { get; set; }

        /// <summary>
        /// 認証リクエスト Url を取得します。
        /// </summary>
        /// <param name="responseType">認可レスポンスタイプ</param>
        /// <param name="redirectUri">リダイレクト先</param>
        /// <param name="scope">スコープ</param>
        /// <param name="state">state (null の場合は付けません)</param>
        /// <param name="additionalQuery">追加 Query</param>
        /// <returns>認証リクエスト Url</returns>
        public string GetAuthorizationRequestUrl(string responseType, string redirectUri, string scope, string state, NameValueCollection additionalQuery)
        {
            return GetAuthorizationRequestUrl(GetEndpointUrl("authorize"), responseType, redirectUri, scope, state, additionalQuery);
        }

        /// <summary>
        /// 認可コードからアクセストークンを取得します。
        /// </summary>
        /// <param name="authCode">認可コード</param>
        /// <param name="redirectUrl">リダイレクト先</param>
        /// <param name="additionalBody">追加フォーム値</param>
        /// <param name="cancelToken">キャンセルトークン</param>
        /// <returns>アクセストークン</returns>
        public async Task<AccessTokenInformation> GetAccessTokenAsync(string authCode, string redirectUrl, NameValueCollection additionalBody, CancellationToken cancelToken)
        {
            return (AccessTokenInformation)await GetAccessTokenAsync(GetEndpointUrl("token"), authCode, redirectUrl, additionalBody, cancelToken).ConfigureAwait(false);
        }

        /// <summary>
        /// アクセストークン (またはリフレッシュトークン) を無効にします。
        /// </summary>
        /// <param name="token">トークン</param>
        /// <param name="cancelToken">キャンセルトークン</param>
        /// <returns>タスク</returns>
        public Task RevokeAccessTokenAsync(string token, CancellationToken cancelToken)
        {
            var body = HttpUtils.CreateQueryParams(null);
            body["token"] = token;

            return RequestAsync(
                "POST",
                GetEndpointUrl("revoke"),
                "application/x-www-form-urlencoded",
                body.ToString(),
                (response) => Task.FromResult(true),
                cancelToken
            );
        }

        /// <summary>
        /// アクセストークンを <see cref="AccessTokenInformation"/> として読み込みます。
        /// </summary>
        /// <param name="contentType">コンテンツタイプ</param>
        /// <param name="data">データ</param>
        /// <returns>アクセストークン</returns>
        protected override AccessTokenResult ReadAccessToken(MediaTypeHeaderValue contentType, string data)
        {
            var info = new AccessTokenInformation();
            switch (contentType.MediaType)
            {
                case "application/json":
                    info.Load(Codeplex.Data.DynamicJson.Parse(data) as Codeplex.Data.DynamicJson);
                    return info;
                case "application/x-www-form-urlencoded":
                    info.Load(HttpUtils.CreateQueryParams(data));
                    return info;
                default:
                    return base.ReadAccessToken(contentType, data);
            }
        }

        private string GetEndpointUrl(string name)
        {
            return $"https://{Host}/services/oauth2/{name}";
        }
    }
}
