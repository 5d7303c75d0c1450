/*
 * Holds key/value settings in insertion order and reads them from a line-based text format with
 * '=' separators, '#' comment lines and backslash continuation lines. load keeps blank and comment
 * lines as synthetic "#LINEn" entries so the layout survives, and callers that want only real
 * settings call removeFormatEntries. Typed getters fetch the stored string, split it into tokens
 * when an array is asked for, and parse it, returning the default when nothing is stored. The
 * nested LocaleView pulls a locale's properties from a pluggable loader once and stores them under
 * "key[locale]" keys in this same map, while SelectorView builds and inspects "key?selector" keys.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Globalization;

namespace landenex.validator.landenex
{
	using global::landenex.ooxlib.compat;

	/// <summary>
	/// Extends the map directly, so locale and selector variants live beside plain keys and every
	/// enumeration of the map sees all of them together.
	/// </summary>
	public sealed class NexProperties : LinkedHashMap<string, object>, ICloneable
	{
		// Properties format utilities.
		public enum FailSafe
		{
			IGNORE,
			STRING
		}

		/// <summary>
		/// Supplies the properties for one locale on demand; a null return is accepted, and the
		/// locale is still marked as loaded.
		/// </summary>
		public interface LocalePropertiesLoader
		{
			NexProperties loadProperties(Locale locale);
		}

		// NexProperties format definitions.

		public const string CRLF = "\r\n";

		public const char ESCAPE = '\\';

		public const char EQUAL = '=';

		public const char COMMENTER = '#';

		// Begin - End of locale selector.
		public const string LOCALER = "[]";

		/// <summary>
		/// Separates a key from its selector, as in "size?large"; see SelectorView.
		/// </summary>
		public const char SELECTOR = '?';

		// Internal constants.
		public const string FORMAT_KEY_PREFIX = "#LINE";

		public const string KEY_ESCAPE_TABLE = @"\=#"; // escaping (backslash)=(equal)#

		private static readonly bool SUPPORT_KEY_ESCAPE = false;

		public const string LINE_BREAKER = @"\";

		/// <summary>
		/// Used by the locale and selector array overloads that take no delimiter; it matches the
		/// optional default of the plain array getters.
		/// </summary>
		public const string DEFAULT_ARRAY_DELIMITER = ",";

		private const bool SUPPORT_LINE_BREAK = true;

		// Loaded locales.
		private readonly LocaleView localeView;

		/// <summary>
		/// Private so instances come only from createInstance or Clone; the LocaleView is bound to
		/// this map for its whole life.
		/// </summary>
		private NexProperties()
		{
			localeView = new LocaleView(this);
		}

		/// <summary>
		/// Creates a copy, including localePropertiesLoader and loadedLocales.
		/// </summary>
		// Overrides.
		public Object Clone()
		{
			NexProperties copy = new NexProperties();
			// The loader is set before the entries are copied because setLoader clears every key
			// ending in ']'; in the other order the copied locale entries would be wiped.
			copy.localeView.setLoader(localeView.getLoader());
			copy.AddRange(this);
			// Copying the loaded-locale set keeps the copy from asking the loader again for
			// locales whose entries it already holds.
			copy.localeView.addLoadedLocales(localeView.getLoadedLocales());
			return copy;
		}

		public static NexProperties createInstance()
		{
			return new NexProperties();
		}

		/// <summary>
		/// Values are stored as the given strings, so the typed getters can parse them; no format
		/// entries are created on this path.
		/// </summary>
		public static NexProperties createInstance(Dictionary<string, string> map)
		{
			NexProperties props = new NexProperties();
			var it = map.GetEnumerator();
			while (it.MoveNext())
			{
				var entry = it.Current;
				props.Add(entry.Key, entry.Value);
			}
			return props;
		}

		/// <summary>
		/// The using block disposes the reader when parsing ends, including when load throws
		/// IOException.
		/// </summary>
		public static NexProperties createInstance(string path)
		{
			using (StreamReader reader = File.OpenText(path))
			{
				return createInstance(reader);
			}
		}

		/// <summary>
		/// The StreamReader wrapping fs is not disposed here, so closing the stream is left to the
		/// caller.
		/// </summary>
		public static NexProperties createInstance(FileStream fs)
		{
			return createInstance(new StreamReader(fs, Encoding.UTF8));
		}

        public static NexProperties createInstance(StreamReader reader)
		{
			NexProperties props = new NexProperties();
			props.load(reader);

			return props;
		}

		/// <summary>
		/// Reads line by line, with prevKey and prevVal tracking the last stored entry for
		/// continuation lines. Blank and '#' lines become "#LINEn" entries, where n counts every
		/// non-continuation line from 1: the lines "# c", "a=1", "" and "b=2" give #LINE1="# c",
		/// a="1", #LINE3="" and b="2".
		/// </summary>
		private void load(StreamReader reader)
		{
			string prevKey = null;
			string prevVal = null;
			int index = 0;
			string line;

			while ((line = reader.ReadLine()) != null)
			{
				// Tested before trimming, so a continuation needs the backslash in the first
				// column. The rest of the line is appended to the previous value, e.g. "a=1"
				// followed by "\2" gives a="12", and it can also extend a preceding comment or
				// blank entry; index is not advanced.
				if (prevKey != null && line.StartsWith(LINE_BREAKER))
				{
					string newVal = prevVal + line.Substring(LINE_BREAKER.Length);
					Add(prevKey, newVal);
					prevVal = newVal;
					continue;
				}

				// Only detection uses the trimmed text; the stored comment line keeps its original
				// whitespace. Because indented '#' lines are taken as comments too, no key read
				// here can start with '#', so the prefix test in removeFormatEntries never catches
				// a real key.
				string trimmed = line.Trim();
				if (trimmed.Length == 0 || trimmed[0] == COMMENTER)
				{
					string formatKey = FORMAT_KEY_PREFIX + (index + 1);
					string formatVal = line;
					Add(formatKey, formatVal);
					prevKey = formatKey;
					prevVal = formatVal;
					index++;
					continue;
				}

				string key = "";
				string val = "";
				if (SUPPORT_KEY_ESCAPE)
				{
					int pos = 0;
					int max = line.Length;
					bool skipEscapeChar = false;
					StringBuilder sb = new StringBuilder();
					while (pos < max)
					{
						char ch = line[pos++];
						if (!skipEscapeChar && ch == EQUAL)
						{
							key = sb.ToString();
							break;
						}
						else if (!skipEscapeChar && ch == ESCAPE)
						{
							skipEscapeChar = true;
						}
						else
						{
							sb.Append(ch);
							skipEscapeChar = false;
						}
					}

					val = line.Substring(pos);
				}
				else
				{
					// Splits at the first '=' only and trims nothing: "a = b=c" gives key "a " and
					// value " b=c". A line with no '=' or starting with '=' leaves the key empty
					// and is rejected below.
					int eqPos = line.IndexOf(EQUAL);
					if (eqPos >= 0)
					{
						key = line.Substring(0, eqPos);
						val = line.Substring(eqPos + 1);
					}
				}

				if (key.Length == 0)
				{
					throw new IOException(string.Format("Contents abnormality. [{0}]", line));
				}
				Add(key, val);
				prevKey = key;
				prevVal = val;
				index++;
			}
		}

		// Private methods.
        private static string escapeKey(string key)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0, max = key.Length;i < max;i++)
			{
				char ch = key[i];
				if (isKeyEscapeChar(ch))
				{
					sb.Append(ESCAPE);
				}
				sb.Append(ch);
			}
			return sb.ToString();
		}

		private static bool isKeyEscapeChar(char ch)
		{
			for (int i = 0;i < KEY_ESCAPE_TABLE.Length;i++)
			{
				if (ch == KEY_ESCAPE_TABLE[i])
				{
					return true;
				}
			}
			return false;
		}

		// load() inserts "FORMAT_KEY_PREFIX..." entries to retain the text layout format as it was.
		// Thus you must remove entries.
		public void removeFormatEntries()
		{
			// Keys are collected first and removed afterwards so the map is not changed while it
			// is being enumerated.
			HashSet<string> keys = new HashSet<string>();
			var it = GetEnumerator();
			while (it.MoveNext())
			{
				string key = it.Current.Key;
				if (key.StartsWith(FORMAT_KEY_PREFIX))
				{
					keys.Add(key);
				}
			}

			foreach (string key in keys)
			{
				Remove(key);
			}
		}

		/// <summary>
		/// Cuts s at each occurrence of delim, keeping empty tokens between delimiters but adding
		/// none after a trailing one: "1,,2" gives ["1","","2"], "1,2," gives ["1","2"], ",1" gives
		/// ["","1"] and "" gives an empty array.
		/// </summary>
		private static string[] splitString(string s, string delim)
		{
			List<string> list = new List<string>();
			int pos = 0;
			int end = s.Length;
			int anchor = 0;
			while (pos < end)
			{
				int sepPos = s.IndexOf(delim, anchor);
				if (sepPos >= 0)
				{
					list.Add(s.Substring(anchor, sepPos - anchor));
					pos = sepPos + delim.Length;
					anchor = pos;
				}
				else
				{
					list.Add(s.Substring(anchor));
					break;
				}
			}
			return list.ToArray();
		}

		// Common routines.

		// Unified API. (only as common properties)

		public T getObject<T>(string key, T def)
		{
			// A stored null yields def; any other value is cast to T, so a value of another type
			// throws InvalidCastException.
			var obj = this[key];
			if (obj == null)
			{
				return def;
			}
			return (T) obj;
		}

		public T getObject<T>(string key, T def, Locale locale)
		{
			// The locale's entries are loaded first so "key[locale]" exists if the loader supplies
			// it; the plain key is not consulted as a fallback.
			localeView.loadLocaleProperties(locale);
			return getObject<T>(LocaleView.toLocaleKey(key, locale), def);
		}

		public T getObjectUsingSelector<T>(string key, T def, string selector)
		{
			// Reads "key?selector" with the selector lowercased, e.g. ("size", "Large") reads
			// "size?large"; a null selector reads the plain key.
			return getObject<T>(SelectorView.toSelectorKey(key, selector), def);
		}

		public object setObject(string key, object val)
		{
			Add(key, val);
			return val;
		}

		public object setObject(string key, object val, Locale locale)
		{
			// The locale is loaded first; putLocaleProperties skips keys already present, so
			// loader values never replace one stored here.
			localeView.loadLocaleProperties(locale);
			return setObject(LocaleView.toLocaleKey(key, locale), val);
		}

		public object setObjectUsingSelector(string key, object val, string selector)
		{
			return setObject(SelectorView.toSelectorKey(key, selector), val);
		}

		// Properties format APIs.
		private string getPropertyAsString(string key)
		{
			// Every typed getter reads through here, so a value stored by setObject as anything
			// but a string makes them fail on this cast.
			var obj = this[key];
			if (obj == null)
			{
				return null;
			}

			// Or runtime error.
			return (string) obj;
		}

		public bool getProperty(string key, bool def)
		{
			string val = getPropertyAsString(key);
			if (val == null)
			{
				return def;
			}

			// Only "true" or "false" in any ASCII letter case pass, e.g. "TRUE" gives true; "yes",
			// "1" or " true" throw ArgumentException.
			if (!Std.equalsIgnoreCase(val, "true") && !Std.equalsIgnoreCase(val, "false"))
			{
				throw new System.ArgumentException(val);
			}
			return bool.Parse(val);
		}

		public bool[] getProperty(string key, bool[] def, string delim = ",")
		{
			string val = getPropertyAsString(key);
			if (val == null)
			{
				return def;
			}
			string[] tokens = splitString(val, delim);
			bool[] boolArray = new bool[tokens.Length];
			for (int i = 0;i < tokens.Length;i++)
			{
				// Tokens are not trimmed, so "true, false" fails on the token " false".
				if (!Std.equalsIgnoreCase(tokens[i], "true") && !Std.equalsIgnoreCase(tokens[i], "false"))
				{
					throw new System.ArgumentException(tokens[i]);
				}
				boolArray[i] = bool.Parse(tokens[i]);
			} // for i
			return boolArray;
		}

		public byte getProperty(string key, byte def)
		{
			string val = getPropertyAsString(key);
			if (val == null)
			{
				return def;
			}

			// Accepts exactly two lowercase hex digits: "0a" gives 10 and "ff" gives 255, while
			// "0A", "a" or "100" throw FormatException.
			if (val.Length != 2)
			{
				throw new System.FormatException(val);
			}
			if (!val.Equals(Std.lower(val)))
			{
				throw new System.FormatException(val);
			}
			return byte.Parse(val, NumberStyles.HexNumber);
		}

		public byte[] getProperty(string key, byte[] def, string delim = ",")
		{
			string val = getPropertyAsString(key);
			if (val == null)
			{
				return def;
			}
			string[] tokens = splitString(val, delim);
			byte[] byteArray = new byte[tokens.Length];
			for (int i = 0;i < tokens.Length;i++)
			{
				// Each token follows the same rule, so "0a,ff" gives {10, 255} and "0a,f" throws
				// on "f".
				if (tokens[i].Length != 2)
				{
					throw new System.FormatException(tokens[i]);
				}
				if (!tokens[i].Equals(Std.lower(tokens[i])))
				{
					throw new System.FormatException(tokens[i]);
				}
				byteArray[i] = byte.Parse(tokens[i], NumberStyles.HexNumber);
			} // for i
			return byteArray;
		}

		public int getProperty(string key, int def)
		{
			string val = getPropertyAsString(key);
			if (val == null)
			{
				return def;
			}
			// An empty or out-of-range value throws rather than falling back to def; only a null
			// stored value returns def.
			return int.Parse(val);
		}

		public int[] getProperty(string key, int[] def, string delim = ",")
		{
			string val = getPropertyAsString(key);
			if (val == null)
			{
				return def;
			}
			string[] tokens = splitString(val, delim);
			int[] intArray = new int[tokens.Length];
			for (int i = 0;i < tokens.Length;i++)
			{
				// int.Parse's default style allows leading and trailing whitespace, so untrimmed
				// tokens such as " 2" in "1, 2" still parse.
				intArray[i] = int.Parse(tokens[i]);
			} // for i
			return intArray;
		}

		public long getProperty(string key, long def)
		{
			string val = getPropertyAsString(key);
			if (val == null)
			{
				return def;
			}

			return long.Parse(val);
		}

		public long[] getProperty(string key, long[] def, string delim = ",")
		{
			string val = getPropertyAsString(key);
			if (val == null)
			{
				return def;
			}
			string[] tokens = splitString(val, delim);
			long[] longArray = new long[tokens.Length];
			for (int i = 0;i < tokens.Length;i++)
			{
				longArray[i] = long.Parse(tokens[i]);
			} // for i
			return longArray;
		}

		public double getProperty(string key, double def)
		{
			string val = getPropertyAsString(key);
			if (val == null)
			{
				return def;
			}

			// double.Parse without a format provider follows the current culture, so the decimal
			// separator it accepts depends on the thread's culture.
			return double.Parse(val);
		}

		public double[] getProperty(string key, double[] def, string delim = ",")
		{
			string val = getPropertyAsString(key);
			if (val == null)
			{
				return def;
			}
			string[] tokens = splitString(val, delim);
			double[] doubleArray = new double[tokens.Length];
			for (int i = 0;i < tokens.Length;i++)
			{
				doubleArray[i] = double.Parse(tokens[i]);
			} // for i
			return doubleArray;
		}

		public string getProperty(string key, string def)
		{
			string val = getPropertyAsString(key);
			if (val == null)
			{
				return def;
			}

			return val;
		}

		public string[] getProperty(string key, string[] def, string delim = ",")
		{
			string val = getPropertyAsString(key);
			if (val == null)
			{
				return def;
			}
			// An empty stored value yields an empty array rather than def, since only a null value
			// falls back.
			return splitString(val, delim);
		}

		/// <summary>
		/// Each locale overload loads that locale, then delegates with the key "key[locale]"; array
		/// forms without a delim use DEFAULT_ARRAY_DELIMITER.
		/// </summary>
		public byte getProperty(string key, byte def, Locale locale)
		{
			localeView.loadLocaleProperties(locale);
			return getProperty(LocaleView.toLocaleKey(key, locale), def);
		}

		public byte[] getProperty(string key, byte[] def, Locale locale)
		{
			localeView.loadLocaleProperties(locale);
			return getProperty(LocaleView.toLocaleKey(key, locale), def, DEFAULT_ARRAY_DELIMITER);
		}

		public byte[] getProperty(string key, byte[] def, string delim, Locale locale)
		{
			localeView.loadLocaleProperties(locale);
			return getProperty(LocaleView.toLocaleKey(key, locale), def, delim);
		}

		public bool getProperty(string key, bool def, Locale locale)
		{
			localeView.loadLocaleProperties(locale);
			return getProperty(LocaleView.toLocaleKey(key, locale), def);
		}

		public int getProperty(string key, int def, Locale locale)
		{
			localeView.loadLocaleProperties(locale);
			return getProperty(LocaleView.toLocaleKey(key, locale), def);
		}

		public int[] getProperty(string key, int[] def, Locale locale)
		{
			localeView.loadLocaleProperties(locale);
			return getProperty(LocaleView.toLocaleKey(key, locale), def, DEFAULT_ARRAY_DELIMITER);
		}

		public int[] getProperty(string key, int[] def, string delim, Locale locale)
		{
			localeView.loadLocaleProperties(locale);
			return getProperty(LocaleView.toLocaleKey(key, locale), def, delim);
		}

		public long getProperty(string key, long def, Locale locale)
		{
			localeView.loadLocaleProperties(locale);
			return getProperty(LocaleView.toLocaleKey(key, locale), def);
		}

		public long[] getProperty(string key, long[] def, Locale locale)
		{
			localeView.loadLocaleProperties(locale);
			return getProperty(LocaleView.toLocaleKey(key, locale), def, DEFAULT_ARRAY_DELIMITER);
		}

		public long[] getProperty(string key, long[] def, string delim, Locale locale)
		{
			localeView.loadLocaleProperties(locale);
			return getProperty(LocaleView.toLocaleKey(key, locale), def, delim);
		}

		public double getProperty(string key, double def, Locale locale)
		{
			localeView.loadLocaleProperties(locale);
			return getProperty(LocaleView.toLocaleKey(key, locale), def);
		}

		public double[] getProperty(string key, double[] def, Locale locale)
		{
			localeView.loadLocaleProperties(locale);
			return getProperty(LocaleView.toLocaleKey(key, locale), def, DEFAULT_ARRAY_DELIMITER);
		}

		public double[] getProperty(string key, double[] def, string delim, Locale locale)
		{
			localeView.loadLocaleProperties(locale);
			return getProperty(LocaleView.toLocaleKey(key, locale), def, delim);
		}

		public string getProperty(string key, string def, Locale locale)
		{
			localeView.loadLocaleProperties(locale);
			return getProperty(LocaleView.toLocaleKey(key, locale), def);
		}

		public string[] getProperty(string key, string[] def, Locale locale)
		{
			localeView.loadLocaleProperties(locale);
			return getProperty(LocaleView.toLocaleKey(key, locale), def, DEFAULT_ARRAY_DELIMITER);
		}

		public string[] getProperty(string key, string[] def, string delim, Locale locale)
		{
			localeView.loadLocaleProperties(locale);
			return getProperty(LocaleView.toLocaleKey(key, locale), def, delim);
		}

		/// <summary>
		/// Each selector overload rewrites the key with toSelectorKey and delegates to the plain
		/// getter; "key?sel" never falls back to "key".
		/// </summary>
		public bool getPropertyUsingSelector(string key, bool def, string selector)
		{
			return getProperty(SelectorView.toSelectorKey(key, selector), def);
		}

		public byte getPropertyUsingSelector(string key, byte def, string selector)
		{
			return getProperty(SelectorView.toSelectorKey(key, selector), def);
		}

		public byte[] getPropertyUsingSelector(string key, byte[] def, string selector)
		{
			return getProperty(SelectorView.toSelectorKey(key, selector), def, DEFAULT_ARRAY_DELIMITER);
		}

		public byte[] getPropertyUsingSelector(string key, byte[] def, string delim, string selector)
		{
			return getProperty(SelectorView.toSelectorKey(key, selector), def, delim);
		}

		public int getPropertyUsingSelector(string key, int def, string selector)
		{
			return getProperty(SelectorView.toSelectorKey(key, selector), def);
		}

		public int[] getPropertyUsingSelector(string key, int[] def, string selector)
		{
			return getProperty(SelectorView.toSelectorKey(key, selector), def, DEFAULT_ARRAY_DELIMITER);
		}

		public int[] getPropertyUsingSelector(string key, int[] def, string delim, string selector)
		{
			return getProperty(SelectorView.toSelectorKey(key, selector), def, delim);
		}

		public long getPropertyUsingSelector(string key, long def, string selector)
		{
			return getProperty(SelectorView.toSelectorKey(key, selector), def);
		}

		public long[] getPropertyUsingSelector(string key, long[] def, string selector)
		{
			return getProperty(SelectorView.toSelectorKey(key, selector), def, DEFAULT_ARRAY_DELIMITER);
		}

		public long[] getPropertyUsingSelector(string key, long[] def, string delim, string selector)
		{
			return getProperty(SelectorView.toSelectorKey(key, selector), def, delim);
		}

		public double getPropertyUsingSelector(string key, double def, string selector)
		{
			return getProperty(SelectorView.toSelectorKey(key, selector), def);
		}

		public double[] getPropertyUsingSelector(string key, double[] def, string selector)
		{
			return getProperty(SelectorView.toSelectorKey(key, selector), def, DEFAULT_ARRAY_DELIMITER);
		}

		public double[] getPropertyUsingSelector(string key, double[] def, string delim, string selector)
		{
			return getProperty(SelectorView.toSelectorKey(key, selector), def, delim);
		}

		public string getPropertyUsingSelector(string key, string def, string selector)
		{
			return getProperty(SelectorView.toSelectorKey(key, selector), def);
		}

		public string[] getPropertyUsingSelector(string key, string[] def, string selector)
		{
			return getProperty(SelectorView.toSelectorKey(key, selector), def, DEFAULT_ARRAY_DELIMITER);
		}

		public string[] getPropertyUsingSelector(string key, string[] def, string delim, string selector)
		{
			return getProperty(SelectorView.toSelectorKey(key, selector), def, delim);
		}

		// Locale properties.
		public void setLocalePropertiesLoader(LocalePropertiesLoader loader)
		{
			// Format entries are dropped first; setLoader then forgets the old loader, the
			// loaded-locale set and every key ending in ']', so locales are fetched afresh from
			// the new loader on next use.
			removeFormatEntries();
			localeView.setLoader(loader);
		}

		public void loadLocaleProperties(Locale locale)
		{
			localeView.loadLocaleProperties(locale);
		}
		/// <summary>
		/// Keeps the loader and the set of locales already merged into the owning map, whose locale
		/// entries sit under keys built by toLocaleKey.
		/// </summary>
		private sealed class LocaleView
		{
			private NexProperties props;

			private LocalePropertiesLoader loader;

			private System.Collections.Generic.HashSet<Locale> loadedLocales = new System.Collections.Generic.HashSet<Locale>();

			internal LocaleView(NexProperties props)
			{
				this.props = props;
			}

			internal LocalePropertiesLoader getLoader()
			{
				return loader;
			}

			internal System.Collections.Generic.HashSet<Locale> getLoadedLocales()
			{
				return loadedLocales;
			}

			internal void addLoadedLocales(System.Collections.Generic.HashSet<Locale> locales)
			{
				var it = locales.GetEnumerator();
				while (it.MoveNext())
				{
				    loadedLocales.Add(it.Current);
				}
			}

			internal void setLoader(LocalePropertiesLoader loader)
			{
				// clear() nulls the loader, so the assignment has to come after it.
				clear();
				this.loader = loader;
			}

			private void clear()
			{
				loader = null;
				loadedLocales.Clear();

				// Remove all loaded locale entries.
				HashSet<string> removal = new HashSet<string>();
				foreach (var pair in props)
				{
					var key = pair.Key;
					if (isLocaleKey(key))
					{
						removal.Add(key);
					}
				}

				foreach (var key in removal)
				{
		            props.Remove(key);
				}
			}

			public void loadLocaleProperties(Locale locale)
			{
				if (loadedLocales.Contains(locale))
				{
					return;
				}
				// Without a loader the locale is not marked loaded, so a loader set later can
				// still supply it.
				if (loader == null)
				{
					return;
				}

				NexProperties localeProps = loader.loadProperties(locale);
				if (localeProps != null)
				{
					localeProps.removeFormatEntries();
					putLocaleProperties(locale, localeProps);
				}

				// Marked even when the loader returned null, so that locale is not requested again
				// until setLoader resets the set.
				loadedLocales.Add(locale);
			}

			// Never put a formatted entry here.
			private void putLocaleProperties(Locale locale, NexProperties localeProps)
			{
				var it = localeProps.GetEnumerator();
				while (it.MoveNext())
				{
    				var commonKey = it.Current.Key;
    	
				    string localeKey = toLocaleKey(commonKey, locale);
    				// Existing entries win, so a "key[locale]" value already in the map is never
    				// replaced by the loader's value.
    				if (!props.ContainsKey(localeKey))
				    {
						props.Add(localeKey, it.Current.Value);
				    }
				}
			}

			private void remove(string commonKey)
			{
				HashSet<string> removal = new HashSet<string>();
        		var it = props.GetEnumerator();
				while (it.MoveNext())
				{
					string key = it.Current.Key;
					if (isLocaleKey(key) && (commonKey.Equals(toCommonKey(key))))
					{
						removal.Add(key);
					}
				}
				foreach (var o in removal)
				{
				    props.Remove(o);
				}
			}

			/// <summary>
			/// Any key whose last character is ']' counts, whether it came from a loader or from
			/// setObject, so clear() removes all of them.
			/// </summary>
			private static bool isLocaleKey(string key)
			{
				return key.EndsWith(LOCALER[1].ToString());
			}

			public static string toLocaleKey(string commonKey, Locale locale)
			{
				// Appends the locale's string form in brackets, e.g. "title" with a locale
				// printing as "ja" becomes "title[ja]".
				return commonKey + LOCALER[0] + locale + LOCALER[1];
			}

			private static string toCommonKey(string key)
			{
				if (key.EndsWith(LOCALER[1].ToString()))
				{
					int pos = key.LastIndexOf(LOCALER[0]);
					if (pos >= 0)
					{
						return key.Substring(0, pos);
					}
				}
				return key;
			}

		}

		// NexProperties extends LinkedHashMap. Thus [not] directly working sub-views.
		public static class SelectorView
		{
			/// <summary>
			/// True for any key containing '?', whatever follows it.
			/// </summary>
			public static bool isSelectorKey(string key)
			{
				return key.IndexOf(SELECTOR) != -1;
			}

			// Cares only one "and more property SELECTORs".
			public static bool isSelectorKey(string key, string selector)
			{
				// Compares the text after the first '?' with selector, ignoring ASCII case, so
				// "size?Large" matches "large"; a null selector never matches a key that has a
				// '?'.
				int pos = key.IndexOf(SELECTOR);
				if (pos != -1 && Std.equalsIgnoreCase(key.Substring((pos + 1)), selector))
				{
					return true;
				}
				return false;
			}

			// Useful when stripping SELECTOR
			public static bool isTargetKey(string key, string selector)
			{
				// A key without '?' applies to every selector, including null; a key with one
				// applies only when the text after it matches. For example, "size" and
				// "size?large" are both targets for "LARGE".
				int selPos = key.IndexOf(SELECTOR);
				if (selPos == -1)
				{
					return true;
				}
				if (Std.equalsIgnoreCase(key.Substring((selPos + 1)), selector))
				{
					return true;
				}
				return false;
			}

			/// <summary>
			/// Returns <tt>true</tt> if <paramref name="key"/> is master or equals
			/// to <paramref name="selector"/>.
			/// </summary>
			public static bool isStrictTargetKey(string key, string selector)
			{
				// Unlike isTargetKey, a plain key is a target only when selector is null, so
				// "size" is not a strict target for "large".
				int selPos = key.IndexOf(SELECTOR);
				if (selPos == -1)
				{
					return selector == null;
				}
				if (Std.equalsIgnoreCase(key.Substring((selPos + 1)), selector))
				{
					return true;
				}
				return false;
			}

			// In the case of multiple SELECTOR property, i.e. "a?a?a", return value "a?a".
			public static string getSelector(string key)
			{
				// The stored case is kept, e.g. "size?Large" gives "Large"; a key without '?'
				// gives null.
				int pos = key.IndexOf(SELECTOR);
				if (pos == -1)
				{
                    return null;
				}
				return key.Substring(pos + 1);
			}

			public static string toSelectorKey(string commonKey, string selector)
			{
				// Only the selector part is lowercased, with Std.lower, so the result does not
				// depend on the current culture.
				if (selector == null)
				{
					return commonKey;
				}
				else
				{
					return commonKey + SELECTOR + Std.lower(selector);
				}
			}

			public static string toCommonKey(string key)
			{
				// Cuts at the first '?', so "a?b?c" gives "a"; a key without '?' is returned as
				// is.
				int selPos = key.IndexOf(SELECTOR);
				if (selPos != -1)
				{
					return key.Substring(0, selPos);
				}
				return key;
			}
		}

	}
}
