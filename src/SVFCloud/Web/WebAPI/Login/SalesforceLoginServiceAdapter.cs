/*
 * Forwards each login-service call to a replaceable host service, so a subclass can choose the
 * concrete login at run time through SetHost and swap it later. Until a host is set,
 * GetCurrentSession, IsLoggedin and LogoutAsync answer with null, false or a completed task, while
 * GetSessionService and LoginAsync throw. The message box service set on the adapter is pushed to
 * the current host and to each later host, and the host's LoggedIn notifications are re-raised
 * from the adapter.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using DraveNix.Utilities;

using SVFCloud.UI;
using SVFCloud.Web;

namespace SVFCloud.Web.WebAPI.Login
{
    /// <summary>
    /// 他Salesforce用のログインクラスを利用して認証するログインクラスの基底クラスです。
    /// </summary>
    public class SalesforceLoginServiceAdapter : AbstractSalesforceLoginService
    {
        /// <summary>
        /// Current delegate target; null until SetHost receives a service, and owned by this
        /// adapter because SetHost disposes it when it is replaced.
        /// </summary>
        private ISalesforceLoginService host;

        #region ISalesforceLogin
        /// <summary>
        /// <see cref="ISalesforceLoginService.MessageBoxService"/> プロパティ内では、
        /// このクラスの <see cref="SetHost(ISalesforceLoginService)"/> メソッドを利用します。
        /// </summary>
        public override IMessageBoxService MessageBoxService
        {
            set
            {
                // Also stored in the base property, so a host set later through SetHost can be
                // handed the same service.
                base.MessageBoxService = value;

                // With no host yet, only the stored value is kept; SetHost copies it over when a
                // host arrives.
                if (host != null)
                {
                    host.MessageBoxService = value;
                }
            }
        }

        /// <summary>
        /// 設定されているホストのSalesforceのセッションを取得します。
        /// </summary>
        /// <returns>設定されているホストのSalesforceセッションを取得します。</returns>
        public override SalesforceSessionContext GetCurrentSession()
        {
            if (host == null)
            {
                return null;
            }

            return host.GetCurrentSession();
        }

        /// <summary>
        /// 設定されているホストから取得したSalesforceのセッションを更新するクラスを取得します。
        /// </summary>
        /// <param name="owner">呼び出し者(非同期UI処理でのオーナー指定用)を指定します。</param>
        /// <returns>設定されているホストから取得したSalesforceのセッションを更新するクラスを取得します。</returns>
        public override ISalesforceSessionService GetSessionService(object owner)
        {
            if (host == null)
            {
                // GetCurrentSession and IsLoggedin answer null and false without a host, but
                // asking for a session service fails at once.
                throw new NotImplementedException("Host is not set.");
            }

            return host.GetSessionService(owner);
        }

        /// <summary>
        /// 設定されているホストのSalesforceのログイン状態を取得します。
        /// </summary>
        /// <returns>設定されているホストのSalesforceにログインしている場合は、 true を返却します。</returns>
        public override bool IsLoggedin()
        {
            if (host == null)
            {
                return false;
            }

            return host.IsLoggedin();
        }

        /// <summary>
        /// 設定されているホストのSalesforceにログインします。
        /// </summary>
        /// <remarks>戻り値が null の場合、キャンセルを戻します。</remarks>
        /// <param name="owner">呼び出し者(非同期UI処理でのオーナー指定用)を指定します。</param>
        /// <param name="token">非同期処理用のキャンセルトークンを指定します。</param>
        /// <returns>セッションの情報を返却します。</returns>
        public override Task<SalesforceSessionContext> LoginAsync(object owner, CancellationToken? token = null)
        {
            if (host == null)
            {
                throw new NotImplementedException("Host is not set.");
            }

            return host.LoginAsync(owner, token);
        }

        /// <summary>
        /// 設定されているホストのSalesforceからのログアウトします。
        /// </summary>
        /// <param name="owner">呼び出し者(非同期UI処理でのオーナー指定用)を指定します。</param>
        /// <param name="token">非同期処理用のキャンセルトークンを指定します。</param>
        /// <returns>ログアウトの非同期タスクを返却します。</returns>
        public override Task LogoutAsync(object owner, CancellationToken? token = null)
        {
            if (host == null)
            {
                // With no host there is nothing to log out of, so awaiting the returned task does
                // nothing.
                return Task.FromResult<object>(null);
            }

            return host.LogoutAsync(owner, token);
        }
        #endregion

        #region HostService
        /// <summary>
        /// ホストクラスを設定します。
        /// </summary>
        /// <remarks>
        /// 設定したホストクラスは、
        /// 別のホストクラスを設定したタイミングで 
        /// <see cref="IDisposable.Dispose">Dispose</see> メソッドが呼ばれるため、
        /// 利用を中止する場合、<see cref="IDisposable.Dispose">Dispose</see>を呼ばないでください。
        /// </remarks>
        /// <param name="service">ホストとして利用するクラスを指定します。</param>
        protected void SetHost(ISalesforceLoginService service)
        {
            // The outgoing host is disposed here, so callers must not keep using or disposing a
            // service once another one replaces it.
            if (host != null)
            {
                host.Dispose();
            }

            if (service != null)
            {
                // The message box service and the LoggedIn subscription are wired before the new
                // host is stored; passing null returns the adapter to its no-host behavior.
                service.MessageBoxService = MessageBoxService;
                service.LoggedIn += host_LoggedIn;
            }

            host = service;
        }

        /// <summary>
        /// ホストクラスを取得します。
        /// </summary>
        /// <returns>ホストクラスを返却します。</returns>
        protected ISalesforceLoginService GetHost()
        {
            return host;
        }
        #endregion

        #region HostEvent
        private void host_LoggedIn(object sender, ThreadExceptionEventArgs e)
        {
            // OnLoggedIn raises the adapter's own LoggedIn with the adapter as sender, so its
            // subscribers see the host's login result and any exception carried in the arguments.
            OnLoggedIn(e);
        }
        #endregion
    }
}
