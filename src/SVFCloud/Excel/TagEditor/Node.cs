/*
 * A generic tree node linked to its parent, its first child and its previous and next siblings, so
 * a node's children form a doubly linked list. Add appends a node to the end of that list. Delete
 * unhooks a node from its siblings and, when asked, from its parent's child pointer, then recurses
 * through the node's children. First-child tests compare InternalId values rather than references.
 */
using System.ComponentModel;
using SVFCloud.Excel.TagEditor.Elements;

namespace SVFCloud.Excel.TagEditor
{
    [DefaultProperty("name")]
    public abstract class Node<C, T> where T : Node<C, T>
    {
        protected Node(C container)
        {
            Container = container;

            Parent = default(T);
            Child = default(T);
            Next = default(T);
            Prev = default(T);
        }

        /// <summary>
        /// XmlFragment.
        /// </summary>
        [Browsable(false)]
        protected C Container { get; set; }

        /// <summary>
        /// 親関係. 最上位の親に属している時はnull.
        /// </summary>
        [Browsable(false)]
        public T Parent { get; set; }

        /// <summary>
        /// 子. 子供がいない時はnull.
        /// </summary>
        [Browsable(false)]
        public T Child { get; set; }

        /// <summary>
        /// 次の兄弟関係. 次がない時はnull.
        /// </summary>
        [Browsable(false)]
        public T Next { get; set; }

        /// <summary>
        /// 前の兄弟関係. 前がない時はnull.
        /// </summary>
        [Browsable(false)]
        public T Prev { get; set; }

        /// <summary>
        /// 内部ID.
        /// Auto-incrementing number associated with each Element.
        /// </summary>
        [Browsable(false)]
        public int InternalId { get; set; }

        /// <summary>
        /// 最初の兄弟かどうか
        /// </summary>
        /// <returns></returns>
        private bool IsFirstChild()
        {
            if(this.Parent == null)
            {
                // 親がない
                return false;
            }

            if(this.Parent.Child == null)
            {
                // こんなことは絶対ない
                return false;
            }

            // Compares ids rather than references, so this relies on the container giving each
            // node a distinct InternalId.
            return (this.InternalId == this.Parent.Child.InternalId);
        }

        /// <summary>
        /// 最後の兄弟かどうか
        /// </summary>
        /// <returns></returns>
        private bool IsLastSibling()
        {
            T node = this.GetLastSibling();

            if(node == null)
            {
                return false;
            }

            return (this.InternalId == node.InternalId);
        }

        /// <summary>
        /// 最後の兄弟を取得
        /// </summary>
        /// <returns></returns>
        private T GetLastSibling()
        {
            // Starts from this node and follows Next to the end; a node with no next sibling is
            // its own last sibling.
            T node = this as T;

            while(node.Next != null)
            {
                node = node.Next;
            }

            return node;
        }

        /// <summary>
        /// エレメントを追加
        /// </summary>
        /// <param name="eleToAdd"></param>
        public void Add(T eleToAdd)
        {
            if(eleToAdd == null)
            {
                return;
            }

            // want to convert up-casting.
            eleToAdd.Parent = this as T;

            // The parent's Child always points to the first child; the later children are reached
            // only through Next from it.
            if(this.Child == null)
            {
                // 最初の子供ならそこに接続
                this.Child = eleToAdd;
                return;
            }

            // 兄弟がいれば最後に追加
            T node = this.Child.GetLastSibling();
            if(node != null)
            {
                // Appending keeps both directions of the sibling list in step: the old last node
                // points forward to the new one, and the new one points back to it.
                node.Next = eleToAdd;
                eleToAdd.Prev = node;
            }
        }

        /// <summary>
        /// 削除
        /// </summary>
        /// <param name="bDeleteFromParent">親から削除するかどうか</param>
        /// <returns></returns>
        public bool Delete(bool bDeleteFromParent = true)
        {
            // A node without a parent, such as the root, cannot be deleted and reports false.
            if(this.Parent == null)
            {
                return false;
            }

            // リンクを調整して外す
            if(this.Prev != null)
            {
                this.Prev.Next = this.Next;
            }
            if(this.Next != null)
            {
                this.Next.Prev = this.Prev;
            }

            if(bDeleteFromParent)
            {
                // This is checked after the sibling links are rewired, which still works because
                // this node's own Next and InternalId are left untouched.
                if(this.IsFirstChild())
                {
                    // 親から繋がるリンクを更新
                    this.Parent.Child = this.Next;
                }
            }

            // 子エレメントを削除
            for(Node<C, T> node = this.Child ; node != null ; node = node.Next)
            {
                // Children get false because their parent is going away too; each child keeps its
                // own Next, so the loop still walks the whole list after unlinking.
                node.Delete(false);
            }

            return true;
        }
    }
}
