/*
 * Handles the optional linkSheet attribute, whose allowed values are computed from the live
 * workbook rather than fixed: an empty choice followed by worksheet names. Range reads the
 * Spreadsheet's Workbook and current Worksheet through Excel interop. DoValidation calls Range
 * twice, once to test the value and once to build the list shown in the error message.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace SVFCloud.Excel.Models.Tag.Attribute
{
    /// <summary>
    /// linkSheet属性
    /// </summary>
    public static class LinkSheetAttr
    {
        public const string Name = @"linkSheet";
        public const string DEFAULT_VALUE = "";
        public const string LABEL_RESOURCE_PREFIX = "ATTRIBUTE_TEXT_LINK_SHEET_";
        /// <summary>
        /// $linkSheetのXAttributeを生成する。
        /// </summary>
        /// <param name="value">値 e.g. シート名(任意の値) / ""</param>
        public static XAttribute CreateAttribute(string value)
        {
            return new XAttribute(Name, value);
        }

        /// <param name="param">Spreadsheetのインスタンス</param>
        /// <param name="excludeCurrentSheetName">カレントシートを除外する,デフォルトは除外</param>
        /// <param name="replaceDefaultValueWithLocalizedString">廃止予定",デフォルト値置き換えを置き換えるかどうか"デフォルトは置き換え。"</param>
        public static string[] Range(Spreadsheet param, bool excludeCurrentSheetName = true, bool replaceDefaultValueWithLocalizedString = false)
        {
            // The first entry is always the empty choice, either "" or a localized label. Sheet
            // names follow in workbook order.
            List<string> range = new List<string>();
            // 初期値
            if (replaceDefaultValueWithLocalizedString)
            {
                // GetString returns null when the resource is missing, and the entry then falls
                // back to "".
                string defaultLabel = Resources.Messages.ResourceManager.GetString(
                   $"{LABEL_RESOURCE_PREFIX}EMPTY",
                   Resources.Messages.Culture);
                range.Add(string.IsNullOrEmpty(defaultLabel) ? "" : defaultLabel);
            }
            else
            {
                range.Add("");
            }
            // 自身の書いてあるシート名
            string excludedSheetName = param.Worksheet.Name;
            foreach (Microsoft.Office.Interop.Excel.Worksheet item in param.Workbook.Worksheets)
            {
                // Sheets are matched by exact name against the sheet holding the tag. With
                // excludeCurrentSheetName false, every sheet is listed.
                if (excludeCurrentSheetName && item.Name == excludedSheetName)
                {
                    continue;
                }
                range.Add(item.Name);
            }
            return range.ToArray();
        }


        /// <summary>
        /// バリデーションメッセージの生成
        /// </summary>
        /// <param name="element">エレメント</param>
        /// <returns>メッセージ一覧</returns>
        public static List<string> DoValidation(XElement element, Spreadsheet ss)
        {
            List<string> messages = new List<string>();
            XAttribute attr = element.Attribute(Name);
            // 属性は任意指定
            if (attr != null)
            {
                string value = attr.Value;
                // 値は""でも可
                if (value == null)
                {
                    // Only null is rejected, so an empty value passes here and then matches the
                    // leading "" entry of Range.
                    messages.Add(string.Format(
                        Resources.Messages.VALIDATION_ERROR_NON_SETTING_VALUE
                        , element.Name.LocalName // 1
                        , LinkSheetAttr.Name // 2
                        ));
                }
                else if (!ValidationUtil.IsInRange(value, Range(ss, false, false), true))
                {
                    // The test used Range(ss, false, false), which keeps the current sheet and a
                    // literal "", while this message lists Range(ss, true, true). Example: with
                    // sheets A and B and the tag on A, the values "", "a" or "B" are accepted, and
                    // the message shows the empty label followed by "B".
                    messages.Add(string.Format(
                        Resources.Messages.VALIDATION_ERROR_OUT_OF_RANGE_ENUM
                        , element.Name.LocalName // 1
                        , LinkSheetAttr.Name // 2,
                        , string.Join(" | ", Range(ss, true, true)) // 3
                        ));

                }
            }
            return messages;
        }
    }
}
