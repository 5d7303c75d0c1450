/*
 * Reuses RegexFilter but reads the pattern as a wildcard. CreatePatternRegex rewrites it into an
 * anchored regular expression, which the inherited Pattern setter stores and the inherited
 * matching uses.
 */
using Codeplex.Data;
using System;
using System.Text.RegularExpressions;
using System.Web;

namespace SVFCloud.Web.Salesforce.Filters.Json
{
    /// <summary>
    /// ワイルドカード指定判定フィルター 
    /// </summary>
    public class WildcardFilter : RegexFilter
    {
        /// <summary>
        /// フィルタータイプ
        /// </summary>
        public new const string TYPE = "Wildcard";


        /// <summary>
        /// 正規表現のインスタンスを作成
        /// </summary>
        /// <param name="pattern"></param>
        /// <returns></returns>
        protected override Regex CreatePatternRegex(string pattern, RegexOptions options = RegexOptions.None)
        {
            if (pattern == null)
            {
                throw new ArgumentNullException("pattern", "'pattern' is required");
            }

            // Each character is handled on its own: ? becomes ., * becomes .*, and every other
            // character is escaped so it matches literally. For example, a*b?.txt turns into
            // a.*b.\.txt.
            var patternString = Regex.Replace(pattern,
                    ".",
                    m =>
                    {
                        var text = m.Value;
                        switch (m.Value)
                        {
                            case "?":
                                return ".";
                            case "*":
                                return ".*";
                            default:
                                return Regex.Escape(text);
                        }
                    });

            // The anchors require the whole value to match, so a*b?.txt accepts axbc.txt but not
            // axbc.txt.bak.
            return new Regex("^" + patternString + "$", options);
        }


        /// <summary>
        /// 入力した値から正規表現のパターン文字列を取得
        /// </summary>
        /// <param name="ch"></param>
        /// <returns></returns>
        private string GetCharactorPattern(char ch)
        {
            // Maps * to .* and ? to ., the same translation as the lambda above, and returns null
            // for any other character.
            switch (ch)
            {
                case '*':
                    return ".*";
                case '?':
                    return ".";
                default:
                    break;
            }

            return null;
        }
    }
}
