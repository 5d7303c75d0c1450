/*
 * Builds and validates an optional padding attribute on an XElement. DoValidation returns an empty
 * list when the attribute is absent. Otherwise it returns at most one message: for an empty value,
 * a failed ValidationUtil.IsPercentFormat check, a parse failure, or a whole number outside 0 to
 * 49.
 */
using SVFCloud.Excel.Resources;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;

namespace SVFCloud.Excel.Models.Tag.Attribute
{
    public static class PaddingAttr
    {
        public const string Name = "padding";
        public const string UNIT = "%";
        /// <summary>
        /// This is the same string as the "10%" literal that BarcodeType.CreateAttributes writes
        /// for padding, so the two should change together.
        /// </summary>
        public const string DEFAULT_VALUE = "10%";

        public static XAttribute CreateAttribute(string value)
        {
            return new XAttribute(Name, value);
        }

        public static List<string> DoValidation(XElement element)
        {
            List<string> messages = new List<string>();
            XAttribute xPadding = element.Attribute(Name);
            if (xPadding != null)
            {
                string padding = xPadding.Value;
                if (string.IsNullOrEmpty(padding))
                {
                    messages.Add(string.Format(Messages.VALIDATION_ERROR_NON_SETTING_VALUE, element.Name.LocalName, Name));
                }
                else if (!ValidationUtil.IsPercentFormat(padding))
                {
                    messages.Add(string.Format(Messages.VALIDATION_ERROR_PERCENT_FORMAT, element.Name.LocalName, Name, $"0{UNIT}"));
                }
                else {
                    try
                    {
                        // The last character (the UNIT sign in a value like "25%") is dropped
                        // before parsing, so "25%" becomes 25. With only AllowLeadingSign, a
                        // leading sign is accepted, but spaces, digit separators or a decimal
                        // point raise FormatException.
                        int value = Int32.Parse(padding.Substring(0, padding.Length - 1), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
                        // Both bounds are inclusive: "49%" passes and "50%" gets the out-of-range
                        // message.
                        if (!(0 <= value && value <= 49))
                        {
                            messages.Add(string.Format(Messages.VALIDATION_ERROR_OUT_OF_RANGE_MIN2MAX, element.Name.LocalName, Name, $"0{UNIT}", $"49{UNIT}"));
                        }
                    }
                    catch (ArgumentNullException)
                    {
                        messages.Add(string.Format(Messages.VALIDATION_ERROR_NON_SETTING_VALUE, element.Name.LocalName, Name));
                    }
                    catch (FormatException)
                    {
                        messages.Add(string.Format(Messages.VALIDATION_ERROR_FORMAT_INTEGER, element.Name.LocalName, Name));
                    }
                    catch (OverflowException)
                    {
                        messages.Add(string.Format(Messages.VALIDATION_ERROR_OVERFLOW, element.Name.LocalName, Name));
                    }
                }
            }
            return messages;
        }

    }
}
