/*
 * Defines and checks the verticalAlign attribute, which is limited to top, middle or bottom. An
 * absent attribute passes without a message and an empty value gives the unset message. Any value
 * that ValidationUtil.IsInRange rejects gives one out-of-range message.
 */
using SVFCloud.Excel.Resources;
using System.Collections.Generic;
using System.Xml.Linq;

namespace SVFCloud.Excel.Models.Tag.Attribute
{
    public static class VerticalAlignAttr
    {
        public const string Name = "verticalAlign";
        /// <summary>
        /// These values are listed as "top | middle | bottom" in the out-of-range message.
        /// DEFAULT_VALUE "middle" is also the value BarcodeType.CreateAttributes writes.
        /// </summary>
        public static readonly string[] Range = { "top", "middle", "bottom" };
        public const string DEFAULT_VALUE = "middle";
        public const string LABEL_RESOURCE_PREFIX = "ATTRIBUTE_TEXT_VERTICAL_ALIGN_";

        public static XAttribute CreateAttribute(string value)
        {
            return new XAttribute(Name, value);
        }

        public static List<string> DoValidation(XElement element)
        {
            List<string> messages = new List<string>();
            XAttribute attr = element.Attribute(Name);
            if (attr != null)
            {
                string verticalAlign = attr.Value;
                if (string.IsNullOrEmpty(verticalAlign))
                {
                    messages.Add(string.Format(Messages.VALIDATION_ERROR_NON_SETTING_VALUE, element.Name.LocalName, Name));
                }
                else if (!ValidationUtil.IsInRange(verticalAlign, Range, true))
                {
                    messages.Add(string.Format(Messages.VALIDATION_ERROR_OUT_OF_RANGE_ENUM, element.Name.LocalName, Name, string.Join(" | ", Range)));
                }
            }
            return messages;
        }

    }
}
