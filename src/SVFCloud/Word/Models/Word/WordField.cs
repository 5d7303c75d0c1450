/*
 * Writes and reads Word field codes of the form " TYPE argument ". WordField inserts or rewrites a
 * field by typing its type and its escaped WordText into the code. WordFieldParser takes the first
 * word as the type and reads one argument. GetEscapeText and ReadEscapedText follow the same
 * quoting: a backslash escapes '"' and '\', and quotes wrap text that contains whitespace.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

using Microsoft.Office.Interop.Word;
using DraveNix.Utilities.Office.Interop.Word;

namespace SVFCloud.Word.Models.Word
{
	public class WordField
	{
		public string Type { get; set; }
		public WordText Text { get; set; }

		public Microsoft.Office.Interop.Word.Field Field { get; set; }

		public void Add(Selection selection)
		{
			try
			{
				Field = selection.Fields.AddEx(selection.Range, WdFieldType.wdFieldEmpty);
			}
			catch (COMException ex)
			{
				// This one COM error code becomes a WordFieldEditException with a user message.
				// Other COM errors are rethrown unchanged.
				if (ex.ErrorCode == unchecked((int)0x800A11FD))
					throw new WordFieldEditException(Resources.Messages.ITEM_TEXT_ADD_FIELD_REJECT, ex);
				else
					throw;
			}
			Edit(selection);
		}

		/// <summary>
		/// Requires Field to be set. Codes are shown so that typed text lands in the field code.
		/// For example, Type "MERGEFIELD" with the text "Customer Name" gives ' MERGEFIELD
		/// "Customer Name" '. ShowCodes is restored even if typing fails, and Update runs only on
		/// success.
		/// </summary>
		public void Edit(Selection selection)
		{
			var field = this.Field ?? throw new InvalidOperationException("Field is null");
			var origShowCodes = field.ShowCodes;
			try
			{
				field.ShowCodes = true;
				ClearCode(selection, field);

				selection.TypeText(" ");
				if (Type != null)
				{
					selection.TypeText(Type);
					selection.TypeText(" ");
				}
				if (Text != null)
				{
					Text.Add(selection);
					selection.TypeText(" ");
				}
			}
			finally
			{
				field.ShowCodes = origShowCodes;
			}
			field.Update();

			// Collapses the selection at the end of this range, so further typing starts there.
			var range = field.GetOuterRange();
			selection.SetRange(range.End, range.End);
		}

		protected void ClearCode(Selection selection, Field field)
		{
			// The code range is re-read after clearing, and the selection collapsed at its end
			// becomes the insertion point.
			field.Code.Text = "";
			var range = field.Code;
			selection.SetRange(range.End, range.End);
		}
	}

	public class WordFieldParser
	{
		public WordField Parse(Field field)
		{
			// Null and empty fields give null. A code that contains nested fields throws.
			if (field == null)
				return null;

			if (field.Type == WdFieldType.wdFieldEmpty)
				return null;

			var range = field.Code;
			if (range.Fields.Count > 0)
				throw new WordFieldParseException(Resources.Messages.ITEM_TEXT_PARSE_INCLUDE_FIELD);

			var text = range.Text;
			var start = SkipWhiteSpace(text);
			var end = NextWhiteSpace(text, start);
			var type = text.Substring(start, end - start);

			start = end = SkipWhiteSpace(text, end);
			// Only the first argument is read, and anything after it, such as switches, is
			// ignored. For ' MERGEFIELD "A \"B\"" ', Type is MERGEFIELD and Value is A "B".
			var enteredText = ReadEscapedText(text, ref end);
			var wordText = new WordText() { Value = enteredText };

			return new WordField()
			{
				Field = field,
				Type = type,
				Text = wordText
			};
		}

		protected int SkipWhiteSpace(string text, int start = 0)
		{
			for (var i = start; i < text.Length; i++)
			{
				if (!Char.IsWhiteSpace(text, i))
					return i;
			}
			return text.Length;
		}

		protected int NextWhiteSpace(string text, int start = 0)
		{
			for (var i = start; i < text.Length; i++)
			{
				if (Char.IsWhiteSpace(text, i))
					return i;
			}
			return text.Length;
		}

		/// <summary>
		/// Returns the argument that starts at pos and moves pos past it: to the whitespace that
		/// ends an unquoted word, or just past the closing quote. An opening quote is recognized
		/// only at pos, and a later unquoted '"' is literal. An unclosed quote reads to the end.
		/// </summary>
		protected string ReadEscapedText(string text, ref int pos)
		{
			var hasQuote = false;
			var skip = false;
			var buffer = new StringBuilder();
			for (var i = pos; i < text.Length; i++)
			{
				var c = text[i];
				if (skip)
				{
					buffer.Append(c);
					skip = false;
					continue;
				}

				if (!hasQuote && Char.IsWhiteSpace(c))
				{
					pos = i;
					return buffer.ToString();
				}

				switch (c)
				{
					case '"':
						if (i == pos)
						{
							hasQuote = true;
							continue;
						}
						else if (hasQuote)
						{
							pos = i + 1;
							return buffer.ToString();
						}
						buffer.Append(c);
						continue;

					case '\\':
						skip = true;
						break;

					default:
						buffer.Append(c);
						break;
				}
			}
			pos = text.Length;
			return buffer.ToString();
		}
	}

	public class WordText
	{
		public virtual string Value { get; set; }

		public virtual string GetEscapeText()
		{
			var value = this.Value;
			if (string.IsNullOrEmpty(value))
				return null;

			var hasWhiteSpace = false;
			var buffer = new StringBuilder();
			foreach (var c in value)
			{
				if (char.IsWhiteSpace(c))
					hasWhiteSpace = true;
				if (c == '"' || c == '\\')
					buffer.Append('\\');
				buffer.Append(c);
			}

			if (hasWhiteSpace)
				return $"\"{buffer.ToString()}\"";
			else
				return buffer.ToString();
		}

		public object Add(Selection selection)
		{
			var text = GetEscapeText();
			selection.TypeText(text);
			return text;
		}
	}
}
