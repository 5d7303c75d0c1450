using System;

namespace landenex.validator.message
{
	using NexProperties = global::landenex.validator.landenex.NexProperties;

	// 
	//  Coordinates and Identifiers
	//  Cells have two different types of address.
	//  
	//  Coordinates are zero-based offset value.
	//  
	//  Identifiers use 1-based offset (and alphabetical value for horizontal offset).
	//  

	public sealed class CellPos : IComparable<CellPos>
	{
		/// <summary>
		/// Both fields are 1-based identifiers: column A is 1 and row 1 is 1.
		/// </summary>
		private int _x1;

		private int _y1;

		public CellPos(int _x1, int _y1)
		{
			this._x1 = _x1;
			this._y1 = _y1;
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="that">
		///            CellPos
		/// </param>
		public CellPos(CellPos that) : this(that._x1, that._y1)
		{
		}

		/// <summary>
		/// Returns coordinate X0 value.
		/// </summary>
		/// <returns>
		///         X0 value
		/// </returns>
		public int x0()
		{
			return _x1 - 1;
		}

		/// <summary>
		/// Returns coordinate Y0 value.
		/// </summary>
		/// <returns>
		///         Y0 value
		/// </returns>
		public int y0()
		{
			return _y1 - 1;
		}

		/// <summary>
		/// Returns identifier X1 value.
		/// </summary>
		/// <returns>
		///         X1 value
		/// </returns>
		public int x1()
		{
			return _x1;
		}

		/// <summary>
		/// Returns identifier Y1 value.
		/// </summary>
		/// <returns>
		///         Y1 value
		/// </returns>
		public int y1()
		{
			return _y1;
		}

		/// <summary>
		/// Returns column value. You can treat column as X1, as XL library does.
		/// </summary>
		public int col()
		{
			// No relation between (Java) JDT and (Excel) XL, just importing their preferred
			// usages.
			return x1();
		}

		/// <summary>
		/// Returns row value. You can treat row as Y1, as XL library does.
		/// </summary>
		public int row()
		{
			// No relation between (Java) JDT and (Excel) XL, just importing their preferred
			// usages.
			return y1();
		}

		/// <summary>
		/// Constructor to convert alphabetical/numerical identifier to integer identifier.
		/// </summary>
		private CellPos(string _A1String)
		{
			int max = _A1String.Length;
			int separatorPos = max;
			// The letters end at the first digit; input without digits leaves the row text empty
			// and int.Parse throws.
			for (int i = 0;i < max;i++)
			{
				char ch = _A1String[i];
				if ('0' <= ch && ch <= '9')
				{
					separatorPos = i;
					break;
				}
			}
			string A1X = _A1String.Substring(0, separatorPos); // A-Z in Upper case only.
			string Y1 = _A1String.Substring(separatorPos);
			int x1 = 0;
			for (int i = 0, len = A1X.Length;i < len;i++)
			{
				// Only uppercase 'A'..'Z' map correctly; other characters give wrong column
				// numbers without any error.
				int digit = (A1X[i] - 'A') + 1;
				// Letters are read as base-26 digits from 1 to 26: "AB" gives 1*26+2 = 28.
				x1 = (x1 * 26) + digit;
			}
			this._x1 = x1;
			this._y1 = int.Parse(Y1);
		}

		/// <summary>
		/// Returns A1 style string representation. For example: "B2", "F32".
		/// </summary>
		public string toA1String()
		{
			return (toAlphabets(col()) + row());
		}

		/// <summary>
		/// Convert numerical X1 value to "XX"/"AA"/"ZXXA"/ style.
		/// </summary>
		public static string toAlphabets(int col)
		{
			return toAlphabets0(col - 1);
		}

		private static string toAlphabets0(int x0)
		{
			// Bijective base-26 conversion: x0 = 27 gives "A" for 27/26-1 = 0 and "B" for 27%26 =
			// 1, so "AB".
			if (x0 >= 26)
			{
				return toAlphabets0((x0 / 26) - 1) + toAlphabets0(x0 % 26);
			}
			// Values below 0 give characters before 'A', so column numbers below 1 have no valid
			// letter form.
			return ((char)('A' + x0)).ToString();
		}

		public bool lessThanX(CellPos that)
		{
			return _x1 < that._x1;
		}

		public bool lessThanOrEqualToX(CellPos that)
		{
			return _x1 <= that._x1;
		}

		public bool equalToX(CellPos that)
		{
			return _x1 == that._x1;
		}

		public bool lessThanY(CellPos that)
		{
			return _y1 < that._y1;
		}

		public bool lessThanOrEqualToY(CellPos that)
		{
			return _y1 <= that._y1;
		}

		public bool equalToY(CellPos that)
		{
			return _y1 == that._y1;
		}

		public override string ToString()
		{
			return toA1String();
		}

		public override int GetHashCode()
		{
			int prime = 31;
			int result = 1;
			result = prime * result + _x1;
			result = prime * result + _y1;
			return result;
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
			{
				return true;
			}
			if (obj == null)
			{
				return false;
			}
			if (GetType() != obj.GetType())
			{
				return false;
			}
			CellPos other = (CellPos) obj;
			if (_x1 != other._x1)
			{
				return false;
			}
			if (_y1 != other._y1)
			{
				return false;
			}
			return true;
		}

		public int CompareTo(CellPos that)
		{
			if (that == null)
			{
				throw new System.NullReferenceException();
			}

			// Positions compare row first and then column, so B1 sorts before A2. Subtraction can
			// overflow for extreme values.
			int diff = _y1 - that._y1;
			if (diff != 0)
			{
				return diff;
			}

			return _x1 - that._x1;
		}

		public static CellPos valueOf(string strVal)
		{
			return new CellPos(strVal);
		}
	}
}
