/*
 * Builds a form field for one field of an object, starting from a JSON template and filling in the
 * field's name, label and type, both paths and the form's field name. The filled JSON is wrapped
 * together with its owning SObject through JsonObjectWrapper.
 */
namespace SVFCloud.Excel.Models.SvfCloud
{
    using System;
    using Core;
    using Codeplex.Data;

    internal class FormField : JsonObjectWrapper
    {
        /// <summary>フォームフィールドの雛形となる JSON 文字列</summary>
        private const string EMPTY_FIELD = @"{""label"":null,""name"":null,""type"":null,""fields"":[],""path"":null,""labelPath"":null,""fieldName"":null}";

        /// <summary>
        /// 標準項目からフォームフィールドを生成する
        /// </summary>
        /// <param name="sobject">対象オブジェクト(がふくまれるサービス)</param>
        /// <param name="field">標準項目</param>
        /// <param name="SvfFieldName">SVF帳票項目名</param>
        /// <returns>生成したフォームフィールド</returns>
        public static FormField CreateFormField(SObject sobject, Field field, String SvfFieldName)
        {
            // The template is parsed afresh on each call, so every form field gets its own JSON
            // object with an empty fields array.
            dynamic json = DynamicJson.Parse(EMPTY_FIELD);
            json.name      = field.name;
            json.label     = field.label;
            json.type      = field.type;
            // Both paths join object and field with "/": object name "Obj" and field name "Fld"
            // give path "Obj/Fld", and labelPath is built the same way from the labels.
            json.path      = sobject.name  + '/' + field.name;
            json.labelPath = sobject.label + '/' + field.label;
            json.fieldName = SvfFieldName;
            return new FormField(sobject, json);
        }

        internal FormField(SObject sobject, DynamicJson json)
            : base(sobject, json)
        {
        }
    }
}
