/*
 * Validates and derives the name attribute used as a field name. DoValidation requires the
 * attribute, caps it at MAX_LENGTH characters and matches it against a pattern. ConvertName turns
 * arbitrary text into a candidate name through a fixed sequence of replacements, then trims it to
 * MAX_BYTE UTF-8 bytes. The Replace overloads and Clip are helpers for that conversion, sharing
 * the static regexes and the UTF-8 encoding declared in the string-processing region.
 */
using System.Text;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Text.RegularExpressions;
using System.Linq;

namespace SVFCloud.Excel.Models.Tag.Attribute
{
    /// <summary>
    /// name属性
    /// </summary>
    public static class NameAttr
    {
        public const string Name = @"name";
        /// <summary>
        /// The first character must not be a digit, '_' or any char in the listed ASCII ranges.
        /// Later characters only have to avoid those ranges, so digits and '_' are allowed there
        /// and non-ASCII text passes. Example: "a_1" matches, while "_a" and "1a" do not.
        /// </summary>
        private static Regex regex = new Regex("^[^0-9_" + @"\x00-\x2F\x3A-\x40\x5B-\x5E\x3A-\x40\x60\x7B-\x7F" + "]([^" + @"\x00-\x2F\x3A-\x40\x5B-\x5E\x3A-\x40\x60\x7B-\x7F" + "]*)$");

        /// <summary>
        /// $nameのXAttributeを生成する。
        /// </summary>
        /// <param name="value">フィールド名</param>
        public static XAttribute CreateAttribute(string value)
        {
            return new XAttribute(Name, value);
        }

        /// <summary>
        /// バリデーションメッセージの生成
        /// </summary>
        /// <param name="element">エレメント</param>
        /// <returns>メッセージ一覧</returns>
        public static List<string> DoValidation(XElement element)
        {
            /**
             * 属性nameが設定されているか
             * 属性nameの値が正しいか
             */
            List<string> messages = new List<string>();
            // Missing and empty are treated alike, and in that case only the required message is
            // produced.
            if (ValidationUtil.IsMissing(element, NameAttr.Name))
            {
                messages.Add(string.Format(Resources.Messages.VALIDATION_ERROR_REQUIRED
                    , element.Name.LocalName // 1
                    , NameAttr.Name // 2
                    ));
            }
            else
            {
                string value = element.Attribute(NameAttr.Name).Value;
                // The length and pattern checks are independent, so one value can get both
                // messages. The limit counts UTF-16 chars, not bytes.
                if (MAX_LENGTH < value.Length)
                {
                    messages.Add(string.Format(Resources.Messages.VALIDATION_ERROR_CHARACTER_LIMIT
                    , element.Name.LocalName // 1
                    , NameAttr.Name // 2
                    , MAX_LENGTH // 3
                    )
                    );
                }
                if (!regex.Match(value).Success)
                {
                    messages.Add(string.Format(Resources.Messages.VALIDATION_ERROR_ILLEGAL_VALUE
                    , element.Name.LocalName // 1
                    , NameAttr.Name // 2
                    )
                    );
                }
            }
            return messages;
        }

        /// <summary>
        /// フィールド名の取得
        /// </summary>
        /// <param name="element">XElement</param>
        public static string GetValue(XElement element)
        {
            XAttribute attr = element.Attribute(NameAttr.Name);
            if (attr != null)
            {
                return attr.Value;
            }
            // Unlike IsMissing, an empty value is returned as "", and only an absent attribute
            // yields null.
            return null;
        }

        #region 文字列処理

