/*
 * Defines and checks the stretch attribute, which is limited to uniform or fill. The checks run
 * only when the attribute is present, and an empty value is reported as unset without running the
 * range test.
 */
using SVFCloud.Excel.Resources;
using System.Collections.Generic;
using System.Xml.Linq;

namespace SVFCloud.Excel.Models.Tag.Attribute
{
    public static class StretchAttr
    {
        public const string Name = "stretch";
        /// <summary>
        /// The allowed values, in the order they appear in the out-of-range message, "uniform |
        /// fill". DEFAULT_VALUE is the first.
        /// </summary>
        public static readonly string[] Range = { "uniform", "fill" };
        public const string DEFAULT_VALUE = "uniform";
        public const string LABEL_RESOURCE_PREFIX = "ATTRIBUTE_TEXT_STRETCH_";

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
                string stretch = attr.Value;
                if (string.IsNullOrEmpty(stretch))
                {
                    messages.Add(string.Format(Messages.VALIDATION_ERROR_NON_SETTING_VALUE, element.Name.LocalName, Name));
                }
                else if (!ValidationUtil.IsInRange(stretch, Range, true))
                {
                    // The message joins Range with " | ", so reordering Range changes the text
                    // users see.
                    messages.Add(string.Format(Messages.VALIDATION_ERROR_OUT_OF_RANGE_ENUM, element.Name.LocalName, Name, string.Join(" | ", Range)));
                }
            }
            return messages;
        }

    }
}
