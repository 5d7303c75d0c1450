/*
 * Lets the user pick Salesforce fields for one target object. A tree on the left holds the object,
 * a detail-object group of its child relationships, and lookup fields that are loaded lazily; a
 * checkbox grid on the right lists the fields of the selected node. Setting Target rebuilds the
 * tree through Retrievable, whose describe results also feed the lazy-load callback and
 * GatherFields. Selecting a node refills the grid, and each check change is compared with
 * currentSelectedItems to update the form-wide selectedItems, the bold counts on tree labels and
 * the OK button. Among the detail-object children only one may hold selected or frozen fields; the
 * others are grayed, collapsed and refused.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DraveNix.Utilities.Linq;
using DraveNix.Utilities.Windows.Forms;
using System.Text.RegularExpressions;
using System.Dynamic;
using System.Drawing;
using Codeplex.Data;
using SVFCloud.UI;
using SVFCloud.Word.Models.Salesforce;
using SVFCloud.Word.WebAPI;
using NLog;

namespace SVFCloud.Word.Windows.Forms
{
    public partial class FieldSelectionForm : FaviconForm
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Limits lazy expansion in CreateNodes: a new node may get children while its parent's
        /// level is below 3 inside the detail-object branch, or below 2 elsewhere.
        /// </summary>
        public const int MAX_DEPTH = 3;

        /// <summary>
        /// Image keys registered in InitializeTreeView; ICON_ITEM_LOADING is used by the
        /// placeholder node template that stands in for children not yet loaded.
        /// </summary>
        private const string ICON_ITEM_ROOT = "ICON_ITEM_ROOT";
        private const string ICON_ITEM_CHILD = "ICON_ITEM_CHILD";
        private const string ICON_ITEM_LOADING = "ICON_ITEM_LOADING";

        /// <summary>
        /// Supplies object lists and describes, and each call passes this form along. It must be
        /// set before Target is assigned, because SetSObjectName calls GetSObject at once.
        /// </summary>
        public IRetrievable Retrievable { get; set; }

        /// <summary>
        /// Used only to show an alert when a grayed detail-object node is selected or expanded.
        /// </summary>
        public SVFCloud.UI.IMessageBoxService MessageBoxService { get; set; }

        /// <summary>
        /// Reading returns the root node's object name, or null while the tree is empty. Writing
        /// clears the tree and builds a new root for the given object.
        /// </summary>
        [Browsable(false)]
        public string Target
        {
            get
            {
                return GetSObjectName();
            }
            set
            {
                SetSObjectName(value);
            }
        }

        /// <summary>
        /// The getter returns sorted copies prefixed with the target name (see ToList). The setter
        /// replaces the dictionary, keying each item by its Value exactly as passed, and the grid
        /// only reflects it the next time SetFieldItems runs.
        /// </summary>
        [Browsable(false)]
        public List<FieldListItem> SelectedItems
        {
            get
            {
                return ToList(selectedItems);
            }
            set
            {
                SetDictionary(selectedItems, value);
            }
        }

        /// <summary>
        /// Fields shown as frozen in the grid, keyed by Value with everything up to the first dot
        /// removed (see SetFreezeItems).
        /// </summary>
        private Dictionary<string, FieldListItem> freezeItems = new Dictionary<string, FieldListItem>();
        /// <summary>
        /// Every checked field across all tree nodes, keyed by the unprefixed Value path; this is
        /// what SelectedItems reports.
        /// </summary>
        private Dictionary<string, FieldListItem> selectedItems = new Dictionary<string, FieldListItem>();
        /// <summary>
        /// Holds only the checked items of the grid page now shown. fieldGridPanel_CheckedChanged
        /// compares the grid against it to find additions and removals, and SetFieldItems empties
        /// it on every refill.
        /// </summary>
        private Dictionary<string, FieldListItem> currentSelectedItems = new Dictionary<string, FieldListItem>();
        /// <summary>
        /// Nodes given a placeholder through AddVirtualNode receive their real children from the
        /// AsyncCallback set in InitializeTreeView.
        /// </summary>
        private TreeNodeLazyLoadHelper sobjectTreeViewHelper = new DefaultTreeNodeLazyLoadHelper();

        public FieldSelectionForm()
        {
            InitializeComponent();
            // Must come after InitializeComponent, because it fills the image list and the helper
            // needs the tree created there.
            InitializeTreeView();
        }

        /// <summary>
        /// Registers the three icons, attaches the helper to the tree, and gives it the loading
        /// template and the callback that builds a node's real children.
        /// </summary>
        private void InitializeTreeView()
        {
            sobjectTreeViewImageList.Images.Add(ICON_ITEM_ROOT, SVFCloud.Word.Properties.Resources.ICON_ITEM_BASE);
            sobjectTreeViewImageList.Images.Add(ICON_ITEM_CHILD, SVFCloud.Word.Properties.Resources.ICON_ITEM_PARENT);
            sobjectTreeViewImageList.Images.Add(ICON_ITEM_LOADING, SVFCloud.Word.Properties.Resources.ICON_ITEM_CHILD_02);

            sobjectTreeViewHelper.TreeView = sobjectTreeView;
            sobjectTreeViewHelper.VirtualNodeTemplate = new TreeNode()
            {
                ImageKey = ICON_ITEM_LOADING,
                SelectedImageKey = ICON_ITEM_LOADING
            };
            // Receives the placeholder under an expanding node; the real node is its Parent.
            // Builds that node's children from describe data and returns them as an array, or null
            // if the tree is gone.
            sobjectTreeViewHelper.AsyncCallback = (virtualNode, token) =>
            {
                if (token.IsCancellationRequested)
                {
                    token.ThrowIfCancellationRequested();
                }

                if (token.IsCancellationRequested)
                {
                    token.ThrowIfCancellationRequested();
                }

                var node = virtualNode.Parent;
                // If the node has left the tree or the tree is disposed, no describe call is made
                // and null is returned.
                if (node.TreeView == null || node.TreeView.IsDisposed)
                {
                    return null;
                }

                // Object node: at level 0, the target root, a detail-object group is added first,
                // followed by the object's lookup fields.
                if (node.Tag is SObjectItem)
                {
                    SObjectItem item = node.Tag as SObjectItem;
                    List<TreeNode> nodeList = new List<TreeNode>();

                    var sobject = GetSObjectDescribe(item.Name);

                    // Only the root gets the detail-object group, so child relationships are
                    // listed just one level down.
                    if (node.Level == 0)
                    {
                        // set detail object if there are child-relationships
                        if (sobject.ChildRelationships.Any())
                        {
                            // The group's DummyItem tag is what GetNodeLabel, UpdateLabelImpl,
                            // FixupDetailObject and CreateNodes check to recognise the
                            // detail-object branch.
                            var detailNode = new TreeNode(Resources.Messages.FIELD_LABEL_DETAIL_OBJECT)
                            {
                                Tag = new DummyItem(sobject.SObject, Resources.Messages.FIELD_LABEL_DETAIL_OBJECT)
                            };
                            var rootDetailNode = detailNode;
                            // Every child-relationship node gets a placeholder at any depth, so it
                            // can be expanded into its own lookups.
                            foreach (var child in GetChildRelationshipFields(sobject))
                            {
                                var childNode = new TreeNode(child.Label)
                                {
                                    Tag = child
                                };
                                childNode.Text = GetNodeLabel(childNode);
                                childNode.ImageKey = ICON_ITEM_CHILD;
                                childNode.SelectedImageKey = childNode.ImageKey;
                                childNode.ToolTipText = GetName(childNode);
                                AddVirtualNode(childNode);
                                detailNode.Nodes.Add(childNode);
                            }
                            detailNode.Collapse();
                            nodeList.Add(rootDetailNode);
                        }
                    }

                    // Lookup fields follow the group; CreateNodes keeps only references and
                    // decides which of them may expand further.
                    var fields = GetChildFields(sobject);
                    nodeList.AddRange(CreateNodes(node, fields));
                    return nodeList.ToArray();

                }
                else if (node.Tag is FieldListItem)
                {
                    // Lookup node: the object to describe is the field's ReferenceTo, or its Value
                    // when ReferenceTo is empty. The new fields are created with this field as
                    // their parent.
                    var field = node.Tag as FieldListItem;
                    var childSobject = field.ReferenceTo;
                    if (string.IsNullOrEmpty(childSobject))
                    {
                        childSobject = field.Value;
                    }
                    var sobject = GetSObjectDescribe(childSobject);
                    var fields = GetChildFields(sobject, field);
                    return CreateNodes(node, fields).ToArray();
                }

                // Any other tag, including the DummyItem group, yields no children.
                return new List<TreeNode>().ToArray(); // Empty List
            };
        }

        /// <summary>
        /// Returns a deep copy of dyna made by serializing and reparsing it, then overwrites the
        /// copy with every member of each extend in order, so later arguments win and dyna itself
        /// stays unchanged. With no extends it is a plain copy, which callers use before editing a
        /// label.
        /// </summary>
        private DynamicJson MergeDynamic(DynamicJson dyna, params DynamicJson[] extends)
        {
            // override properties
            var merging = (DynamicJson)DynamicJson.Parse(dyna.ToString());
            if (extends.Any())
            {
                foreach (var extend in extends)
                {
                    foreach (var name in extend.GetDynamicMemberNames())
                    {
                        merging.Set(name, extend.Get(name));
                    }
                }
            }

            return merging;
        }

        /// <summary>
        /// Orders by Label, then by Value, both ordinal. The same reference, or equal Label and
        /// Value, gives 0. For example "Name" sorts before "name" because uppercase has the lower
        /// code point.
        /// </summary>
        private int CompareFieldListItem(FieldListItem a, FieldListItem b)
        {
            if (!object.ReferenceEquals(a, b))
            {
                int result = StringComparer.Ordinal.Compare(a.Label, b.Label);
                if (result != 0)
                {
                    return result;
                }
                result = StringComparer.Ordinal.Compare(a.Value, b.Value);
                if (result != 0)
                {
                    return result;
                }
            }
            return 0;

        }

        /// <summary>
        /// Turns each child relationship that has a relationshipName into a field item. The child
        /// object's entry from GetSObject is merged with the relationship entry, whose properties
        /// override it. A relationship is skipped when GetSObject returns null for its child
        /// object. The result is sorted with FieldListItem.Comparer.
        /// </summary>
        private List<FieldListItem> GetChildRelationshipFields(SObjectListItem sobject, FieldListItem paret = null)
        {
            var fields = new List<FieldListItem>();
            foreach (dynamic f in sobject.ChildRelationships.Values)
            {
                if (f.relationshipName(null) != null)
                {
                    var s = GetSObject((string)f.childSObject);
                    if (s != null)
                    {
                        fields.Add(new FieldListItem(MergeDynamic(s.SObject, f)));
                    }
                }
            }
            fields.Sort(new FieldListItem.Comparer());

            return fields;
        }

        /// <summary>
        /// Collects only lookup fields, meaning those with a non-empty referenceTo and a
        /// relationshipName, and edits a copy so the describe data keeps its label. The
        /// case-sensitive regex trims a trailing "ID", so "Owner ID" becomes "Owner" while "Owner
        /// Id" stays. Items whose ReferenceTo comes out null are dropped.
        /// </summary>
        private List<FieldListItem> GetChildFields(SObjectListItem sobject, FieldListItem parent = null)
        {
            var fields = new List<FieldListItem>();
            var referenceRegex = new Regex(@"\s*ID$");
            foreach (dynamic f in sobject.Fields.Values)
            {
                var referenceTo = (string[])f.referenceTo(null);
                var relationshipName = (string)f.relationshipName(null);
                if (referenceTo.Any() && relationshipName != null)
                {
                    var o = MergeDynamic(f);
                    string label = o.label;
                    o.label = referenceRegex.Replace(label, "");
                    var item = new FieldListItem(o, parent);
                    if (item.ReferenceTo != null)
                    {
                        fields.Add(item);
                    }
                }
            }
            fields.Sort(new FieldListItem.Comparer());

            return fields;
        }

        /// <summary>
        /// Keys each item by its Value after the first dot, so "Account.Owner.Name" becomes
        /// "Owner.Name" and matches the unprefixed Values of grid items. A Value with no dot stays
        /// whole, because IndexOf returns -1 and Substring(0) is taken. If two items produce the
        /// same key, the last one wins.
        /// </summary>
        public void SetFreezeItems(IEnumerable<FieldListItem> items)
        {
            freezeItems.Clear();
            items.ForEach(item => freezeItems[item.Value.Substring(item.Value.IndexOf('.') + 1)] = item);
        }

        /// <summary>
        /// Clears dic and refills it keyed by Value, with a later duplicate replacing an earlier
        /// one. It returns the same instance so a caller can use it inline.
        /// </summary>
        private Dictionary<string, FieldListItem> SetDictionary(Dictionary<string, FieldListItem> dic, IEnumerable<FieldListItem> items)
        {
            dic.Clear();
            items.ForEach(item => dic[item.Value] = item);
            return dic;
        }

        /// <summary>
        /// Builds the list that SelectedItems hands out: copies of the stored items, sorted with
        /// FieldListItem.Comparer before any prefix is added.
        /// </summary>
        private List<FieldListItem> ToList(IDictionary<string, FieldListItem> dic)
        {
            var list = dic.Values.Select(item => item.Copy()).ToList();
            list.Sort(new FieldListItem.Comparer());
            // Each copy's Value, not the stored item's, gets the root object name in front, e.g.
            // "Owner.Name" with target Account becomes "Account.Owner.Name". With no target set,
            // the prefix is just ".".
            list.ForEach(item => item.Value = GetSObjectName() + "." + item.Value);
            return list;
        }

        /// <summary>
        /// GetSObject returns an object's basic entry, while GetSObjectDescribe returns the full
        /// description with Fields and ChildRelationships; both go through Retrievable.
        /// </summary>
        private SObjectListItem GetSObject(string name)
        {
            return Retrievable.GetSObject(this, name);
        }

        private SObjectListItem GetSObjectDescribe(string name)
        {
            return Retrievable.GetSObjectDescribe(this, name);
        }

        /// <summary>
        /// Picks the grid's fields from a node's tag. The target object is gathered at depth 0; a
        /// lookup field gathers its referenced object (or its Value when ReferenceTo is empty) with
        /// the field as parent; the detail-object group and any other tag give an empty list.
        /// </summary>
        private List<FieldListItem> GetFields(TreeNode node)
        {
            var tag = node.Tag;
            if (tag is SObjectItem)
            {
                var item = tag as SObjectItem;
                return GatherFields(item.Name, 0);
            }
            else if (tag is FieldListItem)
            {
                var item = tag as FieldListItem;
                var childSobject = item.ReferenceTo;
                if (string.IsNullOrEmpty(childSobject))
                {
                    childSobject = item.Value;
                }
                return GatherFields(childSobject, node.Level, item);
            }
            return new List<FieldListItem>();
        }

        /// <summary>
        /// Get fields of SObject with path and given constraint
        /// </summary>
        /// <param name="sobject">SObject name to gather fields</param>
        /// <param name="depth">hierarchy depth of lookup</param>
        /// <returns>resulting fields</returns>
        public List<FieldListItem> GatherFields(string sobject, int depth = 0, FieldListItem parent = null)
        {
            var result = new List<FieldListItem>();

            // A null describe produces an empty list rather than an error.
            var description = GetSObjectDescribe(sobject);
            if (description == null)
            {
                return result;
            }

            // Labels are made unique first, so fields that share a label appear in the grid with
            // their API names.
            var fields = GetNormalizeFields(description);
            foreach (var field in fields)
            {
                // A rich text area field becomes several items, one for each
                // TEXT_OPTIONS_TEXTPLACEHOLDER option, each carrying that option's value as an
                // int.
                if (IsRichTextArea(field))
                {
                    var optionList = FieldOptionType.FieldOptionTypeValues(FieldOptionTypes.TEXT_OPTIONS_TEXTPLACEHOLDER).ValueList;
                    for (int i = 0; i < optionList.Count; i++)
                    {
                        result.Add(new FieldListItem(field, FieldOptionTypes.TEXT_OPTIONS_TEXTPLACEHOLDER, (int)optionList[i], parent));
                    }
                }
                else
                {
                    var referenceRegex = new Regex(@"\s*ID$");
                    dynamic definition = field;
                    var referenceTo = (string[])definition.referenceTo(null);
                    var relationshipName = (string)definition.relationshipName(null);
                    // Fields without a target object or relationship name are kept as they are.
                    // Lookups get a copy with the trailing "ID" trimmed from the label, as in
                    // GetChildFields, but without the ReferenceTo filter.
                    if (!referenceTo.Any() || relationshipName == null)
                    {
                        // primitive types
                        var item = new FieldListItem(field, parent);
                        result.Add(item);
                    }
                    else
                    {
                        dynamic o = MergeDynamic(field);
                        string label = o.label;
                        o.label = referenceRegex.Replace(label, "");
                        var item = new FieldListItem(o, parent);
                        result.Add(item);
                    }
                }
            }

            result.Sort(new FieldListItem.Comparer());

            return result;
        }

        /// <summary>
        /// Copies every field and renames clashing labels to "label(name)". The first holder of a
        /// label is renamed only when a second one appears, and its entry in names is then set to
        /// null so a third clash renames only the newcomer. For example, two "Status" fields named
        /// Status__c and Status2__c become "Status(Status__c)" and "Status(Status2__c)". Field
        /// order is preserved.
        /// </summary>
        private IEnumerable<DynamicJson> GetNormalizeFields(SObjectListItem sobject)
        {
            var fields = new List<DynamicJson>();
            var names = new Dictionary<string, DynamicJson>();
            foreach (DynamicJson field in sobject.Fields.Values.Cast<DynamicJson>())
            {
                DynamicJson fieldCopy = MergeDynamic(field);
                fields.Add(fieldCopy);

                var label = fieldCopy.Get<string>("label");
                if (names.ContainsKey(label))
                {
                    fieldCopy.Set("label", GetUniqueLabel(fieldCopy));
                    var existed = names[label];
                    if (existed != null)
                    {
                        // Null marks a label as already handled. existed is the copy held in
                        // fields, so renaming it changes the returned list.
                        names[label] = null;
                        existed.Set("label", GetUniqueLabel(existed));
                    }
                }
                else
                {
                    names[label] = fieldCopy;
                }
            }

            return fields;
        }

        private string GetUniqueLabel(DynamicJson field)
        {
            return string.Format("{0}({1})", field.Get<string>("label"), field.Get<string>("name"));
        }

        /// <summary>
        /// True only when both type and extraTypeInfo are present and equal "textarea" and
        /// "richtextarea"; a field lacking either one never counts as rich text.
        /// </summary>
        public static bool IsRichTextArea(dynamic field)
        {
            if (field.IsDefined("type") && field.IsDefined("extraTypeInfo"))
            {
                return field.type == "textarea" && field.extraTypeInfo == "richtextarea";
            }
            return false;
        }

        #region Field Selection

        private void ClearSObjectTree()
        {
            sobjectTreeView.Nodes.Clear();
        }

        /// <summary>
        /// SetSObjectName clears the tree before adding its single top-level node, so Nodes[0] is
        /// the root. Returns null when no Target has been set.
        /// </summary>
        private TreeNode GetSObjectRootNode()
        {
            if (sobjectTreeView.Nodes.Count <= 0)
            {
                return null;
            }
            return sobjectTreeView.Nodes[0];
        }

        /// <summary>
        /// The name must resolve through GetSObject, because its result is dereferenced at once.
        /// The root gets its placeholder before Expand is called, so there is something to load
        /// when it opens.
        /// </summary>
        private void SetSObjectName(string name)
        {
            ClearSObjectTree();

            var sobject = new SObjectItem(GetSObject(name).SObject);
            var node = new TreeNode()
            {
                Tag = sobject
            };
            node.Text = GetNodeLabel(node);
            node.ImageKey = ICON_ITEM_ROOT;
            node.SelectedImageKey = node.ImageKey;
            node.ToolTipText = sobject.Name;
            sobjectTreeView.Nodes.Add(node);
            AddVirtualNode(node);

            node.Expand();
        }

        private string GetSObjectName()
        {
            var node = GetSObjectRootNode();
            if (node == null)
            {
                return null;
            }
            return (node.Tag as SObjectItem).Name;
        }

        /// <summary>
        /// The group node shows only its own label. Every other node shows "Label [Name]", for
        /// example "Account [Account]" for the root, with the relationship name as Name on lookup
        /// nodes.
        /// </summary>
        private string GetNodeLabel(TreeNode node)
        {
            var dummyItem = node.Tag as DummyItem;
            if (dummyItem != null)
            {
                return dummyItem.Label;
            }
            return string.Format("{0} [{1}]", GetLabel(node), GetName(node));
        }

        private string GetLabel(TreeNode node)
        {
            var tag = node.Tag;
            if (tag is SObjectItem)
            {
                return (tag as SObjectItem).Label;
            }
            else if (tag is FieldListItem)
            {
                return (tag as FieldListItem).Label;
            }
            return null;
        }

        /// <summary>
        /// For lookups this is the raw relationshipName from the field definition, used in labels
        /// and tooltips.
        /// </summary>
        private string GetName(TreeNode node)
        {
            var tag = node.Tag;
            if (tag is SObjectItem)
            {
                return (tag as SObjectItem).Name;
            }
            else if (tag is FieldListItem)
            {
                var field = tag as FieldListItem;
                return field.FieldDefinition.relationshipName;
            }
            return null;
        }

        /// <summary>
        /// The root returns an empty string and the detail-object group returns null;
        /// GetSelectedCount and GetFreezedCount treat both as a request to count everything.
        /// </summary>
        private string GetRelationshipName(TreeNode node)
        {
            var tag = node.Tag;
            if (tag is SObjectItem)
            {
                return string.Empty;
            }
            else if (tag is FieldListItem)
            {
                return (tag as FieldListItem).RelationshipName;
            }
            return null;
        }

        /// <summary>
        /// Counts selected keys under this node's path. With relationship name "Owner", a key such
        /// as "Owner.Name" matches, but "OwnerId" does not, because the dot is part of the prefix.
        /// The root and the group count every selected item.
        /// </summary>
        private int GetSelectedCount(TreeNode node)
        {
            string relationshipName = GetRelationshipName(node);
            if (string.IsNullOrEmpty(relationshipName))
            {
                return selectedItems.Count;
            }
            else
            {
                var prefix = relationshipName + ".";
                return selectedItems.Keys.Count(key => key.StartsWith(prefix));
            }
        }

        /// <summary>
        /// Uses the same rule as GetSelectedCount, applied to freezeItems, whose keys already have
        /// the object prefix removed.
        /// </summary>
        private int GetFreezedCount(TreeNode node)
        {
            string relationshipName = GetRelationshipName(node);
            if (string.IsNullOrEmpty(relationshipName))
            {
                return freezeItems.Count;
            }
            else
            {
                var prefix = relationshipName + ".";
                return freezeItems.Keys.Count(key => key.StartsWith(prefix));
            }
        }

        /// <summary>
        /// Clears the grid first, then lists the node's fields, dropping reference items unless
        /// they are NamePointing. A null node leaves the grid unchanged.
        /// </summary>
        private void SelectNode(TreeNode node)
        {
            if (node == null)
            {
                return;
            }

            // select object
            SetFieldItems();
            var items = GetFields(node)
                .Where(item => !item.IsReference || item.NamePointing)
                .ToArray();
            SetFieldItems(items);
        }

        /// <summary>
        /// Replaces the grid rows and restores their checked and frozen state from selectedItems
        /// and freezeItems by Value, with layout suspended. currentSelectedItems is emptied so it
        /// describes only the new page, and the current filter text is reapplied to the new rows.
        /// </summary>
        private void SetFieldItems(params FieldListItem[] items)
        {
            using (ControlExtensions.Lock(fieldGridPanel.SuspendLayout, fieldGridPanel.ResumeLayout))
            {
                var _items = items.ToArray();
                fieldGridPanel.SetItems(_items);
                currentSelectedItems.Clear();
                // Indices of rows whose Value is already selected; for rows [A, B, C] with only B
                // selected, this gives [1].
                var checkedIndices = _items.SelectMany((item, index) => !selectedItems.ContainsKey(item.Value) ? Enumerable.Empty<int>() : new[] { index });
                fieldGridPanel.SetCheckedIndices(checkedIndices.ToArray());
                var freezeIndecies = _items.SelectMany((item, index) => !freezeItems.ContainsKey(item.Value) ? Enumerable.Empty<int>() : new[] { index });
                fieldGridPanel.SetFreezeIndices(freezeIndecies.ToArray());
                fieldGridPanel.SetFilter(fieldFilterText.Text);
            }
        }

        private void SetFilter(string text)
        {
            using (ControlExtensions.Lock(fieldGridPanel.SuspendLayout, fieldGridPanel.ResumeLayout))
            {
                fieldGridPanel.SetFilter(text);
            }
        }

        /// <summary>
        /// Refreshes labels from the node up through every ancestor, because each ancestor's count
        /// includes this node's selections.
        /// </summary>
        private void UpdateLabel(TreeNode node)
        {
            for (var item = node; item != null; item = item.Parent)
            {
                UpdateLabelImpl(item);
            }
        }

        /// <summary>
        /// A group node shows the count of its first child that has any selection, or zero if none
        /// does; other nodes show their own count. A nonzero count makes the label bold and appends
        /// the number, for example "Owner [Owner] (2)"; zero restores the plain text and font.
        /// </summary>
        private void UpdateLabelImpl(TreeNode node)
        {
            int count = 0;

            if (node.Tag is DummyItem)
            {
                for (var child = node.FirstNode; child != null; child = child.NextNode)
                {
                    count = GetSelectedCount(child);
                    if (count > 0)
                    {
                        break;
                    }
                }
            }
            else
            {
                count = GetSelectedCount(node);
            }

            if (count == 0)
            {
                node.NodeFont = null;
                node.Text = GetNodeLabel(node);
            }
            else
            {
                node.NodeFont = new Font(Font, FontStyle.Bold);
                node.Text = string.Format("{0} ({1})", GetNodeLabel(node), count);
            }
            FixupDetailObject(node);
        }

        /// <summary>
        /// Label of the detail-object child that holds selections; it is shown in the alert when a
        /// grayed sibling is chosen, and is null when no child holds any.
        /// </summary>
        private string selectedDetailObject = null;

        /// <summary>
        /// Acts only on the detail-object group. With nothing frozen or selected anywhere, every
        /// child returns to the normal colour. Otherwise the first child with frozen or selected
        /// fields under its path is kept, and all other children are grayed and collapsed, which
        /// BeforeSelect and BeforeExpand then refuse. Since the group's relationship name is null,
        /// the first test counts all items, not only the group's.
        /// </summary>
        private void FixupDetailObject(TreeNode node)
        {
            if (node.Tag is DummyItem)
            {
                var count = GetSelectedCount(node);
                if (GetFreezedCount(node) == 0 && count == 0)
                {
                    selectedDetailObject = null;
                    for (var child = node.FirstNode; child != null; child = child.NextNode)
                    {
                        child.ForeColor = SystemColors.WindowText;
                    }
                    return;
                }

                var selected = default(TreeNode);
                for (var child = node.FirstNode; child != null; child = child.NextNode)
                {
                    if (GetFreezedCount(child) > 0 || GetSelectedCount(child) > 0)
                    {
                        selected = child;
                        break;
                    }
                }
                selectedDetailObject = (selected == null ? null : (selected.Tag as FieldListItem).Label);

                for (var child = node.FirstNode; child != null; child = child.NextNode)
                {
                    child.ForeColor = (selected == null || object.ReferenceEquals(child, selected) ? SystemColors.WindowText : SystemColors.GrayText);
                    if (child.ForeColor == SystemColors.GrayText)
                    {
                        child.Collapse();
                    }
                }
            }
        }

        /// <summary>
        /// Selecting the root raises AfterSelect, which fills the grid before the columns are
        /// sized.
        /// </summary>
        private void this_Shown(object sender, EventArgs e)
        {
            sobjectTreeView.SelectedNode = GetSObjectRootNode();
            fieldGridPanel.ResizeColumns();
        }

        private void sobjectTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            SelectNode(e.Node);
        }

        /// <summary>
        /// A grayed node is refused with an alert naming the detail object already chosen.
        /// FixupDetailObject runs either way and only has an effect when the node is the group.
        /// </summary>
        private void sobjectTreeView_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if (e.Node.ForeColor == SystemColors.GrayText)
            {
                e.Cancel = true;
                MessageBoxService.Alert(this, string.Format(Resources.Messages.DIALOG_TEXT_DETAIL_OBJECT_WAS_ASIGNED, selectedDetailObject));
            }
            FixupDetailObject(e.Node);
        }

        /// <summary>
        /// Expanding a grayed node is refused with the same alert; expanding the group recomputes
        /// which child stays usable.
        /// </summary>
        private void sobjectTreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (e.Node.ForeColor == SystemColors.GrayText)
            {
                e.Cancel = true;
                MessageBoxService.Alert(this, string.Format(Resources.Messages.DIALOG_TEXT_DETAIL_OBJECT_WAS_ASIGNED, selectedDetailObject));
            }
            else
            {
                FixupDetailObject(e.Node);
            }
        }

        /// <summary>
        /// Compares the grid's checked items with currentSelectedItems by Value. An added key joins
        /// currentSelectedItems, keeping the instance already in selectedItems if there is one (for
        /// example, an item checked on an earlier visit, since each refill empties
        /// currentSelectedItems); a new key is also added to selectedItems. A removed key leaves
        /// both, so unchecking here drops the field from the whole selection.
        /// </summary>
        private void fieldGridPanel_CheckedChanged(object sender, EventArgs e)
        {
            var newSelectedItems = SetDictionary(new Dictionary<string, FieldListItem>(), fieldGridPanel.GetCheckedItems());
            var added = newSelectedItems.Keys.Except(currentSelectedItems.Keys).Select(key => newSelectedItems[key]).ToList();
            var removed = currentSelectedItems.Keys.Except(newSelectedItems.Keys).Select(key => currentSelectedItems[key]).ToList();

            added.ForEach(item =>
            {
                var value = item.Value;
                if (selectedItems.ContainsKey(value))
                {
                    currentSelectedItems[value] = selectedItems[value];
                }
                else
                {
                    currentSelectedItems[value] = item;
                    selectedItems[value] = item;
                }
            });

            removed.ForEach(item =>
            {
                var value = item.Value;
                selectedItems.Remove(value);
                currentSelectedItems.Remove(value);
            });

            if (added.Count > 0 || removed.Count > 0)
            {
                UpdateLabel(sobjectTreeView.SelectedNode);
                // OK stays enabled only while at least one field is selected anywhere in the tree.
                okButton.Enabled = selectedItems.Count > 0;
            }
        }

        private void fieldFilterText_TextChanged(object sender, EventArgs e)
        {
            SetFilter(fieldFilterText.Text);
        }

        #endregion

        #region Utility

        /// <summary>
        /// Tag for the root node, wrapping the object's dynamic record. Label concatenates with an
        /// empty string, so a null label becomes empty.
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
                get { return sobject.name; }
            }

            public string Label { get { return "" + sobject.label; } }

            public object ChildrelationShips { get { return sobject.childRelationships; } }

            public bool Specification { get; set; }
        }

        /// <summary>
        /// Tag for the detail-object group. Its Label is fixed when it is created, and the type
        /// itself is what marks the group.
        /// </summary>
        private class DummyItem
        {
            private dynamic sobject;
            public DummyItem(object sobject, string label)
            {
                this.sobject = sobject;
                this.Label = label;
            }

            public string Name { get { return sobject.name; } }

            public string Label { get; set; }

            public object ChildrelationShips { get { return sobject.childRelationships; } }
        }

        #endregion

        #region Lazy Node

        private void AddVirtualNode(TreeNode node)
        {
            sobjectTreeViewHelper.AddVirtualNode(node);
        }

        /// <summary>
        /// Finds whether parentNode is the group or lies below it, then creates a node for every
        /// item that has a relationship name and IsReference. A new node gets a placeholder only
        /// while parentNode.Level is below 3 in the detail branch, or below 2 elsewhere. For
        /// example, from the root (level 0), lookups at levels 1 and 2 can expand and those at
        /// level 3 are leaves; under the group, lookups at level 3 can expand and those at level 4
        /// cannot.
        /// </summary>
        private IEnumerable<TreeNode> CreateNodes(TreeNode parentNode, IEnumerable<FieldListItem> items)
        {
            var ancestor = parentNode;
            bool childOfDetailNode = false;
            while (ancestor != null)
            {
                if (ancestor.Tag is DummyItem)
                {
                    childOfDetailNode = true;
                    break;
                }
                ancestor = ancestor.Parent;
            }
            return items
                .Where(item => !string.IsNullOrEmpty(item.RelationshipName) && item.IsReference)
                .Select(item =>
                {
                    var node = new TreeNode() { Tag = item };
                    node.Text = GetNodeLabel(node);
                    node.ImageKey = ICON_ITEM_CHILD;
                    node.SelectedImageKey = node.ImageKey;
                    node.ToolTipText = item.RelationshipName;
                    if (parentNode.Level < (childOfDetailNode ? MAX_DEPTH : (MAX_DEPTH - 1)))
                    {
                        AddVirtualNode(node);
                    }
                    return node;
                });
        }

        #endregion
    }
}