        private const string RELPACE_STR = "_";
        private const int MAX_BYTE = 30;
        private const int MAX_LENGTH = 254;
        private static readonly Regex CharTypeRegex = new Regex(@"[!-/:-@[-^`{-~\s]");
        private static readonly Regex FirstCharRegex = new Regex("^[0-9]");
        private static readonly Regex ContinuousNumberRegex = new Regex("[0-9]{10}");
        /// <summary>
        /// Splits text into units: a character with following selectors or marks from the listed
        /// ranges, a surrogate pair, or any single non-surrogate char. Replace(Regex, ...) tests
        /// each unit as a whole.
        /// </summary>
        private static readonly Regex SingleCharacter = new Regex(".[\uFE00-\uFE0F]|^[\uFE00-\uFE0F]|.[\uDB40][\uDD00-\uDDEF]|^[\uDB40][\uDD00-\uDDEF]|.[̀-ͯ҃-֑҆-֣֡-ֹֻ-ֽֿׁׂًׄ-ْٰۖ-۪ۤۧۨ-ۭँ-ः़ा-्॑-॔ॢॣঁ-ঃ়া-ৄেৈো-্ৗৢৣਂ਼ਾ-ੂੇੈੋ-੍ੰੱઁ-ઃ઼ા-ૅે-ૉો-્ଁ-ଃ଼ା-ୃେୈୋ-୍ୖୗஂஃா-ூெ-ைொ-்ௗఁ-ఃా-ౄె-ైొ-్ౕౖಂಃಾ-ೄೆ-ೈೊ-್ೕೖംഃാ-ൃെ-ൈൊ-്ൗัิ-ฺ็-๎ັິ-ູົຼ່-ໍ༹༘༙༵༷༾༿ཱ-྄྆-ྋྐ-ྕྗྙ-ྭྱ-ྷྐྵ᪰-\u1AFF᷀-᷿⃐-\u20FF〪-゙゚ﬞ〯︠-︯]+|^[̀-ͯ҃-֑҆-֣֡-ֹֻ-ֽֿׁׂًׄ-ْٰۖ-۪ۤۧۨ-ۭँ-ः़ा-्॑-॔ॢॣঁ-ঃ়া-ৄেৈো-্ৗৢৣਂ਼ਾ-ੂੇੈੋ-੍ੰੱઁ-ઃ઼ા-ૅે-ૉો-્ଁ-ଃ଼ା-ୃେୈୋ-୍ୖୗஂஃா-ூெ-ைொ-்ௗఁ-ఃా-ౄె-ైொ-్ౕౖಂಃಾ-ೄೆ-ೈೊ-್ೕೖംഃാ-ൃെ-ൈൊ-്ൗัิ-ฺ็-๎ັິ-ູົຼ່-ໍ༹༘༙༵༷༾༿ཱ-྄྆-ྋྐ-ྕྗྙ-ྭྱ-ྷྐྵ᪰-\u1AFF᷀-᷿⃐-\u20FF〪-゙゚ﬞ〯︠-︯]|[\uD800-\uDBFF][\uDC00-\uDFFF]|[^\uD800-\uDFFF]");
        private static readonly Regex CombiningCharacter = new Regex(@"\p{Mn}");
        private static readonly Regex ControlCode = new Regex(@"[\x00-\x1f\x7f]");
        private static readonly Regex VariantCharacter = new Regex("[\uFE00-\uFE0F]|(\uDB40[\uDD00-\uDDEF])");
        private static readonly Regex SurrogatePair = new Regex(@"[\uD800-\uDBFF][\uDC00-\uDFFF]");
        private static readonly Regex EscapeRegex = new Regex("^_");
        /// <summary>
        /// Used by ConvertName and Clip for UTF-8 byte counts.
        /// </summary>
        private static readonly System.Text.Encoding enc = System.Text.Encoding.GetEncoding("Utf-8");

        /// <summary>
        /// フィールド名に使用できない文字列の置き換えを行う
        /// </summary>
        /// <returns>置き換え文字列</returns>
        public static string ConvertName(string fieldName)
        {
            // Both null and "" give "", so callers always receive a non-null string.
            if (string.IsNullOrEmpty(fieldName))
            {
                return "";
            }

            //全角含む英数字と記号で使用不可の文字を置き換え
            fieldName = CharTypeRegex.Replace(fieldName, RELPACE_STR);
            // A run of ten digits collapses to one "_" after punctuation and whitespace have
            // already become "_". Example: "12345678901" becomes "_1".
            fieldName = ContinuousNumberRegex.Replace(fieldName, RELPACE_STR);
            //先頭文字にnameで使用不可の文字がきた際の置き換え
            fieldName = FirstCharRegex.Replace(fieldName, RELPACE_STR);
            //制御コードを置き換え
            fieldName = ControlCode.Replace(fieldName, RELPACE_STR);
            //バリアント文字を置き換え
            fieldName = Replace(VariantCharacter, fieldName, '_');
            //結合文字を置き換え
            fieldName = Replace(CombiningCharacter, fieldName, '_');
            //サロゲートペア文字を置き換え
            fieldName = Replace(SurrogatePair, fieldName, '_');
            //アンダースコアから始まっていた場合の置き換え
            fieldName = EscapeRegex.Replace(fieldName, "f");
            //最大文字数を超えた場合
            if (MAX_BYTE < enc.GetByteCount(fieldName))
            {
                // Clip keeps whole chars while the running UTF-8 count stays within 30. For
                // example, eleven 3-byte kana (33 bytes) are cut to ten.
                fieldName = Clip(fieldName, MAX_BYTE);
            }

            // The order of steps matters: the leading-digit step yields "_", and the escape step
            // then turns a leading "_" into "f". So "1abc" ends as "fabc" and "12345678901" ends
            // as "f1".
            return fieldName;
        }

