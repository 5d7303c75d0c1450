/*
 * Defines and checks the sortKey attribute, which must be a non-negative whole number when
 * present. An absent attribute gives no message. An empty, non-integer, overflowing or negative
 * value gives exactly one message, each kind using its own resource string.
 */
using SVFCloud.Excel.Resources;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;

namespace SVFCloud.Excel.Models.Tag.Attribute
{
    public static class SortKeyAttr
    {
        public const string Name = "sortKey";
        /// <summary>
        /// This is the same as the "0" that BooleanType.CreateDefaultAttributes writes for sortKey.
        /// </summary>
        public const string DEFAULT_VALUE = "0";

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
                string sortKey = attr.Value;
                if (string.IsNullOrEmpty(sortKey))
                {
                    messages.Add(string.Format(Messages.VALIDATION_ERROR_NON_SETTING_VALUE, element.Name.LocalName, Name));
                }
                else
                {
                    try
                    {
                        // With only AllowLeadingSign, "+7" parses to 7 and "-3" parses and then
                        // fails the bound check. Whitespace, digit separators or decimals raise
                        // FormatException.
                        int value = Int32.Parse(sortKey, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
                        // This test rejects negative values such as -1, and the message states the
                        // range as 0 to int.MaxValue.
                        if (!(0 <= value && value <= int.MaxValue))
                        {
                            messages.Add(string.Format(Messages.VALIDATION_ERROR_OUT_OF_RANGE_MIN2MAX, element.Name.LocalName, Name, 0, int.MaxValue));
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
                        // Digit strings larger than int.MaxValue, such as "2147483648", end up
                        // here rather than at the range check.
                        messages.Add(string.Format(Messages.VALIDATION_ERROR_OVERFLOW, element.Name.LocalName, Name));
                    }
                }
            }
            return messages;
        }

    }
}
