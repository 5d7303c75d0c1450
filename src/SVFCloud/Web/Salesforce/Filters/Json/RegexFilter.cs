/*
 * Matches a named string property against a regular expression read from the "value" key. Apply
 * checks the key's type and assigns Pattern, whose setter builds the Regex through the overridable
 * CreatePatternRegex. MatchTypeFilter then tests values with that Regex; non-string values are
 * rejected earlier by PropertyTypeMatchFilter.
 */
using Codeplex.Data;
using System;
using System.Text.RegularExpressions;
using System.Web;

namespace SVFCloud.Web.Salesforce.Filters.Json
{
    /// <summary>
    /// 正規表現指定判定フィルター
    /// </summary>
    public class RegexFilter : PropertyTypeMatchFilter<string>
    {
        /// <summary>
        /// フィルタータイプ
        /// </summary>
        public const string TYPE = "Regex";

        /// <summary>
        /// パターンを定義するプロパティー
        /// </summary>
        protected readonly DynamicProperty<string> PATTERN_PROPERTY = DynamicProperty.Create<string>("value");



        /// <summary>
        /// パターン文字列
        /// </summary>
        private string pattern;

        /// <summary>
        /// 判定用のインスタンス
        /// </summary>
        private Regex patternRegex;

        /// <summary>
        /// パターン文字列
        /// </summary>
        public string Pattern
        {
            get
            {
                return this.pattern;
            }
            set
            {
                // The regex is built before the field is assigned, so an invalid pattern throws
                // from the setter and leaves both the old pattern and its Regex in place.
                patternRegex = CreatePatternRegex(value);
                pattern = value;
            }
        }



        /// <summary>
        /// 正規表現のインスタンスを作成
        /// </summary>
        /// <param name="pattern"></param>
        /// <returns></returns>
        protected virtual Regex CreatePatternRegex(string pattern, RegexOptions options = RegexOptions.None)
        {
            // Virtual so subclasses can translate their own syntax into a regex; with the default
            // options, matching is case-sensitive.
            return new Regex(pattern, options);
        }

        /// <summary>
        /// 値チェック
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected override bool MatchTypeFilter(string value)
        {
            // IsMatch finds the pattern anywhere in the value unless the pattern itself is
            // anchored, so "ab" matches "xaby".
            return patternRegex.IsMatch(value);
        }

        /// <summary>
        /// 設定を適用
        /// </summary>
        /// <param name="json"></param>
        /// <param name="factory"></param>
        protected override void Apply(DynamicJson json, JsonFilterFactory factory)
        {
            base.Apply(json, factory);

            // Read untyped so that a non-string value can be detected and reported instead of
            // converted.
            var value = json.Get(PATTERN_PROPERTY.Name);

            if (value == null)
            {
                Pattern = null;
                return;
            }

            if (value is string)
            {
                Pattern = (string)value;
                return;
            }

            // Any other JSON type, such as a number or an array, is rejected here at build time
            // with the offending value and its type in the message.
            throw new ArgumentException("Invalid 'pattern' property type: " + string.Format("{0}({1})", value, value.GetType()), "pattern");
        }
    }
}
