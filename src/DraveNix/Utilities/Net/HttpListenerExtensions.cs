/*
 * Adds a cancellable wait for the next incoming HTTP request to HttpListener. Cancelling the token
 * stops the listener, which makes the pending GetContextAsync fail. That failure is then rethrown
 * as OperationCanceledException.
 */
using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace DraveNix.Utilities.Net
{
    /// <summary>
    /// <see cref="HttpListener"/> 機能の拡張メソッドを提供します。
    /// </summary>
    public static class HttpListenerExtensions
    {
        /// <summary>
        /// 着信要求を待機し、いずれかの要求を受信した時点で返します。
        /// </summary>
        /// <param name="listener"><see cref="HttpListener"/>。</param>
        /// <param name="cancelToken">任意の <see cref="CancellationToken"/>。</param>
        /// <returns>要求を受け取り、処理できる状態になった時点で、クライアントの要求に関する情報を表す <see cref="HttpListenerContext"/>。</returns>
        /// <exception cref="ObjectDisposedException">
        /// 呼び出し中に <see cref="HttpListener"/> が閉じられました。
        /// </exception>
        public static async Task<HttpListenerContext> GetContextAsync(this HttpListener listener, CancellationToken cancelToken)
        {
            // Checking first means a token that is already cancelled never triggers the callback
            // that stops the listener.
            cancelToken.ThrowIfCancellationRequested();

            // Stopping the listener is the only way to break the pending wait, and it ends
            // listening for the whole listener. Disposing the registration detaches the callback
            // once a request arrives.
            using (cancelToken.Register(() => listener.Stop()))
            {
                try
                {
                    return await listener.GetContextAsync().ConfigureAwait(false);
                }
                catch (HttpListenerException ex)
                {
                    // A failure after cancellation is reported as cancellation, with the listener
                    // error kept as the inner exception. Any other failure propagates unchanged.
                    if (cancelToken.IsCancellationRequested)
                        throw new OperationCanceledException(ex.Message, ex, cancelToken);
                    throw;
                }
            }
        }
    }
}
