/*
 * Static three-way comparisons that return a negative, zero or positive int, with null ordered
 * before any non-null value in the null-aware variants. The array and list comparers order first
 * by length and then element by element through compareNull, stopping at the first unequal pair.
 */
using System;
using System.Collections.Generic;

namespace landenex.validator.util {

  public sealed class CompareUtil {

    private CompareUtil()
    {
    }

    /// <summary>
    /// true against false gives 1, and false against true gives -1.
    /// </summary>
    public static int compareBoolean(bool b1, bool b2)
    {
      return Convert.ToInt32(b1) - Convert.ToInt32(b2);
    }

    public static int compareInt(int n1, int n2)
    {
      return n1 - n2;
    }

    public static int compareLong(double n1, double n2)
    {
      return compareDouble(n1, n2);
    }

    public static int compareDouble(double d1, double d2)
    {
      // Sign reduces the difference to -1, 0 or 1, so 0.3 against 0.1 yields 1 where a cast of the
      // difference to int would give 0; a NaN difference makes Math.Sign throw
      // ArithmeticException.
      return System.Math.Sign(d1 - d2);
    }

    public static int compareNull<T>(T o1, T o2)
      where T : IComparable<T>
    {
      if (o1 == null) {
        if (o2 != null) {
          return -1;
        }
        return 0;
      } else {
        if (o2 == null) {
          return 1;
        }
        return o1.CompareTo(o2);
      }
    }

    public static int compareAsString(object o1, object o2)
    {
      if (o1 == null) {
        if (o2 != null) {
          return -1;
        }
        return 0;
      } else {
        if (o2 == null) {
          return 1;
        }
        // Non-null values compare by their ToString text, so the integers 10 and 9 order as "10"
        // before "9".
        return o1.ToString().CompareTo(o2.ToString());
      }
    }

    public static int compareArray<T>(T[] o1, T[] o2)
      where T : IComparable<T>
    {
      if (o1 == null) {
        if (o2 != null) {
          return -1;
        }
        return 0;
      } else {
        if (o2 == null) {
          return 1;
        }
        // Length decides before content: [9] against [1, 2] gives 1 - 2 = -1.
        if (o1.Length != o2.Length) {
          return o1.Length - o2.Length;
        }
        for (int i = 0; i < o1.Length; i++) {
          int cmp = compareNull(o1[i], o2[i]);
          if (cmp != 0) {
            return cmp;
          }
        }
        return 0;
      }
    }

    public static int compareList<T>(List<T> o1, List<T> o2)
      where T : IComparable<T>
    {
      if (o1 == null) {
        if (o2 != null) {
          return -1;
        }
        return 0;
      } else {
        if (o2 == null) {
          return 1;
        }
        if (o1.Count != o2.Count) {
          return o1.Count - o2.Count;
        }
        var e1 = o1.GetEnumerator();
        var e2 = o2.GetEnumerator();
        // The counts are equal at this point, so both enumerators run out together.
        while (e1.MoveNext() && e2.MoveNext()) {
          int cmp = compareNull(e1.Current, e2.Current);
          if (cmp != 0) {
            return cmp;
          }
        }
        return 0;
      }
    }
  }
}
