/*
 * Shared base for commands that edit tags in the active spreadsheet. BeforeExecute stops on a
 * missing document, or on a sheet that fails the readiness, protection or edit-mode checks, by
 * showing an alert and throwing OperationCanceledException. AfterExecute reactivates the
 * worksheet. AddItem writes or replaces a Field tag in the active cell while keeping any List tag,
 * comments and whitespace already there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SVFCloud.UI;
using System.Xml;
using System.Xml.Linq;
using Microsoft.Office.Interop.Excel;
using NLog;

using DraveNix.Utilities.Office.Interop.Excel;
using SVFCloud.Excel.Models;
using SVFCloud.Excel.Models.Tag;

namespace SVFCloud.Excel.App.Commands
{
	public abstract class AbstractChangeItemCommand : AbstractItemCommand<Spreadsheet>
	{
		#region Override method

		/// <summary>
		/// Always reports success, and ShowLoginContinue below does nothing.
		/// </summary>
		protected override bool Login()
		{
			return true;
		}
		protected override void ShowLoginContinue()
		{
			// 何もしない．
		}

		protected override void BeforeExecute(Spreadsheet param)
		{
			if (param is null)
			{
				MessageBoxService.Alert(Owner, Resources.Messages.DIALOG_TEXT_NO_DOCUMENT, null, MessageBoxIconType.Error);
				throw new OperationCanceledException();
			}
			// The checks run in this order and the first non-null message is shown; later checks
			// are skipped.
			string message = CheckReady(param) ?? CheckProtectedBook(param) ?? CheckEditMode(param);
			if (message != null)
			{
				MessageBoxService.Alert(Owner, message, null, MessageBoxIconType.Error);
				throw new OperationCanceledException();
			}
			base.BeforeExecute(param);
		}

		protected override void AfterExecute(Spreadsheet param)
		{
			base.AfterExecute(param);
			param.Worksheet.SetActivate();
		}

		#endregion
		#region Protected static method

		/// <summary>
		/// Each Field element in the cell is rebuilt with the new type and symbol, keeping its
		/// common attributes, while List elements, comments and whitespace pass through. If no
		/// Field was present, a new empty one is appended, so a cell holding only a List tag ends
		/// with that tag followed by the new Field tag.
		/// </summary>
		protected void AddItem(Spreadsheet sheet, string type, string symbol = "")
		{
			Range currentCell = sheet.ActiveCell;
			if (currentCell == null)
			{
				MessageBoxService.Alert(Owner, Resources.Messages.DIALOG_TEXT_ERR_NO_RANGE, null, MessageBoxIconType.Warning);
				return;
			}
			var cellText = new StringBuilder();
			bool result = false;
			// A CountA of zero means the cell is blank, which skips parsing and just writes a new
			// Field tag.
			bool empty = (currentCell.Application.WorksheetFunction.CountA(currentCell) == 0);

			if (!empty)
			{
				try
				{
					var cellTag = CellTag.CreateCell(sheet.GetActiveCellValue());
					foreach (var n in cellTag.Nodes())
					{
						if (n.NodeType == XmlNodeType.Text)
						{
							string text = (n as XText).ToString();
							for (int i = 0; i < text.Length; i++)
							{
								if (text[i] != ' ' && text[i] != '\r' && text[i] != '\n' && text[i] != '\t')
								{
									throw new XmlException();
								}
							}
							cellText.Append(n.ToString());
						}
						else if (n.NodeType == XmlNodeType.Element)
						{
							var element = n as XElement;
							var name = element.Name.LocalName;
							switch (name)
							{
								case "List":
									cellText.Append(element.ToString());
									break;

								case "Field":
									cellText.Append(FieldTag.CreateTagPreservingCommonAttributes(element, type, symbol).ToString());
									result = true;
									break;

								default:
									throw new XmlException();
							}
						}
						else if (n.NodeType == XmlNodeType.Comment)
						{
							cellText.Append(n.ToString());
						}
						else
						{
							throw new XmlException();
						}
					}
				}
				catch (XmlException)
				{
					// Unparseable markup, non-whitespace text or unknown nodes are overwritten
					// only after the user agrees; the whole content is then replaced by one new
					// Field tag.
					if (!MessageBoxService.Confirm(Owner, Resources.Messages.DIALOG_TEXT_CONFIRM_CLEAR_DATA))
					{
						return;
					}
					cellText.Clear();
					cellText.Append(FieldTag.CreateTag(string.Empty, type, symbol, string.Empty));
					result = true;
				}
			}

			if (!result)
			{
				cellText.Append(FieldTag.CreateTag(String.Empty, type, symbol, String.Empty));
			}

			currentCell.Value = cellText.ToString();
		}
		#endregion
	}
}
