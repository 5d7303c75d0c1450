/*
 * Checks TreeNodeLazyLoadHelper on a real TreeView. Each parent gets a virtual child, and
 * expanding the parent raises LoadStart and then runs AsyncCallback off the UI thread; the nodes
 * it returns take the virtual node's place. A callback that throws raises LoadFailed instead. The
 * test expands one node that loads and one that fails, waits in timer steps until both have
 * settled, reads the children, and asserts on them after the message loop ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DraveNix.Utilities.Windows.Forms;
using Xunit;

namespace Tests.WinForms
{
    [Collection(WinFormsCollection.Name)]
    public class TreeNodeLazyLoadHelperTests
    {
        /// <summary>Exposes the protected CleanVirtualNode, as the add-ins' LoadFailed handlers use it.</summary>
        private class Helper : TreeNodeLazyLoadHelper
        {
            public Helper()
            {
                // CleanVirtualNode is protected, so a subclass is the way to call it. Subscribed
                // in the constructor, this handler runs before the test's own LoadFailed handler.
                LoadFailed += (s, e) => CleanVirtualNode(e.Node);
            }
        }

        [Fact]
        public void LoadsChildrenOnExpandAndReportsAFailedLoad()
        {
            var started = new List<string>();
            TreeNodeLazyLoadHelper.TreeViewFailEventArgs failed = null;
            string[] loaded = null, failedChildren = null;
            // The thread ids compare the thread that ran the steps with the thread that ran the
            // callback.
            int uiThread = 0, callbackThread = 0;

            UiThread.Run(() =>
            {
                using (var form = new Form())
                using (var tree = new TreeView { Dock = DockStyle.Fill })
                {
                    form.Controls.Add(tree);
                    var ok = tree.Nodes.Add("ok");
                    var bad = tree.Nodes.Add("bad");

                    var helper = new Helper
                    {
                        TreeView = tree,
                        VirtualNodeTemplate = new TreeNode("virtual"),
                        AsyncCallback = (virtualNode, token) =>
                        {
                            callbackThread = Thread.CurrentThread.ManagedThreadId;
                            // Only the node named bad fails, so one expansion succeeds and one
                            // reports an error.
                            if (virtualNode.Parent.Text == "bad")
                                throw new InvalidOperationException("boom");
                            return new[] { new TreeNode("a"), new TreeNode("b") };
                        },
                    };
                    // Renaming the virtual node to loading marks a pending load, and the wait in
                    // the steps keys on that text.
                    helper.LoadStart += (s, e) => { started.Add(e.Node.Parent.Text); e.Node.Text = "loading"; };
                    helper.LoadFailed += (s, e) => failed = e;
                    // Each parent gets a virtual child, which makes it expandable before any real
                    // children exist.
                    helper.AddVirtualNode(ok);
                    helper.AddVirtualNode(bad);

                    UiThread.Steps(form, n =>
                    {
                        if (n == 0)
                        {
                            // The steps run on the UI thread, so this id is the one the callback's
                            // id must differ from.
                            uiThread = Thread.CurrentThread.ManagedThreadId;
                            ok.Expand();
                            bad.Expand();
                        }
                        // Waits for both loads (at most 5 s).
                        if (n < 100 && (failed == null || ok.Nodes[0].Text == "loading"))
                            return true;
                        // Read inside the steps, while the form and tree are still alive.
                        loaded = ok.Nodes.Cast<TreeNode>().Select(node => node.Text).ToArray();
                        failedChildren = bad.Nodes.Cast<TreeNode>().Select(node => node.Text).ToArray();
                        // Expanding the failed node again loads nothing, as its handler cleaned the virtual node.
                        bad.Collapse();
                        bad.Expand();
                        form.Close();
                        return false;
                    });
                    // Application.Run is used instead of ShowDialog, and the loop ends when the
                    // step closes the form.
                    Application.Run(form);
                }
            });

            Assert.Equal(new[] { "a", "b" }, loaded);
            Assert.NotEqual(uiThread, callbackThread);

            Assert.NotNull(failed);
            Assert.Equal("bad", failed.Node.Parent.Text);
            Assert.Equal("boom", failed.Exception.Message);
            // The single failure is also listed in Exceptions, as its only entry.
            Assert.Equal(new[] { "boom" }, failed.Exceptions.Select(e => e.Message));
            // The failed virtual node stays, showing what the handler wrote into it.
            Assert.Equal(new[] { "loading" }, failedChildren);
            // LoadStart fired once for each first expansion, in the order of the expansions. The
            // second expansion of bad started no load.
            Assert.Equal(new[] { "ok", "bad" }, started);
        }
    }
}
