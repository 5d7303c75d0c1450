using System;
using Microsoft.Office.Interop.Excel;

using DraveNix.Utilities.Office.Core;
using DraveNix.Utilities.Office.Interop.Excel;

namespace SVFCloud.Excel.Models
{
	/// <summary>
	/// The worksheet a command works on, with its workbook, window and application; the Excel twin
	/// of the Word add-in's DocumentContent.
	/// </summary>
	public class Spreadsheet
	{
		/// <summary>
		/// Returns null when no workbook is open or the active sheet is not a worksheet.
		/// </summary>
		public static Spreadsheet Create(Microsoft.Office.Interop.Excel.Application application)
		{
			var workbook = application.ActiveWorkbook;
			if (workbook == null)
				return null;

			var worksheet = WorksheetExtensions.ToWorksheet(workbook.ActiveSheet);
			if (worksheet == null)
				return null;

			return new Spreadsheet()
			{
				Application = application,
				Workbook = workbook,
				Worksheet = worksheet,
				ActiveWindow = application.ActiveWindow
			};
		}

		protected Spreadsheet()
		{ }

		public Microsoft.Office.Interop.Excel.Application Application { get; private set; }
		public Workbook Workbook { get; private set; }
		public Worksheet Worksheet { get; private set; }
		public Window ActiveWindow { get; private set; }

		/// <summary>
		/// The active cell of the window, or null when the selection is not a range (e.g. a shape).
		/// </summary>
		public Range ActiveCell => ActiveWindow?.ActiveCell;

		public string GetActiveCellValue()
		{
			return ActiveCell?.GetFormula() as string;
		}

		/// <summary>
		/// The record type name is kept in a custom document property so it stays with the saved
		/// file.
		/// </summary>
		public void SetSobjectName(string sobjectName)
		{
			var custProps = DocumentPropertiesExtensions.Wrap(Workbook.CustomDocumentProperties);

			// 既存のプロパティは削除
			if (GetSobjectName() != null)
				custProps["sobject-name"].Delete();

			// プロパティを追加
			custProps.Add("sobject-name", false, Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeString, sobjectName, Type.Missing);
		}

		public string GetSobjectName()
		{
			var custProps = DocumentPropertiesExtensions.Wrap(Workbook.CustomDocumentProperties);
			if (custProps == null)
				return null;

			foreach (var custProp in custProps.ToEnumerable())
			{
				if (custProp.Name == "sobject-name")
					return custProp.Value?.ToString();
			}
			return null;
		}

		/// <summary>
		/// Excel is not ready while a cell is being edited.
		/// </summary>
		public bool IsInEditMode()
		{
			return !Application.Ready;
		}

		public Range GetCell(int row, int col)
		{
			return Worksheet.GetCell(row, col);
		}

		public void SetCellValue(int row, int col, string value)
		{
			GetCell(row, col).Value = value;
		}
	}
}
