using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace SVFCloud.Web.WebAPI.Login.OAuth
{
    /// <summary>
    /// OAuth/IResponseWriter
    /// </summary>
    public interface IResponseWriter
    {
        /// <summary>
        /// Write Success
        /// </summary>
        /// <param name="response">response</param>
        /// <param name="cancelToken">cancel token</param>
        /// <returns>task</returns>
        Task WriteSuccessAsync(HttpListenerResponse response, CancellationToken cancelToken);

        /// <summary>
        /// Write Fail
        /// </summary>
        /// <param name="response">response</param>
        /// <param name="code">error code</param>
        /// <param name="description">description</param>
        /// <param name="cancelToken">cancel token</param>
        /// <returns>task</returns>
        Task WriteFailAsync(HttpListenerResponse response, string code, string description, CancellationToken cancelToken);
    }
}
