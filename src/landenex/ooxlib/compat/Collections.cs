/*
 * Wraps a list or dictionary in read-only views over the same instance, so later changes to the
 * source still show through them.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace landenex.ooxlib.compat
{
    public static class Collections
    {
        public static IList<T> UnmodifiableList<T>(List<T> list)
        {
            return list.AsReadOnly();
        }

        public static ReadOnlyDictionary<TKey, TValue> UnmodifiableMap<TKey, TValue>
            (IDictionary<TKey, TValue> dictionary)
        {
            return new ReadOnlyDictionary<TKey, TValue>(dictionary);
        }
    }
}
