/*
 * Turns an SVF field name into one usable as a Word field name, and trims names to a UTF-8 byte
 * budget. Convert runs a fixed chain of regex replacements that change ASCII punctuation,
 * whitespace, control codes, runs of ten digits, a leading digit, variation selectors, combining
 * marks and surrogate pairs into '_', and finally turns a leading '_' into 'f'. The three Unicode
 * passes go through ReplaceSingleCharactors, which first cuts the text into per-character units so
 * that a base character and its attached marks become a single '_'. Clip works independently and
 * is used with MAX_BYTES of 30 when unique names are built.
 */
namespace SVFCloud.Word.Model.Fields {

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;

    using Encoding = System.Text.Encoding;

    /// <summary>
    /// SVFフィールド名をWord文書用のフィールド名に変換するためのメソッドを含む静的クラスです。
    /// </summary>
    public static class SvfFieldNameConverter {
        /// <summary>
        /// 無効な文字を置き換えるための文字を表す定数です。
        /// </summary>
        private const char RELPACE_CHARACTOR = '_';

        /// <summary>
        /// 無効な文字を置き換えるための文字列を表す定数です。
        /// </summary>
        private const string RELPACE_STRING = "_";

        /// <summary>
        /// 変換したフィールド名の最大バイト数を表す定数です。
        /// </summary>
        public const int MAX_BYTES = 30;

        /// <summary>
        /// 無効な文字を表す正規表現です。
        /// </summary>
        private static readonly Regex ILLEGAL_CHARACTER = new Regex(@"[!-/:-@[-^`{-~\s]");

        /// <summary>
        /// 連続した数字を表す正規表現です。
        /// </summary>
        private static readonly Regex CONTINUOUS_NUMBER = new Regex(@"[0-9]{10}");

        /// <summary>
        /// 先頭の数字を表す正規表現該当文字です。
        /// </summary>
        private static readonly Regex LEADING_NUMBER = new Regex("^[0-9]");

        /// <summary>
        /// 制御コードを表す正規表現です。
        /// </summary>
        private static readonly Regex CONTROL_CODE = new Regex(@"[\x00-\x1f\x7f]");

        /// <summary>
        /// 先頭のエスケープされた_を表す正規表現です。
        /// </summary>
        private static readonly Regex EscapeRegex = new Regex("^_");

        /// <summary>
        /// 異体字セレクタを表す正規表現です。
        /// </summary>
        private static readonly Regex VARIANT_CHARACTER = new Regex(@"[\uFE00-\uFE0F]|(\uDB40[\uDD00-\uDDEF])");

        /// <summary>
        /// 結合用文字を表す正規表現です。
        /// </summary>
        private static readonly Regex COMBINING_CHARACTER = new Regex(@"\p{Mn}");

        /// <summary>
        /// サロゲートペアを表す正規表現です。
        /// </summary>
        private static readonly Regex SURROGATE_PAIR = new Regex(@"[\uD800-\uDBFF][\uDC00-\uDFFF]");

