/*
 * Dispatches on an element's type attribute to TextType, NumberType, DateType, BooleanType,
 * ImageType or BarcodeType. The three public methods share the same six-way chain of CompareIgnore
 * tests, so each type value reaches the same class for listing names, creating defaults and
 * validating. They differ on an unrecognized type: GetAttributeNames throws,
 * CreateDefaultAttributes returns an empty list, and DoValidation adds an out-of-range message.
 * Adding a type means extending Range and all three chains together.
 */
using SVFCloud.Excel.Models.Tag.Attribute.Symbol;
using SVFCloud.Excel.Models.Tag.Attribute.Type;
using SVFCloud.Excel.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace SVFCloud.Excel.Models.Tag.Attribute
{
    public static class TypeAttr
    {
        /// <summary>
        /// The order here only affects the "text | date | number | boolean | image | barcode"
        /// listing in messages. The dispatch chains test the values in their own order.
        /// </summary>
        public static readonly string[] Range = { "text", "date", "number", "boolean", "image", "barcode" };
        public const string Name = "type";

        /// <summary>
        /// Wraps the given string in a type attribute without checking it against Range.
        /// </summary>
        public static XAttribute GetAttribute(string type)
        {
            return new XAttribute(Name, type);
        }

        /// <summary>
        /// The type name comes first, and a missing or empty type returns just that one entry. For
        /// "barcode" the names depend on the element's symbol, so BarcodeType receives the element
        /// instead of giving a fixed array.
        /// </summary>
        public static List<string> GetAttributeNames(XElement element)
        {
            List<string> names = new List<string>();
            XAttribute attr = element.Attribute(Name);
            names.Add(Name);
            if (attr != null && !string.IsNullOrEmpty(attr.Value))
            {
                string value = attr.Value;
                if (ValidationUtil.CompareIgnore(value, "text"))
                {
                    names.AddRange(TextType.AttributeNames);
                }
                else if (ValidationUtil.CompareIgnore(value, "number"))
                {
                    names.AddRange(NumberType.AttributeNames);
                }
                else if (ValidationUtil.CompareIgnore(value, "date"))
                {
                    names.AddRange(DateType.AttributeNames);
                }
                else if (ValidationUtil.CompareIgnore(value, "boolean"))
                {
                    names.AddRange(BooleanType.AttributeNames);
                }
                else if (ValidationUtil.CompareIgnore(value, "image"))
                {
                    names.AddRange(ImageType.AttributeNames);
                }
                else if (ValidationUtil.CompareIgnore(value, "barcode"))
                {
                    names.AddRange(BarcodeType.GetAttributeNames(element));
                }
                else
                {
                    // An unknown non-empty type such as "color" throws here, while DoValidation
                    // would report the same element through a message.
                    throw new Exception("Not Found.");
                }
            }
            return names;
        }

        /// <summary>
        /// symbol is used only for "barcode" and is ignored for every other type. An unmatched type
        /// such as "color" yields an empty list.
        /// </summary>
        public static List<XAttribute> CreateDefaultAttributes(string type, string symbol)
        {
            List<XAttribute> attrs = new List<XAttribute>();
            if (ValidationUtil.CompareIgnore(type, "text"))
            {
                attrs.AddRange(TextType.CreateDefaultAttributes());
            }
            else if (ValidationUtil.CompareIgnore(type, "number"))
            {
                attrs.AddRange(NumberType.CreateDefaultAttributes());
            }
            else if (ValidationUtil.CompareIgnore(type, "date"))
            {
                attrs.AddRange(DateType.CreateDefaultAttributes());
            }
            else if (ValidationUtil.CompareIgnore(type, "boolean"))
            {
                attrs.AddRange(BooleanType.CreateDefaultAttributes());
            }
            else if (ValidationUtil.CompareIgnore(type, "image"))
            {
                attrs.AddRange(ImageType.CreateDefaultAttributes());
            }
            else if (ValidationUtil.CompareIgnore(type, "barcode"))
            {
                attrs.AddRange(BarcodeType.CreateAttributes(symbol));
            }
            return attrs;
        }

        /// <summary>
        /// A true IsMissing result gives one message that lists every allowed type; otherwise
        /// validation is handed to the checks of the matching type.
        /// </summary>
        public static List<string> DoValidation(XElement element)
        {
            List<string> messages = new List<string>();
            if (ValidationUtil.IsMissing(element, Name))
            {
                messages.Add(string.Format(Messages.VALIDATION_ERROR_REQUIRED_RANGE, element.Name.LocalName, Name, string.Join(" | ", Range)));
            }
            else {
                XAttribute attr = element.Attribute(Name);
                // If IsMissing returns false but the element has no type attribute, neither branch
                // adds a message.
                if (attr != null)
                {
                    string value = attr.Value;
                    if (ValidationUtil.CompareIgnore(value, "text"))
                    {
                        messages.AddRange(TextType.DoValidation(element));
                    }
                    else if (ValidationUtil.CompareIgnore(value, "number"))
                    {
                        messages.AddRange(NumberType.DoValidation(element));
                    }
                    else if (ValidationUtil.CompareIgnore(value, "date"))
                    {
                        messages.AddRange(DateType.DoValidation(element));
                    }
                    else if (ValidationUtil.CompareIgnore(value, "boolean"))
                    {
                        messages.AddRange(BooleanType.DoValidation(element));
                    }
                    else if (ValidationUtil.CompareIgnore(value, "image"))
                    {
                        messages.AddRange(ImageType.DoValidation(element));
                    }
                    else if (ValidationUtil.CompareIgnore(value, "barcode"))
                    {
                        messages.AddRange(BarcodeType.DoValidation(element));
                    }
                    else
                    {
                        // Only a type value that none of the six tests matches arrives here, for
                        // example "color", and no type-specific checks run in that case.
                        messages.Add(string.Format(Messages.VALIDATION_ERROR_OUT_OF_RANGE_ENUM, element.Name.LocalName, Name, string.Join(" | ", Range)));
                    }
                }
            }
            return messages;
        }

    }
}
