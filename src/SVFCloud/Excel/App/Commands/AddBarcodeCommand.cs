using SVFCloud.UI;
using NLog;

using DraveNix.Utilities.Office.Interop.Excel;
using SVFCloud.Excel.Models;

namespace SVFCloud.Excel.App.Commands
{
	/// <summary>
	/// Writes a barcode field tag into the active cell using Symbol.
	/// </summary>
	public class AddBarcodeCommand : AbstractChangeItemCommand
	{
		/// <summary>
		/// The barcode symbol written to the tag, e.g. "ean13" or "qr_model2".
		/// </summary>
		public string Symbol { get; set; }

		#region Protected method

		protected override void DoExecute(Spreadsheet param)
		{
			AddItem(param, "barcode", Symbol);
		}

		#endregion
	}
}
