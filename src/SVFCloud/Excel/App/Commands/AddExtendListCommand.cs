/*
 * Adds an extendable list by calling AddList with extend true, which also offers the dialog for
 * building a table with an optional header row.
 */
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Office.Interop.Excel;
using SVFCloud.UI;
using NLog;

using DraveNix.Utilities.Office.Interop.Excel;
using SVFCloud.Excel.Models;
using SVFCloud.Excel.Windows.Forms;

namespace SVFCloud.Excel.App.Commands
{
	public class AddExtendListCommand : AbstractAddListCommand
	{
		#region Protected method

		protected override void DoExecute(Spreadsheet param)
		{
			AddList(param, true);
		}

		#endregion
	}
}
