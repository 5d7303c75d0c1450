/*
 * String and enumerator helpers: an enumerator exposed as a lazy sequence, and a comparison of a
 * region of one string with a region of another, optionally ignoring case.
 */
using System.Collections.Generic;

namespace landenex.ooxlib.compat
{
    public static class Extension
    {
        public static IEnumerable<T> ToIEnumerable<T>(this IEnumerator<T> enumerator)
        {
            // Advances the caller's enumerator itself, so reading the sequence a second time
            // yields only whatever items are left.
            while (enumerator.MoveNext())
            {
                yield return enumerator.Current;
            }
        }

        public static bool RegionMatches(this string t, int toffset, string other, int ooffset, int len)
        {
            return RegionMatches(t, false, toffset, other, ooffset, len);
        }

        public static bool RegionMatches(this string t, bool ignoreCase, int toffset, string other, int ooffset, int len)
        {
            bool ret = true;
            // Negative offsets or a region past the end of either string give false. Example:
            // ("Hello", true, 1, "ELL", 0, 3) matches e/E, l/L and l/L, and returns true.
            if (toffset >= 0 && ooffset >= 0 && toffset + len <= t.Length && ooffset + len <= other.Length)
            {
                while (len-- > 0)
                {
                    char c1 = t[toffset++];
                    char c2 = other[ooffset++];
                    if (c1 != c2)
                    {
                        if (!ignoreCase || (char.ToLower(c1) != char.ToLower(c2) && char.ToUpper(c1) != char.ToUpper(c2)))
                        {
                            ret = false;
                            break;
                        }

                    }
                }
                return ret;
            }
            return false;
        }
    }
}
