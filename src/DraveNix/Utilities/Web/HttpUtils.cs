/*
 * Builds and parses URL query strings and produces Base64 URL text. CreateQueryParams parses a
 * query into a NameValueCollection through HttpUtility. ToUrlEncode turns such a collection back
 * into key=value pairs joined by '&'. ToBase64Url makes standard Base64, strips its padding and
 * swaps '+' and '/' using a lazily built regex.
 */
using System;
using System.Collections.Specialized;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace DraveNix.Utilities.Web
{
    /// <summary>
    /// HTTP ユーティリティクラスです。
    /// </summary>
    public static class HttpUtils
    {
        #region - QUERY -

        /// <summary>
        /// クエリストリングを使用して新しい<see cref="NameValueCollection"/>を生成します。
        /// </summary>
        /// <param name="search">検索クエリのオプション（先頭の <b>"?"</b> は無視されます）。</param>
        /// <param name="encoding">エンコーディング。</param>
        /// <returns>
        /// <paramref name="search"/> の指定内容を含む新しい <see cref="NameValueCollection"/> インスタンス。
        /// </returns>
        /// <remarks>
        /// <paramref name="search"/> は 'name=value' 組で構成され、 '&' で区切られます。
        /// <para>《例》</para>
        /// <code>HttpUtils.CreateQueryParams(search: "key1=value1&key2=value2");</code>
        /// </remarks>
        public static NameValueCollection CreateQueryParams(string search = null, Encoding encoding = null)
        {
            // A null search is parsed as an empty string, giving an empty collection. Without an
            // encoding, HttpUtility's default UTF-8 is used.
            return encoding != null ? HttpUtility.ParseQueryString(search ?? string.Empty, encoding) : HttpUtility.ParseQueryString(search ?? string.Empty);
        }

        /// <summary>
        /// <i>URL エンコード</i> したクエリストリングを生成します。
        /// </summary>
        /// <param name="query">クエリパラメータ。</param>
        /// <returns>クエリストリング値。</returns>
        public static string ToUrlEncode(NameValueCollection query)
        {
            return ToUrlEncode(query, Encoding.UTF8);
        }

        /// <summary>
        /// <i>URL エンコード</i> したクエリストリングを生成します。
        /// </summary>
        /// <param name="query">クエリパラメータ。</param>
        /// <param name="encoding">エンコーディング。</param>
        /// <returns>クエリストリング値。</returns>
        public static string ToUrlEncode(NameValueCollection query, Encoding encoding)
        {
            if (query == null)
                return string.Empty;
            // The result then depends on the collection's runtime type, since only HttpUtility's
            // parsed collections override ToString to form a query string.
            if (encoding == null)
                return query.ToString();

            var builder = new StringBuilder();
            // A key with several values gives one pair per value, so a=1 and a=2 yield "a=1&a=2".
            // Keys with no values are skipped.
            for (int i = 0; i < query.Count; i++)
            {
                var key = query.GetKey(i);
                var vals = query.GetValues(i);
                if (vals == null || vals.Length == 0)
                    continue;

                foreach (var val in vals)
                {
                    // An entry with a null key adds only its value, with no '='. A null key with
                    // an empty value adds nothing at all.
                    if (key == null && string.IsNullOrEmpty(val))
                        continue;
                    // The separator is written only between pairs, so the result never starts or
                    // ends with '&'.
                    if (builder.Length > 0)
                        builder.Append("&");
                    if (key != null)
                    {
                        builder.Append(HttpUtility.UrlEncode(key, encoding));
                        builder.Append("=");
                    }
                    // An empty or null value leaves just "key=", so x with "" becomes "x=".
                    if (!string.IsNullOrEmpty(val))
                        builder.Append(HttpUtility.UrlEncode(val, encoding));
                }
            }
            return builder.ToString();
        }
        #endregion

        #region - BASE64 URL -

        /// <summary>
        /// Lazy delays building the regex until first use. The pattern matches the two characters
        /// where Base64 and Base64 URL differ.
        /// </summary>
        private static readonly Lazy<Regex> BASE64_URL_PATTERN = new Lazy<Regex>(() => new Regex("[+/]"));

        /// <summary>
        /// Base64 URL エンコードしたバイト配列を生成します。
        /// </summary>
        /// <param name="buffer">バイト配列。</param>
        /// <returns>Base64 URL セーフ文字列。</returns>
        public static string ToBase64Url(byte[] buffer)
        {
            if (buffer == null)
                return null;
            if (buffer.Length == 0)
                return string.Empty;
            // A null buffer gives null and an empty one gives "". Padding is trimmed before
            // substitution. For example, bytes FB FF encode to "+/8=", which becomes "-_8".
            return ConvertToBase64Url(Convert.ToBase64String(buffer).TrimEnd('='));
        }

        #region internal methods

        private static string ConvertToBase64Url(string base64)
        {
            return BASE64_URL_PATTERN.Value.Replace(base64, m =>
            {
                switch (m.Value)
                {
                    case "+":
                        return "-";
                    case "/":
                        return "_";
                }
                // This fallback is never reached in practice, because the pattern only matches '+'
                // or '/'.
                return m.Value;
            });
        }

        #endregion
        #endregion
    }
}
