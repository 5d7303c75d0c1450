/*
 * Defines and checks the QR error-correction level attribute. Validation runs only when the
 * attribute exists and ValidationUtil.IsQrSymbol accepts the element. The same value on an element
 * that fails that test therefore produces no message.
 */
using SVFCloud.Excel.Models.Tag.Attribute.Symbol;
using SVFCloud.Excel.Resources;
using System.Collections.Generic;
using System.Xml.Linq;

namespace SVFCloud.Excel.Models.Tag.Attribute
{
    public static class QrErrorCorrectionLevelAttr
    {
        public const string Name = "qrErrorCorrectionLevel";
        /// <summary>
        /// These are the four accepted levels, and DEFAULT_VALUE "h" is one of them. The
        /// out-of-range message lists them as "l | m | q | h".
        /// </summary>
        public static readonly string[] Range = { "l", "m", "q", "h" };
        public const string DEFAULT_VALUE = "h";
        public const string LABEL_RESOURCE_PREFIX = "ATTRIBUTE_TEXT_QR_ERROR_CORRECTION_LEVEL_";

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
                string qrErrorCorrectionLevel = attr.Value;
                // An empty value is reported as unset before the range check runs, so an empty
                // attribute yields only the unset message.
                if (string.IsNullOrEmpty(qrErrorCorrectionLevel))
                {
                    messages.Add(string.Format(Messages.VALIDATION_ERROR_NON_SETTING_VALUE, element.Name.LocalName, Name));
                }
                else if (!ValidationUtil.IsInRange(qrErrorCorrectionLevel, Range, true))
                {
                    messages.Add(string.Format(Messages.VALIDATION_ERROR_OUT_OF_RANGE_ENUM, element.Name.LocalName, Name, string.Join(" | ", Range)));
                }
            }
            return messages;
        }
    }
}
