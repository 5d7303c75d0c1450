/*
 * Wraps the Windows Forms collection types, which enumerate only as the non-generic IEnumerable,
 * into typed IEnumerable<T> sequences so that LINQ can be used on them directly. Every public
 * overload sends its collection to one private generic helper, fixing T to the element type of
 * that collection. The helper turns a null collection into an empty sequence and otherwise casts
 * each item lazily. Nothing is copied: the collection is read only when the result is enumerated,
 * so changes made between the call and the enumeration are seen.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace DraveNix.Utilities.Windows.Forms
{
    /// <summary>
    /// Overloads are chosen by the static type of the receiver at compile time, so the element type
    /// of the result follows the variable's declared type and not the runtime type of the
    /// collection.
    /// </summary>
    public static class ControlEnumerableExtensions
    {
        /// <summary>
        /// Yields only the direct children held in this collection, not their descendants; the
        /// result is empty when the collection reference is null, because extension methods can be
        /// called on a null receiver.
        /// </summary>
        public static IEnumerable<System.Windows.Forms.Control> ToEnumerable(this System.Windows.Forms.Control.ControlCollection collection)
            => ToEnumerable<System.Windows.Forms.Control>(collection);
        public static IEnumerable<System.Windows.Forms.Binding> ToEnumerable(this System.Windows.Forms.BindingsCollection collection)
            => ToEnumerable<System.Windows.Forms.Binding>(collection);
        /// <summary>
        /// The indices come out as boxed values, and Cast&lt;int&gt; unboxes each one; an item that
        /// is not exactly a boxed int throws InvalidCastException when it is reached during
        /// enumeration, not when this method is called.
        /// </summary>
        public static IEnumerable<int> ToEnumerable(this System.Windows.Forms.CheckedListBox.CheckedIndexCollection collection)
            => ToEnumerable<int>(collection);
        /// <summary>
        /// Cast&lt;object&gt; cannot fail on any item, null items included, so this overload only
        /// changes the static type of the sequence.
        /// </summary>
        public static IEnumerable<object> ToEnumerable(this System.Windows.Forms.CheckedListBox.CheckedItemCollection collection)
            => ToEnumerable<object>(collection);
        public static IEnumerable<object> ToEnumerable(this System.Windows.Forms.ComboBox.ObjectCollection collection)
            => ToEnumerable<object>(collection);
        public static IEnumerable<System.Windows.Forms.DataGridColumnStyle> ToEnumerable(this System.Windows.Forms.GridColumnStylesCollection collection)
            => ToEnumerable<System.Windows.Forms.DataGridColumnStyle>(collection);
        public static IEnumerable<System.Windows.Forms.GridItem> ToEnumerable(this System.Windows.Forms.GridItemCollection collection)
            => ToEnumerable<System.Windows.Forms.GridItem>(collection);
        public static IEnumerable<System.Windows.Forms.DataGridTableStyle> ToEnumerable(this System.Windows.Forms.GridTableStylesCollection collection)
            => ToEnumerable<System.Windows.Forms.DataGridTableStyle>(collection);
        public static IEnumerable<System.Windows.Forms.DataGridViewColumn> ToEnumerable(this System.Windows.Forms.DataGridViewColumnCollection collection)
            => ToEnumerable<System.Windows.Forms.DataGridViewColumn>(collection);
        /// <summary>
        /// The selected-items collections are read at enumeration time, so a selection change made
        /// before the sequence is enumerated is reflected in what it yields.
        /// </summary>
        public static IEnumerable<System.Windows.Forms.DataGridViewColumn> ToEnumerable(this System.Windows.Forms.DataGridViewSelectedColumnCollection collection)
            => ToEnumerable<System.Windows.Forms.DataGridViewColumn>(collection);
        public static IEnumerable<System.Windows.Forms.DataGridViewRow> ToEnumerable(this System.Windows.Forms.DataGridViewRowCollection collection)
            => ToEnumerable<System.Windows.Forms.DataGridViewRow>(collection);
        public static IEnumerable<System.Windows.Forms.DataGridViewRow> ToEnumerable(this System.Windows.Forms.DataGridViewSelectedRowCollection collection)
            => ToEnumerable<System.Windows.Forms.DataGridViewRow>(collection);
        public static IEnumerable<System.Windows.Forms.DataGridViewCell> ToEnumerable(this System.Windows.Forms.DataGridViewCellCollection collection)
            => ToEnumerable<System.Windows.Forms.DataGridViewCell>(collection);
        public static IEnumerable<System.Windows.Forms.DataGridViewCell> ToEnumerable(this System.Windows.Forms.DataGridViewSelectedCellCollection collection)
            => ToEnumerable<System.Windows.Forms.DataGridViewCell>(collection);
        public static IEnumerable<System.Windows.Forms.Form> ToEnumerable(this System.Windows.Forms.FormCollection collection)
            => ToEnumerable<System.Windows.Forms.Form>(collection);
        public static IEnumerable<System.Windows.Forms.HtmlElement> ToEnumerable(this System.Windows.Forms.HtmlElementCollection collection)
            => ToEnumerable<System.Windows.Forms.HtmlElement>(collection);
        public static IEnumerable<System.Windows.Forms.HtmlWindow> ToEnumerable(this System.Windows.Forms.HtmlWindowCollection collection)
            => ToEnumerable<System.Windows.Forms.HtmlWindow>(collection);
        /// <summary>
        /// Each item is cast to Image as it is read, so the sequence holds whatever the
        /// collection's enumerator hands out at that moment.
        /// </summary>
        public static IEnumerable<System.Drawing.Image> ToEnumerable(this System.Windows.Forms.ImageList.ImageCollection collection)
            => ToEnumerable<System.Drawing.Image>(collection);
        public static IEnumerable<System.Windows.Forms.InputLanguage> ToEnumerable(this System.Windows.Forms.InputLanguageCollection collection)
            => ToEnumerable<System.Windows.Forms.InputLanguage>(collection);
        public static IEnumerable<System.Windows.Forms.LinkLabel.Link> ToEnumerable(this System.Windows.Forms.LinkLabel.LinkCollection collection)
            => ToEnumerable<System.Windows.Forms.LinkLabel.Link>(collection);
        /// <summary>
        /// Same unboxing rule as the other int overloads: each stored value must be a boxed int.
        /// </summary>
        public static IEnumerable<int> ToEnumerable(this System.Windows.Forms.ListBox.IntegerCollection collection)
            => ToEnumerable<int>(collection);
        public static IEnumerable<int> ToEnumerable(this System.Windows.Forms.ListBox.SelectedIndexCollection collection)
            => ToEnumerable<int>(collection);
        public static IEnumerable<object> ToEnumerable(this System.Windows.Forms.ListBox.ObjectCollection collection)
            => ToEnumerable<object>(collection);
        public static IEnumerable<object> ToEnumerable(this System.Windows.Forms.ListBox.SelectedObjectCollection collection)
            => ToEnumerable<object>(collection);
        public static IEnumerable<System.Windows.Forms.ListViewGroup> ToEnumerable(this System.Windows.Forms.ListViewGroupCollection collection)
            => ToEnumerable<System.Windows.Forms.ListViewGroup>(collection);
        /// <summary>
        /// Yields the sub-items of one ListViewItem, not the items of a ListView.
        /// </summary>
        public static IEnumerable<System.Windows.Forms.ListViewItem.ListViewSubItem> ToEnumerable(this System.Windows.Forms.ListViewItem.ListViewSubItemCollection collection)
            => ToEnumerable<System.Windows.Forms.ListViewItem.ListViewSubItem>(collection);
        public static IEnumerable<System.Windows.Forms.ColumnHeader> ToEnumerable(this System.Windows.Forms.ListView.ColumnHeaderCollection collection)
            => ToEnumerable<System.Windows.Forms.ColumnHeader>(collection);
        public static IEnumerable<System.Windows.Forms.ListViewItem> ToEnumerable(this System.Windows.Forms.ListView.ListViewItemCollection collection)
            => ToEnumerable<System.Windows.Forms.ListViewItem>(collection);
        public static IEnumerable<System.Windows.Forms.ListViewItem> ToEnumerable(this System.Windows.Forms.ListView.SelectedListViewItemCollection collection)
            => ToEnumerable<System.Windows.Forms.ListViewItem>(collection);
        public static IEnumerable<System.Windows.Forms.ListViewItem> ToEnumerable(this System.Windows.Forms.ListView.CheckedListViewItemCollection collection)
            => ToEnumerable<System.Windows.Forms.ListViewItem>(collection);
        public static IEnumerable<int> ToEnumerable(this System.Windows.Forms.ListView.SelectedIndexCollection collection)
            => ToEnumerable<int>(collection);
        public static IEnumerable<int> ToEnumerable(this System.Windows.Forms.ListView.CheckedIndexCollection collection)
            => ToEnumerable<int>(collection);
        public static IEnumerable<System.Windows.Forms.MenuItem> ToEnumerable(this System.Windows.Forms.Menu.MenuItemCollection collection)
            => ToEnumerable<System.Windows.Forms.MenuItem>(collection);
        public static IEnumerable<System.Windows.Forms.Design.PropertyTab> ToEnumerable(this System.Windows.Forms.PropertyGrid.PropertyTabCollection collection)
            => ToEnumerable<System.Windows.Forms.Design.PropertyTab>(collection);
        public static IEnumerable<System.Windows.Forms.StatusBarPanel> ToEnumerable(this System.Windows.Forms.StatusBar.StatusBarPanelCollection collection)
            => ToEnumerable<System.Windows.Forms.StatusBarPanel>(collection);
        public static IEnumerable<System.Windows.Forms.TabPage> ToEnumerable(this System.Windows.Forms.TabControl.TabPageCollection collection)
            => ToEnumerable<System.Windows.Forms.TabPage>(collection);
        /// <summary>
        /// TableLayoutColumnStyleCollection and TableLayoutRowStyleCollection derive from
        /// TableLayoutStyleCollection; a variable typed as one of the derived collections picks
        /// this or the next overload and gets ColumnStyle or RowStyle items.
        /// </summary>
        public static IEnumerable<System.Windows.Forms.ColumnStyle> ToEnumerable(this System.Windows.Forms.TableLayoutColumnStyleCollection collection)
            => ToEnumerable<System.Windows.Forms.ColumnStyle>(collection);
        public static IEnumerable<System.Windows.Forms.RowStyle> ToEnumerable(this System.Windows.Forms.TableLayoutRowStyleCollection collection)
            => ToEnumerable<System.Windows.Forms.RowStyle>(collection);
        /// <summary>
        /// Chosen only when the receiver is statically typed as the base style collection; the
        /// items then come out as TableLayoutStyle even if they are column or row styles.
        /// </summary>
        public static IEnumerable<System.Windows.Forms.TableLayoutStyle> ToEnumerable(this System.Windows.Forms.TableLayoutStyleCollection collection)
            => ToEnumerable<System.Windows.Forms.TableLayoutStyle>(collection);
        public static IEnumerable<System.Windows.Forms.ToolBarButton> ToEnumerable(this System.Windows.Forms.ToolBar.ToolBarButtonCollection collection)
            => ToEnumerable<System.Windows.Forms.ToolBarButton>(collection);
        /// <summary>
        /// Yields only the items held directly in this collection; items inside drop-down menus of
        /// those items are not included.
        /// </summary>
        public static IEnumerable<System.Windows.Forms.ToolStripItem> ToEnumerable(this System.Windows.Forms.ToolStripItemCollection collection)
            => ToEnumerable<System.Windows.Forms.ToolStripItem>(collection);
        public static IEnumerable<System.Windows.Forms.ToolStripPanelRow> ToEnumerable(this System.Windows.Forms.ToolStripPanel.ToolStripPanelRowCollection collection)
            => ToEnumerable<System.Windows.Forms.ToolStripPanelRow>(collection);
        /// <summary>
        /// Yields only the nodes at this level; child nodes of each TreeNode must be enumerated
        /// through that node's own Nodes collection.
        /// </summary>
        public static IEnumerable<System.Windows.Forms.TreeNode> ToEnumerable(this System.Windows.Forms.TreeNodeCollection collection)
            => ToEnumerable<System.Windows.Forms.TreeNode>(collection);

        /// <summary>
        /// Shared by every overload. A null input gives Enumerable.Empty&lt;T&gt;() instead of
        /// throwing; otherwise Cast&lt;T&gt; is deferred and checks each item's type only as the
        /// sequence is walked, so a mismatch throws InvalidCastException part way through the
        /// enumeration.
        /// </summary>
        private static IEnumerable<T> ToEnumerable<T>(IEnumerable e)
            => e == null ? Enumerable.Empty<T>() : e.Cast<T>();
    }
}
