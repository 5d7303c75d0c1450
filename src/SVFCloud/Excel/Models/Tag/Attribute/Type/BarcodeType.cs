/*
 * Assembles the barcode field type from the individual attribute classes: default attributes, the
 * list of applicable names, and combined validation. Each list starts with the entries SymbolAttr
 * gives for the symbol, then adds padding, vertical alignment and horizontal alignment.
 */
using SVFCloud.Excel.Models.Tag.Attribute.Symbol;
using System.Collections.Generic;
using System.Xml.Linq;

namespace SVFCloud.Excel.Models.Tag.Attribute.Type
{
    public static class BarcodeType
    {
        public const string Type = "barcode";
        public static List<XAttribute> CreateAttributes(string symbol)
        {
            List<XAttribute> attrs = new List<XAttribute>();
            attrs.AddRange(SymbolAttr.CreateAttributes(symbol));
            // The literals "10%" and "middle" are the same as PaddingAttr.DEFAULT_VALUE and
            // VerticalAlignAttr.DEFAULT_VALUE.
            attrs.Add(PaddingAttr.CreateAttribute("10%")); attrs.Add(VerticalAlignAttr.CreateAttribute("middle")); attrs.Add(HorizontalAlignAttr.CreateAttribute("center"));
            return attrs;
        }
        public static List<string> GetAttributeNames(XElement element)
        {
            List<string> names = new List<string>();
            names.AddRange(SymbolAttr.GetAttributeNames(element));
            names.Add(PaddingAttr.Name);
            names.Add(VerticalAlignAttr.Name);
            names.Add("horizontalAlign");
            return names;
        }

        public static List<string> DoValidation(XElement element)
        {
            List<string> messages = new List<string>();
            messages.AddRange(SymbolAttr.DoValidation(element));
            messages.AddRange(PaddingAttr.DoValidation(element));
            messages.AddRange(VerticalAlignAttr.DoValidation(element));
            messages.AddRange(HorizontalAlignAttr.DoValidation(element));
            // The QR checks are called for every barcode, but they add messages only when the
            // element passes ValidationUtil.IsQrSymbol inside those classes.
            messages.AddRange(QrErrorCorrectionLevelAttr.DoValidation(element));
            messages.AddRange(QrVersionAttr.DoValidation(element));
            return messages;
        }

    }
}
