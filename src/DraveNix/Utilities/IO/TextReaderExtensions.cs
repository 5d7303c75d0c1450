/*
 * Adds a cancellable form of ReadToEndAsync to TextReader.
 */
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace DraveNix.Utilities.IO
{
    /// <summary>
    /// <see cref="TextReader"/> の拡張メソッド集。
    /// </summary>
    public static class TextReaderExtensions
    {
        /// <summary>
        /// 残りのすべての文字を非同期に読み取ります。キャンセルは読み取りの前と後で確認します。
        /// </summary>
        /// <param name="reader">読み取り元</param>
        /// <param name="cancelToken">キャンセルトークン</param>
        /// <returns>読み取った文字列</returns>
        public static async Task<string> ReadToEndAsync(this TextReader reader, CancellationToken cancelToken)
        {
            cancelToken.ThrowIfCancellationRequested();
            // The token does not interrupt the read itself; ConfigureAwait(false) lets the rest
            // run without returning to the caller's synchronization context, and a cancellation
            // during the read discards the text.
            var text = await reader.ReadToEndAsync().ConfigureAwait(false);
            cancelToken.ThrowIfCancellationRequested();
            return text;
        }
    }
}
