/*
 * Describes the boolean field type, which carries only a sort key and a sort order. It creates
 * them with values "0" and "ascending", lists their names, and concatenates their validation
 * messages with the sort key first.
 */
using SVFCloud.Excel.Resources;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace SVFCloud.Excel.Models.Tag.Attribute.Type
{
    public static class BooleanType
    {
        public const string Type = "boolean";
        public static List<XAttribute> CreateDefaultAttributes()
        {
            List<XAttribute> attrs = new List<XAttribute>();
            attrs.Add(SortKeyAttr.CreateAttribute("0")); attrs.Add(SortOrderAttr.CreateAttribute("ascending"));
            return attrs;
        }
        /// <summary>
        /// These are the same two names, in the same order, as the attributes
        /// CreateDefaultAttributes produces.
        /// </summary>
        public static readonly string[] AttributeNames = { SortKeyAttr.Name, SortOrderAttr.Name };

        public static List<string> DoValidation(XElement element)
        {
            List<string> messages = new List<string>();
            messages.AddRange(SortKeyAttr.DoValidation(element));
            messages.AddRange(SortOrderAttr.DoValidation(element));
            return messages;
        }

    }
}