        /// <summary>
        /// UnicodeのSubsetで複数文字で構成されている文字を置き換え
        /// 上記置き換えで置き換えられない発音記号付き文字を置き換えるためのメソッド
        /// </summary>
        /// <param name="str">文字列</param>
        /// <param name="newChar">置き換え文字列</param>
        /// <returns>置き換え後の文字列</returns>
        public static string Replace(string str, char newChar)
        {
            // Each text element from StringInfo that is longer than one char, such as a base plus
            // a combining mark or a surrogate pair, collapses to newChar. Single-char elements are
            // kept.
            List<char> strList = str.ToList();
            Stack<KeyValuePair<int, int>> replacements = new Stack<KeyValuePair<int, int>>();
            var textElementEnumerator = System.Globalization.StringInfo.GetTextElementEnumerator(str);

            textElementEnumerator.Reset();
            while (textElementEnumerator.MoveNext())
            {
                string textElement = textElementEnumerator.GetTextElement();
                //マッチング文字が見つかった場合にリストに格納
                if (1 < textElement.Length)
                {
                    // Spans are pushed in ascending index order, so the stack yields them from
                    // last to first. That way, removals never shift an index that is still to be
                    // processed.
                    replacements.Push(new KeyValuePair<int, int>(textElementEnumerator.ElementIndex, textElement.Length));
                }
            }
            //置き換え処理
            foreach (var span in replacements)
            {
                strList[span.Key] = newChar;
                // Keeps the first slot, already overwritten, and removes the remaining Length-1
                // chars from the end of the span backward.
                for (int i = span.Value - 1; 0 < i; i--)
                {
                    strList.RemoveAt(span.Key + i);
                }
            }
            return new string(strList.ToArray());
        }

        /// <summary>
        /// 指定した正規表現にヒットする文字列を指定された文字列に置き換えるメソッド
        /// </summary>
        /// <param name="regex">正規表現</param>
        /// <param name="str">文字列</param>
        /// <param name="newChar">置き換え文字列</param>
        /// <returns>置き換え後の文字列</returns>
        public static string Replace(Regex regex, string str, char newChar)
        {
            List<char> strList = str.ToList();
            Stack<Match> matchesToReplace = new Stack<Match>();
            // Units come from SingleCharacter, not from the regex argument, which only decides
            // which whole units are replaced. So a letter with a combining mark becomes one
            // newChar instead of leaving the letter behind.
            MatchCollection matches = SingleCharacter.Matches(str);

            foreach (Match match in matches)
            {
                if (regex.Match(match.Value).Success)
                {
                    // The stack order makes replacement run from the last match backward, keeping
                    // earlier match indexes valid after removals.
                    matchesToReplace.Push(match);
                }
            }
            if (0 < matchesToReplace.Count)
            {
                //置き換え処理
                foreach (var match in matchesToReplace)
                {
                    strList[match.Index] = newChar;
                    for (int i = match.Length - 1; 0 < i; i--)
                    {
                        strList.RemoveAt(match.Index + i);
                    }
                }
            }
            return new string(strList.ToArray());
        }

        /// <summary>
        /// 指定した値にバイト数を切り詰める
        /// </summary>
        /// <param name="str">文字列</param>
        /// <param name="maxByte">バイト分割数</param>
        /// <returns>分割後の文字列</returns>
        public static string Clip(string str, int maxByte)
        {
            int tempByte = 0;
            int totalByte = 0;
            int i = 0;

            for (int j = 0; j < str.Length; j++)
            {
                // i and j advance together until the break, so str[i] is the current char and i
                // ends as the number of chars that fit.
                tempByte = enc.GetByteCount(str[i].ToString());
                if (tempByte + totalByte > maxByte)
                {
                    break;
                }
                i++;
                totalByte += tempByte;
            }

            // Cuts before the first char that would exceed maxByte. An empty string or a maxByte
            // of 0 gives "".
            return str.Substring(0, i);
        }
        #endregion
    }
}
