/*
 * Defines the onOverflow attribute, allowed as error, cut or new_sheet with error as the default,
 * and validates it only on fixed-length lists. ListTag applies IsFixedList the same way when
 * building and listing attributes. On other elements, the attribute is therefore left to the
 * unknown-attribute check instead of this one.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace SVFCloud.Excel.Models.Tag.Attribute
{ 
    public static class OnOverflowAttr
    {
        /// <summary>
        /// 属性名
        /// </summary>
        public const string Name = @"onOverflow";
        /// <summary>
        /// デフォルト
        /// </summary>
        public const string DEFAULT_VALUE = "error";
        /// <summary>
        /// 表示名 表示文言リソース接頭語 e.g. ATTRIBUTE_TEXT_ON_OVERFLOW_DEFAULT
        /// </summary>
        public const string LABEL_RESOURCE_PREFIX = "ATTRIBUTE_TEXT_ON_OVERFLOW_";
        /// <summary>
        /// ドメイン定義 e.g. error
        /// </summary>
        public static readonly string[] Range = new string[] { "error", "cut", "new_sheet" };
        /// <summary>
        /// $onOverflowのXAttributeを生成する。
        /// </summary>
        /// <param name="value">error / cut / new_sheet</param>
        public static XAttribute CreateAttribute(string value)
        {
            // The value is stored as given; Range is enforced only by DoValidation.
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
            // Both conditions must hold. An absent attribute, or a List whose extend is not
            // exactly "false", produces no messages here.
            if (attr != null && ValidationUtil.IsFixedList(element))
            {// 属性は任意指定
                string value = attr.Value;

                // 規定値エラー
                if (string.IsNullOrEmpty(value))
                {
                    messages.Add(string.Format(
                        Resources.Messages.VALIDATION_ERROR_NON_SETTING_VALUE
                        , element.Name.LocalName // 1
                        , OnOverflowAttr.Name // 2
                        ));
                }
                else if (!ValidationUtil.IsInRange(value, OnOverflowAttr.Range, true))
                {
                    // Membership is case-insensitive. The message's third argument is "error | cut
                    // | new_sheet".
                    messages.Add(string.Format(
                        Resources.Messages.VALIDATION_ERROR_OUT_OF_RANGE_ENUM
                        , element.Name.LocalName // 1
                        , OnOverflowAttr.Name // 2
                        , string.Join(" | ", OnOverflowAttr.Range) // 3
                        ));
                }
            }
            return messages;
        }
    }
}
