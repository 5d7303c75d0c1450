/*
 * Builds a field definition by parsing a fixed JSON template, filling in the field's name, label
 * and type, slash-joined paths and the given Word field name, then wrapping it with its owning
 * object. Outside this assembly, the static factory is the only way to create one.
 */
using Codeplex.Data;
using SVFCloud.Word.Models.SvfCloud.Core;

namespace SVFCloud.Word.Models.SvfCloud
{
    /// <summary>
    /// テンプレート作成画面に表示するための「フィールド定義情報」格納クラス
    /// </summary>
    public class FormField : JsonObjectWrapper
    {
        /// <summary>
        /// Fixes the key set; "fields" stays an empty array.
        /// </summary>
        private const string EMPTY_FIELD = @"{""label"":null,""name"":null,""type"":null,""fields"":[],""path"":null,""labelPath"":null,""fieldName"":null}";

        /// <summary>
        /// フィールド情報定義を生成し、返却する
        /// </summary>
        /// <param name="sobject">オブジェクト情報</param>
        /// <param name="field">フィールド情報</param>
        /// <param name="SvfFieldName">Word上でフィールドにつける一意な名前</param>
        /// <returns></returns>
        public static FormField CreateFormField(SObject sobject, SField field, string SvfFieldName)
        {
            // パス等作りなおして返却
            var fieldJson = DynamicJson.Parse(EMPTY_FIELD);
            fieldJson.name = field.name;
            fieldJson.label = field.label;
            fieldJson.type = field.type;

            // For example, object "Account" and field "Name" give "Account/Name".
            fieldJson.path = sobject.name + "/" + field.name;
            fieldJson.labelPath = sobject.label + "/" + field.label;
            fieldJson.fieldName = SvfFieldName;

            return new FormField(sobject, fieldJson);
        }

        internal FormField(SObject sobject, DynamicJson json) : base(sobject, json, false)
        {
        }
    }
}