        /// <summary>
        /// それぞれが単一の文字に対応する部分を表す正規表現です。
        /// </summary>
        private static readonly Regex SINGLE_CHARACTER = new Regex(@".[\uFE00-\uFE0F]|^[\uFE00-\uFE0F]|.[\uDB40][\uDD00-\uDDEF]|^[\uDB40][\uDD00-\uDDEF]|.[̀-ͯ҃-֑҆-֣֡-ֹֻ-ֽֿׁׂًׄ-ْٰۖ-۪ۤۧۨ-ۭँ-ः़ा-्॑-॔ॢॣঁ-ঃ়া-ৄেৈো-্ৗৢৣਂ਼ਾ-ੂੇੈੋ-੍ੰੱઁ-ઃ઼ા-ૅે-ૉો-્ଁ-ଃ଼ା-ୃେୈୋ-୍ୖୗஂஃா-ூெ-ைொ-்ௗఁ-ఃా-ౄె-ైొ-్ౕౖಂಃಾ-ೄೆ-ೈೊ-್ೕೖംഃാ-ൃെ-ൈൊ-്ൗัิ-ฺ็-๎ັິ-ູົຼ່-ໍ༹༘༙༵༷༾༿ཱ-྄྆-ྋྐ-ྕྗྙ-ྭྱ-ྷྐྵ᪰-\u1AFF᷀-᷿⃐-\u20FF〪-゙゚ﬞ〯︠-︯]+|^[̀-ͯ҃-֑҆-֣֡-ֹֻ-ֽֿׁׂًׄ-ْٰۖ-۪ۤۧۨ-ۭँ-ः़ा-्॑-॔ॢॣঁ-ঃ়া-ৄেৈো-্ৗৢৣਂ਼ਾ-ੂੇੈੋ-੍ੰੱઁ-ઃ઼ા-ૅે-ૉો-્ଁ-ଃ଼ା-ୃେୈୋ-୍ୖୗஂஃா-ூெ-ைொ-்ௗఁ-ఃా-ౄె-ైొ-్ౕౖಂಃಾ-ೄೆ-ೈೊ-್ೕೖംഃാ-ൃെ-ൈൊ-്ൗัิ-ฺ็-๎ັິ-ູົຼ່-ໍ༹༘༙༵༷༾༿ཱ-྄྆-ྋྐ-ྕྗྙ-ྭྱ-ྷྐྵ᪰-\u1AFF᷀-᷿⃐-\u20FF〪-゙゚ﬞ〯︠-︯]|[\uD800-\uDBFF][\uDC00-\uDFFF]|[^\uD800-\uDFFF]");

        /// <summary>
        /// 文字列のバイト長を求める際に用いたエンコーディングです。
        /// </summary>
        private static readonly Encoding BYTE_ENCODING = new UTF8Encoding(false);


        /// <summary>
        /// フィールド名をWord用の名前に変換します。
        /// </summary>
        /// <param name="fieldName">SVFフィールド名。</param>
        /// <returns>フィールド名をWord用の名前に変換したもの。</returns>
        public static string Convert(string fieldName) {
            // Null and empty input both give an empty string, never null.
            if (string.IsNullOrEmpty(fieldName)) {
                return "";
            }
            // The underscore falls outside every range here, so existing underscores survive; "a.b
            // c" becomes "a_b_c".
            fieldName = ILLEGAL_CHARACTER.Replace(fieldName, "_"); // not '!' - '/', ':' - '@', '[' - '^', '`', '{' - '~' and spaces
            // Each run of ten digits collapses to one '_' and any digits left over stay, so
            // "a12345678901" becomes "a_1".
            fieldName = CONTINUOUS_NUMBER.Replace(fieldName, "_"); // Replace '0000000000' - '9999999999'
            // This runs after the ten-digit pass, so "1abc" becomes "_abc", which the last step
            // turns into "fabc".
            fieldName = LEADING_NUMBER.Replace(fieldName, "_"); // Replace '0' - '9' if fieldName starts with it
            fieldName = CONTROL_CODE.Replace(fieldName, "_"); // Replace \x00 - \x1f and \x7f
            // A character followed by a selector forms one unit, so the pair becomes a single '_'
            // instead of only the selector being replaced.
            fieldName = ReplaceSingleCharactors(VARIANT_CHARACTER, fieldName, '_'); // Replace VARIANT CHARACTER
            // A mark that the unit pattern groups with its base takes the base with it; any other
            // nonspacing mark is its own unit and is replaced alone.
            fieldName = ReplaceSingleCharactors(COMBINING_CHARACTER, fieldName, '_'); // Replace COMBINING_CHARACTER
            // Each surrogate pair becomes one '_'.
            fieldName = ReplaceSingleCharactors(SURROGATE_PAIR, fieldName, '_'); // Replace SURROGATE_PAIR
            // Any leading '_' becomes 'f', whether the input had it or an earlier step produced
            // it, so "_x" and "!x" both end as "fx".
            fieldName = EscapeRegex.Replace(fieldName, "f"); // Replace first '_' to f

            return fieldName;
        }

