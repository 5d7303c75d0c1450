/*
 * Builds, describes and validates the List tag. In both CreateDefaultTag and CreateAttributeNames,
 * the same IsFixedList test decides whether onOverflow belongs to the tag. DoValidation combines
 * each attribute's own checks with the unknown-attribute check against that list.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using SVFCloud.Excel.Models.Tag.Attribute; 

using System.Linq;

namespace SVFCloud.Excel.Models.Tag
{
    /// <summary>
    /// 表はタグ
    /// </summary>
    public static class ListTag
    {
        /// <summary>
        /// タグ名
        /// </summary>
        public const string Name = "List";

        /// <summary>
        /// 標準の表はタグを生成
        /// </summary>
        /// <param name="nameValue">$name属性値</param>
        /// <param name="extendValue">$extend属性値</param>
        /// <returns>標準の表はタグの XElement</returns>
        public static XElement CreateDefaultTag(string nameValue, string extendValue)
        {
            XElement list = new XElement(Name);
            list.Add(NameAttr.CreateAttribute(nameValue));
            list.Add(ExtendAttr.CreateAttribute(extendValue));
            // This check runs after extend is added, because IsFixedList reads it. Example: ("x",
            // "false") gives name="x" extend="false" onOverflow="error" recordRows="1", and with
            // "true" onOverflow is omitted.
            if (ValidationUtil.IsFixedList(list))
            {
                list.Add(OnOverflowAttr.CreateAttribute("error"));
            }
            list.Add(RecordRowsAttr.CreateAttribute("1"));
            return list;
        }

        /// <summary>
        /// 表はタグの属性名一覧取得。
        /// </summary>
        /// <param name="el">表はタグ</param>
        /// <returns>属性名一覧</returns>
        public static string[] CreateAttributeNames(XElement el)
        {
            List<string> list = new List<string>();
            list.Add(NameAttr.Name);
            list.Add(ExtendAttr.Name);
            // Since onOverflow is listed only for fixed lists, an onOverflow on a List whose
            // extend is anything other than "false" is reported as unknown.
            if (ValidationUtil.IsFixedList(el))
            {
                list.Add(OnOverflowAttr.Name);
            }
            list.Add(RecordRowsAttr.Name);
            return list.ToArray();
        }

        /// <summary>
        /// バリデーション
        /// </summary>
        public static List<string> DoValidation(XElement element, Spreadsheet ss)
        {
            List<string> messages = new List<string>();
            // Messages are appended in attribute order, with the unknown-attribute messages last.
            // An empty result means the tag passed.
            messages.AddRange(NameAttr.DoValidation(element));
            messages.AddRange(ExtendAttr.DoValidation(element));
            messages.AddRange(OnOverflowAttr.DoValidation(element));

            messages.AddRange(RecordRowsAttr.DoValidation(element, ss));

            // 不明な属性の存在チェック
            messages.AddRange(ValidationUtil.UnknownAttributeCheck(element, CreateAttributeNames(element)));
            return messages;
        }
    }
}
