/*
 * Defines and checks the QR version attribute as a whole number from MIN to MAX. As with the
 * error-correction check, nothing is validated unless the attribute is present and
 * ValidationUtil.IsQrSymbol accepts the element. Otherwise the value is parsed and range-checked,
 * and parse failures become messages instead of exceptions.
 */
using SVFCloud.Excel.Models.Tag.Attribute.Symbol;
using SVFCloud.Excel.Resources;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace SVFCloud.Excel.Models.Tag.Attribute
{
    public static class QrVersionAttr
    {
        public const string Name = "qrVersion";
        private static readonly int MIN = 0;
        private static readonly int MAX = 40;
        /// <summary>
        /// Enumerable.Range(0, 41) yields the 41 strings "0" through "40". This line reads MIN and
        /// MAX, and static readonly fields are initialized in declaration order. Moving this line
        /// above them would build Range from zeros, giving just {"0"}.
        /// </summary>
        public static readonly string[] Range  = Enumerable.Range(MIN, MAX + 1).Select(i => i.ToString()).ToArray();
        public const string DEFAULT_VALUE = "0";
        public const string LABEL_RESOURCE_PREFIX = "ATTRIBUTE_TEXT_QR_VERSION_LEVEL_";

        public static XAttribute CreateAttribute(string value)
        {
            return new XAttribute(Name, value);
        }

        public static List<string> DoValidation(XElement element)
        {
            List<string> messages = new List<string>();
            XAttribute attr = element.Attribute(Name);
            if (attr != null && ValidationUtil.IsQrSymbol(element))
            {
                string qrVersion = attr.Value;
                if (string.IsNullOrEmpty(qrVersion))
                {
                    messages.Add(string.Format(Messages.VALIDATION_ERROR_NON_SETTING_VALUE, element.Name.LocalName, Name));
                }
                else {
                    try {
                        // A leading sign is accepted, so "-1" parses and then fails the range
                        // check, while "1.5" or " 3" raises FormatException.
                        int value = Int32.Parse(qrVersion, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
                        if (!ValidationUtil.IsInRange(value, MIN, MAX))
                        {
                            messages.Add(string.Format(Messages.VALIDATION_ERROR_OUT_OF_RANGE_MIN2MAX, element.Name.LocalName, Name, MIN, MAX));
                        }
                    }
                    catch (ArgumentNullException)
                    {
                        messages.Add(string.Format(Messages.VALIDATION_ERROR_NON_SETTING_VALUE, Name));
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
