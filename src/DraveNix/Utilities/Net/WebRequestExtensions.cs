using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace DraveNix.Utilities.Net
{
    /// <summary>
    /// <see cref="WebRequest"/> 機能の拡張メソッドを提供します。
    /// </summary>
    public static class WebRequestExtensions
    {
        /// <summary>
        /// Internet リソースへの要求の送信に使用する <see cref="Stream"/> を返します。
        /// </summary>
        /// <param name="request"><see cref="WebRequest"/>。</param>
        /// <param name="cancelToken">任意の <see cref="CancellationToken"/>。</param>
        /// <returns>
        /// 要求の記述のデータ転送に使用する <see cref="Stream"/>。
        /// </returns>
        /// <exception cref="OperationCanceledException">
        /// <see cref="CancellationToken"/> により、中断されました。
        /// </exception>
        public static Task<Stream> GetRequestStreamAsync(this WebRequest request, CancellationToken cancelToken)
        {
            // Cancelling aborts the request, so it cannot be used again afterwards.
            return ExecAbortCancelAsync(request, () => request.GetRequestStreamAsync(), cancelToken);
        }

        /// <summary>
        /// Internet リソースに対する応答を返します。
        /// </summary>
        /// <param name="request"><see cref="WebRequest"/>。</param>
        /// <param name="cancelToken">任意の <see cref="CancellationToken"/>。</param>
        /// <returns><see cref="WebResponse"/> オブジェクト。</returns>
        /// <exception cref="OperationCanceledException">
        /// <see cref="CancellationToken"/> により、中断されました。
        /// </exception>
        public static Task<WebResponse> GetResponseAsync(this WebRequest request, CancellationToken cancelToken)
        {
            return ExecAbortCancelAsync(request, () => request.GetResponseAsync(), cancelToken);
        }

        #region  internal methods

        /// <summary>
        /// Shared by both request methods: the token is tied to Abort for the duration of the call.
        /// </summary>
        private static async Task<T> ExecAbortCancelAsync<T>(this WebRequest request, Func<Task<T>> action, CancellationToken cancelToken)
        {
            // An already cancelled token throws here, before the request is started or aborted.
            cancelToken.ThrowIfCancellationRequested();

            // Disposing the registration once the call ends keeps a later cancellation from
            // aborting a request that has already completed.
            using (cancelToken.Register(() => request.Abort()))
            {
                try
                {
                    return await action().ConfigureAwait(false);
                }
                catch (WebException ex)
                {
                    // Abort makes the pending call fail with WebException; it becomes
                    // OperationCanceledException only when the token was cancelled, otherwise the
                    // original error is rethrown.
                    if (cancelToken.IsCancellationRequested)
                        throw new OperationCanceledException(ex.Message, ex, cancelToken);
                    throw;
                }
            }
        }

        #endregion
    }
}
