/*
 * Creates and validates "Form" XML elements that carry a single linkSheet attribute, which starts
 * empty. Validation checks linkSheet against the given spreadsheet and reports any attribute not
 * listed in AttributeNames.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using SVFCloud.Excel.Models.Tag.Attribute;

namespace SVFCloud.Excel.Models.Tag
{
    public static class FormTag
    {
        public const string Name = "Form";
        public static readonly string[] AttributeNames = new[] { "linkSheet" };

        public static XElement CreateDefaultTag()
        {
            return new XElement(Name, LinkSheetAttr.CreateAttribute(""));
        }

        public static List<string> DoValidation(XElement element, Spreadsheet ss)
        {
            var errorList = new List<string>();
            errorList.AddRange(LinkSheetAttr.DoValidation(element, ss));
            errorList.AddRange(ValidationUtil.UnknownAttributeCheck(element, AttributeNames));
            return errorList;
        }
    }
}
