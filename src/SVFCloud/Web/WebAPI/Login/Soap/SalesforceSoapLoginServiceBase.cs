using System;
using System.Threading;
using System.Threading.Tasks;

using SVFCloud.Web.Salesforce;

namespace SVFCloud.Web.WebAPI.Login.Soap
{
    /// <summary>
    /// SOAP (ユーザー名とパスワード) によるログインクラスの基底クラスです。
    /// </summary>
    /// <remarks>
    /// SOAP の呼び出しは <see cref="LoginSoapClient"/> の同期メソッドをタスク上で実行します。
    /// キャンセルされるとチャネルを中断します。
    /// </remarks>
    public abstract class SalesforceSoapLoginServiceBase : SalesforceLoginServiceBase
    {
        /// <summary>
        /// ログイン済みセッションの SOAP クライアントです。ログアウトとセッションの更新に使います。
        /// </summary>
        private LoginSoapClient client;

        /// <summary>
        /// コンストラクターです。
        /// </summary>
        protected SalesforceSoapLoginServiceBase()
        {
            Disposed += (sender, e) => ReplaceClient(null);
        }

        /// <summary>
        /// Salesforceにログインし、セッションを設定します。
        /// </summary>
        /// <param name="loginUrl">SOAP ログインの URL を指定します。</param>
        /// <param name="userName">ユーザー名を指定します。</param>
        /// <param name="password">パスワード (セキュリティトークンを連結したもの) を指定します。</param>
        /// <param name="token">非同期処理用のキャンセルトークンを指定します。</param>
        /// <returns>ログインの非同期タスクを返却します。</returns>
        protected async Task LoginAsync(string loginUrl, string userName, string password, CancellationToken? token)
        {
            var loginClient = new LoginSoapClient { Url = loginUrl };
            try
            {
                var result = await RunAsync(loginClient, () => loginClient.Login(userName, password), token).ConfigureAwait(false);

                // Later calls (logout, getServerTimestamp) go to the serverUrl with the session id.
                loginClient.SetSession(result);

                var session = new SalesforceSessionContext
                {
                    Url = loginClient.GetBaseUrl(result).ToString(),
                    SessionId = result.sessionId,
                    LoginUrl = loginUrl,
                    Sandbox = result.sandbox,
                    User = result.userInfo?.userName,
                };

                UpdateContext(result, session);
                ReplaceClient(loginClient);
            }
            catch
            {
                loginClient.Dispose();
                throw;
            }

            // A null exception in the event args marks a successful login.
            OnLoggedIn(new ThreadExceptionEventArgs(null));
        }

        /// <summary>
        /// ログイン結果からセッションを更新します。セッションの有効時間は
        /// userInfo.sessionSecondsValid (0 以下の場合は無期限) です。
        /// </summary>
        /// <param name="result">ログイン結果を指定します。</param>
        /// <param name="session">更新するセッション情報を指定します。</param>
        protected virtual void UpdateContext(LoginResult result, SalesforceSessionContext session)
        {
            UpdateContext(session);

            var seconds = result.userInfo?.sessionSecondsValid ?? 0;
            if (seconds > 0)
            {
                UpdateSessionTimeout(TimeSpan.FromSeconds(seconds));
            }
        }

        /// <summary>
        /// Salesforceからログアウトします。
        /// </summary>
        /// <param name="owner">呼び出し者(非同期UI処理でのオーナー指定用)を指定します。</param>
        /// <param name="token">非同期処理用のキャンセルトークンを指定します。</param>
        /// <returns>ログアウトの非同期タスクを返却します。</returns>
        protected override async Task LogoutAsyncCore(object owner, CancellationToken? token)
        {
            var logoutClient = client;
            if (logoutClient == null)
            {
                return;
            }

            logger.Debug("Logout session.");
            await RunAsync(logoutClient, () => logoutClient.Logout(), token).ConfigureAwait(false);
        }

        /// <summary>
        /// サーバー時刻を取得して、セッションを延長します。
        /// </summary>
        /// <param name="owner">呼び出し者(非同期UI処理でのオーナー指定用)を指定します。</param>
        /// <param name="token">非同期キャンセルトークンを指定します。</param>
        /// <returns>処理に成功した場合は、true を返却します。</returns>
        protected override async Task<bool> UpdateSessionAsyncCore(object owner, CancellationToken? token)
        {
            var timestampClient = client;
            if (timestampClient == null)
            {
                return false;
            }

            var result = await RunAsync(timestampClient, () => timestampClient.GetServerTimestamp(), token).ConfigureAwait(false);
            logger.Debug("Server timestamp: {0}", result.Timestamp);
            return true;
        }

        /// <summary>
        /// セッションをクリアします。
        /// </summary>
        protected override void ClearContext()
        {
            base.ClearContext();
            ReplaceClient(null);
        }

        private void ReplaceClient(LoginSoapClient newClient)
        {
            var oldClient = client;
            client = newClient;
            if (oldClient != null && oldClient != newClient)
            {
                oldClient.Dispose();
            }
        }

        /// <summary>
        /// Runs a synchronous SOAP call on a pool thread; cancelling the token aborts the channel,
        /// which the client reports as OperationCanceledException.
        /// </summary>
        private static async Task<T> RunAsync<T>(LoginSoapClient soapClient, Func<T> call, CancellationToken? token)
        {
            var cancelToken = token ?? CancellationToken.None;
            using (cancelToken.Register(soapClient.Abort))
            {
                return await Task.Run(call, cancelToken).ConfigureAwait(false);
            }
        }
    }
}
