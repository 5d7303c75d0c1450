/*
 * Hash set of enum values, copyable from another set's contents.
 */
using System.Collections.Generic;

namespace landenex.ooxlib.compat
{
    public class EnumSet<T> : HashSet<T> where T : struct
    {
        public EnumSet() : base() {}
        public EnumSet(EnumSet<T> set) : base(set) {}
    }
}
