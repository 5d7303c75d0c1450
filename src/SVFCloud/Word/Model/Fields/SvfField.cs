/*
 * Holds one SVF field as a type, a name and an attribute dictionary, and renders them as the text
 * of a Word field. GetText produces "SVF:" followed by the type, a colon, the name and then
 * space-separated key='value' pairs, which is the layout SvfFieldParser reads back. Add and Edit
 * require Source, write the rendered text into Source.Text when that exists, and then pass the
 * selection on to Source.
 */
namespace SVFCloud.Word.Model.Fields {

    using System.Collections.Generic;
    using System.Text;
    using System.Linq;
    using Microsoft.Office.Interop.Word;
    using DraveNix.Utilities.Linq;
    using SVFCloud.Word.Models.Word;
    using System;

    /// <summary>
    /// SVFのフィールドを表すクラスです。
    /// </summary>
    public class SvfField {
        /// <summary>
        /// SVFフィールドを表すテキストの接頭辞を表す定数です。
        /// </summary>
        public const string PREFIX = "SVF:";

        /// <summary>
        /// SVFフィールドの種類を取得または設定します。
        /// </summary>
        public String Type { get; set; }

        /// <summary>
        /// SVFフィールドの名前を取得または設定します。
        /// </summary>
        public String Name { get; set; }

        /// <summary>
        /// SVFフィールドの属性を取得します。
        /// </summary>
        public IDictionary<string, string> Props { get; } = new Dictionary<string, string>();

        /// <summary>
        /// Wordフィールドのソースを取得または設定します。
        /// </summary>
        public WordField Source { get; set; }


        /// <summary>
        /// Wordフィールドのテキストを取得します。
        /// </summary>
        protected virtual string GetText() {
            // Example: Type NUMBER, Name Price and Props {format: "#,##0"} give "SVF:NUMBER:Price
            // format='#,##0'". Pairs follow the dictionary's enumeration order.
            var sb = new StringBuilder();
            sb.Append($"{PREFIX}{Type}:{Name}");
            foreach (var it in Props) {
                sb.Append(" ");
                sb.Append($"{it.Key}={ToSingleQuoted(it.Value)}");
            }
            return sb.ToString();
        }

        /// <summary>
        /// UTF-16文字列を単一引用符(シングルクォート)で括られた単一引用符付き文字列に変換します。
        /// </summary>
        /// <param name="text">変換対象の文字列</param>
        protected virtual string ToSingleQuoted(string text) {
            // Null and empty both render as two quotes, which the parser reads back as an empty
            // string.
            if (string.IsNullOrEmpty(text)) {
                return "''";
            }
            // Inner quotes are doubled, so O'Neil becomes 'O''Neil', and ParseAttributeValue turns
            // the doubled quote back into one.
            return $"'{text.Replace("'", "''")}'";
        }

        /// <summary>
        /// フィールドをWordドキュメントに追加します。
        /// </summary>
        /// <param name="selection">Wordドキュメントの選択範囲。</param>
        public virtual void Add(Selection selection) {
            // SvfItemField.Add and Edit run Update first, which creates Source when it is missing,
            // so this throw is not reached through those paths.
            if (this.Source == null) {
                throw new InvalidOperationException("Source is null");
            }
            // The text is written before Source.Add so Word receives the current attributes; a
            // null Text leaves whatever the source already holds.
            if (this.Source.Text != null) {
                this.Source.Text.Value = GetText();
            }
            this.Source.Add(selection);
        }

        /// <summary>
        /// フィールドをWordドキュメント上で編集します。
        /// </summary>
        /// <param name="selection">Wordドキュメントの選択範囲。</param>
        public virtual void Edit(Selection selection) {
            // The same guard as in Add; Edit updates the existing Word field through Source
            // instead of inserting a new one.
            if (this.Source == null) {
                throw new InvalidOperationException("Source is null");
            }
            if (this.Source.Text != null) {
                this.Source.Text.Value = GetText();
            }
            this.Source.Edit(selection);
        }

    }
}
