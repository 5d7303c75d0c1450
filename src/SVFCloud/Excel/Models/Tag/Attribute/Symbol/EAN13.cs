/*
 * Names the ean13 barcode symbol, which defines no extra attribute names.
 */
namespace SVFCloud.Excel.Models.Tag.Attribute.Symbol
{
	public static class EAN13
	{
		public const string Symbol = "ean13";
		public static readonly string[] AttributeNames = { };
	}
}
