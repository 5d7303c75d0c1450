/*
 * Extends the base lazy-load helper by restyling a tree node at two points of its load. The
 * constructor subscribes two handlers to the base LoadStart and LoadFailed events. On load start
 * the node shows a loading message in blue underlined text. On failure it shows an error message
 * in red regular text, loses its virtual node, and the error is logged. Both handlers take their
 * font from GetFont.
 */
using System.Linq;
using System.Windows.Forms;

using DraveNix.Utilities.Windows.Forms;

namespace SVFCloud.Word.Windows.Forms
{
    /// <summary>
    /// アプリケーションデフォルトのツリービュー遅延読み込みヘルパです。
    /// </summary>
    public class DefaultTreeNodeLazyLoadHelper : TreeNodeLazyLoadHelper
    {
        /// <summary>
        /// <see cref="SVFCloud.Word.Windows.Forms.DefaultTreeNodeLazyLoadHelper" /> クラスのインスタンスを初期化します。
        /// </summary>
        public DefaultTreeNodeLazyLoadHelper()
            : base()
        {
            LoadStart += this_LoadStart;

            LoadFailed += this_LoadFailed;
        }

        /// <summary>
        /// Uses the node's own font if it has one, else the tree view's, so the new style keeps the
        /// inherited face and size.
        /// </summary>
        private System.Drawing.Font GetFont(TreeNode node)
        {
            if (node.NodeFont != null)
                return node.NodeFont;
            else
                return TreeView.Font;
        }

        private void this_LoadStart(object sender, TreeViewCancelEventArgs e)
        {
            var node = e.Node;

            node.Text = Word.Resources.Messages.TREEVIEW_NODE_LOADING_TEXT;
            // Clears any tooltip left from an earlier failed load.
            node.ToolTipText = string.Empty;

            node.ForeColor = System.Drawing.Color.Blue;
            node.NodeFont = new System.Drawing.Font(GetFont(node), System.Drawing.FontStyle.Underline);
        }

        private void this_LoadFailed(object sender, TreeNodeLazyLoadHelper.TreeViewFailEventArgs e)
        {
            var node = e.Node;

            node.Text = string.Format(Word.Resources.Messages.TREEVIEW_NODE_LOAD_ERROR_TEXT, e.Exception.Message);
            // The node text shows only the main exception message, while the tooltip joins every
            // message with CRLF.
            node.ToolTipText = string.Format(Word.Resources.Messages.TREEVIEW_NODE_LOAD_ERROR_TEXT, e.Exceptions.Select(ex => ex.Message).Aggregate((acc, source) => acc + "\r\n" + source));

            node.ForeColor = System.Drawing.Color.Red;
            // Regular style drops the underline set while loading.
            node.NodeFont = new System.Drawing.Font(GetFont(node), System.Drawing.FontStyle.Regular);

            // 仮想ノードを削除
            CleanVirtualNode(node);

            logger.Warn(e.Exception, e.Exception.Message);
        }

        private static global::NLog.Logger logger = global::NLog.LogManager.GetCurrentClassLogger();
    }
}
