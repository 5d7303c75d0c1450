namespace SVFCloud.Word.Model.Fields {

    using System.Collections.Generic;

    /// <summary>
    /// SvfFieldを解析して登録された <see cref="SvfItemField"/> と <see cref="SvfItemField.Field.Name" /> を収集するコレクターです。
    /// </summary>
    public class SvfItemFieldCollector : SvfItemFieldNameCollector {

        /// <summary>
        /// 登録された<see cref="SvfItemField"/>を取得します。
        /// </summary>
        public IEnumerable<SvfItemField> Fields {
            get {
                return fields;
            }
        }

        /// <summary>
        /// 解析済みの<see cref="SvfItemField"/>を追加します。
        /// </summary>
        /// <param name="field">解析済みの<see cref="SvfItemField"/></param>
        /// <returns>常に<c>false</c>。</returns>
        public override bool Add(SvfItemField field) {
            if (field == null) {
                return false;
            }
            fields.Add(field);
            base.Add(field);
            return false;
        }

        /// <summary>
        /// 登録済みの <see cref="SvfItemField"/>
        /// </summary>
        private IList<SvfItemField> fields = new List<SvfItemField>();

    }
}
