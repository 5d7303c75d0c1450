/*
 * Handles the barcode symbol attribute. It creates the symbol attribute plus QR defaults, lists
 * the attribute names that apply to the chosen symbol, and validates that the symbol is present
 * and allowed. CreateAttributes and GetAttributeNames test the same symbol strings as Range, using
 * ValidationUtil.CompareIgnore for each match. BarcodeType builds on all three methods.
 */
using SVFCloud.Excel.Models.Tag.Attribute.Symbol;
using SVFCloud.Excel.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace SVFCloud.Excel.Models.Tag.Attribute
{
    public static class SymbolAttr
    {
        public const string Name = "symbol";
        public static readonly string[] Range = { "ean8", "ean13", "codabar", "code39", "itf", "qr_model2" };
        public const string LABEL_RESOURCE_PREFIX = "ATTRIBUTE_TEXT_SYMBOL_";

        /// <summary>
        /// The symbol attribute always comes first. Only "qr_model2" adds the QR_MODEL2 defaults
        /// after it, so "ean8" gives a one-element list.
        /// </summary>
        public static List<XAttribute> CreateAttributes(string symbol)
        {
            List<XAttribute> attrs = new List<XAttribute>() { new XAttribute(Name, symbol) };
            if (ValidationUtil.CompareIgnore("qr_model2", symbol))
            {
                attrs.AddRange(QR_MODEL2.CreateDefaultAttributes());
            }
            return attrs;
        }

        public static List<string> GetAttributeNames(XElement element)
        {
            // Name is listed even when the attribute is missing or empty, and in that case it is
            // the only entry.
            List<string> names = new List<string> { Name };
            XAttribute attr = element.Attribute(Name);
            if (attr != null && !string.IsNullOrEmpty(attr.Value))
            {
                if (ValidationUtil.CompareIgnore("ean8", attr.Value))
                {
                    names.AddRange(EAN8.AttributeNames);
                }
                else if (ValidationUtil.CompareIgnore("ean13", attr.Value))
                {
                    names.AddRange(EAN13.AttributeNames);
                }
                else if (ValidationUtil.CompareIgnore("codabar", attr.Value))
                {
                    names.AddRange(CODABAR.AttributeNames);
                }
                else if (ValidationUtil.CompareIgnore("code39", attr.Value))
                {
                    names.AddRange(CODE39.AttributeNames);
                }
                else if (ValidationUtil.CompareIgnore("itf", attr.Value))
                {
                    names.AddRange(ITF.AttributeNames);
                }
                else if (ValidationUtil.CompareIgnore("qr_model2", attr.Value))
                {
                    names.AddRange(QR_MODEL2.AttributeNames);
                }
                else
                {
                    // A non-empty symbol outside the six known ones throws here instead of
                    // returning names. The exception also reaches callers of
                    // BarcodeType.GetAttributeNames and TypeAttr.GetAttributeNames. DoValidation
                    // reports the same input as a message instead.
                    throw new Exception("Not Found.");
                }
            }
            return names;
        }

        public static List<string> DoValidation(XElement element)
        {
            List<string> messages = new List<string>();
            XAttribute symbol = element.Attribute(Name);
            // Missing and empty symbols give the required message and return early, so the enum
            // check never sees them.
            if (symbol == null || string.IsNullOrEmpty(symbol.Value))
            {
                messages.Add(string.Format(Messages.VALIDATION_ERROR_REQUIRED, element.Name.LocalName, Name));
                return messages;
            }
            if (!ValidationUtil.IsInRange(symbol.Value, Range, true))
            {
                messages.Add(string.Format(Messages.VALIDATION_ERROR_OUT_OF_RANGE_ENUM, element.Name.LocalName, Name, string.Join(" | ", Range)));
            }
            return messages;
        }
    }
}
