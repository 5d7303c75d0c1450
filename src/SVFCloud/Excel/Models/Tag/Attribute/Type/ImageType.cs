/*
 * Describes the image tag type through four layout attributes. The defaults are uniform stretch,
 * 10% padding, middle vertical alignment and center horizontal alignment. Validation collects the
 * messages from each attribute's own check.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace SVFCloud.Excel.Models.Tag.Attribute.Type
{
	public static class ImageType
	{
		public static readonly string[] AttributeNames = { "stretch", "padding", "verticalAlign", "horizontalAlign" };
		public const string Type = "image";
		private static readonly string[] fit = new string[] { "0", "1" };

		public static List<XAttribute> CreateDefaultAttributes()
		{
			return new List<XAttribute>() {
				StretchAttr.CreateAttribute("uniform"),
				PaddingAttr.CreateAttribute("10%"),
				VerticalAlignAttr.CreateAttribute("middle"),
				HorizontalAlignAttr.CreateAttribute("center")
			};
		}

		/// <summary>
		/// All four checks run in this order and their messages are appended one after another, so
		/// a failing check never stops the checks that follow.
		/// </summary>
		public static List<string> DoValidation(XElement element)
		{
			var msgs = new List<string>();

			msgs.AddRange(StretchAttr.DoValidation(element));
			msgs.AddRange(PaddingAttr.DoValidation(element));
			msgs.AddRange(VerticalAlignAttr.DoValidation(element));
			msgs.AddRange(HorizontalAlignAttr.DoValidation(element));

			return msgs;
		}
	}
}
