/*
 * Builds and validates "Field" XML elements whose attributes come from the name, type and value
 * attribute helpers plus whatever extra attributes TypeAttr supplies for the chosen type and
 * symbol. Both creation methods add name, type and value first and then the type-specific
 * defaults. The conversion method reuses the default builder and copies shared attribute values
 * across. Validation gathers error strings from each attribute helper and from an
 * unknown-attribute check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using SVFCloud.Excel.Models.Tag.Attribute;

namespace SVFCloud.Excel.Models.Tag
{
    public static class FieldTag
    {
        public const string Name = "Field";
        public static readonly string[] AttributeNames = new[] { "name", "type", "value" };

        public static XElement CreateDefaultTag(string nameValue, string type = null, string symbol = null)
        {
            var el = new XElement(Name);
            el.Add(NameAttr.CreateAttribute(nameValue));
            el.Add(TypeAttr.GetAttribute(type));
            el.Add(ValueAttr.CreateAttribute(""));

            foreach (var attr in TypeAttr.CreateDefaultAttributes(type, symbol))
            {
                el.Add(attr);
            }

            return el;
        }

        public static XElement CreateTag(string name, string type, string symbol, string value)
        {
            var el = new XElement(Name);
            el.Add(NameAttr.CreateAttribute(name));
            el.Add(TypeAttr.GetAttribute(type));
            el.Add(ValueAttr.CreateAttribute(value));

            foreach (var attr in TypeAttr.CreateDefaultAttributes(type, symbol))
            {
                el.Add(attr);
            }

            return el;
        }

        /// <summary>
        /// Builds a fresh default Field for the new type and symbol with an empty name, then copies
        /// each old attribute value whose name also exists on the new element, so attributes the
        /// new type lacks are dropped. Type and symbol always come from the arguments, and the
        /// caller's exclusion list itself gains "type" and "symbol".
        /// </summary>
        public static XElement CreateTagPreservingCommonAttributes(XElement oldField, string newFieldType, string newFieldSymbol, IList<string> excludeAttributes = null)
        {
            if (excludeAttributes == null)
            {
                excludeAttributes = new List<string>();
            }
            excludeAttributes.Add("type");
            excludeAttributes.Add("symbol");
            var newField = CreateDefaultTag("", newFieldType, newFieldSymbol);
            foreach (var attr in oldField.Attributes())
            {
                var n = attr.Name.LocalName;
                if (!excludeAttributes.Contains(n) && newField.Attribute(n) != null)
                {
                    newField.Attribute(n).Value = attr.Value;
                }
            }
            return newField;
        }

        public static List<string> DoValidation(XElement element)
        {
            var errorList = new List<string>();
            errorList.AddRange(NameAttr.DoValidation(element));
            errorList.AddRange(ValueAttr.DoValidation(element));
            errorList.AddRange(TypeAttr.DoValidation(element));
            var specifiedAttributeNames = new List<string> { "name", "value" };
            // If TypeAttr.GetAttributeNames or the unknown-attribute check throws, the exception
            // is swallowed and only the errors already collected above are returned.
            try
            {
                specifiedAttributeNames.AddRange(TypeAttr.GetAttributeNames(element));
                errorList.AddRange(ValidationUtil.UnknownAttributeCheck(element, specifiedAttributeNames.ToArray()));
            }
            catch { }
            return errorList;
        }
    }
}
