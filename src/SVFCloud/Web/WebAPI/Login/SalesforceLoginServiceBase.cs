/*
 * Keeps the current Salesforce session and decides when to log in, renew or drop it, leaving the
 * actual login, logout and optional renewal to subclasses through the Core methods. SessionContext
 * and a SessionTimeout are the shared state: a subclass stores a new session through
 * UpdateContext, and IsValidSession and IsRequireUpdateSession judge it by the remaining time.
 * GetSessionService hands out a delegate object whose GetSessionAsync logs in when the session is
 * invalid or renews it once less than half its lifetime remains, and whose CheckRetryErrorAsync
 * turns an authorization error into a logout followed by a fresh login.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using SVFCloud.Web;
using SVFCloud.Web.Salesforce;
using SVFCloud.Web.WebAPI.Login.OAuth;
using DraveNix.Utilities.Net;

namespace SVFCloud.Web.WebAPI.Login
{
    /// <summary>
    /// ログインクラスの基底クラスです。
    /// </summary>
    public abstract class SalesforceLoginServiceBase : AbstractSalesforceLoginService
    {
        /// <summary>
        /// セッションのタイムアウト管理クラスです。
        /// </summary>
        private readonly SessionTimeout sessionTimeout = new SessionTimeout();

        #region SalesforceLoginServiceBase
        /// <summary>
        /// Salesforceにログインします。
        /// </summary>
        /// <param name="owner">呼び出し者(非同期UI処理でのオーナー指定用)を指定します。</param>
        /// <param name="token">非同期処理用のキャンセルトークンを指定します。</param>
        /// <returns>ログインの非同期タスクを返却します。</returns>
        protected abstract Task LoginAsyncCore(object owner, CancellationToken? token);

        /// <summary>
        /// Salesforceからログアウトします。
        /// </summary>
        /// <param name="owner">呼び出し者(非同期UI処理でのオーナー指定用)を指定します。</param>
        /// <param name="token">非同期処理用のキャンセルトークンを指定します。</param>
        /// <returns>ログアウトの非同期タスクを返却します。</returns>
        protected abstract Task LogoutAsyncCore(object owner, CancellationToken? token);
        #endregion

        #region SessionContext
        /// <summary>
        /// Salesforceのセッション情報を取得します。
        /// </summary>
        protected SalesforceSessionContext SessionContext { get; set; }
        #endregion

        #region ISalesforceLogin
        /// <summary>
        /// Salesforceのセッションを更新するインスタンスを戻します。
        /// </summary>
        /// <param name="owner">呼び出し者(非同期UI処理でのオーナー指定用)を指定します。</param>
        /// <returns>Salesforceのセッションを更新するインスタンスを戻します。</returns>
        public override ISalesforceSessionService GetSessionService(object owner)
        {
            // Each call builds a new delegate that captures owner, so later session requests and
            // retries from a client run against the same owner.
            return new SalesforceSessionServiceDelegate
            {
                CheckRetryErrorAsyncFunc = (e, token) => CheckRetryErrorAsync(owner, e, token),
                GetSessionAsyncFunc = (token) => GetSessionAsync(owner, token),
            };
        }

        /// <summary>
        /// セッションを取得します。
        /// </summary>
        /// <returns>セッションを戻します。</returns>
        public override SalesforceSessionContext GetCurrentSession()
        {
            return SessionContext;
        }

        /// <summary>
        /// Salesforceにログインしているかを取得します。
        /// </summary>
        /// <returns>ログインしている場合は、 true を返却します。</returns>
        public override bool IsLoggedin()
        {
            return IsValidSession();
        }

        /// <summary>
        /// Salesforceにログインします。
        /// </summary>
        /// <remarks>戻り値が null の場合、キャンセルを戻します。</remarks>
        /// <param name="owner">呼び出し者(非同期UI処理でのオーナー指定用)を指定します。</param>
        /// <param name="token">非同期処理用のキャンセルトークンを指定します。</param>
        /// <returns>セッションの情報を返却します。</returns>
        public override async Task<SalesforceSessionContext> LoginAsync(object owner, CancellationToken? token = null)
        {
            // A still-valid session is returned as is without calling LoginAsyncCore, so repeated
            // calls do not log in again.
            if (!IsValidSession())
            {
                logger.Debug("Login...");

                // Drops any expired session and its timer first, so SessionContext is non-null
                // afterwards only if LoginAsyncCore stored a new one, normally through
                // UpdateContext.
                ClearContext();
                await LoginAsyncCore(owner, token).ConfigureAwait(false);

                if (SessionContext != null)
                {
                    logger.Debug("Success to login.");
                }
                else
                {
                    logger.Debug("Fail to login.");
                }
            }

            // Null here means LoginAsyncCore stored no session, which the documented contract
            // treats as a cancelled login.
            return SessionContext;
        }

        /// <summary>
        /// Salesforceからのログアウトします。
        /// </summary>
        /// <param name="owner">呼び出し者(非同期UI処理でのオーナー指定用)を指定します。</param>
        /// <param name="token">非同期処理用のキャンセルトークンを指定します。</param>
        public override async Task LogoutAsync(object owner, CancellationToken? token = null)
        {
            // An expired session is still cleared locally, but LogoutAsyncCore is only called for
            // a valid one.
            if (!IsValidSession())
            {
                ClearContext();
                return;
            }

            logger.Debug("Logout...");

            try
            {
                await LogoutAsyncCore(owner, token).ConfigureAwait(false);
                logger.Debug("Success to logout.");
            }
            finally
            {
                // Runs even when LogoutAsyncCore throws, so the local session is gone after any
                // logout attempt while the exception still reaches the caller.
                ClearContext();
            }
        }
        #endregion

        #region Login CheckService
        /// <summary>
        /// Salesforceのセッション情報を取得します。
        /// </summary>
        /// <remarks>
        /// セッションの取得ができないと形跡があれば、ログイン処理から行い、
        /// セッションが無効の場合は、セッションの更新を行います。
        /// </remarks>
        /// <param name="owner">呼び出し者(非同期UI処理でのオーナー指定用)を指定します。</param>
        /// <param name="token">非同期処理用のキャンセルトークンを指定します。</param>
        /// <returns>Salesforceのセッション情報を返却します。</returns>
        protected async Task<SalesforceSessionContext> GetSessionAsync(object owner, CancellationToken? token)
        {
            // Login takes precedence: renewal is only tried for a session that is still valid.
            if (!IsValidSession())
            {
                await LoginAsync(owner, token).ConfigureAwait(false);
            }
            else if (IsRequireUpdateSession())
            {
                await UpdateSessionAsync(owner, token).ConfigureAwait(false);
            }

            return SessionContext;
        }
        #endregion

        #region SalesforceSessionService
        /// <summary>
        /// 再ログインをした方がよいか判定をします。
        /// </summary>
        /// <param name="owner">呼び出し者(非同期UI処理でのオーナー指定用)を指定します。</param>
        /// <param name="e">送信時に発生した例外を指定します。</param>
        /// <param name="token">非同期キャンセルトークンを指定します。</param>
        /// <returns>処理に成功した場合は、true を返却します。</returns>
        protected async Task<bool> CheckRetryErrorAsync(object owner, Exception e, CancellationToken? token)
        {
            // Errors that a fresh session cannot cure return false at once, leaving the caller to
            // rethrow them.
            if (!CanReloginError(e))
            {
                return false;
            }

            logger.Debug("Try to re-login: {0}", e.Message);

            try
            {
                // A failed logout is only logged, since LogoutAsync clears the old session either
                // way and the login below can still succeed.
                await LogoutAsync(owner, token).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                logger.Warn(ex, "Fail to logout when re-login: {0}", ex.Message);
            }

            try
            {
                await LoginAsync(owner, token).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                logger.Warn(ex, "Fail to re-login: {0}", ex.Message);
                // A failed re-login is rethrown rather than reported as false, so the caller sees
                // the login error instead of the original one.
                throw;
            }

            logger.Debug("Success to re-login: {0}", e.Message);

            // False here means the login finished without a usable session, for example after a
            // cancelled login.
            return IsValidSession();
        }

        /// <summary>
        /// 再ログインをした方がよい例外か判定をします。
        /// </summary>
        /// <param name="e">送信時に発生した例外を指定します。</param>
        /// <returns>判定結果を返却します。</returns>
        protected virtual bool CanReloginError(Exception e)
        {
            logger.Trace("CanReloginError: [{0}] {1}", e.GetType(), e);

            // Only SVFCloudWebException carries an error code; any other exception type is never
            // retried.
            var sfe = e as SVFCloudWebException;
            if (sfe != null)
            {
                logger.Trace("CanReloginError[SVFCloudWebException]: ErrorCode={0}, ErrorMessage={1}", sfe.ErrorCode, sfe.ErrorMessage);

                // Salesforceのエラーコードをチェック
                if (sfe.ErrorCode == "Unauthorized" ||
                    sfe.ErrorCode == "INVALID_SESSION_ID")
                {
                    // Unauthorized, INVALID_SESSION_ID and Forbidden all count as session
                    // problems; the codes are compared case-sensitively.
                    logger.Trace("CanReloginError => Retry!!");
                    return true;
                }
                else if (sfe.ErrorCode == "Forbidden")
                {
                    logger.Trace("CanReloginError => Retry!!");
                    return true;
                }
            }

            logger.Trace("CanReloginError => Not Retry.");
            return false;
        }
        #endregion

        #region Session
        /// <summary>
        /// セッションの更新をします。
        /// </summary>
        /// <param name="owner">呼び出し者(非同期UI処理でのオーナー指定用)を指定します。</param>
        /// <param name="token">非同期キャンセルトークンを指定します。</param>
        /// <returns>非同期タスクを返却します。</returns>
        protected virtual async Task UpdateSessionAsync(object owner, CancellationToken? token)
        {
            try
            {
                logger.Debug("Update session...");

                // The default UpdateSessionAsyncCore returns false, so unless a subclass renews
                // the session this method only logs and leaves the timer untouched.
                var result = await UpdateSessionAsyncCore(owner, token).ConfigureAwait(false);
                if (!result)
                {
                    logger.Debug("Skip to update session.");
                    return;
                }

                // Restarts the countdown with the same Timeout: a 2 hour timeout renewed at 10:00
                // now ends at 12:00.
                sessionTimeout.Update();
                logger.Debug("Success to update session.");
            }
            catch (Exception e)
            {
                logger.Debug(e, "Fail to update session: {0}", e.Message);

                // If the error qualifies, CheckRetryErrorAsync has already logged out and in again
                // and the exception is swallowed; otherwise the original exception is rethrown.
                if (!await CheckRetryErrorAsync(owner, e, token).ConfigureAwait(false))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// セッションの更新をします。
        /// </summary>
        /// <param name="owner">呼び出し者(非同期UI処理でのオーナー指定用)を指定します。</param>
        /// <param name="token">非同期キャンセルトークンを指定します。</param>
        /// <returns>処理に成功した場合は、true を返却します。</returns>
        protected virtual Task<bool> UpdateSessionAsyncCore(object owner, CancellationToken? token)
        {
            return Task.FromResult(false);
        }

        /// <summary>
        /// セッションが有効であるか取得をします。
        /// </summary>
        /// <remarks>有効でない応答を送信すると、ログイン処理が行われます。</remarks>
        /// <returns>セッションが有効であれば、true を返却します。</returns>
        protected virtual bool IsValidSession()
        {
            if (SessionContext == null)
            {
                return false;
            }

            // Null means no end time is set, because no timeout was given or the timer was never
            // started, and such a session never expires here.
            var remaining = sessionTimeout.GetRemaining();
            if (remaining == null)
            {
                return true;
            }

            // Remaining time turns zero or negative once End has passed, which makes the session
            // invalid and sends the next GetSessionAsync to LoginAsync.
            return remaining.Value.Ticks > 0;
        }

        /// <summary>
        /// セッションの更新が必要であるか取得をします。
        /// </summary>
        /// <remarks>
        /// セッションの更新が必要と応答を送信すると、セッションの更新処理が行われます。
        /// また、現在有効が切れている場合は、 false になります。
        /// </remarks>
        /// <returns>セッションの更新が必要であれば、true を返却します。</returns>
        protected virtual bool IsRequireUpdateSession()
        {
            if (SessionContext == null)
            {
                return false;
            }

            var remaining = sessionTimeout.GetRemaining();
            if (remaining == null)
            {
                // Without an end time there is no lifetime to measure, so renewal is never
                // requested.
                return false;
            }

            // Renewal is requested once less than half the lifetime is left: with a 2 hour
            // Timeout, 50 minutes remaining is below 60 and gives true. Timeout is non-null here
            // because SessionTimeout sets it together with End.
            return remaining.Value.Ticks < sessionTimeout.Timeout.Value.Ticks / 2;
        }

        /// <summary>
        /// セッションを更新します。
        /// </summary>
        /// <param name="session">更新するセッション情報を指定します。</param>
        protected virtual void UpdateContext(SalesforceSessionContext session)
        {
            SessionContext = session;
            // Starts the timer with no timeout, so a session stored here does not expire until a
            // subclass calls UpdateSessionTimeout with a span.
            UpdateSessionTimeout();
        }

        /// <summary>
        /// セッションをクリアします。
        /// </summary>
        protected virtual void ClearContext()
        {
            if (SessionContext == null)
            {
                // Returns early when no session is stored, leaving the timer unchanged.
                return;
            }
            sessionTimeout.Clear();
            SessionContext = null;
        }

        /// <summary>
        /// セッションのタイムアウトを更新します。
        /// </summary>
        /// <remarks>セッション情報を格納していない場合は、設定せず false を返却します。</remarks>
        /// <returns>処理が成功したら、 true を返却します。</returns>
        protected virtual bool UpdateSessionTimeout()
        {
            return UpdateSessionTimeout(null);
        }

        /// <summary>
        /// セッションのタイムアウトを更新します。
        /// </summary>
        /// <remarks>セッション情報を格納していない場合は、設定せず false を返却します。</remarks>
        /// <param name="timeSpan">有効時間を指定します。</param>
        /// <returns>処理が成功したら、 true を返却します。</returns>
        protected virtual bool UpdateSessionTimeout(TimeSpan? timeSpan)
        {
            if (SessionContext == null)
            {
                return false;
            }

            // Init restarts the clock at the current time; a null or TimeSpan.MaxValue span means
            // no expiry, so IsValidSession keeps returning true.
            sessionTimeout.Init(timeSpan);

            return true;
        }
        #endregion
    }
}
