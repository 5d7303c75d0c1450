/*
 * Adds OAuth 2.0 token handling to the session base: a subclass that has obtained tokens calls
 * UpdateContextAsync, which fetches the user's identity, builds the SalesforceSessionContext,
 * keeps the token information and raises LoggedIn. Logout revokes the stored access token and,
 * when present, the refresh token at the host the session logged in through. ClearContext also
 * forgets the token information.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using Codeplex.Data;
using SVFCloud.Web.Salesforce;
using SVFCloud.Web.Salesforce.Models;
using SVFCloud.Web.WebAPI;
using SVFCloud.Web.WebAPI.Login.OAuth;
using DraveNix.Utilities.Net;

namespace SVFCloud.Web.WebAPI.Login
{
    /// <summary>
    /// OpenIDを利用するログインクラスの基底クラスです。
    /// </summary>
    public abstract class SalesforceOAuth2LoginServiceBase : SalesforceLoginServiceBase
    {
        private const string CLIENT_ID = "YOUR_CLIENT_ID";
        private const string CLIENT_SECRET = "YOUR_CLIENT_SECRET";
        private const string SCOPE = "api";

        #region To set OpenID
        /// <summary>
        /// クライアントIDを指定します。
        /// </summary>
        public string ClientId { get; set; } = CLIENT_ID;
        
        /// <summary>
        /// クライアントシークレットを指定します。
        /// </summary>
        public string ClientSecret { get; set; } = CLIENT_SECRET;

        /// <summary>
        /// OpenIDのScopeを指定します。
        /// </summary>
        public string Scope { get; set; } = SCOPE;
        #endregion

        /// <summary>
        /// OpenIDのアクセストークンを指定します。
        /// </summary>
        protected AccessTokenInformation AccessToken { get; set; }

        /// <summary>
        /// OpenIDのアクセストークンをRevokeします。
        /// </summary>
        /// <param name="owner">呼び出し者(非同期UI処理でのオーナー指定用)を指定します。</param>
        /// <param name="token">非同期処理用のキャンセルトークンを指定します。</param>
        /// <returns>ログアウトの非同期タスクを返却します。</returns>
        protected override async Task LogoutAsyncCore(object owner, CancellationToken? token)
        {
            // No tokens were stored, so there is nothing to revoke and the base class simply
            // clears the session.
            if (AccessToken == null)
            {
                return;
            }

            using (var client = new OAuth2Client())
            {
                // 前提条件として、ログイン時のURLは、SessionEndpoint(InstanceUrl)と同じドメインであること
                client.Host = new Uri(SessionContext.LoginUrl).Authority;

                // アクセストークンをrevoke
                logger.Debug("Revoke Access Token.");
                await client.RevokeAccessTokenAsync(AccessToken.AccessToken, token ?? CancellationToken.None).ConfigureAwait(false);

                // リフレッシュトークンをrevoke
                if (!string.IsNullOrEmpty(AccessToken.RefreshToken))
                {
                    logger.Debug("Revoke Refresh Token.");
                    // The refresh token is revoked only when one was issued; an exception from
                    // either revoke ends the logout, and the base LogoutAsync still clears the
                    // session.
                    await client.RevokeAccessTokenAsync(AccessToken.RefreshToken, token ?? CancellationToken.None).ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// セッションをクリアします。
        /// </summary>
        protected override void ClearContext()
        {
            base.ClearContext();
            // Cleared even when the base returns early because no session was stored, so token
            // information never outlives the session.
            AccessToken = null;
        }

        /// <summary>
        /// セッションを設定します。
        /// </summary>
        /// <param name="sandbox">サンドボックスか、本番かを指定します。</param>
        /// <param name="host">ログインホストを指定します。</param>
        /// <param name="accessToken">OpenIDのアクセストークン情報を指定します。</param>
        /// <param name="cancelToken">非同期処理用のキャンセルトークンを指定します。</param>
        /// <returns>非同期タスクを返却します。</returns>
        protected async Task UpdateContextAsync(bool sandbox, string host, AccessTokenInformation accessToken, CancellationToken cancelToken)
        {
            // The identity is fetched before any state changes, so a failed request leaves the
            // previous session, token and timer untouched.
            var identity = await GetUserIdentityAsync(host, accessToken, cancelToken).ConfigureAwait(false);

            var session = CreateSessionContext(sandbox, host, accessToken, identity);
            AccessToken = accessToken;

            // AccessToken is set before UpdateContext, so logout can revoke it as soon as the
            // session is current.
            UpdateContext(session);

            // A null exception in the event arguments marks a successful login for LoggedIn
            // subscribers.
            OnLoggedIn(new ThreadExceptionEventArgs(null));
        }

        private async Task<UserIdentity> GetUserIdentityAsync(string host, AccessTokenInformation accessToken, CancellationToken cancelToken)
        {
            // When the token response carries an identity URL it is queried directly; otherwise
            // the userinfo endpoint of the login host is used, and each answer is deserialized to
            // its own model type.
            if (accessToken.Id != null)
            {
                var identityResult = await GetIdentityInfoAsync(accessToken, cancelToken).ConfigureAwait(false);
                return identityResult.Deserialize<IdentityInfoSimpleBase>();
            }
            else
            {
                var userInfoResult = await GetUserInfoAsync(host, accessToken, cancelToken).ConfigureAwait(false);
                return userInfoResult.Deserialize<UserInfoSimpleBase>();
            }
        }

        private async Task<DynamicJson> GetIdentityInfoAsync(AccessTokenInformation accessToken, CancellationToken cancelToken)
        {
            using (var client = new RESTClient())
            {
                client.SessionId = accessToken.AccessToken;
                client.BaseUrl = accessToken.Id;

                // The identity URL is the base, so an empty relative path requests it as is,
                // authorized by the access token.
                return await client.GetJsonObjectAsync("", null, cancelToken).ConfigureAwait(false);
            }
        }

        private async Task<DynamicJson> GetUserInfoAsync(string host, AccessTokenInformation accessToken, CancellationToken cancelToken)
        {
            using (var client = new RESTClient())
            {
                client.SessionId = accessToken.AccessToken;
                client.BaseUrl = $"https://{host}";

                return await client.GetJsonObjectAsync("/services/oauth2/userinfo", null, cancelToken).ConfigureAwait(false);
            }
        }

        #region Session Contextの作成
        private SalesforceSessionContext CreateSessionContext(bool sandbox, string host, AccessTokenInformation accessToken, UserIdentity user)
        {
            // LoginUrl keeps a trailing slash, API calls go to the instance URL from the token
            // response, and Version is left unset.
            return new SalesforceSessionContext
            {
                Sandbox = sandbox,
                LoginUrl = $"https://{host}/",
                Url = accessToken.InstanceUrl,
                SessionId = accessToken.AccessToken,
                User = user.UserName,
            };
        }
        #endregion
    }
}
