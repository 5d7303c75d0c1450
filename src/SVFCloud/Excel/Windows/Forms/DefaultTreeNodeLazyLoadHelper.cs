/*
 * Restyles a tree node while it loads lazily and when loading fails. The constructor hooks its own
 * handlers to the base helper's events. On start, the node shows loading text in blue underline.
 * On failure, it shows the error in red, puts every exception message in the tooltip, calls
 * CleanVirtualNode and logs a warning.
 */
using NLog;
using SVFCloud.Excel.Resources;
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using DraveNix.Utilities;
using DraveNix.Utilities.Windows.Forms;

namespace SVFCloud.Excel.Windows.Forms
{
    /// <summary>
    /// 読み込み時の <see cref="TreeNode"/> の表示をカスタマイズする <see cref="TreeNodeLazyLoadHelper"/> の既定の実装クラスです。
    /// </summary>
    public class DefaultTreeNodeLazyLoadHelper : TreeNodeLazyLoadHelper
    {
        /// <summary>
        /// 既定の実装クラスのインスタンスを生成します。
        /// </summary>
        public DefaultTreeNodeLazyLoadHelper()
        {
            LoadStart += this_LoadStart;
            LoadFailed += this_LoadFailed;
        }

        private static global::NLog.Logger logger = global::NLog.LogManager.GetCurrentClassLogger();

        private Font GetFont(TreeNode node)
        {
            // Falls back to the tree's font when the node has none, so restyling keeps the same
            // family and size.
            return (node.NodeFont != null) ? node.NodeFont : TreeView.Font;
        }

        private void this_LoadStart(object sender, TreeViewCancelEventArgs e)
        {
            var node = e.Node;

            node.Text = Messages.TREEVIEW_NODE_LOADING_TEXT;
            node.ToolTipText = string.Empty;
            node.ForeColor = Color.Blue;
            node.NodeFont = new Font(GetFont(node), FontStyle.Underline);
        }

        private void this_LoadFailed(object sender, TreeViewFailEventArgs e)
        {
            var node = e.Node;

            node.Text = string.Format(Messages.TREEVIEW_NODE_LOAD_ERROR_TEXT, e.Exception.Message);
            node.ToolTipText = string.Format(Messages.TREEVIEW_NODE_LOAD_ERROR_TEXT,
                e.Exceptions.Select(ex => ex.Message).Aggregate((acc, source) => acc + "\r\n" + source));
            node.ForeColor = Color.Red;
            node.NodeFont = new Font(GetFont(node), FontStyle.Regular);

            CleanVirtualNode(node);

            logger.Warn(e.Exception, e.Exception.Message);
        }
    }
}
