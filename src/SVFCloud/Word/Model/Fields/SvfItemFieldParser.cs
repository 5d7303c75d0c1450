namespace SVFCloud.Word.Model.Fields {
    using Microsoft.Office.Interop.Word;
    using DraveNix.Utilities.Linq;

    /// <summary>
    /// <see cref="Field"/>を<see cref="SvfItemField"/>に変換するための解析システムです。
    /// </summary>
    public class SvfItemFieldParser {

        /// <summary>
        /// <see cref="Field"/>を<see cref="SvfItemField"/>に解析します。
        /// 変換できないフィールドであれば<c> null </c>を返します。
        /// </summary>
        /// <param name="field">解析対象のフィールド。</param>
        /// <returns> <see cref="SvfItemField"/> もしくは <c> null </c> </returns>
        public SvfItemField Parse(Field field) {
            if (field == null) { 
                return null;
            }
            var svfField = new SvfFieldParser().Parse(field);
            if (svfField == null) {
                return null;
            }
            var itemField = SvfItemField.Create(svfField.Type);
            if (itemField == null) {
                // 登録されていない帳票定義項目。
                return null;
            }
            itemField.SetField(svfField);
            return itemField;
        }
    }
}
