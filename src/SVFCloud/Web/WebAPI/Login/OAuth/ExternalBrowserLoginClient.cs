/*
 * Logs a user in with OAuth 2 through an external browser, using either the authorization code
 * flow with PKCE or the implicit flow. It starts an HttpListener on a random localhost port, opens
 * the authorization URL in a browser, and waits for a single request on that listener. That port
 * number also goes out as the state value and must come back unchanged. The request's query is
 * checked for an error and for the state, then passed to a converter: the code flow takes the
 * authorization code and exchanges it, with the PKCE verifier, for a token. The implicit flow
 * parses the token from the query. The browser gets a success or failure page, after which the
 * listener is stopped.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using NLog;
using SVFCloud.Web.WebAPI.OAuth2;
using SVFCloud.Web.WebAPI.OAuth2.PKCE;
using DraveNix.Utilities.IO;
using DraveNix.Utilities.Net;
using DraveNix.Utilities.Web;

namespace SVFCloud.Web.WebAPI.Login.OAuth
{
    public class ExternalBrowserLoginClient
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        public string Host { get; set; }
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public string RedirectUrl { get; set; }
        /// <summary>
        /// Sent as the scope of the authorization request.
        /// </summary>
        public string Scope { get; set; } = "all";
        /// <summary>
        /// Prompt and Display are added to the authorization URL only when non-null.
        /// </summary>
        public string Prompt { get; set; }
        public string Display { get; set; }

        /// <summary>
        /// When null, the URL itself is started as a process. Otherwise its Arguments act as a
        /// template in which "{URL}" is replaced by the authorization URL (see ReplaceUrl).
        /// </summary>
        public ProcessStartInfo BrowserStartInfo { get; set; }

        public async Task<AccessTokenInformation> LoginAuthorizationCodeFlowAsync(CancellationToken cancelToken)
        {
            cancelToken.ThrowIfCancellationRequested();
            logger.Debug("Start to login by 'Authorization Code Flow'");
            // This registration only logs the cancellation. Stopping the work relies on
            // cancelToken being passed to each await.
            using (cancelToken.Register(() => logger.Info("キャンセルされました。")))
            {
                // A fresh verifier of the minimum length with an SHA-256 challenge is made for
                // each login. The challenge goes into the browser URL and the verifier into the
                // token request.
                var pkceCode = PKCEFactory.GenerateRandamCode(PKCEFactory.CODE_VERIFIER_MIN_LENGTH, PKCECodeChallengeMethod.SHA256);
                string authorizationCode = await LoginBrowserAsync<string>("code", pkceCode, GetAuthorizationCode, cancelToken)
                    .ConfigureAwait(false);
                AccessTokenInformation accessToken = await RequestAccessTokenAsync(authorizationCode, pkceCode, cancelToken)
                    .ConfigureAwait(false);
                logger.Debug("Success to login by 'Authorization Code Flow': {0}", accessToken);
                return accessToken;
            }
        }

        public async Task<AccessTokenInformation> LoginImplicitFlowAsync(CancellationToken cancelToken)
        {
            cancelToken.ThrowIfCancellationRequested();
            logger.Debug("Start to login by 'Implicit Flow'");
            using (cancelToken.Register(() => logger.Info("キャンセルされました。")))
            {
                // No PKCE code is used here, so the authorization URL carries no challenge.
                NameValueCollection response = await LoginBrowserAsync<NameValueCollection>("token", null, GetAccessToken, cancelToken)
                    .ConfigureAwait(false);
                AccessTokenInformation accessToken = AccessTokenInformation.Parse(response);
                logger.Debug("Success to login by 'Implicit Flow': {0}", accessToken);
                return accessToken;
            }
        }

        /// <summary>
        /// Missing code raises OAuth2ErrorException "NotFoundAuthorizationCode". Only the code's
        /// length is logged, never the code itself.
        /// </summary>
        private string GetAuthorizationCode(NameValueCollection query)
        {
            string code = query.Get("code");
            if (code == null)
            {
                string error = "NotFoundAuthorizationCode";
                string description = string.Format("Not Found Authorization Code: {0}", query);
                logger.Info("認証コードが取得できませんでした: query={0}", query);
                throw new OAuth2ErrorException(error, description, null);
            }

            logger.Info("認証コードを取得しました。");
            logger.Debug("  AuthorizationCode length={0}", code.Length);
            return code;
        }

        /// <summary>
        /// Checks only that access_token is present, then returns the whole query so
        /// AccessTokenInformation.Parse can read the other fields.
        /// </summary>
        private NameValueCollection GetAccessToken(NameValueCollection query)
        {
            string accessToken = query.Get("access_token");
            if (accessToken == null)
            {
                string error = "NotFoundAccessToken";
                string description = string.Format("Not Found Access Token: {0}", query);
                logger.Info("アクセストークンが取得できませんでした: query={0}", query);
                throw new OAuth2ErrorException(error, description, null);
            }

            logger.Info("アクセストークンを取得しました。");
            logger.Debug("  AccessToken length={0}", accessToken.Length);
            return query;
        }

        #region ログイン

        private async Task<T> LoginBrowserAsync<T>(string responseType, PKCECode pkceCode, Func<NameValueCollection, T> converter,
                                                   CancellationToken cancelToken)
        {
            cancelToken.ThrowIfCancellationRequested();
            logger.Info("外部ブラウザを使用してログインします: response_type={0}", responseType);
            int port = NetUtils.GetRandomUnusedPort();
            string state = $"{port}";
            string url = GetLoginBrowserUrl(responseType, state, pkceCode);
            var server = new HttpListener();
            var prefix = $"http://localhost:{port}/";
            server.Prefixes.Add(prefix);
            logger.Info("ローカルサーバを開始します: {0}", prefix);
            server.Start();
            try
            {
                logger.Info("URL を開きます: {0}", url);
                StartBrowser(url);
                HttpListenerContext context = await server.GetContextAsync(cancelToken).ConfigureAwait(false);
                logger.Info("ローカルサーバにアクセスがありました。");
                HttpListenerRequest request = context.Request;
                logger.Debug("  URL: {0}", request.Url);
                logger.Debug("  Method: {0}", request.HttpMethod);
                logger.Debug("  Headers: \n{0}", request.Headers);
                logger.Debug("--------");
                NameValueCollection query = HttpUtils.CreateQueryParams(request.Url.Query);

                // An error reported by the provider is checked before the state.
                string error = query.Get("error");
                if (error != null)
                {
                    string errorDescription = query.Get("error_description");
                    logger.Warn("認証に失敗しました: code={0}, description={1}", error, errorDescription);
                    // The page-writing task stops the listener in its finally once the page is
                    // sent. The exception thrown next is not delayed by it.
                    WriteFailAsync(server, context.Response, error, errorDescription, cancelToken);
                    throw new OAuth2ErrorException(error, errorDescription, null);
                }

                string stateResponse = query.Get("state");
                if (stateResponse == null)
                {
                    string errorName = "NotFoundState";
                    string errorDescription = $"Not Found '{"state"}' parameter: Url={query}";
                    logger.Warn("'{0}' が取得できませんでした: query={1}", "state", query);
                    WriteFailAsync(server, context.Response, errorName, errorDescription, cancelToken);
                    throw new OAuth2ErrorException(errorName, errorDescription, null);
                }
                // State that does not match the port value sent rejects the request as
                // "InvalidState".
                if (stateResponse != state)
                {
                    string errorName = "InvalidState";
                    string errorDescription = "Received request with invalid state: " + stateResponse;
                    logger.Warn("送った '{0}' が異なっています: {1} -> {2}", "state", state, stateResponse);
                    WriteFailAsync(server, context.Response, errorName, errorDescription, cancelToken);
                    throw new OAuth2ErrorException(errorName, errorDescription, null);
                }
                // Converter errors of type OAuth2ErrorException keep their code. Any other error
                // becomes "BadResponse" with the original exception as its cause. Either way the
                // browser first gets a failure page.
                try
                {
                    T converted = converter(query);
                    WriteSuccessAsync(server, context.Response, cancelToken);
                    return converted;
                }
                catch (OAuth2ErrorException ex)
                {
                    logger.Warn("認証コード取得中にエラーが発生しました: code={0}, message={1}", 
                                ex.ErrorCode, ex.ErrorDescription);
                    WriteFailAsync(server, context.Response, ex.ErrorCode, ex.ErrorDescription, cancelToken);
                    throw;
                }
                catch (Exception ex)
                {
                    string errorName = "BadResponse";
                    string errorDescription = ex.Message;
                    logger.Warn(ex, "認証コード取得中にエラーが発生しました: {0}", errorDescription);
                    WriteFailAsync(server, context.Response, errorName, errorDescription, cancelToken);
                    throw new OAuth2ErrorException(errorName, errorDescription, null, ex);
                }
            }
            catch
            {
                ServerStop(server);
                throw;
            }
        }

        /// <summary>
        /// Exchanges the code for a token, asking for a JSON response. The secret is added only
        /// when set, and the PKCE verifier only when a code was generated.
        /// </summary>
        private async Task<AccessTokenInformation> RequestAccessTokenAsync(string authCode, PKCECode pkceCode, CancellationToken cancelToken)
        {
            using (OAuth2Client client = CreateOAuth2Client())
            {
                var parameters = HttpUtils.CreateQueryParams();
                parameters["format"] = "json";
                if (ClientSecret != null)
                {
                    parameters["client_secret"] = ClientSecret;
                }
                pkceCode?.SetVerifierTo(parameters);
                return await client.GetAccessTokenAsync(authCode, RedirectUrl, parameters, cancelToken).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// The PKCE challenge method and challenge are added only for the code flow, which is the
        /// only flow that passes a pkceCode.
        /// </summary>
        private string GetLoginBrowserUrl(string responseType, string state, PKCECode pkceCode)
        {
            using (OAuth2Client client = CreateOAuth2Client())
            {
                var parameters = HttpUtils.CreateQueryParams();
                if (Prompt != null)
                {
                    parameters["prompt"] = Prompt;
                }
                if (Display != null)
                {
                    parameters["display"] = Display;
                }
                pkceCode?.SetChallengeMethodTo(parameters);
                pkceCode?.SetChallengeTo(parameters);
                return client.GetAuthorizationRequestUrl(responseType, RedirectUrl, Scope, state, parameters);
            }
        }

        private OAuth2Client CreateOAuth2Client()
        {
            return new OAuth2Client
            {
                ClientId = ClientId,
                ClientSecret = ClientSecret,
                Host = Host,
            };
        }
        #endregion ログイン

        #region 外部ブラウザ

        /// <summary>
        /// Arguments are rewritten only for this start and restored in finally, so the shared
        /// BrowserStartInfo keeps its "{URL}" template for later logins.
        /// </summary>
        private Process StartBrowser(string url)
        {
            var info = BrowserStartInfo;
            if (info == null)
            {
                return Process.Start(url);
            }

            var arguments = info.Arguments;
            try
            {
                info.Arguments = ReplaceUrl(info.Arguments, url);
                return Process.Start(info);
            }
            finally
            {
                info.Arguments = arguments;
            }
        }

        /// <summary>
        /// "{URL} --new" becomes the URL followed by "--new". An empty text becomes just the URL. A
        /// text without the placeholder, e.g. "--private", gets the URL appended after a space.
        /// </summary>
        private string ReplaceUrl(string text, string url)
        {
            string replaced = text.Replace("{URL}", url);
            if (string.IsNullOrEmpty(replaced))
            {
                return url;
            }
            if (replaced == text)
            {
                return text + " " + url;
            }
            return replaced;
        }
        #endregion 外部ブラウザ

        #region ローカルサーバへの応答

        /// <summary>
        /// Disposing the response sends the page to the browser. The listener is stopped even if
        /// writing fails.
        /// </summary>
        private async Task WriteSuccessAsync(HttpListener http, HttpListenerResponse response, CancellationToken cancelToken)
        {
            try
            {
                using (response)
                {
                    InitResponse(response);
                    await GetResponseWriter().WriteSuccessAsync(response, cancelToken).ConfigureAwait(false);
                }
            }
            finally
            {
                ServerStop(http);
            }
        }

        private async Task WriteFailAsync(HttpListener http, HttpListenerResponse response, string code, string description, CancellationToken cancelToken)
        {
            try
            {
                using (response)
                {
                    InitResponse(response);
                    await GetResponseWriter().WriteFailAsync(response, code, description, cancelToken).ConfigureAwait(false);
                }
            }
            finally
            {
                ServerStop(http);
            }
        }

        /// <summary>
        /// Sets headers that keep the browser from caching the result page.
        /// </summary>
        private void InitResponse(HttpListenerResponse response)
        {
            response.Headers[HttpResponseHeader.Expires] = "0";
            response.Headers[HttpResponseHeader.CacheControl] = "no-store";
            response.Headers[HttpResponseHeader.Pragma] = "no-cache";
        }

        /// <summary>
        /// The IsListening check allows both the response writers and the failure path in
        /// LoginBrowserAsync to call this without stopping the listener twice.
        /// </summary>
        private void ServerStop(HttpListener http)
        {
            if (http.IsListening)
            {
                http.Stop();
                logger.Info("ローカルサーバを終了しました。");
            }
        }

        /// <summary>
        /// A new HTML writer is made for each response.
        /// </summary>
        private IResponseWriter GetResponseWriter()
        {
            return new DefaultHtmlResponseWriter();
        }
        #endregion ローカルサーバへの応答
    }
}
