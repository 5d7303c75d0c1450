using System;
using System.Threading;
using System.Threading.Tasks;

using SVFCloud.UI;

namespace SVFCloud.Web.WebAPI.Login
{
    /// <summary>
    /// Login/ISalesforceLoginService
    /// </summary>
    public interface ISalesforceLoginService : IDisposable
    {
        /// <summary>
        /// IMessageBoxService
        /// </summary>
        IMessageBoxService MessageBoxService { get; set; }


        /// <summary>
        /// LoggedIn
        /// </summary>
        event ThreadExceptionEventHandler LoggedIn;

        /// <summary>
        /// GetCurrentSession
        /// </summary>
        /// <returns></returns>
        SalesforceSessionContext GetCurrentSession();

        /// <summary>
        /// GetSessionService
        /// </summary>
        /// <param name="owner">owner object</param>
        /// <returns></returns>
        ISalesforceSessionService GetSessionService(object owner);

        /// <summary>
        /// IsLogin
        /// </summary>
        /// <returns>判定結果</returns>
        bool IsLoggedin();

        /// <summary>
        /// LoginAsync
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        Task<SalesforceSessionContext> LoginAsync(object owner, CancellationToken? token = null);

        /// <summary>
        /// LogoutAsync
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        Task LogoutAsync(object owner, CancellationToken? token = null);
    }
}
