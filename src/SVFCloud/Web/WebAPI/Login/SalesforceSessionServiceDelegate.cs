using System;
using System.Threading;
using System.Threading.Tasks;

using DraveNix.Utilities;

namespace SVFCloud.Web.WebAPI.Login
{
    /// <summary>
    /// <see cref="ISalesforceSessionService"/>を同クラスが拡張実装しているのではなく、
    /// 委任して実装しているクラスです。
    /// </summary>
    public class SalesforceSessionServiceDelegate : Disposable, ISalesforceSessionService
    {
        /// <summary>
        /// <see cref="CheckRetryErrorAsync(Exception, CancellationToken?)"/>を実装するデリゲートを設定します。
        /// </summary>
        public Func<Exception, CancellationToken?, Task<bool>> CheckRetryErrorAsyncFunc;

        /// <summary>
        /// <see cref="GetSessionAsync(CancellationToken?)"/>を実装するデリゲートを設定します。
        /// </summary>
        public Func<CancellationToken?, Task<SalesforceSessionContext>> GetSessionAsyncFunc;

        /// <summary>
        /// 再ログインをした方がよいか判定をします。
        /// </summary>
        /// <param name="e">送信時に発生した例外を指定します。</param>
        /// <param name="token">非同期キャンセルトークンを指定します。</param>
        /// <returns>処理に成功した場合は、true を返却します。</returns>
        public Task<bool> CheckRetryErrorAsync(Exception e, CancellationToken? token = null)
        {
            // Both delegates must be set before use; a missing one throws when called.
            return CheckRetryErrorAsyncFunc(e, token);
        }

        /// <summary>
        /// Salesforceのセッション情報を取得します。
        /// </summary>
        /// <remarks>
        /// セッションの取得ができないと形跡があれば、ログイン処理から行い、
        /// セッションが無効の場合は、セッションの更新を行います。
        /// </remarks>
        /// <param name="token">非同期キャンセルトークンを指定します。</param>
        /// <returns>Salesforceのセッション情報を返却します。</returns>
        public Task<SalesforceSessionContext> GetSessionAsync(CancellationToken? token = null)
        {
            return GetSessionAsyncFunc(token);
        }
    }
}
