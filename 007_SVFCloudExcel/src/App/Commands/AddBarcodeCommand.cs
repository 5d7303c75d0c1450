using SVFCloud.Core.Utilities;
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
		#region Protected method

		protected override void DoExecute(Spreadsheet param)
		{
			AddItem(param, "barcode", Symbol);
		}

		#endregion
	}
}
