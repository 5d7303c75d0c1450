/*
 * Names the code39 barcode symbol, which defines no extra attribute names.
 */
namespace SVFCloud.Excel.Models.Tag.Attribute.Symbol
{
	public static class CODE39
	{
		public const string Symbol = "code39";
		public static readonly string[] AttributeNames = { };
	}
}
