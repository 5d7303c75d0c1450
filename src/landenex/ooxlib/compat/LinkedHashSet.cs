/*
 * Insertion-ordered set built on the map by storing each element as both key and value.
 * Enumeration and ToList return the elements in the order they were first added.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace landenex.ooxlib.compat
{
    public class LinkedHashSet<TKey> : LinkedHashMap<TKey, TKey>
    {
        public void Add(TKey key)
        {
            // An element that is already present is skipped and keeps its original position.
            if (!backing.Contains(key))
            {
                backing.Add(key, key);
            }
        }

        // needed a lazy add range
        public void AddRange(ICollection<TKey> set)
        {
            var e = set.GetEnumerator();
            while (e.MoveNext())
            {
                var key = e.Current;
                // Uses the two-argument map Add, which has no presence check, so an element
                // already in the set throws.
                this.Add(key, key);
            }
        }

        public void CopyTo(TKey[] array, int arrayIndex)
        {
            for (int i = arrayIndex; i < array.Length; i++)
                Add(array[i]);
        }

        public bool Contains(TKey key)
        {
            return ContainsKey(key);
        }

        public List<TKey> ToList()
        {
            return GetEnumerator().ToIEnumerable().ToList();
        }

        public new IEnumerator<TKey> GetEnumerator()
        {
            // Hides the map's pair enumerator and walks the Keys snapshot instead.
            return Keys.GetEnumerator();
        }

        private IEnumerator<T> Cast<T>(IEnumerator iterator)
        {
            while (iterator.MoveNext())
                yield return (T) iterator.Current;
        }
    }
}
