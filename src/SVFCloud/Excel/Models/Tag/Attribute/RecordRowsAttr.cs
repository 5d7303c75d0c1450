/*
 * Checks the recordRows attribute against a bound read from the spreadsheet. The value must be at
 * least MIN and at most the row count of the range behind the element's name attribute. Parsing
 * and that lookup share one try block, so parse errors produce messages but a COM failure during
 * the lookup produces none.
 */
using SVFCloud.Excel.Resources;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace SVFCloud.Excel.Models.Tag.Attribute
{
    public static class RecordRowsAttr
    {
        public const string Name = "recordRows";
        public const string DEFAULT_VALUE = "1";
        private const int MIN = 1;

        public static XAttribute CreateAttribute(string value)
        {
            return new XAttribute(Name, value);
        }

        /// <summary>
        /// Looks up the defined name given by the element's name attribute in ss.Worksheet.Names
        /// and returns how many rows its range covers. For example, with a three-row range,
        /// recordRows values 1 to 3 pass and 4 is out of range.
        /// </summary>
        public static int Max(XElement element, Spreadsheet ss)
        {
            string name = element.Attribute("name")?.Value;
            return ss.Worksheet.Names.Item(name).RefersToRange.Rows.Count;
        }

        public static List<string> DoValidation(XElement element, Spreadsheet ss)
        {
            List<string> messages = new List<string>();
            XAttribute xRecordRows = element.Attribute(Name);
            if (xRecordRows != null)
            {
                string recordRows = xRecordRows.Value;
                if (string.IsNullOrEmpty(recordRows))
                {
                    messages.Add(string.Format(Messages.VALIDATION_ERROR_NON_SETTING_VALUE, element.Name.LocalName, Name));
                }
                else
                {
                    // Parsing and the Max lookup share this try. A COMException from the
                    // spreadsheet is caught below by an empty handler, so it adds no message for
                    // this attribute.
                    try
                    {
                        int value = Int32.Parse(recordRows, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
                        // Max is reached only after Int32.Parse succeeds, so a malformed value
                        // such as "abc" never touches the spreadsheet.
                        int max = Max(element, ss);
                        if (!(MIN <= value && value <= max))
                        {
                            messages.Add(string.Format(Messages.VALIDATION_ERROR_OUT_OF_RANGE_MIN2MAX, element.Name.LocalName, Name, MIN, max));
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
                    catch (COMException)
                    { }
                }
            }
            return messages;
        }

    }
}
