/*
 * Names the codabar barcode symbol, which defines no extra attribute names.
 */
namespace SVFCloud.Excel.Models.Tag.Attribute.Symbol
{
	public static class CODABAR
	{
		public const string Symbol = "codabar";
		public static readonly string[] AttributeNames = { };
	}
}
