using System.Collections.Specialized;
using System.Text;
using DraveNix.Utilities.Web;

namespace DraveNix.Utilities.Collections.Specialized
{
    /// <summary>
    /// <see cref="NameValueCollection"/>機能の拡張メソッドを提供します。静的クラスです
    /// </summary>
    public static class NameValueCollectionExtensions
    {
        /// <summary>
        /// <i>URL エンコード</i> したクエリストリングを生成します。
        /// </summary>
        /// <param name="collection">クエリパラメータ。</param>
        /// <returns>クエリストリング値。</returns>
        public static string ToUrlEncode(this NameValueCollection collection)
        {
            // Uses UTF-8 as the encoding.
            return HttpUtils.ToUrlEncode(collection);
        }

        /// <summary>
        /// <i>URL エンコード</i> したクエリストリングを生成します。
        /// </summary>
        /// <param name="collection">クエリパラメータ。</param>
        /// <param name="encoding">エンコーディング。</param>
        /// <returns>クエリストリング値。</returns>
        public static string ToUrlEncode(this NameValueCollection collection, Encoding encoding)
        {
            // A null encoding makes the helper fall back to the collection's own ToString.
            return HttpUtils.ToUrlEncode(collection, encoding);
        }
    }
}
