/*
 * Names the qr_model2 symbol and its two attribute names, and builds their default XML attributes:
 * error correction level "h" and version "0".
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace SVFCloud.Excel.Models.Tag.Attribute.Symbol
{
	public static class QR_MODEL2
	{
		public const string Symbol = "qr_model2";
		public static readonly string[] AttributeNames = new string[] { "qrErrorCorrectionLevel", "qrVersion" };

		public static List<XAttribute> CreateDefaultAttributes()
		{
			return new List<XAttribute>() {
				QrErrorCorrectionLevelAttr.CreateAttribute("h"),
				QrVersionAttr.CreateAttribute("0")
			};
		}
	}
}
