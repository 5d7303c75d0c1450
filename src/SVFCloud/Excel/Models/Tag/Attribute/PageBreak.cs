/*
 * Holds the pageBreak attribute name, its default and its two allowed values, and checks an
 * element's pageBreak attribute. An absent attribute gives no message. An empty value, or one that
 * ValidationUtil.IsInRange rejects, gives exactly one message.
 */
using SVFCloud.Excel.Resources;
using System.Collections.Generic;
using System.Xml.Linq;

namespace SVFCloud.Excel.Models.Tag.Attribute
{
    public static class PageBreak
    {
        public const string Name = "pageBreak";
        public const string DEFAULT_VALUE = "false";
        /// <summary>
        /// These are the allowed values, and they are also joined with " | " into the out-of-range
        /// message text.
        /// </summary>
        private static readonly string[] Range = { "false", "true" };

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
                string pageBreak = attr.Value;
                // An empty value is reported as unset and skips the range check, so one attribute
                // never gets both messages.
                if (string.IsNullOrEmpty(pageBreak))
                {
                    messages.Add(string.Format(Messages.VALIDATION_ERROR_NON_SETTING_VALUE, element.Name.LocalName, Name));
                }
                else if (!ValidationUtil.IsInRange(pageBreak, Range, true))
                {
                    messages.Add(string.Format(Messages.VALIDATION_ERROR_OUT_OF_RANGE_ENUM, element.Name.LocalName, Name, string.Join(" | ", Range)));
                }
            }
            return messages;
        }
    }
}
