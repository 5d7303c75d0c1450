/*
 * Culture-independent ASCII case helpers: upper and lower shift only the letters A–Z and a–z by
 * the fixed 32-code gap and copy every other character, and equalsIgnoreCase compares by the same
 * rule. NexProperties uses them for selectors, hex bytes and boolean words.
 */
using Runtime = System.Runtime;
using StringWriter = System.IO.StringWriter;
using StringBuilder = System.Text.StringBuilder;

using Collections = System.Collections;

namespace landenex.validator.landenex
{
	public sealed class Std
	{
		private Std()
		{
		}

		/// <summary>
		/// Returns uppercased <paramref name="s"/>. Ignoring locale.
		/// </summary>
		public static string upper(string s)
		{
			int len = s.Length;
			StringBuilder sb = new StringBuilder(len);
			for (int i = 0;i < len;i++)
			{
				char ch = s[i];
				if ('a' <= ch && ch <= 'z')
				{
					sb.Append((char)(ch - ('a' - 'A')));
				}
				else
				{
					sb.Append(ch);
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Returns lowercased <paramref name="s"/>. Ignoring locale.
		/// </summary>
		public static string lower(string s)
		{
			int len = s.Length;
			StringBuilder sb = new StringBuilder(len);
			for (int i = 0;i < len;i++)
			{
				char ch = s[i];
				if ('A' <= ch && ch <= 'Z')
				{
					sb.Append((char)(ch + ('a' - 'A')));
				}
				else
				{
					sb.Append(ch);
				}
			}
			return sb.ToString();
		}

		// CAUTION : string#equalsIgnoreCase dont consider Turkish-i-behavior.
		public static bool equalsIgnoreCase(string s1, string s2)
		{
			// Two nulls or equal strings match and one null does not; otherwise lengths must agree
			// and each differing pair must be one ASCII letter in opposite cases, so "True" equals
			// "tRUE" but any other difference fails.
			if (s1 == s2)
			{
				return true;
			}
			if (s1 == null || s2 == null)
			{
				return false;
			}
			if (s1.Length != s2.Length)
			{
				return false;
			}
			int len = s1.Length;
			for (int i = 0;i < len;i++)
			{
				char ch1 = s1[i];
				char ch2 = s2[i];
				if (ch1 != ch2)
				{
					if ('A' <= ch1 && ch1 <= 'Z')
					{
						if (ch1 + ('a' - 'A') != ch2)
						{
							return false;
						}
					}
					else if ('a' <= ch1 && ch1 <= 'z')
					{
						if (ch1 - ('a' - 'A') != ch2)
						{
							return false;
						}
					}
					else
					{
						return false;
					}
				}
			}
			return true;
		}
	}
}
