/*
 * Inserts a List tag into a spreadsheet. AddList asks for a range, can turn it into an Excel
 * table, writes a List tag into the range's first data cell and ties the range to a sheet-local
 * name. If a list already exists, it is found through its name and, after confirmation, cleared
 * before the new one is made. Any Field tags already in the target cell are carried over after the
 * new List tag. Names with the add-in prefix are kept only while the first cell of their range
 * still holds a tag carrying that name; CleanContainerName deletes the others after each write.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Diagnostics.CodeAnalysis;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Office.Interop.Excel;

using NLog;

using DraveNix.Utilities.Office.Interop.Excel;
using DraveNix.Utilities.Windows.Forms;
using SVFCloud.UI;
using SVFCloud.Excel.Models;
using SVFCloud.Excel.Models.Tag;
using SVFCloud.Excel.Windows.Forms;
using DialogResult = System.Windows.Forms.DialogResult;

namespace SVFCloud.Excel.App.Commands
{
	public abstract class AbstractAddListCommand : AbstractChangeItemCommand
	{
		/// <summary>
		/// Prefix of the sheet-local names this add-in makes; the element name of the tag follows
		/// it up to the next underscore.
		/// </summary>
		protected const string NAME_PREFIX = "SVF_";
		protected const string LIST_NAME_PREFIX = NAME_PREFIX + "List_";

		#region Protected method

		/// <summary>
		/// With extend false the chosen range is tagged as given. With extend true an options
		/// dialog also decides whether to build a table and whether its top row is a header.
		/// Cancelling the range input box throws OperationCanceledException out of this method.
		/// </summary>
		protected void AddList(Spreadsheet sheet, bool extend)
		{
			var worksheet = sheet.Worksheet;
			Range listRange = GetListRange(worksheet);
			if (listRange != null)
			{
				if (!MessageBoxService.Confirm(Owner, Resources.Messages.DIALOG_TEXT_ALREADY_EXIST_LIST))
				{
					return;
				}
				// Clearing happens before the new range is asked for, so a later cancel still
				// leaves the old list removed.
				ClearListRange(worksheet, listRange);
				listRange = null;
			}

			bool createTable = false;
			bool useTopRowHeader = false;
			Range range;
			if (extend)
			{
				using (var dialog = new ExtendListOptionForm())
				{
					// Repeats until no table is wanted or the chosen range overlaps no existing
					// table. IsFreeOfTables alerts on an overlap before the range is asked for
					// again.
					do
					{
						range = GetNewListRange(sheet);
						range.Select();

						DialogResult result = dialog.ShowDialog(Owner);
						useTopRowHeader = dialog.UseTopRowHeader;
						if (result == DialogResult.Cancel)
						{
							return;
						}
						// Yes means build a table; any other result that is not Cancel keeps the
						// plain range.
						createTable = (result == DialogResult.Yes);
					} while (createTable && !IsFreeOfTables(range, useTopRowHeader));
				}
			}
			else
			{
				range = GetNewListRange(sheet);
			}

			Range targetCell;
			// With a header row the tag belongs in the first body row, so row 2 is read. A one-row
			// range has no body yet, so there is no old content to keep. MergeArea.GetItem(1)
			// takes the top-left cell of a merged block.
			if (createTable && useTopRowHeader)
			{
				if (range.Rows.Count == 1)
				{
					targetCell = null;
				}
				else
				{
					targetCell = range.GetCell(2, 1).MergeArea.GetItem(1);
				}
			}
			else
			{
				targetCell = range.GetCell(1, 1).MergeArea.GetItem(1);
			}

			// A null target cell or a formula that is not a string leaves value null, so renewTag
			// stays empty.
			string value = targetCell?.GetFormula() as string;
			string renewTag = string.Empty;
			if (!string.IsNullOrEmpty(value))
			{
				try
				{
					renewTag = GetRenewTag(value);
				}
				catch (XmlException)
				{
					// Content that is not plain tag markup is overwritten only once the user
					// agrees; renewTag then stays empty and the old text is lost.
					if (!MessageBoxService.Confirm(Owner, Resources.Messages.DIALOG_TEXT_CONFIRM_CLEAR_DATA))
					{
						return;
					}
				}
			}

			Range dataRange = range;
			if (createTable)
			{
				dataRange = GetDataBodyRange(CreateTableObject(range, useTopRowHeader));
				// Once the table exists the tag goes into its first body cell, which for a header
				// table is row 2 of the chosen range.
				targetCell = dataRange.GetCell(1, 1).MergeArea.GetItem(1);
			}

			if (listRange != null)
			{
				string s = listRange.GetItem(1).Formula;
				if (ValidationUtil.IsEffectiveTag(s))
				{
					s = ValidationUtil.RemoveTag("List", s);
					listRange.GetItem(1).Value = s;
				}
			}

			string extendAttribute = extend ? "true" : "false";
			// The name must exist before the tag is built, because the tag carries the name
			// relative to the sheet, e.g. SVF_List_1 rather than 'Sheet1'!SVF_List_1.
			var containerName = AddContainerName(LIST_NAME_PREFIX, dataRange);
			var list = ListTag.CreateDefaultTag(ToRelativeName(dataRange.Worksheet, containerName), extendAttribute);
			// The new List tag comes first, followed by any whitespace, comments and Field tags
			// kept from the old cell.
			targetCell.Value = list.ToString() +  renewTag;
			// Runs after the tag is written, so the new name already passes IsContainerName and
			// survives, while prefixed names whose cells lost their tag are deleted.
			CleanContainerName(dataRange.Worksheet);

			dataRange.SetActivate();
			dataRange.Select();
		}

		#endregion
		#region Private method

		/// <summary>
		/// Deletes the overlapping table first, then the name, then unmerges and clears the cells,
		/// so no table or name is left on the old area.
		/// </summary>
		private void ClearListRange(Worksheet sheet, Range listRange)
		{
			var table = GetDuplicatedRangeTable(sheet, listRange);
			if (table != null)
			{
				table.Delete();
			}
			listRange.Name.Delete();
			listRange.UnMerge();
			listRange.Clear();
		}

		/// <summary>
		/// Rebuilds the cell's markup without its List element, keeping whitespace-only text,
		/// comments and Field elements in order. Non-whitespace text or any other element throws
		/// XmlException, which AddList treats as content to be cleared.
		/// </summary>
		private string GetRenewTag(string value)
		{
			var sb = new StringBuilder();
			var node = CellTag.CreateCell(value);
			foreach (var n in node.Nodes())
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
					sb.Append(n.ToString());
				}
				if (n.NodeType == XmlNodeType.Comment)
				{
					var comment = n as XComment;
					sb.Append(comment.ToString());
				}
				if (n.NodeType == XmlNodeType.Element)
				{
					var element = n as XElement;
					if (element.Name == "List")
					{
						continue;
					}
					if (element.Name == "Field")
					{
						sb.Append(element.ToString());
					}
					else
					{
						throw new XmlException();
					}
				}
			}
			return sb.ToString();
		}

		private ListObject CreateTableObject(Range range, bool useTopRowHeader)
		{
			// xlYes makes Excel treat the first row of the range as the header row.
			var hasHeaders = (useTopRowHeader) ? XlYesNoGuess.xlYes : XlYesNoGuess.xlNo;
			return range.Worksheet.ListObjects.AddEx(
				SourceType: XlListObjectSourceType.xlSrcRange,
				Source: range,
				XlListObjectHasHeaders: hasHeaders
			);
		}

		/// <summary>
		/// Returns false at the first table whose range intersects the given range, after one
		/// alert.
		/// </summary>
		private bool IsFreeOfTables(Range range, bool useTopRowHeader)
		{
			var sheet = range.Worksheet;
			var app = range.Application;
			var tables = GetSheetListObjects(sheet);
			foreach (var t in tables)
			{
				var cross = app.Intersect(t.Range, range);
				if (cross != null)
				{
					MessageBoxService.Alert(Owner, Resources.Messages.DIALOG_TEXT_ALREADY_EXIST_TABLE);
					return false;
				}
			}
			return true;
		}

		private Range GetNewListRange(Spreadsheet sheet)
		{
			var worksheet = sheet.Worksheet;
			var activeWindow = sheet.ActiveWindow;
			var currentSelection = activeWindow.RangeSelection;
			// The window's current selection is offered as the default answer.
			return RangeInputBox(Resources.Messages.RANGE_INPUTBOX_LABEL, Resources.Messages.RANGE_INPUTBOX_MESSAGE, currentSelection);
		}

		/// <summary>
		/// Asks for one rectangular range on the sheet of the default range and asks again after a
		/// wrong one; cancelling throws OperationCanceledException.
		/// </summary>
		private Range RangeInputBox(string prompt, string title, Range @default)
		{
			while (true)
			{
				var range = @default.Application.InputBoxEx(prompt, title, @default, Type: XlInputType.xlRange) as Range;
				if (range == null)
				{
					throw new OperationCanceledException();
				}
				// Multi-area selections and ranges on another sheet are rejected with an alert,
				// and the box reappears.
				if (range.Areas.Count > 1)
				{
					MessageBoxService.Alert(Owner, Resources.Messages.DIALOG_TEXT_ERR_MULTIPLE_RANGES, null, MessageBoxIconType.Error);
				}
				else if (!ReferenceEquals(range.Worksheet, @default.Worksheet))
				{
					MessageBoxService.Alert(Owner, Resources.Messages.DIALOG_TEXT_ERR_DEFERENT_SHEET, null, MessageBoxIconType.Error);
				}
				else
				{
					return range;
				}
			}
		}

		/// <summary>
		/// Returns the table on the sheet that overlaps the range, or null.
		/// </summary>
		private ListObject GetDuplicatedRangeTable(Worksheet sheet, Range range)
		{
			return GetSheetListObjects(sheet).FirstOrDefault(t => sheet.Application.Intersect(t.Range, range) != null);
		}

		/// <summary>
		/// Looks up the sheet-local name prefix + "1", e.g. SVF_List_1, and points it at the range
		/// by an absolute reference such as ='Sheet1'!$B$2:$D$5. An existing name is reused only
		/// when its cell no longer carries a matching tag; otherwise Names.Add is called with the
		/// same name and reference.
		/// </summary>
		private Name AddContainerName(string prefix, Range range)
		{
			Worksheet worksheet = range.Worksheet;
			var reference = string.Format("={0}!{1}", EscapeSheetName(worksheet.Name), range.GetAddressLocal(XlReferenceType.xlAbsolute, XlReferenceStyle.xlA1));
			string localName = prefix + "1";
			try
			{
				var n = worksheet.Names.Item(localName);
				if (!IsContainerName(n))
				{
					n.RefersTo = reference;
					return n;
				}
			}
			catch (System.Runtime.InteropServices.COMException ex)
			{
				// Only this error code from the lookup falls through to Names.Add; any other COM
				// error propagates.
				if (ex.ErrorCode != -2146827284)
				{
					throw;
				}
			}
			return worksheet.Names.Add(localName, reference);
		}

		private void CleanContainerName(Worksheet worksheet)
		{
			// ToList takes a snapshot first, so deleting names does not disturb the index-based
			// walk over Names.
			foreach (var n in GetSheetReferenceNames(worksheet).ToList())
			{
				if (GetLocalName(n).StartsWith(NAME_PREFIX))
				{
					if (!IsContainerName(n))
					{
						n.Delete();
					}
				}
			}
		}

		private string EscapeSheetName(string name)
		{
			// Quotes the sheet name for a reference and doubles straight and typographic
			// apostrophes: Q's becomes 'Q''s'.
			return "'" + name.Replace("'", "''").Replace("’", "’’") + "'";
		}

		private string UnescapeSheetName(string name)
		{
			// Strips one leading and one trailing quote if present and undoes the doubling: 'Q''s'
			// becomes Q's.
			int start = 0, end = name.Length - 1;
			if (name[0] == '\'') start++;
			if (name[end] == '\'') end--;
			return name.Substring(start, end - start + 1).Replace("''", "'").Replace("’’", "’");
		}

		private string ToRelativeName(Worksheet worksheet, Name name)
		{
			string fullname = name.Name;
			if (worksheet != null)
			{
				// The last '!' separates scope from name, since a quoted sheet name may itself
				// contain '!'. For 'Q''s'!SVF_List_1 on sheet Q's, only SVF_List_1 is returned.
				int i = fullname.LastIndexOf('!');
				if (i < 0)
				{
					return fullname;
				}
				string scope = fullname.Substring(0, i);
				string localName = fullname.Substring(i + 1);
				if (UnescapeSheetName(scope) == worksheet.Name)
				{
					return localName;
				}
			}
			return fullname;
		}

		private string GetLocalName(Name name)
		{
			// Sheet-scoped names give the part after '!'; workbook-scoped names are returned
			// whole.
			var split = name.Name.Split('!');
			if (split.Length == 1)
			{
				return split[0];
			}
			return split[1];
		}

		/// <summary>
		/// Returns the range of the first name on this sheet that IsListName accepts, or null when
		/// the sheet has no list.
		/// </summary>
		private Range GetListRange(Worksheet worksheet)
		{
			foreach (var n in GetSheetReferenceNames(worksheet))
			{
				if (IsListName(n))
				{
					return n.RefersToRange;
				}
			}
			return null;
		}

		private Range GetDataBodyRange(ListObject tableObject)
		{
			if (tableObject.DataBodyRange != null)
			{
				return tableObject.DataBodyRange;
			}
			// A table with no body rows has a null DataBodyRange, so the rows below the first row
			// of the table range are used instead.
			return tableObject.Range.Offset[1].Resize[tableObject.Range.Rows.Count - 1];
		}

		private bool IsListName(Name name)
		{
			// A name counts as a list only if it has the list prefix and the first cell of its
			// range holds a List element whose name attribute equals the name's local part.
			var localName = GetLocalName(name);
			if (!localName.StartsWith(LIST_NAME_PREFIX))
			{
				return false;
			}
			var value = name.RefersToRange.GetItem(1).GetValue() as string;
			if (string.IsNullOrEmpty(value))
			{
				return false;
			}
			return GetDocumentFragment(value).SelectNodes("/List")
				.Cast<XmlElement>()
				.Where(e => e.GetAttribute("name") == localName)
				.Any();
		}

		private bool IsContainerName(Name name)
		{
			string localName = GetLocalName(name);
			if (!localName.StartsWith(NAME_PREFIX))
			{
				return false;
			}
			var value = name.RefersToRange.GetItem(1).GetValue() as string;
			if (string.IsNullOrEmpty(value))
			{
				return false;
			}
			// SVF_List_1 splits into List and 1; the first part is the element name searched for
			// in the cell.
			var names = localName.Substring(NAME_PREFIX.Length).Split('_');
			if (names.Length == 0)
			{
				return false;
			}
			return GetDocumentFragment(value).SelectNodes($"/{names[0]}")
				.Cast<XmlElement>()
				.Where(e => e.GetAttribute("name") == localName)
				.Any();
		}

		private IEnumerable<Name> GetSheetReferenceNames(Worksheet worksheet)
		{
			Names names = worksheet.Names;
			// Names is 1-based, and its count is read once before the loop.
			for (int i = 1, count = names.Count; i <= count; i++)
			{
				var name = names.Item(i);
				Range range = null;
				try
				{
					range = name.RefersToRange;
				}
				catch (Exception ex)
				{
					// 不正な定義の名前は VBA でも例外となるので無視する．
				}
				// Only names whose range lies on this same worksheet are yielded; names whose
				// reference could not be resolved were skipped above.
				if (range != null && range.Worksheet == worksheet)
				{
					yield return name;
				}
			}
		}

		private IEnumerable<ListObject> GetSheetListObjects(Worksheet worksheet)
		{
			foreach (ListObject t in worksheet.ListObjects)
			{
				yield return t;
			}
		}

		[SuppressMessage("Microsoft.Usage", "CA2202:オブジェクトを複数回破棄しない")]
		private XmlDocumentFragment GetDocumentFragment(string text)
		{
			if (string.IsNullOrWhiteSpace(text))
			{
				return null;
			}
			// Wrapping the text in a root element lets a cell hold several top-level tags and
			// still parse as one document. With namespaces off, prefixed names parse without
			// declarations.
			using (var stringReader = new StringReader("<root>" + text + "</root>"))
			using (var reader = new XmlTextReader(stringReader))
			{
				reader.Namespaces = false;
				var document = new XmlDocument();
				var fragment = document.CreateDocumentFragment();
				try
				{
					document.Load(reader);
					var node = document.DocumentElement;
					// Moving the first child each time empties the root into the fragment one node
					// at a time.
					while (node.FirstChild != null)
					{
						fragment.AppendChild(node.FirstChild);
					}
				}
				catch (XmlException)
				{
					// Text that is not well-formed becomes one text node, so the callers' XPath
					// queries find no elements and return false.
					fragment.AppendChild(document.CreateTextNode(text));
				}
				return fragment;
			}
		}

		#endregion
	}
}
