/*
 * Reads and writes string attributes kept in a string-to-string property dictionary.
 * SingleAttribute binds one key to a default value. Its Normalized methods pass values through
 * ToNormalizedValue, which EnumAttribute overrides to allow only a fixed list of values.
 * BooleanFormat parses and formats a true/false text pair separated by ';' with '!' escapes, and
 * UnitNumber does the same for a number followed by a unit suffix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using IDictProps = System.Collections.Generic.IDictionary<string, string>;

namespace SVFCloud.Word.Model.Fields.Attributes
{
	public class BooleanFormat
	{
		private const char ESCAPE_CHAR = '!';
		private const char SEPARATOR_CHAR = ';';
		/// <summary>
		/// Escape prefixes '!' to each of these characters. Parse reads any character after '!'
		/// literally, so escaped brackets still round-trip even though Parse gives them no special
		/// meaning.
		/// </summary>
		private static readonly char[] ESCAPED_CHARS = { ESCAPE_CHAR, SEPARATOR_CHAR, '[', ']' };

		public string TrueValue { get; set; }
		public string FalseValue { get; set; }

		/// <summary>
		/// Both parts are needed. A single item still sets TrueValue but returns false and leaves
		/// FalseValue unchanged. For "Yes!;Sure;No", TrueValue becomes "Yes;Sure" and FalseValue
		/// becomes "No".
		/// </summary>
		public bool TryParse(string value)
		{
			if (string.IsNullOrEmpty(value))
				return false;

			var items = Parse(value, 2);
			if (items.Length == 0)
				return false;
			TrueValue = items[0];
			if (items.Length <= 1)
				return false;
			FalseValue = items[1];

			return true;
		}

		/// <summary>
		/// Splits on unescaped ';' and stops once count items are collected, dropping the rest:
		/// with count 2, "a;b;c" gives ["a","b"]. A '!' makes the next character literal, and a
		/// trailing lone '!' is dropped.
		/// </summary>
		protected string[] Parse(string value, int count)
		{
			if (count <= 0)
				return new string[0];

			var items = new List<string>();
			var buffer = new StringBuilder(value.Length);
			var isEscaped = false;

			foreach (var c in value)
			{
				if (isEscaped)
				{
					isEscaped = false;
				}
				else
				{
					switch (c)
					{
						case ESCAPE_CHAR: isEscaped = true; continue;
						case SEPARATOR_CHAR:
							items.Add(buffer.ToString());
							buffer.Clear();
							if (items.Count < count)
								continue;
							else
								return items.ToArray();
					}
				}
				buffer.Append(c);
			}

			items.Add(buffer.ToString());
			return items.ToArray();
		}

		/// <summary>
		/// The separator is left out when FalseValue is null or empty, so a true-only format
		/// serializes as one escaped item.
		/// </summary>
		public override string ToString()
		{
			if (string.IsNullOrEmpty(FalseValue))
				return Escape(TrueValue);
			else
				return $"{Escape(TrueValue)}{SEPARATOR_CHAR}{Escape(FalseValue)}";
		}

		protected string Escape(string value)
		{
			if (string.IsNullOrEmpty(value))
				return string.Empty;

			var buffer = new StringBuilder(value.Length);
			foreach (var c in value)
			{
				if (ESCAPED_CHARS.Where(x => x == c).Any())
					buffer.Append(ESCAPE_CHAR);
				buffer.Append(c);
			}
			return buffer.ToString();
		}
	}

	public class EnumAttribute : SingleAttribute
	{
		public IEnumerable<string> Values { get; private set; }

		public EnumAttribute(string name, Enum defaultValue) : base(name, Enum.GetName(defaultValue.GetType(), defaultValue))
		{
			Values = Enum.GetNames(defaultValue.GetType());
		}

		public EnumAttribute(string name, string defaultValue, params string[] values) : base(name, defaultValue )
		{
			this.Values = values ?? new string[0];
		}

		/// <summary>
		/// Values outside the list, including null, fall back to DefaultValue. Matching is
		/// case-sensitive.
		/// </summary>
		public override string ToNormalizedValue(string value)
		{
			if (Values.Contains(value))
				return value;
			return DefaultValue;
		}
	}

	public class SingleAttribute
	{
		public string Name { get; private set; }
		public string DefaultValue { get; private set; }

		public SingleAttribute(string name, string defaultValue)
		{
			Name = name;
			DefaultValue = defaultValue;
		}

		public virtual string GetValue(IDictProps props)
		{
			if (!props.ContainsKey(Name))
				return null;
			return props[Name];
		}
		/// <summary>
		/// A null value removes the key and returns false, so null is never stored.
		/// </summary>
		public virtual bool SetValue(IDictProps props, string value)
		{
			if (value == null)
			{
				props.Remove(Name);
				return false;
			}
			props[Name] = value;
			return true;
		}

		public virtual string GetNormalizedValue(IDictProps props)
		{
			return ToNormalizedValue(GetValue(props));
		}
		public virtual bool SetNormalizedValue(IDictProps props, string value)
		{
			return SetValue(props, ToNormalizedValue(value));
		}

		public virtual string ToNormalizedValue(string value)
		{
			return value ?? DefaultValue;
		}
	}

	public class UnitNumber
	{
		public decimal? Number { get; set; }
		public string Unit { get; set; }

		public bool TryParse(string value)
		{
			var target = value?.Trim();
			if (string.IsNullOrEmpty(target))
				return false;

			// Leading zeros are stripped, the digits with an optional fraction form the number,
			// and the rest is the unit: "007.5pt" gives 7.5 and "pt". The text must start with a
			// digit, so "-5" and ".5" fail.
			var pattern = new Regex(@"^0*(\d+(\.\d*)?)(.*)$");
			var match = pattern.Match(target);
			if (!match.Success)
				return false;

			var number = match.Groups[1];
			if (number != null && decimal.TryParse(number.Value, out decimal decimalValue))
				Number = decimalValue;

			var suffix = match.Groups[3];
			if (suffix != null)
				Unit = suffix.Value;

			return true;
		}

		public override string ToString()
		{
			// A null Number prints nothing, leaving only the unit. Otherwise at most two decimals
			// are shown.
			return $"{Number:0.##}{Unit}";
		}
	}
}
