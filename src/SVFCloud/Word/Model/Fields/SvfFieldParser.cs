/*
 * Recognises Word fields whose text starts with "SVF:" and splits that text into a type, a name
 * and a dictionary of attributes. Parse gets the field's text through WordFieldParser, takes the
 * first whitespace-free token as "type:name", and hands the rest to ParseAttributes.
 * ParseAttributes repeatedly skips whitespace and calls ParseAttribute, which reads a name, an
 * optional '=' and a value. ParseAttributeValue undoes the single-quote escaping that
 * SvfField.ToSingleQuoted applies. The helpers move a shared position forward through ref pos, and
 * each check in Parse that fails returns null.
 */
namespace SVFCloud.Word.Model.Fields {

    using System.Collections.Generic;
    using System.Text;
    using Microsoft.Office.Interop.Word;
    using DraveNix.Utilities.Linq;
    using SVFCloud.Word.Models.Word;

    /// <summary>
    /// SVFフィールドを解析するためのクラスです。
    /// </summary>
    public class SvfFieldParser {
        /// <summary>
        /// TextフィールドがSVFフィールドであれば <see cref="SvfField"/>に解析します。
        /// SVFフィールドでなければ<c>null</c>を返します。
        /// </summary>
        /// <param name="field">対象Word文書に埋め込まれたフィールド。</param>
        /// <returns>解析されたフィールド。変換できないフィールドであれば<c>null</c>。</returns>
        public SvfField Parse(Field field) {
            // A null field, a field WordFieldParser cannot read, a missing or empty text, or text
            // without the prefix each give null.
            if (field == null) {
                return null;
            }

            var wordField = new WordFieldParser().Parse(field);
            if (wordField == null) {
                return null;
            }
            var text = wordField.Text;
            if (text == null) {
                return null;
            }
            var value = text.Value;
            if (string.IsNullOrEmpty(value)) {
                return null;
            }
            if (!value.StartsWith(SvfField.PREFIX)) {
                return null;
            }
            var index = SvfField.PREFIX.Length;
            var next = NextWhiteSpace(value, index);
            // For "SVF:NUMBER:Price format='0'" the token is "NUMBER:Price"; when there is no
            // whitespace, the token runs to the end of the text.
            var namePart = value.Substring(index, next - index);
            // Only the first colon splits, so "TEXT:a:b" gives type "TEXT" and name "a:b". A token
            // with no colon is not treated as an SVF field.
            var sep = namePart.IndexOf(':');
            if (sep < 0) {
                return null;
            }

            var type = namePart.Substring(0, sep);
            var name = namePart.Substring(sep + 1);

            // Source keeps the parsed Word field, so a later Edit changes that same field in the
            // document.
            var svfField = new SvfField() {
                Type = type,
                Name = name,
                Source = wordField
            };

            // The remainder starts at the whitespace after the token, or is empty; ParseAttributes
            // skips the leading whitespace.
            var remainder = value.Substring(next);

            // Attributes go straight into svfField.Props, and a repeated key keeps its last value.
            ParseAttributes(remainder, svfField.Props);

            return svfField;
        }

        /// <summary>
        /// 指定した範囲の先頭の空白文字列をスキップした場合の位置を取得します。
        /// </summary>
        /// <param name="text">検索対象の文字列。</param>
        /// <param name="start">検索を開始する文字列の開始位置。</param>
        /// <returns>スキップした後の文字列の位置。</returns>
        protected int SkipWhiteSpace(string text, int start = 0) {
            // Returns text.Length when only whitespace remains, which callers treat as end of
            // input.
            for (var i = start; i < text.Length; i++) {
                if (!char.IsWhiteSpace(text, i)) {
                    return i;
                }
            }
            return text.Length;
        }

        /// <summary>
        /// 指定した範囲の先頭に出現する空白文字列の位置を取得します。
        /// </summary>
        /// <param name="text">検索対象の文字列。</param>
        /// <param name="start">検索を開始する文字列の開始位置。</param>
        /// <returns>空白文字列の開始位置。</returns>
        protected int NextWhiteSpace(string text, int start = 0) {
            // Returns text.Length when no whitespace follows, so a Substring up to it takes the
            // rest of the text.
            for (var i = start; i < text.Length; i++) {
                if (char.IsWhiteSpace(text, i)) {
                    return i;
                }
            }
            return text.Length;
        }

        /// <summary>
        /// 指定した属性文字列を指定した属性辞書に解析し、指定した属性辞書を返します。
        /// </summary>
        /// <param name="text">解析対象の属性文字列。</param>
        /// <param name="props">解析した情報を含む属性辞書。</param>
        /// <returns>解析した属性文字列を含む属性辞書。</returns>
        protected IDictionary<string, string> ParseAttributes(string text, IDictionary<string, string> props = null) {
            // When no dictionary is passed, a new one is created and returned.
            if (props == null) {
                props = new Dictionary<string, string>();
            }
            var index = 0;
            // Each pass starts after leading whitespace, and ParseAttribute moves start past what
            // it read. At the end ParseAttribute returns null with start equal to the length,
            // which ends the loop. For " format='0' value=''" the result is format→"0" and
            // value→"".
            while (index < text.Length) {
                var start = SkipWhiteSpace(text, index);
                var attr = ParseAttribute(text, ref start);
                index = start;
                if (attr.HasValue) {
                    var it = attr.Value;
                    props[it.Key] = it.Value;
                }
            }
            return props;
        }

