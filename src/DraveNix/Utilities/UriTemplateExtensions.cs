using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace DraveNix.Utilities
{
    /// <summary>
    /// <see cref="UriTemplate"/>に関する拡張メソッド集。
    /// </summary>
    public static class UriTemplateExtensions
    {
        /// <summary>
        /// <see cref="UriTemplate"/>のバインドで使用する、ダミーのベースアドレス。
        /// </summary>
        private const string DUMMY_BASE_ADDRESS = "http://example.com/";

        /// <summary>
        /// 変数名を<see cref="UriTemplate"/>向けに標準化したものに変換する。
        /// </summary>
        /// <param name="name">変数名。</param>
        /// <returns>標準化した変数名。</returns>
        public static string ToVariableName(string name)
        {
            // UriTemplate reports its variable names in upper case, so names are upper-cased with
            // the invariant culture before comparing; null passes through as null.
            return name?.ToUpperInvariant();
        }

        /// <summary>
        /// <see cref="UriTemplate"/>で使用できる変数名であるかを判断する。
        /// </summary>
        /// <param name="uriTemplate">検査に用いる<see cref="UriTemplate"/>。</param>
        /// <param name="name">検査に用いる変数名。</param>
        /// <returns><paramref name="name"/>が<paramref name="uriTemplate"/>で使用できる変数名であることを示す値。</returns>
        public static bool ContainsVariableName(this UriTemplate uriTemplate, string name)
        {
            // A null name is never a template variable, so it is rejected before normalising.
            if (name == null)
            {
                return false;
            }

            var variableName = ToVariableName(name);

            // Only path-segment and query variables are checked, using the upper-cased name.
            return uriTemplate.PathSegmentVariableNames.Contains(variableName) ||
                uriTemplate.QueryValueVariableNames.Contains(variableName);
        }

        /// <summary>
        /// 変数への値の設定を試みる。
        /// </summary>
        /// <param name="uriTemplate">操作の対象となる<see cref="UriTemplate"/>。</param>
        /// <param name="parameters">値を格納するパラメータ。</param>
        /// <param name="name">設定対象の変数名。</param>
        /// <param name="value">設定する値。</param>
        /// <returns>
        /// <paramref name="name"/>が<paramref name="uriTemplate"/>を使用したURIのパス要素またはクエリ文字列内の変数であれば真。
        /// それ以外なら偽。
        /// </returns>
        /// <remarks>
        /// このメソッドは<paramref name="parameters"/>の変更にのみ関わる。
        /// 別途<see cref="BindByName(System.UriTemplate, IDictionary{string, string}, bool)"/>を呼び出す必要がある。
        /// </remarks>
        public static bool SetUsedVariable(
            this UriTemplate uriTemplate,
            IDictionary<string, string> parameters,
            string name,
            string value)
        {
            // Unknown names leave the dictionary untouched, so callers can offer every value and
            // let the template decide which ones apply.
            if (!ContainsVariableName(uriTemplate, name))
            {
                return false;
            }

            // The key is stored as passed in, not upper-cased; any existing value for it is
            // overwritten.
            parameters[name] = value;

            return true;
        }

        /// <summary>
        /// 変数に値を設定する。
        /// </summary>
        /// <param name="uriTemplate">操作の対象となる<see cref="UriTemplate"/>。</param>
        /// <param name="parameters">値を格納するパラメータ。</param>
        /// <param name="name">設定対象の変数名。</param>
        /// <param name="value">設定する値。</param>
        /// <param name="append">
        /// 値を置き換えるのではなく両方を使用するなら<see langword="true"/>。
        /// 設定済みの値を置き換えるなら<see langword="false"/>。
        /// </param>
        /// <returns>
        /// <paramref name="name"/>が<paramref name="uriTemplate"/>を使用したURIのパス要素またはクエリ文字列内の変数であれば真。
        /// それ以外なら偽。
        /// </returns>
        /// <remarks>
        /// このメソッドは<paramref name="parameters"/>の変更にのみ関わる。
        /// 別途<see cref="BindByName(System.UriTemplate, NameValueCollection, bool)"/>を呼び出す必要がある。
        /// </remarks>
        public static bool SetUsedVariable(
            this UriTemplate uriTemplate,
            NameValueCollection parameters,
            string name,
            string value,
            bool append = false)
        {
            if (!ContainsVariableName(uriTemplate, name))
            {
                return false;
            }

            // With append, Add keeps earlier values for the same key alongside the new one; the
            // indexer replaces all of them.
            if (append)
            {
                parameters.Add(name, value);
            }
            else
            {
                parameters[name] = value;
            }

            return true;
        }

        /// <summary>
        /// URI テンプレートの変数に名前で値をバインドして、末尾がテンプレートの値で始まる URI を取得する。
        /// </summary>
        /// <param name="uriTemplate">操作の対象となる<see cref="UriTemplate"/>。</param>
        /// <param name="parameters">クエリ文字列に名前で値を割り当てるために使用するパラメータのコレクション。</param>
        /// <param name="omitDefaults">
        /// テンプレート内にかっこで囲まれた変数名がある場合はその値が省略可能であることを示す値。
        /// </param>
        /// <returns>URIの変数バインドの結果。</returns>
        public static Uri BindByName(
            this UriTemplate uriTemplate,
            IDictionary<string, string> parameters,
            bool omitDefaults = false)
        {
            // N.B. UriTemplate.BindByPositionを相対URIに対して行おうとするとエラーになる。
            // http://stackoverflow.com/questions/3550393/how-use-relative-uri-in-uritemplate-bindbyname
            //
            // よってわざわざURIの基本部分を付与してバインドし、バインド後に基本部分を取り除いている。

            var uri = uriTemplate.BindByName(new Uri(DUMMY_BASE_ADDRESS), parameters, omitDefaults);
            return StripBaseAddress(uriTemplate, uri);
        }

        /// <summary>
        /// URI テンプレートの変数に名前で値をバインドして、末尾がテンプレートの値で始まる URI を取得する。
        /// </summary>
        /// <param name="uriTemplate">操作の対象となる<see cref="UriTemplate"/>。</param>
        /// <param name="parameters">クエリ文字列に名前で値を割り当てるために使用するパラメータのコレクション。</param>
        /// <param name="omitDefaults">
        /// テンプレート内にかっこで囲まれた変数名がある場合はその値が省略可能であることを示す値。
        /// </param>
        /// <returns>URIの変数バインドの結果。</returns>
        public static Uri BindByName(
            this UriTemplate uriTemplate,
            NameValueCollection parameters,
            bool omitDefaults = false)
        {
            // Same dummy-base round trip as the dictionary overload.
            var uri = uriTemplate.BindByName(new Uri(DUMMY_BASE_ADDRESS), parameters, omitDefaults);
            return StripBaseAddress(uriTemplate, uri);
        }

        /// <summary>
        /// 位置によって URI テンプレートの変数に値をバインドして、結果の URI を末尾がテンプレートの値で始まる URI テンプレートとして返す。
        /// </summary>
        /// <param name="uriTemplate">操作の対象となる<see cref="UriTemplate"/>。</param>
        /// <param name="values">
        /// テンプレートを照合するために使用するパス セグメントとクエリ文字列の値。
        /// このリストの位置が、テンプレートに表示されている順序で変数に値を割り当てます。
        /// </param>
        /// <returns>URIの変数バインドの結果。</returns>
        public static Uri BindByPosition(this UriTemplate uriTemplate, params string[] values)
        {
            // Values are matched to variables in the order they appear in the template; the dummy
            // base only makes binding possible and is removed again.
            var uri = uriTemplate.BindByPosition(new Uri(DUMMY_BASE_ADDRESS), values);
            return StripBaseAddress(uriTemplate, uri);
        }

        /// <summary>
        /// バインドされたURIに含まれる、<see cref="UriTemplate"/>向けのダミーのベースアドレスを削除する。
        /// </summary>
        /// <param name="uriTemplate">バインドに使用した<see cref="UriTemplate"/>。</param>
        /// <param name="uri">ダミーのベースアドレスを含む、バインドされたURI。</param>
        /// <returns>ダミーのベースアドレスを削除したURI。</returns>
        private static Uri StripBaseAddress(UriTemplate uriTemplate, Uri uri)
        {
            var relativeUri = uri.ToString();
            relativeUri = relativeUri.Substring(DUMMY_BASE_ADDRESS.Length);

            // テンプレートがスラッシュで始まるなら、結果もスラッシュで始める。
            if (uriTemplate.ToString().StartsWith("/") && !relativeUri.StartsWith("/"))
            {
                // Stripping the base also removes the slash that joined it to the path, so it is
                // restored only for templates that had one. Templates without a leading slash stay
                // relative without it.
                relativeUri = "/" + relativeUri;
            }

            // RelativeOrAbsolute lets the stripped text be parsed without requiring a scheme.
            return new Uri(relativeUri, UriKind.RelativeOrAbsolute);
        }
    }
}
