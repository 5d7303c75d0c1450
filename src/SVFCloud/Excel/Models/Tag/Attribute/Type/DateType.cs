/*
 * Describes the date tag type through its sortKey and sortOrder attribute names and their
 * defaults, sort key "0" in ascending order. Validation adds the sort key messages first, then the
 * sort order messages.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace SVFCloud.Excel.Models.Tag.Attribute.Type
{
	public static class DateType
	{
		public static readonly string[] AttributeNames = { "sortKey", "sortOrder" };
		public const string Type = "date";

		public static List<XAttribute> CreateDefaultAttributes()
		{
			return new List<XAttribute>() {
				SortKeyAttr.CreateAttribute("0"),
				SortOrderAttr.CreateAttribute("ascending")
			};
		}

		public static List<string> DoValidation(XElement element)
		{
			var msgs = new List<string>();

			msgs.AddRange(SortKeyAttr.DoValidation(element));
			msgs.AddRange(SortOrderAttr.DoValidation(element));

			return msgs;
		}
	}
}