        /// <summary>
        /// 指定した属性文字列の指定した位置から解析し、指定した位置のポインタの位置をループのインデックスに設定します。
        /// </summary>
        /// <param name="text">解析対象の属性文字列。</param>
        /// <param name="pos">解析を開始するインデックス。解析した文字列の次以降の位置に保持されます。</param>
        /// <returns>解析された属性。解析できなければ<c>null</c>。</returns>
        protected KeyValuePair<string, string>? ParseAttribute(string text, ref int pos) {
            // Reached when only whitespace was left, so no attribute is produced.
            if (text.Length <= pos) {
                return null;
            }

            // The name ends at '=' or whitespace, and pos stops on that character; a leading '='
            // yields an empty name.
            var name = ParseAttributeName(text, ref pos);

            // 後ろが空白だった場合は属性名が単独で存在している。
            pos = SkipWhiteSpace(text, pos);
            if (pos >= text.Length) {
                // 終端に到達した場合は属性値なし (value=null)
                return new KeyValuePair<string, string>(name, null);
            }

            // URLパースだと = と空白文字が同様に扱われるので空白文字を無視して = が出るのを待つ
            if (text[pos] == '=') {
                // The '=' is optional. For "a b=1" it is absent, so after the whitespace is
                // skipped the value read is "b=1" and the attribute becomes a → "b=1".
                pos += 1;
            }

            pos = SkipWhiteSpace(text, pos);
            if (pos >= text.Length) {
                // 終端に到達した場合は属性値なし (value=null)
                return new KeyValuePair<string, string>(name, null);
            }

            // From here a value is always returned, possibly empty.
            var value = ParseAttributeValue(text, ref pos);
            return new KeyValuePair<string, string>(name, value);
        }

        /// <summary>
        /// 指定した属性文字列の指定した位置から、属性文字列の属性名を解析します。
        /// </summary>
        /// <param name="text">解析対象の属性文字列。</param>
        /// <param name="pos">解析を開始するインデックス。解析した属性名の次以降の位置に保持されます。</param>
        /// <returns>解析された属性名。空の属性名が解析された場合は空文字。</returns>
        protected string ParseAttributeName(string text, ref int pos) {
            // For "width=50mm" this returns "width" and leaves pos on the '='. With no delimiter,
            // the whole rest is the name and pos moves to the end.
            for (var i = pos; i < text.Length; i++) {
                var c = text[i];
                if (c == '=' || char.IsWhiteSpace(c)) {
                    var it = text.Substring(pos, i - pos);
                    pos = i;
                    return it;
                }
            }
            var rest = text.Substring(pos);
            pos = text.Length;
            return rest;
        }

        /// <summary>
        /// 指定した属性文字列の指定した位置から、属性文字列の属性値を解析します。
        /// </summary>
        /// <param name="text">解析対象の属性文字列。</param>
        /// <param name="pos">解析を開始するインデックス。解析した属性値の次以降の位置に保持されます。</param>
        /// <returns>解析された属性値。</returns>
        protected string ParseAttributeValue(string text, ref int pos) {
            var sb = new StringBuilder();

            // isSglquote is set only by a quote at the very start of the value. pendingQuote
            // records a quote seen inside a quoted value, whose role depends on the next
            // character.
            var isSglquote = false;
            var pendingQuote = false;

            for (var i = pos; i < text.Length; i++) {
                var c = text[i];
                // Inside a quoted value, two quotes in a row append one quote, while a quote
                // followed by any other character closes the value. Example: "'it''s' x" gives
                // "it's" with pos left on the space.
                if (c == '\'') {
                    if (i == pos) {
                        isSglquote = true;

                        // 引用符の開始。進める。
                    } else if (isSglquote) {
                        if (!pendingQuote) {
                            // 閉じ引用符または二重引用符の1文字目の可能性がある。
                            pendingQuote = true;
                        } else {
                            pendingQuote = false;
                            sb.Append(c);
                        }
                    } else {
                        // 引用符で始まっていない値なのでそのまま付与。
                        sb.Append(c);
                    }
                } else {
                    // With a pending quote, pos stops on the character after the closing quote
                    // even when it is not whitespace, so "'a'b" yields "a" and the next attribute
                    // name starts at 'b'. An unquoted value keeps quotes literally and ends at the
                    // first whitespace.
                    if (pendingQuote || (!isSglquote && char.IsWhiteSpace(c))) {
                        // 閉じ引用符、または引用符で始まっていない値の後の空白によって値を取得できたので終了。
                        pos = i;
                        return sb.ToString();
                    } else {
                        // 引用符ではないので属性値の一部。
                        sb.Append(c);
                    }
                }
            }
            // Reaching the end also covers a closing quote as the last character and an
            // unterminated quote: "''" gives "" and "'abc" gives "abc".
            pos = text.Length;
            return sb.ToString();
        }
    }
}
