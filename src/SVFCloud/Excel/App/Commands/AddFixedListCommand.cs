/*
 * Adds a fixed list by calling AddList with extend false, so the chosen range is tagged directly
 * with no table.
 */
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Office.Interop.Excel;
using SVFCloud.UI;
using NLog;

using DraveNix.Utilities.Office.Interop.Excel;
using SVFCloud.Excel.Models;

namespace SVFCloud.Excel.App.Commands
{
	public class AddFixedListCommand : AbstractAddListCommand
	{
		#region Protected method

		protected override void DoExecute(Spreadsheet param)
		{
			AddList(param, false);
		}
		#endregion
	}
}
