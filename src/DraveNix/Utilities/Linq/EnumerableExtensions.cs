/*
 * Adds LINQ-style helpers. Buffer and BufferWithPadding check their arguments at once, then hand
 * off to a lazy iterator that cuts a sequence into fixed-size arrays. Recursive walks a tree
 * depth-first and emits each node before or after its descendants. The rest are small wrappers for
 * iterating with an index, appending loose items and building a hash set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace DraveNix.Utilities.Linq {
	public static class EnumerableExtensions {
		public static System.Collections.Generic.IEnumerable<T> Create<T>(params T[] items)
		{
			return items;
		}
		public static System.Collections.Generic.IEnumerable<T[]> Buffer<T>(this System.Collections.Generic.IEnumerable<T> source, int count)
		{
			if (source == null)
			{
				throw new System.ArgumentNullException("source");
			}
			if (count <= 0)
			{
				throw new System.ArgumentOutOfRangeException("count");
			}
			// The checks sit outside the iterator, so bad arguments throw when Buffer is called
			// rather than on first enumeration.
			return EnumerableExtensions.BufferImpl<T>(source, count, false, default(T));
		}
		public static System.Collections.Generic.IEnumerable<T[]> BufferWithPadding<T>(this System.Collections.Generic.IEnumerable<T> source, int count, T paddingValue = default(T))
		{
			if (source == null)
			{
				throw new System.ArgumentNullException("source");
			}
			if (count <= 0)
			{
				throw new System.ArgumentOutOfRangeException("count");
			}
			return EnumerableExtensions.BufferImpl<T>(source, count, true, paddingValue);
		}
		private static System.Collections.Generic.IEnumerable<T[]> BufferImpl<T>(this System.Collections.Generic.IEnumerable<T> source, int count, bool padding = false, T paddingValue = default(T))
		{
			int index = 0;
			T[] lastBuffer = null;
			foreach (T item in source)
			{
				if (index == 0)
				{
					// Each chunk gets a new array because every yielded array goes to the caller
					// and must not be overwritten.
					lastBuffer = new T[count];
				}
				lastBuffer[index++] = item;
				if (index == count)
				{
					index = 0;
					yield return lastBuffer;
				}
			}
			if (index > 0)
			{
				if (!padding)
				{
					// Without padding, the last partial chunk is trimmed: 7 items with count 3
					// give chunks of length 3, 3 and 1.
					Array.Resize<T>(ref lastBuffer, index);
				}
				else
				{
					// A new array already holds default(T), so the fill is skipped when the
					// padding equals it. For items 1..7, count 3 and padding -1, the last chunk is
					// {7,-1,-1}.
					if (!EqualityComparer<T>.Default.Equals(paddingValue, default(T)))
					{
						for (int i = index; i < lastBuffer.Length; i++)
						{
							lastBuffer[i] = paddingValue;
						}
					}
				}
				yield return lastBuffer;
			}
			yield break;
		}
		public static System.Collections.Generic.IEnumerable<T> Recursive<T>(this System.Collections.Generic.IEnumerable<T> src, Func<T, System.Collections.Generic.IEnumerable<T>> selector, bool parentFirst = true)
		{
			// Singleton makes each node convert to just itself, so the result is the flattened
			// tree of T.
			return src.Recursive(selector, new Func<T, System.Collections.Generic.IEnumerable<T>>(EnumerableExtensions.Singleton<T>), parentFirst);
		}
		public static System.Collections.Generic.IEnumerable<U> Recursive<T, U>(this System.Collections.Generic.IEnumerable<T> src, Func<T, System.Collections.Generic.IEnumerable<T>> selector, Func<T, System.Collections.Generic.IEnumerable<U>> converter, bool parentFirst = true)
		{
			foreach (T i in src)
			{
				foreach (U l in EnumerableExtensions.Recursive(i, selector, converter, parentFirst))
				{
					yield return l;
				}
			}
			yield break;
		}
		private static System.Collections.Generic.IEnumerable<T> Singleton<T>(T t)
		{
			return EnumerableExtensions.Create(new T[]
			{
				t
			});
		}
		/// <summary>
		/// With parentFirst, the node's converted values come before all of its descendants
		/// (pre-order); otherwise they come after them (post-order). Each tree level adds one
		/// nested iterator.
		/// </summary>
		private static System.Collections.Generic.IEnumerable<U> Recursive<T, U>(T src, Func<T, System.Collections.Generic.IEnumerable<T>> selector, Func<T, System.Collections.Generic.IEnumerable<U>> converter, bool parentFirst)
		{
			if (parentFirst)
			{
				foreach (U j in converter(src))
				{
					yield return j;
				}
			}
			foreach (T i in selector(src))
			{
				foreach (U k in EnumerableExtensions.Recursive(i, selector, converter, parentFirst))
				{
					yield return k;
				}
			}
			if (!parentFirst)
			{
				foreach (U l in converter(src))
				{
					yield return l;
				}
			}
			yield break;
		}
		public static void ForEach<T>(this System.Collections.Generic.IEnumerable<T> src, Action<T> func)
		{
			foreach (T item in src)
			{
				func(item);
			}
		}
		public static void ForEach<T>(this System.Collections.Generic.IEnumerable<T> src, Action<T, int> func)
		{
			// Select pairs each item with its zero-based position in enumeration order.
			foreach (var entry in src.Select((x, i) => new { Value = x, Index = i }))
			{
				func(entry.Value, entry.Index);
			}
		}
		public static System.Collections.Generic.IEnumerable<T> Concat<T>(this System.Collections.Generic.IEnumerable<T> first, params T[] second)
		{
			// The params array lets callers append loose items, as in seq.Concat(4, 5).
			return System.Linq.Enumerable.Concat<T>(first, second);
		}
		public static System.Collections.Generic.HashSet<T> ToHashSet<T>(this System.Collections.Generic.IEnumerable<T> source)
		{
			return new System.Collections.Generic.HashSet<T>(source);
		}
	}
}
