/*
 * Wraps one tag's attribute map and turns raw attribute strings into typed values on request. Each
 * getAs* method follows the same path. get0 returns null for an absent key, and that null is
 * passed straight back. A present value is parsed and, where bounds are given, range-checked. Any
 * value that cannot be parsed or falls outside the range goes to throwMessage, which throws a
 * ThrowableMessage holding a "P2.IllegalAttributeValue" message with the tag name, key, value and
 * a type description. Callers therefore see either null for "not given", a valid value, or an
 * exception.
 */
using landenex.ooxlib.compat;
using landenex.validator.message;
using landenex.validator.landenex;
using landenex.validator.tag;
using landenex.validator.util;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace landenex.validator
{
	/// <summary>
	/// タグの属性情報を保持する。</summary>
	public sealed class Attrs
    {
		/// <summary>
		/// 属性Map（属性名, 属性値）。</summary>
		private LinkedHashMap<string, string> map;
		/// <summary>
		/// タグの位置。</summary>
		private CellPos pos;
		/// <summary>
		/// タグの出現箇所。</summary>
		private TagObject tag;

		/// <summary>
		/// Set only by the private constructor, together with pos.
		/// </summary>
		private TagType tagType;

		/// <summary>
		/// コンストラクタ。
		/// 
		/// </summary>
		/// <param name="tag"> </param>
		public Attrs(TagObject tag)
		{
			// The tag's attributes are added into a new ordered map owned by this instance. pos
			// and tagType are left unset on this path.
			this.map = new LinkedHashMap<string, string>();
			this.map.AddRange(tag.getAttributesMap());
			this.tag = tag;
		}

		/// <summary>
		/// Builds an instance from a plain map and position without a tag, so tag stays null here.
		/// </summary>
		private Attrs(Dictionary<string, string> map, CellPos pos, TagType tagType)
		{
			this.map = new LinkedHashMap<string, string>();
			this.map.AddRange(map);
			this.pos = pos;
			this.tagType = tagType;
		}

		/// <summary>
		/// @return タグ名。
		///  </summary>
		public string getName()
		{
			// Reads the hidden name entry that AttrValidator also accepts as Def.ATTR_NAME, and
			// throwMessage uses it to name the tag in its messages.
			return map["_HIDDEN_name"];
		}

        /// <summary>
		/// @return タグ。
		///  </summary>
		public TagObject getTagObject()
		{
			return this.tag;
		}

		/// <summary>
		/// @return タグの位置。
		///  
		/// @since 1.1
		///  </summary>
		public CellPos getCellPos()
		{
			return pos;
		}

		/// <summary>
		/// @return タグの種別。
		///  
		/// @since 1.1
		///  </summary>
		public TagType getTagType()
		{
			return this.tag.getTagType();
		}

		/// <summary>
		/// @return 属性Map。
		///  
		/// </summary>
		public ReadOnlyDictionary<string, string> getMap()
		{
			// Callers get a read-only dictionary, so attribute values can only be read through
			// this class.
			return Collections.UnmodifiableMap(this.map);
		}

		/// <summary>
		/// @param key 属性名
		/// @return 文字列。属性がない場合、NULL。
		///  
		/// </summary>
		public string getAsString(string key)
		{
			string val = this.get0(key);
			if (val == null)
			{
				return null;
			}
			return val;
		}

		/// <summary>
		/// @param key 属性名
		/// @return 文字。属性がない場合、NULL。不正値であれば例外。
		///  
		/// </summary>
		public char?getAsCharacter(string key)
		{
			string val = this.get0(key);
			if (val == null)
			{
				return null;
			}
			// Only a value of exactly one character is accepted. Both "" and "ab" go to
			// throwMessage.
			if (val.Length == 1)
			{
				return val[0];
			}
			// throwMessage always throws. The return after it only satisfies C#'s rule that every
			// path returns a value.
			this.throwMessage(key, val, "Character");
			return null;
		}

		/// <summary>
		/// @param key 属性名
		/// @return int。属性がない場合、NULL。不正値であれば例外。
		///  
		/// </summary>
		public int?getAsInteger(string key)
		{
			string val = this.get0(key);
			if (val == null)
			{
				return null;
			}
			int intVal;
			try
			{
				// Any exception from parseInt is turned into the "Integer" message, not only
				// format errors.
				intVal = NumberParsingUtil.parseInt(val);
			}
			catch (Exception)
			{
				this.throwMessage(key, val, "Integer");
				return null;
			}
			return intVal;
		}

		/// <summary>
		/// @param key 属性名
		/// @param lower 下限値
		/// @param upper 上限値
		/// @return int。属性がない場合、NULL。不正値であれば例外。
		///  
		/// </summary>
		public int?getAsInteger(string key, int? lower, int? upper)
		{
			string val = this.get0(key);
			if (val == null)
			{
				return null;
			}
			try
			{
				int intVal = NumberParsingUtil.parseInt(val);
				// Both bounds are inclusive. With lower 1 and upper 10, "10" is returned, while
				// "11" and "x" both report "Integer(1~10)".
				if (lower <= intVal && intVal <= upper)
				{
					return intVal;
				}
			}
			catch (System.FormatException)
			{
			}
			string typeDescription = string.Format("Integer({0}~{1})", lower, upper);
			this.throwMessage(key, val, typeDescription);
			return null;
		}

		/// <summary>
		/// @param key 属性名
		/// @return double。属性がない場合、NULL。不正値であれば例外。
		///  
		/// </summary>
		public double?getAsDouble(string key)
		{
			string val = this.get0(key);
			if (val == null)
			{
				return null;
			}
			double doubleVal;
			try
			{
				// Parses the whole attribute text, so a bare "25" parses as 25.
				doubleVal = NumberParsingUtil.parseDouble(val);
			}
			catch (System.FormatException)
			{
				this.throwMessage(key, val, "Double");
				return null;
			}
			return doubleVal;
		}


		/// <summary>
		/// @param key 属性名
		/// @param lower 下限値
		/// @param upper 上限値
		/// @return double。属性がない場合、NULL。不正値であれば例外。
		///  
		/// </summary>
		public double?getAsDouble(string key, long? lower, long? upper)
		{
			string val = this.get0(key);
			if (val == null)
			{
				return null;
			}
			try
			{
				double doubleVal = NumberParsingUtil.parseDouble(val);
				// The long bounds are lifted to double? before comparing, and both ends are
				// inclusive.
				if ((lower == null? (double?)null : new double?(lower ?? 0.0))  <= doubleVal && doubleVal <= (double?)upper)
				{
					return doubleVal;
				}
			}
			catch (System.FormatException)
			{
			}
			string typeDescription = string.Format("Double({0}~{1})", lower, upper);
			this.throwMessage(key, val, typeDescription);
			return null;
		}



		/// <summary>
		/// @param key 属性名
		/// @return EMU。属性がない場合、NULL。不正値であれば例外。
		///  
		/// </summary>
		public long? getAsEmu(string key)
		{
			string val = this.get0(key);
			if (val == null)
			{
				return null;
			}
			// The value must end in one of the unit suffixes that getAsEmuCore knows. A bare
			// number such as "25" gives null here and is reported as "EMU".
			long? emu = this.getAsEmuCore(val);
			if (emu != null)
			{
				return emu;
			}
			this.throwMessage(key, val, "EMU");
			return null;
		}

		/// <summary>
		/// @param key 属性名
		/// @param lower 下限値
		/// @param upper 上限値
		/// @return EMU。属性がない場合、NULL。不正値であれば例外。
		/// 
		/// @since 1.1
		///  </summary>
		public long? getAsEmu(string key, long? lower, long? upper)
		{
			string val = this.get0(key);
			if (val == null)
			{
				return null;
			}
			long? emu = this.getAsEmuCore(val);
			// The range check runs on the converted EMU value, so "2cm" and "20mm" compare the
			// same way.
			if (emu != null && lower <= emu  && emu <= upper)
			{
				return emu;
			}
			double lowerMM = UnitUtil.toMM((long)lower);
			double upperMM = UnitUtil.toMM((long)upper);
			double lowerPT = UnitUtil.toPT((long)lower);
			double upperPT = UnitUtil.toPT((long)upper);
			double lowerIN = UnitUtil.toIN((long)lower);
			double upperIN = UnitUtil.toIN((long)upper);
			// The message shows the allowed range in millimetres with two decimals, whatever unit
			// the value was written in.
			string typeDescription = string.Format("EMU({0:f2}~{1:f2}mm)", lowerMM, upperMM);
			this.throwMessage(key, val, typeDescription);
			return null;
		}

		/// <summary>
		/// Picks the unit from the last two characters and parses the rest as a double. Centimetres
		/// are multiplied by 10 and converted as millimetres, so "2.5cm" becomes fromMM(25). An
		/// unknown suffix, or a number that fails to parse, leaves emu null so the caller reports
		/// it.
		/// </summary>
		private long? getAsEmuCore(string val)
		{
			long? emu = null;
			if (val.EndsWith("mm"))
			{
				try
				{
					double mmVal = NumberParsingUtil.parseDouble(val.Substring(0, val.Length - 2));
					emu = UnitUtil.fromMM(mmVal);
				}
				catch (System.FormatException)
				{
				}
			}
			else if (val.EndsWith("cm"))
			{
				try
				{
					double cmVal = NumberParsingUtil.parseDouble(val.Substring(0, val.Length - 2)) * 10;
					emu = UnitUtil.fromMM(cmVal);
				}
				catch (System.FormatException)
				{
				}
			}
			else if (val.EndsWith("pt"))
			{
				try
				{
					double pointVal = NumberParsingUtil.parseDouble(val.Substring(0, val.Length - 2));
					emu = UnitUtil.fromPT(pointVal);
				}
				catch (System.FormatException)
				{
				}
			}
			else if (val.EndsWith("in"))
			{
				try
				{
					double inchVal = NumberParsingUtil.parseDouble(val.Substring(0, val.Length - 2));
					emu = UnitUtil.fromIN(inchVal);
				}
				catch (System.FormatException)
				{
				}
			}
			return emu;
		}

		/// <summary>
		/// @param key 属性名
		/// @param lower 百分率の下限
		/// @param upper 百分率の上限
		/// @return int。属性がない場合、NULL。不正値であれば例外。
		///  
		///  </summary>
		public int?getAsPercentInteger(string key, int lower, int upper)
		{
			string val = this.get0(key);
			if (val == null)
			{
				return null;
			}
			// A trailing "%" is required. With bounds 0 and 100, "50%" returns 50, while "50" or
			// "150%" report "Percent(0~100%)".
			if (val.EndsWith("%"))
			{
				try
				{
					int percentVal = NumberParsingUtil.parseInt(val.Substring(0, val.Length - 1));
					if (lower <= percentVal && percentVal <= upper)
					{
						return percentVal;
					}
				}
				catch (System.FormatException)
				{
				}
			}
			string typeDescription = string.Format("Percent({0}~{1}%)", lower, upper);
			this.throwMessage(key, val, typeDescription);
			return null;
		}

		/// <summary>
		/// @param key 属性名
		/// @param lower 百分率の下限
		/// @param upper 百分率の上限
		/// @return double。属性がない場合、NULL。不正値であれば例外。
		///  
		///  </summary>
		public double?getAsPercentDouble(string key, int lower, int upper)
		{
			string val = this.get0(key);
			if (val == null)
			{
				return null;
			}
			if (val.EndsWith("%"))
			{
				try
				{
					// The double version accepts fractions such as "12.5%", and the int bounds are
					// compared as doubles.
					double percentVal = NumberParsingUtil.parseDouble(val.Substring(0, val.Length - 1));
					if (lower <= percentVal && percentVal <= upper)
					{
						return percentVal;
					}
				}
				catch (System.FormatException)
				{
				}
			}
			string typeDescription = string.Format("Percent({0}.0~{1}.0%)", lower, upper);
			this.throwMessage(key, val, typeDescription);
			return null;
		}


		/// <summary>
		/// @param key 属性名
		/// @return boolean。属性がない場合、NULL。不正値であれば例外。
		///  
		///  </summary>
		public bool?getAsBoolean(string key)
		{
			bool? booleanVal = null;
			string val = this.get0(key);
			if (val == null)
			{
				return booleanVal;
			}
			// Only "true" and "false" in any letter case are accepted. Values such as "1" or "yes"
			// go to throwMessage.
			if (Std.equalsIgnoreCase(val, "true"))
			{
				return true;
			}

			if (Std.equalsIgnoreCase(val, "false"))
			{
				return false;
			}

			this.throwMessage(key, val, "Boolean");
			return booleanVal;
		}

		/// <summary>
		/// @param key 属性名
		/// @return 属性
		///  </summary>
		private string get0(string key)
		{
			// Checking the key first makes a missing attribute give null instead of a lookup
			// failure. Every getAs* relies on that null to mean "not specified".
			if (!this.map.ContainsKey(key))
			{
				return null;
			}
			return this.map[key];
		}


		private void throwMessage(string key, string val, string typeDescription)
		{
			// withSomething attaches this instance, the key and the raw value to the message
			// before it is thrown.
			throw new ThrowableMessage(new DocxFcMsgObject("P2.IllegalAttributeValue", getName(), key, val, typeDescription).withSomething(this, key, val));
		}


		/// <summary>
		/// @param key 属性名
		/// @param type Enum型
		/// @return 属性。属性がない場合、NULL。不正値であれば例外。
		///  
		///  
		///  </summary>
		public object getAsEnum1(string key, Type type)
		{
			string val = this.get0(key);
			if (val == null)
			{
				return null;
			}
			try
			{

				// upperIf uppercases the text when SUPPORT_ENUM_CASE_INSENSITIVE is true. For
				// example, "fill" becomes "FILL" and then matches Stretch.FILL through a
				// case-sensitive Enum.Parse.
				return Enum.Parse(type, Def.upperIf(val));
			}
			catch (System.ArgumentException)
			{
				this.throwMessage(key, val, type.Name);
				return null;
			}
		}


		/// <summary>
		/// @param key 属性名
		/// @param type Enum型
		/// @return 属性。属性がない場合、NULL。不正値であれば例外。
		///  
		///  
		///  </summary>
		public object getAsEnum2(string key, Type type)
		{
			string val = this.get0(key);
			if (val == null)
			{
				return null;
			}
			try
			{

				// This version passes the case setting to Enum.Parse's ignoreCase argument instead
				// of changing the text.
				if (Def.SUPPORT_ENUM_CASE_INSENSITIVE)
				{
					object enumVal = Enum.Parse(type, val, true);
					if (enumVal == null)
					{
						throw new System.ArgumentException();
					}
					return Convert.ChangeType(enumVal, type);
				}
				object enumVal2 = Enum.Parse(type, val, false);
				if (enumVal2 == null)
				{
					throw new System.ArgumentException();
				}
				return Convert.ChangeType(enumVal2, type);
			}
			catch (System.ArgumentException)
			{
				this.throwMessage(key, val, type.Name);
				return null;
			}
		}

		public NexColor getAsNexColor(string key)
		{
			string val = this.get0(key);
			if (val == null)
			{
				return null;
			}
			try
			{
				// Only ArgumentException from NexColor.valueOf is turned into an attribute
				// message.
				return NexColor.valueOf(val);
			}
			catch (System.ArgumentException)
			{
				this.throwMessage(key, val, typeof(NexColor).Name);
				return null;
			}
		}


	}
}
