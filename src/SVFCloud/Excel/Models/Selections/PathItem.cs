/*
 * Represents a dotted path such as "a.b.c" as a chain of nodes. Each node holds one segment, a
 * link to its parent and its depth counted from the root. Parse splits text into segments and
 * links them. Get and Set build new chains on top of an existing node rather than changing it.
 * Enumeration, comparison, hashing and the ToSelection text all follow the chain from the root
 * down, so two separate objects with the same segments and separator compare and hash as equal.
 */
namespace SVFCloud.Excel.Models.Selections
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public class PathItem : SelectionItem, IEnumerable<string>, IComparable<PathItem>
    {
        /// <summary>
        /// パスを解釈するときに使用するセパレータ文字列の初期値。
        /// </summary>
        private const String SEPARATOR = ".";

        public static PathItem Parse(String text)
        {
            // A null separator falls back to the default "." in the overload below.
            return Parse(text, null);
        }

        public static PathItem Parse(String text, String separator)
        {
            // A null or empty separator is replaced by the default ".".
            return Parse(null, text, String.IsNullOrEmpty(separator) ? SEPARATOR : separator);
        }

        /// <summary>
        /// Appends each segment of text under parent and returns the deepest new node, whose Count
        /// is its parent's Count plus one. For "a.b.c" with no parent, the result is node c with
        /// Count 3, whose parents are b (Count 2) and a (Count 1).
        /// </summary>
        private static PathItem Parse(PathItem parent, String text, String separator)
        {
            if (String.IsNullOrEmpty(text)) return null;

            PathItem result = parent;
            // RemoveEmptyEntries drops empty segments, so "a..b" and ".a.b." give the same two
            // nodes as "a.b".
            foreach (String item in text.Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries)) {
                PathItem path = new PathItem() { Parent = result, Name = item, Count = 1, Separator = separator };
                if (result != null) path.Count += result.Count;
                result = path;
            }
            // When nothing was appended, as with text "..", null is returned instead of the
            // unchanged parent.
            if (result == parent) return null;

            return result;
        }

        /// <summary>
        /// 項目名称
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// 親要素
        /// </summary>
        public PathItem Parent { get; private set; }

        /// <summary>
        /// 項目の個数
        /// </summary>
        public int Count { get; private set; }

        /// <summary>
        /// 項目の区切り文字。
        /// Parse によって自動で在定やツリーの情報から取得されます。
        /// </summary>
        public String Separator { get; private set; }

        /// <summary>
        /// パスアイテムインスタンスを生成する。
        /// </summary>
        protected PathItem()
        {
        }

        /// <summary>
        /// このパスを起点としたパスを生成する。
        /// </summary>
        /// <param name="name">追加する項目</param>
        /// <returns>生成したインスタンス</returns>
        /// <remarks>パスを解釈するために、各項目を区切り文字("."等) で区切ることができる。</remarks>
        public PathItem Get(String name)
        {
            // Appends to this node without changing it: on "a.b", Get("c.d") returns "a.b.c.d".
            return Parse(this, name, Separator);
        }

        public PathItem Set(String name)
        {
            // Replaces the last segment by parsing relative to the parent: on "a.b", Set("x")
            // gives "a.x", and on a root node it gives a new root.
            return Parse(Parent, name, Separator);
        }

        public IEnumerator<string> GetEnumerator()
        {
            // The recursion reaches the root first, so segments come out in root-to-leaf order.
            if (Parent != null) foreach (String item in Parent) yield return item;
            yield return Name;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public bool Equals(PathItem path)
        {
            if (path == this) return true;
            // Count and separator are checked first, so the loop below can step both chains upward
            // in lockstep and reach null together.
            if (Count != path.Count || !Separator.Equals(path.Separator)) return false;
            for (PathItem x = this, y = path; x != null; x = x.Parent, y = y.Parent)
                if (!EqualsName(x, y)) return false;
            return true;
        }

        public bool StartsWith(PathItem prefix)
        {
            if (prefix == this) return true;
            // A prefix cannot be longer than this path; after that check, segments are compared
            // from the root until the prefix runs out.
            if (Count < prefix.Count || !Separator.Equals(prefix.Separator)) return false;
            using (IEnumerator<String> x = GetEnumerator()) {
                using (IEnumerator<String> y = prefix.GetEnumerator()) {
                    // y advances first so x never moves past the prefix length, and the Count
                    // check above keeps x from running out before y.
                    while (y.MoveNext() && x.MoveNext()) {
                        if (!EqualsName(x, y)) return false;
                    }
                    return true;
                }
            }
        }

        public bool EndsWith(PathItem postfix)
        {
            if (postfix == this) return true;
            if (Count < postfix.Count || !Separator.Equals(postfix.Separator)) return false;
            // Walks both chains upward from the leaf and stops when postfix ends, so "a.b.c" ends
            // with "b.c".
            for (var x = this; postfix != null; x = x.Parent, postfix = postfix.Parent) {
                if (!EqualsName(x, postfix)) return false;
            }
            return true;
        }

        protected bool EqualsName(IEnumerator<String> arg1, IEnumerator<String> arg2)
        {
            return arg1.Current.Equals(arg2.Current);
        }

        protected bool EqualsName(PathItem arg1, PathItem arg2)
        {
            return arg1.Name.Equals(arg2.Name);
        }

        protected int CompareName(IEnumerator<String> arg1, IEnumerator<String> arg2)
        {
            return arg1.Current.CompareTo(arg2.Current);
        }

        public override string ToSelection()
        {
            // The joined text is built once and cached; the properties it uses have private
            // setters that are only assigned in Parse.
            if (selection == null) {
                selection = Name;
                // For "a.b" with separator ".", the parent's cached "a" plus "." plus "b" gives
                // "a.b".
                if (Parent != null) selection = Parent.ToSelection() + Separator + Name;
            }
            return selection;
        }

        private String selection;

        public int CompareTo(PathItem path)
        {
            if (path == null) return 1;
            using (IEnumerator<String> x = GetEnumerator()) {
                using (IEnumerator<String> y = path.GetEnumerator()) {
                    int result;
                    do {
                        // Segments are compared from the root, and a path that runs out first
                        // sorts earlier, so "a.b" precedes "a.b.c". The separator decides the
                        // order only when every segment matches.
                        if (!x.MoveNext()) return y.MoveNext() ? -1 : Separator.CompareTo(path.Separator);
                        if (!y.MoveNext()) return 1;
                        result = CompareName(x, y);
                    } while (result == 0);
                    return result;
                }
            }
        }

        public override bool Equals(object obj)
        {
            if (obj is PathItem) return Equals((PathItem)obj);
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            int hash = Separator.GetHashCode();
            // The separator hash combined by XOR with each segment's hash keeps equal paths, which
            // Equals checks by separator and segments, at equal hashes.
            foreach (String item in this) hash ^= item.GetHashCode();
            return hash;
        }

        public override string ToString()
        {
            return this.ToSelection();
        }
    }
}
