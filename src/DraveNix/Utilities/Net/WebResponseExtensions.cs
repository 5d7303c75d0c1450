using System.Net;
using System.IO;
using System.Text;
using System.Net.Http.Headers;

namespace DraveNix.Utilities.Net
{
    /// <summary>
    /// <see cref="WebResponse"/> 機能の拡張メソッドを提供します。
    /// </summary>
    public static class WebResponseExtensions
    {
        /// <summary>
        /// 応答データの形式を取得します。
        /// </summary>
        /// <param name="response"><see cref="WebResponse"/>。</param>
        /// <returns>
        /// MIME ヘッダーを表す <see cref="MediaTypeHeaderValue"/>。
        /// </returns>
        public static MediaTypeHeaderValue GetContentType(this WebResponse response)
        {
            var v = response.ContentType;
            // A missing Content-Type gives null; a malformed one makes Parse throw
            // FormatException.
            return string.IsNullOrEmpty(v) ? null : MediaTypeHeaderValue.Parse(v);
        }

        /// <summary>
        /// 応答データの文字エンコードを取得します。
        /// </summary>
        /// <param name="response"><see cref="WebResponse"/>。</param>
        /// <returns><see cref="Encoding"/>。</returns>
        public static Encoding GetEncoding(this WebResponse response)
        {
            var v = GetContentType(response);
            // No header or no charset parameter gives null, so the caller's fallback is used.
            if (v == null || string.IsNullOrEmpty(v.CharSet))
                return null;
            try
            {
                // An unknown charset name throws ArgumentException, which is turned into null
                // below.
                return Encoding.GetEncoding(v.CharSet);
            }
            catch (System.ArgumentException)
            {
                return null;
            }
        }

        /// <summary>
        /// 応答データのストリームリーダを取得します。
        /// </summary>
        /// <param name="response"><see cref="WebResponse"/>。</param>
        /// <param name="defaultEncoding">代替文字エンコーディング。</param>
        /// <returns><see cref="StreamReader"/>。</returns>
        public static StreamReader GetResponseStreamReader(this WebResponse response, Encoding defaultEncoding)
        {
            // The charset from the response comes first; defaultEncoding is used only when the
            // charset is missing or unknown.
            return new StreamReader(response.GetResponseStream(), GetEncoding(response) ?? defaultEncoding);
        }
    }
}
