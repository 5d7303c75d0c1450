/*
 * Names the ean8 barcode symbol, which defines no extra attribute names.
 */
namespace SVFCloud.Excel.Models.Tag.Attribute.Symbol
{
	public static class EAN8
	{
		public const string Symbol = "ean8";
		public static readonly string[] AttributeNames = { };
	}
}
