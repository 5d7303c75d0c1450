/*
 * Names the itf barcode symbol, which defines no extra attribute names.
 */
namespace SVFCloud.Excel.Models.Tag.Attribute.Symbol
{
	public static class ITF
	{
		public const string Symbol = "itf";
		public static readonly string[] AttributeNames = { };
	}
}
