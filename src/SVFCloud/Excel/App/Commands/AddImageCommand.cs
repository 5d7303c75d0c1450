/*
 * Adds or retypes a Field tag of type image in the active cell through AddItem.
 */
using SVFCloud.UI;
using NLog;

using DraveNix.Utilities.Office.Interop.Excel;
using SVFCloud.Excel.Models;

namespace SVFCloud.Excel.App.Commands
{
	public class AddImageCommand : AbstractChangeItemCommand
	{
		#region Protected method

		protected override void DoExecute(Spreadsheet param)
		{
			AddItem(param, "image");
		}
		#endregion


	}
}