        /// <summary>
        /// 各文字を置換します。
        /// </summary>
        /// <param name="regex">置換対象の文字を表す正規表現。</param>
        /// <param name="str">変換対象の文字列。</param>
        /// <param name="newChar">置換後の文字。</param>
        /// <returns>変換後の文字列。</returns>
        private static string ReplaceSingleCharactors(Regex regex, string str, char newChar) {

            // Edits go into a copy while the match indexes still refer to the unchanged str.
            var sb = new StringBuilder(str);
            var matches = new Stack<Match>();

            // SINGLE_CHARACTER splits str into units: a character with following variation
            // selectors or listed marks, a surrogate pair, or one non-surrogate character. A unit
            // is kept when regex finds a match anywhere inside it.
            foreach (Match m in SINGLE_CHARACTER.Matches(str)) {
                if (regex.Match(m.Value).Success) {
                    matches.Push(m);
                }
            }

            // Enumerating a Stack yields the last pushed match first, so units are rewritten from
            // the end backwards and a removal never shifts the index of a unit still to come.
            // Example: a base plus two marks grouped as one unit of length 3 at index 3 has index
            // 3 set to '_' and the two following chars removed.
            foreach (Match m in matches) {
                sb[m.Index] = newChar;
                if (m.Length > 1) {
                    sb.Remove(m.Index + 1, m.Length - 1);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// 指定したバイト長以下に文字列を収めます。
        /// </summary>
        /// <param name="str">元の文字列。</param>
        /// <param name="maxBytes">最大長。</param>
        /// <returns>収められた文字列。</returns>
        public static string Clip(string str, int maxBytes) {
            // Uses UTF-8 without a byte order mark, so an ASCII character costs one byte and a
            // kana character costs three.
            return Clip(str, BYTE_ENCODING, maxBytes);
        }

        /// <summary>
        /// 指定したバイト長以下に文字列を収めます。
        /// </summary>
        /// <param name="str">元の文字列。</param>
        /// <param name="encoding">バイト数を求める際に使うエンコーディング。</param>
        /// <param name="maxBytes">最大長。</param>
        /// <returns>収められた文字列。</returns>
        private static string Clip(string str, Encoding encoding, int maxBytes) {
            // A string already within the budget, including an empty one, is returned unchanged.
            if (encoding.GetByteCount(str) <= maxBytes) {
                return str;
            }

            var encoder = encoding.GetEncoder();
            var chars = str.ToCharArray();
            // The work buffer is capped at 256 bytes, so larger budgets are filled in several
            // chunks.
            var bytes = new byte[Math.Min(maxBytes, 256)];

            var charOffset = 0;
            var byteOffset = 0;
            var completed = false;
            while (!completed) {

                // Wordのヘルプによると1バイト文字はWord2007以上であれば15、それ以前は23文字までしか使えないらしいので
                // 2バイト文字を15文字使うと英名は45バイトになる。
                // しかし、Wordはエラーとならず強引にフィールド名を作ってしまい、文字化けしたフィールド名になることがあるため
                // 最大値を30byteとし、30byteを超える文字列を30byte以下に切り詰める

                //  流れとしてはまず呼び出し側で渡してきた文字列を切り詰め、、
                //  その後テンプレートを作成していく中で使用済みのフィールド名をHashSetに保持しておき
                //  使用済みの名前と衝突するようであれば_000のような後方連番を付与して名前を修正するように作っている。
                //  呼び出し側では先にフィールド名を切り詰め、絶対にやらないとは思うがどうしても長い文字列を動的に作りたい場合は
                //  こんな感じで切り詰めを実施すれば良いと思う。

                var flush = maxBytes <= byteOffset + bytes.Length;
                // Each call may write at most the remaining budget. flush marks the final chunk,
                // after which the loop stops with charOffset counting the chars whose bytes fit.
                // Example: with maxBytes 30 and eleven three-byte characters, the buffer is 30
                // bytes and flush is true at once, so ten characters (30 bytes) are consumed and
                // those ten are returned.
                try {
                    encoder.Convert(chars, charOffset, chars.Length - charOffset, bytes, 0, Math.Min(bytes.Length, maxBytes - byteOffset), flush, out var readChars, out var wroteBytes, out completed);
                    charOffset += readChars;
                    byteOffset += wroteBytes;
                    if (flush) {
                        break;
                    }
                }
                catch (ArgumentException e) {
                    // Encoder.Convert throws a plain ArgumentException when the allowed space
                    // cannot hold even the next character; this ends clipping with the characters
                    // converted so far.
                    if (e.GetType() == typeof(ArgumentException)) {
                        break;
                    }
                }
            }
            // The prefix length is the number of chars the encoder consumed within the budget.
            return str.Substring(0, charOffset);
        }
    }
}
