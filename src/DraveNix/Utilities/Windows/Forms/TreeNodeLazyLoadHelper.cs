using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace DraveNix.Utilities.Windows.Forms
{
    /// <summary>
    /// <see cref="System.Windows.Forms.TreeView"/> の子ノードを、展開されたときに読み込みます。
    /// 読み込み前のノードには仮想ノード (<see cref="VirtualNodeTemplate"/> の複製) を子として置き、
    /// 展開されると <see cref="AsyncCallback"/> を UI スレッドの外で実行して、その結果で仮想ノードを置き換えます。
    /// </summary>
    public class TreeNodeLazyLoadHelper
    {
        /// <summary>
        /// <see cref="LoadFailed"/> イベントのデータです。
        /// </summary>
        public class TreeViewFailEventArgs : EventArgs
        {
            /// <summary>読み込みに失敗した仮想ノード。</summary>
            public TreeNode Node { get; }

            /// <summary>失敗の原因。</summary>
            public Exception Exception { get; }

            /// <summary>失敗の原因のすべて。<see cref="AggregateException"/> はその内部例外に展開されます。</summary>
            public IEnumerable<Exception> Exceptions { get; }

            public TreeViewFailEventArgs(TreeNode node, Exception exception)
            {
                Node = node;
                Exceptions = (exception as AggregateException)?.Flatten().InnerExceptions.ToArray() ?? new[] { exception };
                Exception = Exceptions.FirstOrDefault() ?? exception;
            }
        }

        /// <summary>Tag of a virtual node that has not started loading.</summary>
        private static readonly object VirtualTag = new object();
        /// <summary>Tag of a virtual node whose load is running.</summary>
        private static readonly object LoadingTag = new object();

        private TreeView treeView;
        private CancellationTokenSource cancellation = new CancellationTokenSource();

        /// <summary>
        /// 対象のツリービュー。設定すると展開を監視します。
        /// </summary>
        public TreeView TreeView
        {
            get { return treeView; }
            set
            {
                if (treeView != null)
                {
                    treeView.BeforeExpand -= TreeView_BeforeExpand;
                    treeView.Disposed -= TreeView_Disposed;
                    // Loads still running for the old tree are told to stop.
                    cancellation.Cancel();
                    cancellation = new CancellationTokenSource();
                }
                treeView = value;
                if (treeView != null)
                {
                    treeView.BeforeExpand += TreeView_BeforeExpand;
                    treeView.Disposed += TreeView_Disposed;
                }
            }
        }

        /// <summary>
        /// 仮想ノードのひな型。<see cref="AddVirtualNode"/> はこの複製を追加します。null なら空のノードを追加します。
        /// </summary>
        public TreeNode VirtualNodeTemplate { get; set; }

        /// <summary>
        /// 子ノードを読み込む処理。UI スレッドの外で、展開されたノードの仮想ノードを受け取って呼び出されます。
        /// 戻り値が仮想ノードと置き換わります。null なら子ノードはなくなります。
        /// </summary>
        public Func<TreeNode, CancellationToken, TreeNode[]> AsyncCallback { get; set; }

        /// <summary>
        /// 読み込みを始める前に、仮想ノードを <see cref="TreeViewCancelEventArgs.Node"/> として発生します。
        /// Cancel を設定すると読み込みません。
        /// </summary>
        public event TreeViewCancelEventHandler LoadStart;

        /// <summary>
        /// <see cref="AsyncCallback"/> が例外を投げたときに、仮想ノードを <see cref="TreeViewFailEventArgs.Node"/> として発生します。
        /// 仮想ノードは残るため、次に展開されたときに再び読み込みます。
        /// </summary>
        public event EventHandler<TreeViewFailEventArgs> LoadFailed;

        /// <summary>
        /// <paramref name="node"/> に仮想ノードを追加し、展開されたときに子ノードを読み込むようにします。
        /// </summary>
        public void AddVirtualNode(TreeNode node)
        {
            var virtualNode = (TreeNode)VirtualNodeTemplate?.Clone() ?? new TreeNode();
            virtualNode.Tag = VirtualTag;
            node.Nodes.Add(virtualNode);
        }

        /// <summary>
        /// 仮想ノードを通常のノードにします。<paramref name="node"/> が仮想ノードならそのノードは残って読み込まれなくなり、
        /// 仮想ノードを子に持つノードならその仮想ノードを削除します。
        /// </summary>
        protected void CleanVirtualNode(TreeNode node)
        {
            if (IsVirtualNode(node))
                node.Tag = null;

            foreach (var child in node.Nodes.Cast<TreeNode>().Where(IsVirtualNode).ToArray())
                child.Remove();
        }

        protected virtual void OnLoadStart(TreeViewCancelEventArgs e)
        {
            LoadStart?.Invoke(this, e);
        }

        protected virtual void OnLoadFailed(TreeViewFailEventArgs e)
        {
            LoadFailed?.Invoke(this, e);
        }

        private static bool IsVirtualNode(TreeNode node)
        {
            return node.Tag == VirtualTag || node.Tag == LoadingTag;
        }

        private void TreeView_Disposed(object sender, EventArgs e)
        {
            cancellation.Cancel();
        }

        private async void TreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (e.Cancel)
                return;

            var virtualNode = e.Node.Nodes.Cast<TreeNode>().FirstOrDefault(node => node.Tag == VirtualTag);
            if (virtualNode == null || AsyncCallback == null)
                return;

            var start = new TreeViewCancelEventArgs(virtualNode, false, e.Action);
            OnLoadStart(start);
            if (start.Cancel)
                return;

            // Marked as loading so that expanding again while the load runs starts no second one.
            virtualNode.Tag = LoadingTag;
            var callback = AsyncCallback;
            var token = cancellation.Token;
            try
            {
                // The await resumes on the UI thread, where the nodes are replaced.
                var nodes = await Task.Run(() => callback(virtualNode, token), token);
                if (token.IsCancellationRequested || virtualNode.TreeView == null)
                    return;

                var parent = virtualNode.Parent;
                parent.TreeView.BeginUpdate();
                try
                {
                    CleanVirtualNode(parent);
                    if (nodes != null)
                        parent.Nodes.AddRange(nodes);
                }
                finally
                {
                    parent.TreeView.EndUpdate();
                }
            }
            catch (Exception ex)
            {
                if (token.IsCancellationRequested || virtualNode.TreeView == null)
                    return;

                virtualNode.Tag = VirtualTag;
                OnLoadFailed(new TreeViewFailEventArgs(virtualNode, ex));
            }
        }
    }
}
