/*
 * Describes the optional extend attribute of a tag: its name, default, label-resource prefix and
 * allowed values true and false. It also builds the attribute and validates it on an element.
 * Validation returns a list of formatted messages that callers such as ListTag merge with those of
 * other attributes, and an empty list means no problem was found.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace SVFCloud.Excel.Models.Tag.Attribute
{ 
    public static class ExtendAttr
    {
        /// <summary>
        /// 属性名
        /// </summary>
        public const string Name = @"extend";
        /// <summary>
        /// デフォルト
        /// </summary>
        public const string DEFAULT_VALUE = "true";
        /// <summary>
        /// 表示名 表示文言リソース接頭語 e.g. ATTRIBUTE_TEXT_EXTEND_DEFAULT
        /// </summary>
        public const string LABEL_RESOURCE_PREFIX = "ATTRIBUTE_TEXT_EXTEND_";
        /// <summary>
        /// ドメイン定義 e.g. true
        /// </summary>
        public static readonly string[] Range = new string[] { "true", "false" };
        /// <summary>
        /// $extendのXAttributeを生成する。
        /// </summary>
        /// <param name="value">値 e.g. true / false</param>
        public static XAttribute CreateAttribute(string value)
        {
            // The value is passed through unchecked; only DoValidation applies Range.
            return new XAttribute(Name, value);
        }

        /// <summary>
        /// バリデーションメッセージの生成
        /// </summary>
        /// <param name="element">エレメント</param>
        /// <returns>メッセージ一覧</returns>
        public static List<string> DoValidation(XElement element)
        {
            List<string> messages = new List<string>();
            XAttribute attr = element.Attribute(Name);
            // An absent attribute is allowed and yields no messages. A present one is checked
            // first for an empty value, then for membership in Range.
            if (attr != null)
            {
                string value = attr.Value;
                if (string.IsNullOrEmpty(value))
                {
                    messages.Add(string.Format(
                        Resources.Messages.VALIDATION_ERROR_NON_SETTING_VALUE
                        , element.Name.LocalName // 1
                        , ExtendAttr.Name // 2
                        ));
                }
                else if (!ValidationUtil.IsInRange(value, ExtendAttr.Range, true))
                {
                    // Membership is case-insensitive, so "FALSE" passes here. The third format
                    // argument is the allowed values joined with " | ", giving "true | false".
                    messages.Add(string.Format(
                        Resources.Messages.VALIDATION_ERROR_OUT_OF_RANGE_ENUM
                        , element.Name.LocalName // 1
                        , ExtendAttr.Name // 2
                        , string.Join(" | ", ExtendAttr.Range) // 3
                        ));
                }
            }
            return messages;
        }
    }
}
