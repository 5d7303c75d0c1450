/*
 * Checks format strings for number, boolean and date fields and produces their display format.
 * checkFormat splits the format with FormatParser and limits the section count by type: at most
 * three for NUMBER, two for BOOLEAN and one for DATE. It then parses each section and rejects the
 * format if any token is a BRACKET or if parsing throws FormatParseException. STRING and any other
 * type are not valid inputs to either method and raise AssertionError.
 */
using landenex.ooxlib.compat;
using landenex.validator.format;
using landenex.validator.message;
using landenex.validator.landenex;
using landenex.validator.seg;
using System;

namespace landenex.validator.util
{
	/// <summary>
	/// 式スタンプタグの書式文字列ユーティリティ
	/// 
	/// ユーザ定義タグ。
	///  </summary>
	internal sealed class FieldFormatUtil
    {
		/// <summary>
		/// Private so the class is used only through its static members.
		/// </summary>
		private FieldFormatUtil()
		{
		}

		/// <summary>
		/// 値の書式文字列が指定したデータ型と整合するか。
		/// @param dataType データ型
		/// @param format 書式文字列
		/// @return 値の書式文字列が指定したデータ型と整合するか
		///  </summary>
		public static bool checkFormat(DataType dataType, string format)
		{

			// String fields are not handled here, so they fail at once.
			if (dataType == DataType.STRING)
			{
				throw new AssertionError(dataType.ToString());
			}
			else if (dataType == DataType.NUMBER)
			{
				try
				{
					FormatParser fp = new FormatParser();

					string[] fs = fp.split(format, true);
					// More sections than the type allows returns false before any section is
					// parsed.
					if (fs.Length > 3)
					{
						return false;
					}
					foreach (string f in fs)
					{
						FormatToken[] tokens = fp.parse(f);
						foreach (FormatToken token in tokens)
						{
							// A single bracket token in any section makes the whole format
							// invalid.
							if (token.getType() == FormatToken.Type.BRACKET)
							{
								return false;
							}
						}
					}
					return true;
				}
				catch (FormatParseException)
				{
					// A parse failure counts as an invalid format, so checkFormat reports its
					// result as a bool and does not throw for bad text.
					return false;
				}
			}
			else if (dataType == DataType.BOOLEAN)
			{
				try
				{
					FormatParser fp = new FormatParser();
					string[] fs = fp.split(format, true);
					// Boolean formats are allowed up to two sections.
					if (fs.Length > 2)
					{
						return false;
					}
					foreach (string f in fs)
					{
						FormatToken[] tokens = fp.parse(f);
						foreach (FormatToken token in tokens)
						{
							if (token.getType() == FormatToken.Type.BRACKET)
							{
								return false;
							}
						}
					}
					return true;
				}
				catch (FormatParseException)
				{
					return false;
				}
			}
			else if (dataType == DataType.DATE)
			{
				try
				{
					FormatParser fp = new FormatParser();
					string[] fs = fp.split(format, true);
					// Date formats must come back from split as a single section.
					if (fs.Length > 1)
					{
						return false;
					}
					foreach (string f in fs)
					{
						FormatToken[] tokens = fp.parse(f);
						foreach (FormatToken token in tokens)
						{
							if (token.getType() == FormatToken.Type.BRACKET)
							{
								return false;
							}
						}
					}
					return true;
				}
				catch (FormatParseException)
				{
					return false;
				}
			}
			else
			{
				throw new AssertionError(dataType.ToString());
			}
		}


		/// <summary>
		/// 表示用書式文字列を生成する。
		/// @since 1.2
		///  
		/// @param name 項目名
		/// @param dataType データ型
		/// @param format 指定された書式文字列
		/// @return 生成した表示用書式文字列
		///  </summary>
		public static string makeDisplayFormat(string name, DataType dataType, string format)
		{
			// The display format is the given format unchanged for the three supported types.
			switch (dataType)
			{
				case DataType.STRING:
					throw new AssertionError(dataType.ToString());
				case DataType.NUMBER:
					return format;
				case DataType.BOOLEAN:
					return format;
				case DataType.DATE:
					return format;
				default:
					throw new AssertionError(dataType.ToString());
			}
		}
	}
}
