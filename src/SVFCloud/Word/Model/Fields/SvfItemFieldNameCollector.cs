/*
 * Gathers the names of SVF item fields already present in a Word document so that new fields can
 * get a name not yet taken. Create walks the fields of the document's story ranges, parses each
 * one into an SvfItemField and registers its name. Fields that throw WordFieldParseException or
 * are not SVF items are skipped. GetUniqueName checks candidates against the collected set. The
 * set grows only through Add, so a name returned by GetUniqueName is reserved only once the caller
 * adds a field carrying it.
 */
namespace SVFCloud.Word.Model.Fields {

    using System.Collections.Generic;
    using Microsoft.Office.Interop.Word;
    using DraveNix.Utilities.Linq;
    using DraveNix.Utilities.Office.Interop.Word;
    using SVFCloud.Word.Models.Word;

    /// <summary>
    /// SvfFieldを解析して登録された <see cref="SvfItemField.Field.Name"/> を収集するコレクターです。
    /// </summary>
    public class SvfItemFieldNameCollector {

        /// <summary>
        /// Wordドキュメントから、SvfFieldを解析して登録された <see cref="SvfItemField.Field.Name"/> を収集する <see cref="SvfItemFieldNameCollector"/> を作成します。
        /// </summary>
        /// <param name="document">対象Wordドキュメント</param>
        /// <returns>Wordドキュメントの <see cref="SvfItemField.Field.Name"/> を収集した <see cref="SvfItemFieldNameCollector"/>。</returns>
        public static SvfItemFieldNameCollector Create(Document document) {
            var collector = new SvfItemFieldNameCollector();
            var parser = new SvfItemFieldParser();
            foreach (var range in document.StoryRanges.ToEnumerable()) {
                foreach (var field in range.Fields.ToEnumerable()) {
                    try {
                        // Parse returns null for fields that are not SVF text or that have an
                        // unregistered type; such fields contribute no name.
                        var itemField = parser.Parse(field);
                        if (itemField == null) {
                            continue;
                        }
                        collector.Add(itemField);
                    }
                    catch (WordFieldParseException) {
                        // 解析できなかったフィールド。何もしない。
                    }
                }
            }
            return collector;
        }

        /// <summary>
        /// 未使用のユニークなフィールド名を取得します。
        /// </summary>
        /// <param name="prefix">フィールド名の先頭。</param>
        /// <returns>未使用のユニークなフィールド名。</returns>
        public string GetUniqueName(string prefix) {
            const int MAX_FIELD_NAME = SvfFieldNameConverter.MAX_BYTES;
            var index = 0;
            while (true) {
                // The first try is the clipped prefix alone, then _001, _002 and so on; from 1000
                // onward the suffix has four digits.
                var suffix = index == 0 ? "" : $"_{index:D3}";
                // The suffix is ASCII, so its char count equals its UTF-8 byte count and the whole
                // name stays within 30 bytes. Example: a prefix of eleven three-byte characters
                // clips to ten for the first try. If that name is taken, 26 bytes are left, so
                // eight characters fit and the candidate is those eight plus "_001".
                var res = $"{SvfFieldNameConverter.Clip(prefix, MAX_FIELD_NAME - suffix.Length)}{suffix}";
                // The lookup uses the set's default comparer, so names are matched
                // case-sensitively.
                if (!names.Contains(res)) {
                    return res;
                }
                index++;
            }
        }

        /// <summary>
        /// 解析済みの名前を追加します。
        /// </summary>
        /// <param name="field">解析済みの <see cref="SvfItemField"/></param>
        /// <returns>追加に成功したら<c>true</c>、追加済みで失敗したら<c>false</c>。</returns>
        public virtual bool Add(SvfItemField field) {
            // Null fields, empty names and names already present return false, so a name that
            // occurs several times in the document is stored once. SvfItemFieldCollector records
            // the field itself before calling this, whatever this returns.
            if (field == null) { 
                return false;
            }
            if (string.IsNullOrEmpty(field.Name)) {
                return false;
            }
            if (names.Contains(field.Name)) {
                return false;
            }
            names.Add(field.Name);
            return true;
        }

        /// <summary>
        /// 登録済みの <see cref="SvfItemField.Field.Name"/>
        /// </summary>
        private ISet<string> names = new HashSet<string>();

    }
}
