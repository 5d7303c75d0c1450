/*
 * Implements the generic dictionary interface over an untyped insertion-ordered store, casting
 * keys and values back to TKey and TValue on every read. Keys, Values and the generic enumerator
 * copy entries into new lists, so each one is an insertion-ordered snapshot. The store is
 * protected so that a subclass can write entries directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using OrderedDictionary = System.Collections.Specialized.OrderedDictionary;

/*
 * Insertion-ordered dictionary backed by an OrderedDictionary,
 * used in place of java.util.LinkedHashMap.
 */
namespace landenex.ooxlib.compat
{
    public class LinkedHashMap<TKey, TValue> : IDictionary<TKey,TValue>
    {
        /// <summary>
        /// Setting an existing key through the indexer keeps its position; removing a key and
        /// adding it again moves it to the end.
        /// </summary>
        protected OrderedDictionary backing = new OrderedDictionary();

        public void Add(TKey key, TValue value)
        {
            // A duplicate key throws, as OrderedDictionary.Add does.
            backing.Add(key, value);
        }


        public void Add(KeyValuePair<TKey, TValue> entry)
        {
            backing.Add(entry.Key, entry.Value);
        }

        public void AddRange(LinkedHashMap<TKey, TValue> dictionary)
        {
            var e = dictionary.Keys.GetEnumerator();
            while (e.MoveNext())
            {
                var key = e.Current;
                // Copies entries in the source's insertion order through this map's Add, so a key
                // that is already present here throws.
                this.Add(key, dictionary[key]);
            }
        }

        /// <summary>
        /// This copies the entries in insertion order into the array, starting at arrayIndex.
        /// </summary>
        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            // The array needs room for Count entries after arrayIndex; nothing is checked before
            // writing.
            foreach (DictionaryEntry entry in backing)
                array[arrayIndex++] = new KeyValuePair<TKey, TValue>((TKey) entry.Key, (TValue) entry.Value);
        }

        public void AddRange(IDictionary<TKey,TValue> dictionary)
        {
            var e = dictionary.Keys.GetEnumerator();
            while (e.MoveNext())
            {
                TKey key = e.Current;
                TValue value;
                // Only keys that the source can resolve are copied, in the order its Keys
                // enumeration gives.
                if (dictionary.TryGetValue(key, out value))
                {
                    backing.Add(key, value);
                }
            }
        }

        public bool ContainsKey(TKey key)
        {
            return backing.Contains(key);
        }

        public void Clear()
        {
            backing.Clear();
        }

        public bool Contains(KeyValuePair<TKey, TValue> entry)
        {
            // Matching by key and value is not provided; every call throws.
            throw new NotSupportedException();
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            value = default(TValue);
            // A null or missing key returns false with value at its default, without touching the
            // indexer.
            if (key == null || !backing.Contains(key))
            {
                return false;
            }
            try
            {
                value = (TValue)backing[key];
            }
            catch
            {
                // A stored value that cannot be cast to TValue is reported as absent instead of
                // thrown.
                return false;
            }
            return true;
        }

        public TValue this[TKey key]
        {
            // A missing key reads as null: reference types get null, while unboxing null into a
            // value type throws NullReferenceException.
            get { return (TValue) backing[key]; }
            set { backing[key] = value; }
        }

        public int Count
        {
            get { return backing.Count; }
        }

        public bool IsReadOnly
        {
            get { return backing.IsReadOnly; }
        }

        public ICollection<TKey> Keys
        {
            get
            {
                // Builds a new list on each call, so editing it leaves the map unchanged.
                var e = backing.Keys.GetEnumerator();
                var set = new List<TKey>();
                while (e.MoveNext())
                {
                    set.Add((TKey) e.Current);
                }
                return set;
            }
        }

        public ICollection<TValue> Values
        {
            get
            {
                var e = backing.Values.GetEnumerator();
                var set = new List<TValue>();
                while (e.MoveNext())
                {
                    set.Add((TValue) e.Current);
                }
                return set;
            }
        }

        public bool Remove(TKey key)
        {
            if (backing.IsReadOnly)
                throw new NotSupportedException();

            // This check supplies the bool result, because the backing Remove returns nothing.
            if (!backing.Contains(key))
                return false;

            backing.Remove(key);
            return true;
        }

        public bool Remove(KeyValuePair<TKey, TValue> entry)
        {
            if (backing.IsReadOnly)
                throw new NotSupportedException();

            // Matches on the key alone; the pair's value is not compared.
            if (!backing.Contains(entry.Key))
                return false;

            backing.Remove(entry.Key);
            return true;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return backing.GetEnumerator();
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            var enumerator = backing.GetEnumerator();
            var set = new List<KeyValuePair<TKey, TValue>>();
            while (enumerator.MoveNext())
            {
                DictionaryEntry entry = (DictionaryEntry)enumerator.Current;
                set.Add(new KeyValuePair<TKey, TValue>((TKey) entry.Key, (TValue) entry.Value));
            }
            return (IEnumerator<KeyValuePair<TKey, TValue>>) set.GetEnumerator();
        }
    }
}
