/*
 * Puts a default Form tag into the active cell. A cell that already holds an effective tag is
 * refused, and other content is overwritten only after confirmation. Form tags found elsewhere in
 * the sheet are cleared after a second confirmation before the new tag is written.
 */
using System;
using System.Linq;
using SVFCloud.UI;
using NLog;

using DraveNix.Utilities.Office.Interop.Excel;
using SVFCloud.Excel.Models;
using SVFCloud.Excel.Models.Tag;

namespace SVFCloud.Excel.App.Commands
{
	public class AddFormCommand : AbstractChangeItemCommand
	{
		#region Protected method

		protected override void DoExecute(Spreadsheet param)
		{
			if (param.ActiveCell == null)
			{
				MessageBoxService.Alert(Owner, Resources.Messages.DIALOG_TEXT_ERR_NO_RANGE, null, MessageBoxIconType.Warning);
				return;
			}
			string text = param.GetActiveCellValue();
			if (!string.IsNullOrEmpty(text))
			{
				if (ValidationUtil.IsEffectiveTag(text))
				{
					MessageBoxService.Alert(Owner, string.Format(Resources.Messages.DIALOG_TEXT_ERR_CELL_CONTAINS_TAG, "Form"), null, MessageBoxIconType.Error);
					return;
				}
				if (!MessageBoxService.Confirm(Owner, Resources.Messages.DIALOG_TEXT_CONFIRM_CLEAR_DATA))
				{
					return;
				}
			}
			var forms = ValidationUtil.FindFormTags(param);
			// Declining here leaves the sheet untouched, since nothing has been written yet.
			if (forms.Count() > 0)
			{
				if (MessageBoxService.Confirm(Owner, Resources.Messages.DIALOG_TEXT_ALREADY_EXIST_FORM))
				{
					ValidationUtil.ClearCells(forms);
				}
				else
				{
					return;
				}
			}
			param.ActiveCell.Value = FormTag.CreateDefaultTag().ToString();
		}
		#endregion
	}
}
