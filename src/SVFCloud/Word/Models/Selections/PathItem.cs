/*
 * Models a separated path as a chain of immutable nodes, each holding one segment name, its parent
 * and its depth. Parse splits text on the separator and links one node per segment. Get and Set
 * reuse that routine to extend a path or swap its last segment. Equality, prefix, suffix, ordering
 * and hashing all require the same separator and compare segment names, and ToSelection joins the
 * names back together.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace SVFCloud.Word.Models.Selections
{
	public class PathItem : SelectionItem, IEnumerable<string>, IComparable<PathItem>
	{
		private const string SEPARATOR = ".";
		string selection;
		public static PathItem Parse(string text)
		{
			return Parse(text, null);
		}
		public static PathItem Parse(string text, string separator)
		{
			return Parse(null, text, string.IsNullOrEmpty(separator) ? SEPARATOR : separator);
		}
		/// <summary>
		/// Builds nodes root first, starting from parent, and each Count is the parent's Count plus
		/// one. For "a..b" with no parent, the empty entry is dropped, giving b (Count 2) under a
		/// (Count 1). Text that yields no segments returns null rather than the parent.
		/// </summary>
		static PathItem Parse(PathItem parent, string text, string separator)
		{
			if (string.IsNullOrEmpty(text)) return null;
			PathItem path = parent;
			foreach (var name in text.Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries))
			{
				var item = new PathItem { Parent = path, Name = name, Count = 1, Separator = separator };
				if (path != null)
				{
					item.Count += path.Count;
				}
				path = item;
			}
			return path == parent ? null : path;
		}
		public string Name { get; private set; }
		public PathItem Parent { get; private set; }
		public int Count { get; private set; }
		public string Separator { get; private set; }

		protected PathItem()
		{
		}
		public PathItem Get(string name)
		{
			return Parse(this, name, Separator);
		}
		/// <summary>
		/// Replaces the last segment: on a.b, Set("c") gives a.c and Set("c.d") gives a.c.d.
		/// </summary>
		public PathItem Set(string name)
		{
			return Parse(Parent, name, Separator);
		}
		public IEnumerator<string> GetEnumerator()
		{
			// Recursing into the parent first yields the names from root to leaf.
			if (Parent != null)
			{
				foreach (var name in Parent)
				{
					yield return name;
				}
			}
			yield return Name;
		}
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		public bool Equals(PathItem path)
		{
			if (path == this) return true;
			// Equal Counts mean both chains end together, so b never runs out before a does.
			if (Count == path.Count && Separator.Equals(path.Separator))
			{
				var a = this;
				var b = path;
				while (a != null)
				{
					if (!EqualsName(a, b)) return false;
					a = a.Parent;
					b = b.Parent;
				}
				return true;
			}
			return false;
		}
		public bool StartsWith(PathItem prefix)
		{
			if (prefix == this) return true;
			// Compares from the root, and the Count check ensures this path has at least as many
			// names as the prefix.
			if (Count >= prefix.Count && Separator.Equals(prefix.Separator))
			{
				using (var it1 = GetEnumerator())
				using (var it2 = prefix.GetEnumerator())
				{
					while (it2.MoveNext() && it1.MoveNext())
					{
						if (!EqualsName(it1, it2)) return false;
					}
					return true;
				}
			}
			return false;
		}
		public bool EndsWith(PathItem postfix)
		{
			if (postfix == this) return true;
			// Walks back from both leaves until the postfix runs out, so a.b.c ends with b.c.
			if (Count >= postfix.Count && Separator.Equals(postfix.Separator))
			{
				var a = this;
				var b = postfix;
				while (b != null)
				{
					if (!EqualsName(a, b)) return false;
					b = b.Parent;
					a = a.Parent;
				}
				return true;
			}
			return false;
		}
		protected bool EqualsName(IEnumerator<string> arg1, IEnumerator<string> arg2)
		{
			return arg1.Current.Equals(arg2.Current);
		}
		protected bool EqualsName(PathItem arg1, PathItem arg2)
		{
			return arg1.Name.Equals(arg2.Name);
		}
		protected int CompareName(IEnumerator<string> arg1, IEnumerator<string> arg2)
		{
			return arg1.Current.CompareTo(arg2.Current);
		}
		public override string ToSelection()
		{
			// Cached after the first build, since a node's name, parent and separator do not
			// change after Parse.
			if (selection == null)
			{
				selection = Name;
				if (Parent != null)
				{
					selection = Parent.ToSelection() + Separator + Name;
				}
			}
			return selection;
		}
		public int CompareTo(PathItem path)
		{
			if (path == null) return 1;

			using (var it1 = GetEnumerator())
			using (var it2 = path.GetEnumerator())
			{
				while (true)
				{
					if (!it1.MoveNext())
					{
						// When all names match and the lengths are equal, the separators decide. A
						// path that is a shorter prefix sorts first, so a.b comes before a.b.c.
						return it2.MoveNext() ? -1 : Separator.CompareTo(path.Separator);
					}
					if (!it2.MoveNext())
					{
						return 1;
					}
					var result = CompareName(it1, it2);
					if (result != 0)
					{
						return result;
					}
				}
			}
		}
		public override bool Equals(object obj)
		{
			if (obj is PathItem)
			{
				return Equals((PathItem)obj);
			}
			return base.Equals(obj);
		}
		public override int GetHashCode()
		{
			var hashCode = Separator.GetHashCode();
			foreach (var name in this)
			{
				// XOR ignores order, so a.b and b.a hash alike; Equals still tells them apart.
				hashCode ^= name.GetHashCode();
			}
			return hashCode;
		}
		public override string ToString()
		{
			return ToSelection();
		}
	}
}
