/*
 * Dialog for picking fields of an object and of objects reached through its relationships. The
 * left side is a tree that loads lazily, and the right side is a grid of checkable fields. Setting
 * Target rebuilds the tree from one root node. The callback registered in InitializeTreeView
 * builds each node's children on demand: it gets describe data from Retrievable and turns
 * reference fields into child nodes, up to a depth limit. Selecting a node refills the grid
 * through GatherFields. Checking rows updates selectedItems, and the node and its ancestors then
 * show a bold count. Under the root, a detail-object group node lets only one child relationship
 * hold selected or frozen fields; the others are greyed out and blocked. Retrievable must be
 * assigned before Target is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Codeplex.Data;
using DraveNix.Utilities;
using DraveNix.Utilities.Linq;
using DraveNix.Utilities.Windows.Forms;
using SVFCloud.Excel.Models;
using SVFCloud.Excel.WebAPI;
using SVFCloud.Excel.Properties;
using SVFCloud.Excel.Resources;
using SVFCloud.UI;
using SVFCloud.Excel.Windows.Forms.Fields;
using SVFCloud.Excel.Windows.Forms.Controls;
using NLog;

namespace SVFCloud.Excel.Windows.Forms
{
    /// <summary>
    /// Retrievable and MessageBoxService are used without null checks, so the caller must set both
    /// before the form is used.
    /// </summary>
    public class FieldSelectionForm : FaviconForm
    {
        /// <summary>
        /// Depth limit checked in CreateNodes against the parent node's Level. A new node gets a
        /// placeholder only while its parent is below level 2 (MAX_DEPTH - 1), or below level 3
        /// when it sits under the detail-object group.
        /// </summary>
        public const int MAX_DEPTH = 3;

        /// <summary>
        /// Keys into sobjectTreeViewImageList, registered in InitializeTreeView: the root object,
        /// relationship nodes, and the placeholder shown while loading.
        /// </summary>
        private const string ICON_ITEM_ROOT = "ICON_ITEM_ROOT";
        private const string ICON_ITEM_CHILD = "ICON_ITEM_CHILD";
        private const string ICON_ITEM_LOADING = "ICON_ITEM_LOADING";

        private static global::NLog.Logger logger = global::NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Receives the tree, a placeholder template and AsyncCallback. Each node passed to
        /// AddVirtualNode gets its children from the callback, which is given the placeholder and a
        /// cancellation token.
        /// </summary>
        private TreeNodeLazyLoadHelper sobjectTreeViewHelper = new DefaultTreeNodeLazyLoadHelper();

        /// <summary>
        /// Label of the detail relationship that currently holds selections, set by
        /// FixupDetailObject and shown in the alert for greyed nodes. It is null when no detail
        /// relationship is in use.
        /// </summary>
        private string selectedDetailObject = null;

        /// <summary>
        /// Keyed by value with everything up to the first dot removed (see SetFreezeItems), so the
        /// keys match the root-relative keys of selectedItems. These rows are shown frozen and
        /// count toward the detail-object lock.
        /// </summary>
        private Dictionary<string, FieldListItem> freezeItems = new Dictionary<string, FieldListItem>();
        /// <summary>
        /// Every checked field across all nodes, keyed by FieldListItem.Value. It is kept when the
        /// user moves to another node, so counts and checks persist.
        /// </summary>
        private Dictionary<string, FieldListItem> selectedItems = new Dictionary<string, FieldListItem>();
        /// <summary>
        /// Baseline for the grid that is currently shown, cleared whenever the grid is refilled.
        /// fieldGridPanel_CheckedChanged diffs against it to tell added checks from removed ones.
        /// </summary>
        private Dictionary<string, FieldListItem> currentSelectedItems = new Dictionary<string, FieldListItem>();

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Panel buttonsPanel;
        private System.Windows.Forms.Panel mainPanel;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView sobjectTreeView;
        private FieldGridPanel fieldGridPanel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label sobjectLabel;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label fieldLabel;
        private System.Windows.Forms.TableLayoutPanel panel3;
        private System.Windows.Forms.TableLayoutPanel panel4;
        private System.Windows.Forms.ImageList sobjectTreeViewImageList;
        private SearchTextBox fieldFilterText;
        private System.Windows.Forms.TextBox dummyTextBox;

        /// <summary>
        /// All object and describe lookups go through this and pass the form itself as the first
        /// argument.
        /// </summary>
        public IRetrievable Retrievable { get; set; }
        public IMessageBoxService MessageBoxService { get; set; }

        /// <summary>
        /// The getter reads the root node's name and returns null while the tree is empty. The
        /// setter rebuilds the whole tree but leaves selectedItems and freezeItems as they are.
        /// </summary>
        [Browsable(false)]
        public string Target { get { return GetSObjectName(); } set { SetSObjectName(value); } }

        /// <summary>
        /// The getter returns sorted copies with the root name added as a prefix. The setter keys
        /// items by Value exactly as passed, and unlike SetFreezeItems it strips nothing.
        /// </summary>
        [Browsable(false)]
        public List<FieldListItem> SelectedItems
        {
            get { return this.ToList(this.selectedItems); }
            set { this.SetDictionary(this.selectedItems, value); }
        }

        /// <summary>
        /// InitializeComponent must run first, because InitializeTreeView uses the tree view and
        /// the image list that it creates.
        /// </summary>
        public FieldSelectionForm()
        {
            InitializeComponent();
            InitializeTreeView();
        }

        private void InitializeTreeView()
        {
            // NOTE  アイコン登録
            this.sobjectTreeViewImageList.Images.Add(FieldSelectionForm.ICON_ITEM_ROOT, Properties.Resources.ICON_ITEM_BASE);
            this.sobjectTreeViewImageList.Images.Add(FieldSelectionForm.ICON_ITEM_CHILD, Properties.Resources.ICON_ITEM_PARENT);
            this.sobjectTreeViewImageList.Images.Add(FieldSelectionForm.ICON_ITEM_LOADING, Properties.Resources.ICON_ITEM_CHILD_02);

            // NOTE  ノードタグ作成ヘルパ登録
            this.sobjectTreeViewHelper.TreeView = this.sobjectTreeView;
            // Placeholder nodes use the loading icon until the helper replaces them.
            this.sobjectTreeViewHelper.VirtualNodeTemplate = new TreeNode() { ImageKey = FieldSelectionForm.ICON_ITEM_LOADING, SelectedImageKey = FieldSelectionForm.ICON_ITEM_LOADING };
            // Returns the children for the node that owns the placeholder, or null once that
            // node's tree is detached or disposed.
            this.sobjectTreeViewHelper.AsyncCallback = (virtualNode, token) =>
            {
                // Cancellation is checked before any describe lookup, so an abandoned expansion
                // does no remote work.
                if (token.IsCancellationRequested)
                    token.ThrowIfCancellationRequested();
                if (token.IsCancellationRequested)
                    token.ThrowIfCancellationRequested();

                // The placeholder's parent is the node being expanded; its Tag picks the branch
                // below.
                var node = virtualNode.Parent;
                if ((node.TreeView == null) || (node.TreeView.IsDisposed))
                    return null;

                if (node.Tag is SObjectItem)
                {
                    var item = node.Tag as SObjectItem;
                    var nodes = new List<TreeNode>();

                    var so = GetSObjectDescribe(item.Name);

                    // 明細オブジェクトを最初に抽出
                    if ((node.Level == 0) && (so.ChildRelationships.Any()))
                    {
                        // The DummyItem tag makes GetNodeLabel show the fixed group label, and it
                        // marks the node for UpdateLabelImpl and FixupDetailObject.
                        var rootNode = new TreeNode(Messages.FIELD_LABEL_DETAIL_OBJECT) { Tag = new DummyItem(so.SObject, Messages.FIELD_LABEL_DETAIL_OBJECT) };
                        var childValues = this.GetChildRelationshipFields(so);
                        foreach (var childValue in childValues)
                        {
                            var childNode = new TreeNode(childValue.Label) { Tag = childValue };
                            childNode.Text = GetNodeLabel(childNode);
                            childNode.ImageKey = FieldSelectionForm.ICON_ITEM_CHILD;
                            childNode.SelectedImageKey = childNode.ImageKey;
                            childNode.ToolTipText = GetName(childNode);

                            // Every relationship node under the group gets a placeholder; no depth
                            // check applies at this level.
                            this.AddVirtualNode(childNode);

                            rootNode.Nodes.Add(childNode);
                        }
                        rootNode.Collapse();
                        nodes.Add(rootNode);
                    }

                    // Reference fields of the root become nodes after the group, filtered and
                    // depth-limited by CreateNodes.
                    var childs = this.GetChildFields(so);
                    nodes.AddRange(this.CreateNodes(node, childs));

                    return nodes.ToArray();
                }

                if (node.Tag is FieldListItem)
                {
                    var item = node.Tag as FieldListItem;

                    // ReferenceTo names the object to describe; Value is used instead when
                    // ReferenceTo is null or empty.
                    var value = item.ReferenceTo;
                    if (string.IsNullOrEmpty(value))
                        value = item.Value;
                    var so = GetSObjectDescribe(value);

                    var fields = this.GetChildFields(so, item);

                    return this.CreateNodes(node, fields).ToArray();
                }

                // Any other tag, such as the group's DummyItem, yields no children.
                return new List<TreeNode>().ToArray();
            };
        }

        /// <summary>
        /// Deep-copies dyna by writing it to JSON text and parsing it back, then overwrites
        /// top-level keys from each extension in order, with later ones winning. Example:
        /// {label:"A",name:"x"} merged with {label:"B"} gives {label:"B",name:"x"}. Callers can
        /// therefore rename labels without touching the source object.
        /// </summary>
        private DynamicJson MergeDynamic(DynamicJson dyna, params DynamicJson[] extends)
        {
            var result = (DynamicJson)DynamicJson.Parse(dyna.ToString());
            if (extends.Any())
            {
                foreach (var ext in extends)
                {
                    foreach (var key in ext.GetDynamicMemberNames())
                        result.Set(key, ext.Get(key));
                }
            }

            return result;
        }

        /// <summary>
        /// Orders by Label and then by Value, both ordinally; the same instance compares as 0.
        /// </summary>
        private int CompareFieldListItem(FieldListItem a, FieldListItem b)
        {
            if (a != b)
            {
                var cmp = StringComparer.Ordinal.Compare(a.Label, b.Label);
                if (cmp != 0)
                    return cmp;
                cmp = StringComparer.Ordinal.Compare(a.Value, b.Value);
                if (cmp != 0)
                    return cmp;
            }
            return 0;
        }

        /// <summary>
        /// Builds one item per child relationship that has a relationship name and whose child
        /// object GetSObject finds. Each item is the child object's data overlaid with the
        /// relationship's data, so relationship keys such as relationshipName win. The result is
        /// sorted with FieldListItem.Comparer.
        /// </summary>
        private List<FieldListItem> GetChildRelationshipFields(SObjectListItem sobject, FieldListItem paret = null)
        {
            var childValues = new List<FieldListItem>();
            foreach (dynamic childRelationship in sobject.ChildRelationships.Values)
            {
                // NOTE  明細は子表示になるので対象外
                if ((childRelationship.relationshipName(null) == null))
                    continue;

                var childSObject = this.GetSObject((string)childRelationship.childSObject);
                if (childSObject == null)
                    continue;

                childValues.Add(new FieldListItem(this.MergeDynamic(childSObject.SObject, childRelationship)));
            }

            childValues.Sort(new FieldListItem.Comparer());

            return childValues;
        }

        /// <summary>
        /// Keeps only reference fields, meaning those with a non-empty referenceTo and a
        /// relationship name. It copies them with the trailing "ID" trimmed from the label and
        /// drops any item whose ReferenceTo is still null. These items become tree nodes.
        /// </summary>
        private List<FieldListItem> GetChildFields(SObjectListItem sobject, FieldListItem parent = null)
        {
            var childValues = new List<FieldListItem>();
            foreach (dynamic field in sobject.Fields.Values)
            {
                var referenceTo = (string[])field.referenceTo(null);
                var relationshipName = (string)field.relationshipName(null);

                if (referenceTo.Any() && (relationshipName != null))
                {
                    var item = this.MergeDynamic(field);
                    var label = (string)item.label;
                    // Case-sensitive trim of "ID" and any spaces before it at the end: "Owner ID"
                    // becomes "Owner" and "AccountID" becomes "Account", but "Paid" is unchanged.
                    label = new Regex(@"\s*ID$").Replace(label, "");

                    item.label = label;
                    var newFieldListItem = new FieldListItem(item, parent);
                    if (newFieldListItem.ReferenceTo != null)
                        childValues.Add(newFieldListItem);
                }
            }
            childValues.Sort(new FieldListItem.Comparer());

            return childValues;
        }

        /// <summary>
        /// Strips the part before the first dot: "Account.Owner.Name" becomes "Owner.Name". A value
        /// without a dot is kept whole, because IndexOf returns -1 and -1 + 1 is 0. A later item
        /// with the same key replaces an earlier one.
        /// </summary>
        public void SetFreezeItems(IEnumerable<FieldListItem> items)
        {
            this.freezeItems.Clear();
            items.ForEach(item =>
            {
                this.freezeItems[item.Value.Substring(item.Value.IndexOf('.') + 1)] = item;
            });
        }

        /// <summary>
        /// Clears dic and refills it keyed by Value; duplicate values keep the last item. It
        /// returns the same dictionary so callers can build and use it in one expression.
        /// </summary>
        private Dictionary<string, FieldListItem> SetDictionary(Dictionary<string, FieldListItem> dic, IEnumerable<FieldListItem> items)
        {
            dic.Clear();
            items.ForEach(item =>
            {
                dic[item.Value] = item;
            });

            return dic;
        }

        private List<FieldListItem> ToList(IDictionary<string, FieldListItem> dic)
        {
            // Only the copies are prefixed. When the tree is empty GetSObjectName returns null, so
            // the values start with a bare dot, for example ".Name".
            var list = dic.Values.Select((item) => item.Copy()).ToList();
            list.Sort(new FieldListItem.Comparer());
            list.ForEach((item) =>
            {
                // Returned copies get the root object name and a dot in front of their values, and
                // the stored items keep theirs. With root "R", the value "Owner.Name" becomes
                // "R.Owner.Name".
                item.Value = this.GetSObjectName() + "." + item.Value;
            });

            return list;
        }

        /// <summary>
        /// 指定した SObject を持つオブジェクトを返します。
        /// </summary>
        private SObjectListItem GetSObject(string name)
        {
            return this.Retrievable.GetSObject(this, name);
        }

        /// <summary>
        /// 指定した SObject の Describe を持つオブジェクトを返します。
        /// </summary>
        private SObjectListItem GetSObjectDescribe(string name)
        {
            return this.Retrievable.GetSObjectDescribe(this, name);
        }

        /// <summary>
        /// ノードのフィールドを返します。
        /// </summary>
        private List<FieldListItem> GetFields(TreeNode node)
        {
            var value = node.Tag;
            if (value is SObjectItem)
            {
                var item = value as SObjectItem;
                return this.GatherFields(item.Name);
            }
            if (value is FieldListItem)
            {
                var item = value as FieldListItem;

                var name = item.ReferenceTo;
                if (string.IsNullOrEmpty(name))
                    name = item.Value;

                return this.GatherFields(name, node.Level, item);
            }

            return new List<FieldListItem>();
        }

        /// <summary>
        /// Returns an empty list when no describe is found; otherwise it returns the fields sorted
        /// with FieldListItem.Comparer. Duplicate labels are already made unique by
        /// GetNormalizeFields. A rich text area becomes several items, one per option value. A
        /// non-reference field is added as it is. A reference field is copied with its trailing
        /// "ID" removed from the label.
        /// </summary>
        public List<FieldListItem> GatherFields(string sobject, int depth = 0, FieldListItem parent = null)
        {
            var fields = new List<FieldListItem>();

            var so = this.GetSObjectDescribe(sobject);
            if (so == null)
                return fields;

            foreach (var field in this.GetNormalizeFields(so))
            {
                if(IsRichTextArea(field))
                {
                    // リッチテキストエリア
                    var fieldOptionTypes = FieldOptionType.FieldOptionTypeValues(FieldOptionTypes.REF_FIELD_OPTION_TYPE);
                    // Each option value becomes a separate selectable row for the same field.
                    foreach (var fieldOptionType in fieldOptionTypes.ValueList)
                    {
                        fields.Add(new FieldListItem(field, FieldOptionTypes.REF_FIELD_OPTION_TYPE, (int)fieldOptionType, parent));
                    }
                }
                else
                {
                    var referenceTo = (string[])((dynamic)field).referenceTo(null);
                    var relationshipName = (string)((dynamic)field).relationshipName(null);
                    // A field counts as non-reference when referenceTo is empty or it has no
                    // relationship name.
                    if (!referenceTo.Any() || (relationshipName == null))
                    {
                        fields.Add(new FieldListItem(field, parent));
                    }
                    else
                    {
                        var item = this.MergeDynamic(field);
                        var label = (string)((dynamic)item).label;
                        label = new Regex(@"\s*ID$").Replace(label, "");

                        ((dynamic)item).label = label;
                        fields.Add(new FieldListItem(item, parent));
                    }
                }
            }
            fields.Sort(new FieldListItem.Comparer());

            return fields;
        }

        /// <summary>
        /// Copies every field and makes repeated labels unique. Example: two fields labelled
        /// "Status" named A__c and B__c. The first is stored in dic. The second hits the duplicate,
        /// becomes "Status(B__c)", and renames the first to "Status(A__c)" through the same
        /// reference held in the list.
        /// </summary>
        private IEnumerable<DynamicJson> GetNormalizeFields(SObjectListItem sobject)
        {
            // フィールドリストを組み立てて
            var fields = new List<DynamicJson>();
            var dic = new Dictionary<string, DynamicJson>();

            foreach (DynamicJson f in sobject.Fields.Values.Cast<DynamicJson>())
            {
                var field = this.MergeDynamic(f);
                fields.Add(field);

                var label = field.Get<string>("label");
                // ラベルの重複を追跡する
                if (dic.ContainsKey(label))
                {
                    // ラベルが重複している場合は、フィールド名で一意にする
                    // 重複したフィールドはユニークにする
                    field.Set("label", GetUniqueLabel(field));

                    // 重複しているフィールドも変更対象にする
                    var firstWithLabel = dic[label];
                    if (firstWithLabel != null)
                    {
                        // A null entry marks a label whose first owner has already been renamed,
                        // so a third "Status" renames only itself.
                        dic[label] = null;
                        firstWithLabel.Set("label", GetUniqueLabel(firstWithLabel));
                    }
                }
                else
                {
                    dic[label] = field;
                }
            }

            return fields;
        }

        /// <summary>
        /// 重複しない新しい label を返します。
        /// </summary>
        private string GetUniqueLabel(DynamicJson field)
        {
            return string.Format("{0}({1})", field.Get<string>("label"), field.Get<string>("name"));
        }

        /// <summary>
        /// リッチテキストエリアのフィールドか判定する
        /// </summary>
        public static bool IsRichTextArea(dynamic field)
        {
            if (field.IsDefined("type") && field.IsDefined("extraTypeInfo"))
            {
                return field.type == "textarea" && field.extraTypeInfo == "richtextarea";
            }

            return false;
        }

        #region Core

        private void ClearSObjectTree()
        {
            this.sobjectTreeView.Nodes.Clear();
        }

        /// <summary>
        /// The tree holds at most one top-level node, the one added by SetSObjectName; this returns
        /// null when the tree is empty.
        /// </summary>
        private TreeNode GetSObjectRootNode()
        {
            if (sobjectTreeView.Nodes.Count <= 0)
                return null;

            return sobjectTreeView.Nodes[0];
        }

        /// <summary>
        /// The GetSObject result is used without a null check. The placeholder is added before
        /// Expand because a node with no children has nothing to expand, so the root opens and
        /// requests its first level at once.
        /// </summary>
        private void SetSObjectName(string name)
        {
            this.ClearSObjectTree();

            var item = new FieldSelectionForm.SObjectItem(this.GetSObject(name).SObject);
            var node = new TreeNode() { Tag = item };
            node.Text = this.GetNodeLabel(node);
            node.ImageKey = FieldSelectionForm.ICON_ITEM_ROOT;
            node.SelectedImageKey = node.ImageKey;
            node.ToolTipText = item.Name;
            sobjectTreeView.Nodes.Add(node);

            this.AddVirtualNode(node);
            node.Expand();
        }

        private string GetSObjectName()
        {
            var node = this.GetSObjectRootNode();
            if (node == null)
                return null;

            return (node.Tag as SObjectItem).Name;
        }

        /// <summary>
        /// Group nodes show their fixed label; all other nodes show "Label [Name]", for example
        /// "Owner [Owner]".
        /// </summary>
        private string GetNodeLabel(TreeNode node)
        {
            DummyItem di = node.Tag as DummyItem;
            if (di != null)
                return di.Label;

            return string.Format("{0} [{1}]", GetLabel(node), GetName(node));
        }

        private string GetLabel(TreeNode node)
        {
            var value = node.Tag;
            if (value is SObjectItem)
                return ((SObjectItem)value).Label;
            if (value is FieldListItem)
                return ((FieldListItem)value).Label;
            return null;
        }

        /// <summary>
        /// For field nodes the name is the relationship name read from the raw field definition,
        /// not an object name.
        /// </summary>
        private string GetName(TreeNode node)
        {
            var value = node.Tag;
            if (value is SObjectItem)
                return ((SObjectItem)value).Name;
            if (value is FieldListItem)
            {
                // NOTE ここはタグのフィールド定義のリレーション名を参照するためにデシリアライズ前のプロパティにアクセスする。

                var item = value as FieldListItem;
                return item.FieldDefinition.relationshipName;
            }
            return null;
        }

        /// <summary>
        /// The root returns empty, and the group (a DummyItem) falls through to null.
        /// GetSelectedCount and GetFreezedCount treat both as covering every key.
        /// </summary>
        private string GetRelationshipName(TreeNode node)
        {
            var value = node.Tag;
            if (value is SObjectItem)
                return string.Empty;
            if (value is FieldListItem)
                return ((FieldListItem)value).RelationshipName;
            return null;
        }

        /// <summary>
        /// Counts keys under the relationship's dot prefix. For "Owner" this counts "Owner.Name"
        /// and "Owner.Manager.Name" but not "OwnerId" or "Name". With no prefix it returns the
        /// total.
        /// </summary>
        private int GetSelectedCount(TreeNode node)
        {
            var rn = GetRelationshipName(node);
            if (string.IsNullOrEmpty(rn))
                return this.selectedItems.Count;

            var preffix = rn + ".";
            return this.selectedItems.Keys.Count(key => key.StartsWith(preffix));
        }

        private int GetFreezedCount(TreeNode node)
        {
            var rn = GetRelationshipName(node);
            if (string.IsNullOrEmpty(rn))
                return this.freezeItems.Count;

            var preffix = rn + ".";
            return this.freezeItems.Keys.Count(key => key.StartsWith(preffix));
        }

        /// <summary>
        /// The grid is emptied first, so it is blank if GetFields throws. Reference rows appear
        /// only when NamePointing is set; other references are reached through tree nodes instead.
        /// </summary>
        private void SelectNode(TreeNode node)
        {
            if (node == null)
                return;

            this.SetFieldItems();

            var items = this.GetFields(node).Where(item => !item.IsReference || item.NamePointing).ToArray();
            this.SetFieldItems(items);
        }

        /// <summary>
        /// Layout is suspended for the whole refill. Rows whose Value is in selectedItems are
        /// checked, rows in freezeItems are frozen, and the current filter text is applied again.
        /// </summary>
        private void SetFieldItems(params FieldListItem[] items)
        {
            using (ControlExtensions.Lock(this.fieldGridPanel.SuspendLayout, this.fieldGridPanel.ResumeLayout))
            {
                var fieldItems = items.ToArray();
                this.fieldGridPanel.SetItems(fieldItems);

                this.currentSelectedItems.Clear();
                // Turns matching rows into their indices. With rows [A, B, C] and only B selected,
                // this yields [1].
                var checkIndices = fieldItems.SelectMany((item, index) =>
                {
                    return (!this.selectedItems.ContainsKey(item.Value)) ? Enumerable.Empty<int>() :
                        EnumerableExtensions.Create(index);
                });
                this.fieldGridPanel.SetCheckedIndices(checkIndices.ToArray());

                var freezeIndices = fieldItems.SelectMany((item, index) =>
                {
                    return (!this.freezeItems.ContainsKey(item.Value)) ? Enumerable.Empty<int>() :
                        EnumerableExtensions.Create(index);
                });
                this.fieldGridPanel.SetFreezeIndices(freezeIndices.ToArray());

                this.fieldGridPanel.SetFilter(fieldFilterText.Text);
            }
        }

        private void SetFilter(string text)
        {
            using (ControlExtensions.Lock(this.fieldGridPanel.SuspendLayout, this.fieldGridPanel.ResumeLayout))
            {
                this.fieldGridPanel.SetFilter(text);
            }
        }

        /// <summary>
        /// Refreshes the node and then each parent up to the root, because counts on ancestors
        /// include the changed fields.
        /// </summary>
        private void UpdateLabel(TreeNode node)
        {
            for (var ancestor = node; ancestor != null; ancestor = ancestor.Parent)
                UpdateLabelImpl(ancestor);
        }

        /// <summary>
        /// A group node shows the count of its first child that has selections; any other node
        /// shows its own count. A nonzero count gives a bold font and a suffix such as "Owner
        /// [Owner] (2)". Zero restores the plain label.
        /// </summary>
        private void UpdateLabelImpl(TreeNode node)
        {
            int count = 0;
            if (node.Tag is DummyItem)
            {
                for (var child = node.FirstNode; child != null; child = child.NextNode)
                {
                    count = this.GetSelectedCount(child);
                    if (count > 0)
                        break;
                }
            }
            else
            {
                count = this.GetSelectedCount(node);
            }

            if (count == 0)
            {
                node.NodeFont = null;
                node.Text = this.GetNodeLabel(node);
            }
            else
            {
                node.NodeFont = new Font(this.Font, FontStyle.Bold);
                node.Text = string.Format("{0} ({1})", this.GetNodeLabel(node), count);
            }

            this.FixupDetailObject(node);
        }

        /// <summary>
        /// Acts only on the group node. When neither freezeItems nor selectedItems holds anything
        /// at all, the lock is cleared and every child returns to normal colour. Otherwise the
        /// first child with frozen or selected fields stays usable, and its siblings are greyed and
        /// collapsed. If only root fields are selected, no child qualifies and none is greyed.
        /// </summary>
        private void FixupDetailObject(TreeNode node)
        {
            if (node.Tag is DummyItem)
            {
                int count = this.GetSelectedCount(node);

                if ((this.GetFreezedCount(node) == 0) && (count == 0))
                {
                    this.selectedDetailObject = null;
                    for (var child = node.FirstNode; child != null; child = child.NextNode)
                        child.ForeColor = SystemColors.WindowText;
                    return;
                }

                TreeNode fixedDetailObject = null;
                for (var child = node.FirstNode; child != null; child = child.NextNode)
                {
                    if ((this.GetFreezedCount(child) > 0) || (this.GetSelectedCount(child) > 0))
                    {
                        fixedDetailObject = child;
                        break;
                    }
                }

                // The stored label is the one shown in the alert from BeforeSelect and
                // BeforeExpand.
                this.selectedDetailObject = (fixedDetailObject == null) ? null :
                    (fixedDetailObject.Tag as FieldListItem).Label;
                for (var child = node.FirstNode; child != null; child = child.NextNode)
                {
                    // GrayText is the marker that BeforeSelect and BeforeExpand test, so the
                    // colour itself enforces the lock.
                    child.ForeColor = ((fixedDetailObject == null) || (child == fixedDetailObject)) ? SystemColors.WindowText : SystemColors.GrayText;
                    if (child.ForeColor == SystemColors.GrayText)
                        child.Collapse();
                }
            }
        }


        #endregion

        #region Event Handlers

        /// <summary>
        /// Selecting the root raises AfterSelect, which fills the grid before the columns are
        /// resized to fit.
        /// </summary>
        private void this_Shown(object sender, EventArgs e)
        {
            this.sobjectTreeView.SelectedNode = this.GetSObjectRootNode();

            this.fieldGridPanel.ResizeColumns();
        }

        private void sobjectTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            SelectNode(e.Node);
        }

        /// <summary>
        /// A greyed node cannot be selected, and the alert names the relationship holding the lock.
        /// FixupDetailObject runs even after a cancel and has no effect on nodes that are not
        /// groups.
        /// </summary>
        private void sobjectTreeView_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if (e.Node.ForeColor == SystemColors.GrayText)
            {
                e.Cancel = true;
                this.MessageBoxService.Alert(this, string.Format(Messages.DIALOG_TEXT_DETAIL_OBJECT_WAS_ASIGNED, selectedDetailObject));
            }
            this.FixupDetailObject(e.Node);
        }

        /// <summary>
        /// A greyed node cannot be expanded, so its lazy children are never requested.
        /// </summary>
        private void sobjectTreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (e.Node.ForeColor == SystemColors.GrayText)
            {
                e.Cancel = true;
                this.MessageBoxService.Alert(this, string.Format(Messages.DIALOG_TEXT_DETAIL_OBJECT_WAS_ASIGNED, selectedDetailObject));
            }
            else
            {
                this.FixupDetailObject(e.Node);
            }
        }

        /// <summary>
        /// Diffs the checked rows against the baseline. Example: the baseline is {A, B} and the
        /// checked rows are {B, C}, so adds is [C] and removes is [A]. An added key already in
        /// selectedItems keeps its stored instance. Labels and the OK button update only when
        /// something changed; OK is enabled only while at least one field is selected.
        /// </summary>
        private void fieldGridPanel_CheckedChanged(object sender, EventArgs e)
        {
            var newSelectedItems = this.SetDictionary(new Dictionary<string, FieldListItem>(), this.fieldGridPanel.GetCheckedItems());

            var adds = newSelectedItems.Keys.Except(this.currentSelectedItems.Keys).Select((key) => newSelectedItems[key]).ToList();
            var removes = this.currentSelectedItems.Keys.Except(newSelectedItems.Keys).Select((key) => this.currentSelectedItems[key]).ToList();
            adds.ForEach((item) =>
            {
                var key = item.Value;
                if (this.selectedItems.ContainsKey(key))
                    this.currentSelectedItems[key] = this.selectedItems[key];
                else
                    this.currentSelectedItems[key] = this.selectedItems[key] = item;
            });
            removes.ForEach((item) =>
            {
                var key = item.Value;
                this.selectedItems.Remove(key);
                this.currentSelectedItems.Remove(key);
            });

            if (adds.Count > 0 || removes.Count > 0)
            {
                this.UpdateLabel(this.sobjectTreeView.SelectedNode);
                this.okButton.Enabled = this.selectedItems.Count > 0;
            }
        }

        private void fieldFilterText_TextChanged(object sender, EventArgs e)
        {
            this.SetFilter(this.fieldFilterText.Text);
        }

        #endregion

        #region Tree

        /// <summary>
        /// ノードに遅延読み込みタグを追加します。
        /// </summary>
        private void AddVirtualNode(TreeNode node)
        {
            this.sobjectTreeViewHelper.AddVirtualNode(node);
        }

        /// <summary>
        /// リストからノードを作成します。
        /// </summary>
        private IEnumerable<TreeNode> CreateNodes(TreeNode parentNode, IEnumerable<FieldListItem> items)
        {
            var ancestor = parentNode;
            var childOfDetailNode = false;
            for (; ancestor != null; ancestor = ancestor.Parent)
            {
                if (ancestor.Tag is DummyItem)
                {
                    childOfDetailNode = true;
                    break;
                }
            }

            return items.Where((item) => (!string.IsNullOrEmpty(item.RelationshipName)) && item.IsReference).Select((item) =>
            {
                var node = new TreeNode() { Tag = item };
                node.Text = this.GetNodeLabel(node);
                node.ImageKey = FieldSelectionForm.ICON_ITEM_CHILD;
                node.SelectedImageKey = node.ImageKey;
                node.ToolTipText = item.RelationshipName;

                // 深さ制限は既存の仕様と合わせる。子で明細オブジェクトを選択した場合、更にひとつ深くする。
                if (parentNode.Level < ((!childOfDetailNode) ? MAX_DEPTH - 1 : MAX_DEPTH))
                {
                    this.AddVirtualNode(node);
                }
                return node;
            });
        }

        #endregion

        /// <summary>
        /// components owns the image list and is disposed here along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. ApplyResources takes sizes and texts from the form's resources, and the
        /// tree, grid, filter and Shown handlers are connected here. OK and Cancel close the dialog
        /// through their DialogResult.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FieldSelectionForm));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.sobjectTreeView = new System.Windows.Forms.TreeView();
            this.sobjectTreeViewImageList = new System.Windows.Forms.ImageList(this.components);
            this.panel4 = new System.Windows.Forms.TableLayoutPanel();
            this.sobjectLabel = new System.Windows.Forms.Label();
            this.dummyTextBox = new System.Windows.Forms.TextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.fieldGridPanel = new FieldGridPanel();
            this.panel3 = new System.Windows.Forms.TableLayoutPanel();
            this.fieldLabel = new System.Windows.Forms.Label();
            this.fieldFilterText = new SearchTextBox();
            this.cancelButton = new System.Windows.Forms.Button();
            this.mainPanel = new System.Windows.Forms.Panel();
            this.buttonsPanel = new System.Windows.Forms.Panel();
            this.okButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fieldGridPanel)).BeginInit();
            this.panel3.SuspendLayout();
            this.mainPanel.SuspendLayout();
            this.buttonsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panel1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panel2);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.sobjectTreeView);
            this.panel1.Controls.Add(this.panel4);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // sobjectTreeView
            // 
            resources.ApplyResources(this.sobjectTreeView, "sobjectTreeView");
            this.sobjectTreeView.HideSelection = false;
            this.sobjectTreeView.ImageList = this.sobjectTreeViewImageList;
            this.sobjectTreeView.Name = "sobjectTreeView";
            this.sobjectTreeView.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.sobjectTreeView_BeforeExpand);
            this.sobjectTreeView.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.sobjectTreeView_BeforeSelect);
            this.sobjectTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.sobjectTreeView_AfterSelect);
            // 
            // sobjectTreeViewImageList
            // 
            this.sobjectTreeViewImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.sobjectTreeViewImageList, "sobjectTreeViewImageList");
            this.sobjectTreeViewImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // panel4
            // 
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Controls.Add(this.sobjectLabel, 0, 0);
            this.panel4.Controls.Add(this.dummyTextBox, 1, 0);
            this.panel4.Name = "panel4";
            // 
            // sobjectLabel
            // 
            resources.ApplyResources(this.sobjectLabel, "sobjectLabel");
            this.sobjectLabel.Name = "sobjectLabel";
            // 
            // dummyTextBox
            // 
            resources.ApplyResources(this.dummyTextBox, "dummyTextBox");
            this.dummyTextBox.Name = "dummyTextBox";
            this.dummyTextBox.ReadOnly = true;
            this.dummyTextBox.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.fieldGridPanel);
            this.panel2.Controls.Add(this.panel3);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // fieldGridPanel
            // 
            this.fieldGridPanel.Columns = new FieldGridPanel.ColumnType[] {
                FieldGridPanel.ColumnType.Check,
                FieldGridPanel.ColumnType.Label,
                FieldGridPanel.ColumnType.Name,
                FieldGridPanel.ColumnType.DataType};
            resources.ApplyResources(this.fieldGridPanel, "fieldGridPanel");
            this.fieldGridPanel.ItemMoveSupport = false;
            this.fieldGridPanel.Name = "fieldGridPanel";
            this.fieldGridPanel.CheckedChanged += new System.EventHandler(this.fieldGridPanel_CheckedChanged);
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Controls.Add(this.fieldLabel, 0, 0);
            this.panel3.Controls.Add(this.fieldFilterText, 1, 0);
            this.panel3.Name = "panel3";
            // 
            // fieldLabel
            // 
            resources.ApplyResources(this.fieldLabel, "fieldLabel");
            this.fieldLabel.Name = "fieldLabel";
            // 
            // fieldFilterText
            // 
            resources.ApplyResources(this.fieldFilterText, "fieldFilterText");
            this.fieldFilterText.Name = "fieldFilterText";
            this.fieldFilterText.TextChanged += new System.EventHandler(this.fieldFilterText_TextChanged);
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // mainPanel
            // 
            this.mainPanel.Controls.Add(this.splitContainer1);
            resources.ApplyResources(this.mainPanel, "mainPanel");
            this.mainPanel.Name = "mainPanel";
            // 
            // buttonsPanel
            // 
            this.buttonsPanel.Controls.Add(this.okButton);
            this.buttonsPanel.Controls.Add(this.cancelButton);
            resources.ApplyResources(this.buttonsPanel, "buttonsPanel");
            this.buttonsPanel.Name = "buttonsPanel";
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // FieldSelectionForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.mainPanel);
            this.Controls.Add(this.buttonsPanel);
            this.Name = "FieldSelectionForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Shown += new System.EventHandler(this.this_Shown);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fieldGridPanel)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.mainPanel.ResumeLayout(false);
            this.buttonsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Tag of the root node, wrapping the object's dynamic data.
        /// </summary>
        private class SObjectItem
        {
            private dynamic sobject;

            public SObjectItem(object sobject)
            {
                this.sobject = sobject;
            }

            public string Name
            {
                get { return this.sobject.name; }
            }

            public string Label
            {
                // Concatenating with "" turns a missing label into an empty string instead of
                // null.
                get { return "" + this.sobject.label; }
            }

            public dynamic ChildrelationShips
            {
                get { return this.sobject.childRelationships; }
            }

            public bool Specification { get; set; }
        }

        /// <summary>
        /// Tag of the detail-object group node; Label is fixed at construction and is shown in
        /// place of "Label [Name]".
        /// </summary>
        private class DummyItem
        {
            private dynamic sobject;

            public DummyItem(object sobject, string label)
            {
                this.sobject = sobject;
                this.Label = label;
            }

            public string Name
            {
                get { return this.sobject.name; }
            }

            public string Label { get; set; }

            public dynamic ChildrelationShips
            {
                get { return this.sobject.childRelationships; }
            }
        }
    }
}
