/*
 * Bundles the Word application, window and document that other code acts on, built from whichever
 * of the three is at hand. It also exposes the window's selection and stores an object name in a
 * custom document property, replacing any earlier value.
 */
using System;
using System.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;

using DraveNix.Utilities.Office.Interop.Word;

namespace SVFCloud.Word.Models
{
	public class DocumentContent
	{
		public static DocumentContent Create(Microsoft.Office.Interop.Word.Application application)
		{
			// Returns null when no document is open, so callers must check the result.
			if (application.Documents.Count <= 0)
				return null;

			return new DocumentContent()
			{
				Application = application,
				Window = application.GetActiveWindow(),
				Document = application.ActiveDocument
			};
		}

		public static DocumentContent Create(Microsoft.Office.Interop.Word.Document document)
		{
			return new DocumentContent()
			{
				Application = document.Application,
				Window = document.ActiveWindow,
				Document = document
			};
		}

		public static DocumentContent Create(Microsoft.Office.Interop.Word.Window window)
		{
			return new DocumentContent()
			{
				Application = window.Application,
				Window = window,
				Document = window.Document
			};
		}

		protected DocumentContent()
		{ }

		public Microsoft.Office.Interop.Word.Application Application { get; private set; }
		public Microsoft.Office.Interop.Word.Window Window { get; private set; }
		public Microsoft.Office.Interop.Word.Document Document { get; private set; }

		public Microsoft.Office.Interop.Word.Selection Selection => Window.Selection;

		public void SetSobjectName(string sobjectName)
		{
			WriteDocumentProperty("sobject-name", sobjectName);
		}
		public string GetSobjectName()
		{
			return ReadDocumentProperty("sobject-name");
		}

		/// <summary>
		/// Unlike ReadDocumentProperty, this requires a non-null Document. The old property is
		/// deleted first so the name is replaced rather than added again. The new value is written
		/// as a plain string that is not linked to content.
		/// </summary>
		private void WriteDocumentProperty(string key, string value)
		{
			var custProps = Document.GetCustomDocumentProperties();

			// 既存のプロパティは削除
			if (ReadDocumentProperty(key) != null)
				custProps[key].Delete();

			// プロパティを追加
			custProps.Add(key, false, MsoDocProperties.msoPropertyTypeString, value, Type.Missing);
		}

		/// <summary>
		/// Matches names exactly and returns the first match's value as text. Null means there is
		/// no document, no property collection or no match.
		/// </summary>
		private string ReadDocumentProperty(string propertyName)
		{
			if (Document == null)
				return null;

			var custProps = Document.GetCustomDocumentProperties();
			if (custProps == null)
				return null;

			foreach (Microsoft.Office.Core.DocumentProperty custProp in custProps)
			{
				if (custProp.Name == propertyName)
					return custProp.Value.ToString();
			}
			return null;
		}

		public Range GetSelectedRange()
		{
			return Selection.Range;
		}

		public bool IsSelectionCollapse()
		{
			return Selection.Range.IsCollapse();
		}

		public bool IsDocumentProtected()
		{
			// Any protection type counts, such as read-only or forms-only.
			return Document.ProtectionType != WdProtectionType.wdNoProtection;
		}
	}
}
