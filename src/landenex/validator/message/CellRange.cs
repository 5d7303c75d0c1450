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

	/// <summary>
	/// Represents a rectangular range in Cells.
	/// </summary>
	public sealed class CellRange : IComparable<CellRange>
	{
		private const char SEP = ':';

		private static readonly string SEP_STR = SEP.ToString();

		private CellPos fromPos;

		private CellPos toPos;

		public CellRange(CellPos fromPos, CellPos toPos)
		{
			this.fromPos = fromPos;
			this.toPos = toPos;
		}

		private CellRange(string str)
		{
			// Split on ':' gives one part for a single cell and two parts for a range; more
			// throws.
			string[] parts = str.Split(new char[] {SEP});
			if (parts.Length == 1) // "B3"
			{
				// A single cell becomes a one-by-one range whose two corners share one CellPos.
				fromPos = toPos = CellPos.valueOf(parts[0]);
			}
			else if (parts.Length == 2) // "B3:B5"
			{
				fromPos = CellPos.valueOf(parts[0]);
				toPos = CellPos.valueOf(parts[1]);
			}
			else
			{
				throw new System.ArgumentException(str);
			}
		}

		public static CellRange valueOf(string strVal)
		{
			return new CellRange(strVal);
		}

		public CellPos getFromPos()
		{
			return fromPos;
		}

		public CellPos getToPos()
		{
			return toPos;
		}

		public int getWidth()
		{
			// Assumes fromPos is the top-left corner; "B3:B5" gives width 1 and height 3.
			return toPos.x1() - fromPos.x1() + 1;
		}

		public int getHeight()
		{
			return toPos.y1() - fromPos.y1() + 1;
		}

		/// <summary>
		/// Tests if two range's some parts are intersect. 
		/// </summary>
		/// <param name="that">
		///            CellRange
		/// </param>
		/// <returns>
		///         <tt>true</tt> if range is intersect each other.
		/// </returns>
		public bool intersects(CellRange that)
		{
			// Two ranges intersect when their column spans overlap and their row spans overlap.
			return fromPos.col() <= that.toPos.col() && that.fromPos.col() <= toPos.col() && fromPos.row() <= that.toPos.row() && that.fromPos.row() <= toPos.row();
		}

		/// <summary>
		/// Returns <tt>true</tt> if <tt>that</tt> is equals to or inside of this,
		/// <tt>false</tt> otherwise. For example [B2:E5].containsRange([C2:D4]) is
		/// <tt>true</tt>, [C2:D4].containsRange([B2:E5]) is false.
		/// </summary>
		public bool containsRange(CellRange that)
		{
			// Testing only the two corners is enough for a rectangle when fromPos is the top-left
			// corner.
			return containsPos(that.getFromPos()) && containsPos(that.getToPos());
		}

		public bool containsPos(CellPos pos)
		{
			return containsPos(pos.col(), pos.row());
		}

		public bool containsPos(int col, int row)
		{
			return fromPos.col() <= col && col <= toPos.col() && fromPos.row() <= row && row <= toPos.row();
		}

		public override string ToString()
		{
			if (fromPos.Equals(toPos))
			{
				return fromPos.ToString();
			}
			else
			{
				return fromPos.ToString() + SEP + toPos.ToString();
			}
		}

		public override int GetHashCode()
		{
			int prime = 31;
			int result = 1;
			result = prime * result + ((fromPos == null)?0:fromPos.GetHashCode());
			result = prime * result + ((toPos == null)?0:toPos.GetHashCode());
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
			CellRange other = (CellRange) obj;
			if (fromPos == null)
			{
				if (other.fromPos != null)
				{
					return false;
				}
			}
            else if (!fromPos.Equals(other.fromPos))
			{
				return false;
			}
			if (toPos == null)
			{
				if (other.toPos != null)
				{
					return false;
				}
			}
            else if (!toPos.Equals(other.toPos))
			{
				return false;
			}
			return true;
		}

		public int CompareTo(CellRange that)
		{
			if (that == null)
			{
				throw new System.NullReferenceException();
			}

			// Ranges are ordered by their start cell first, then by their end cell.
			int diff = fromPos.CompareTo(that.fromPos);
			if (diff != 0)
			{
				return diff;
			}

			diff = toPos.CompareTo(that.toPos);
			if (diff != 0)
			{
				return diff;
			}

			return 0;
		}
	}
}
