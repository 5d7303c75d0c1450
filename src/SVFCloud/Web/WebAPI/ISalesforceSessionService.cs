using System;
using System.Threading.Tasks;
using System.Threading;

namespace SVFCloud.Web.WebAPI
{
    /// <summary>
    /// WebAPI/ISalesforceSessionService
    /// </summary>
    public interface ISalesforceSessionService : IDisposable
    {
        /// <summary>
        /// GetSession
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        Task<SalesforceSessionContext> GetSessionAsync(CancellationToken? token = null);

        /// <summary>
        /// Check Retry
        /// </summary>
        /// <param name="e"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        Task<bool> CheckRetryErrorAsync(Exception e, CancellationToken? token = null);
    }
}
