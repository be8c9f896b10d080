/*
 * Shows a dashboard tree view element as a checkbox tree for picking many values, and turns the
 * checked nodes into the element's user filters. RefreshChild rebuilds the nodes from a data table
 * with every node checked, then SetDefaultSelection fills the element's selection properties.
 * Checking a node, or the optional All checkbox above the tree, updates those properties and
 * starts a filter refresh, and RefreshFilter maps the checked nodes to filter rules. The shared
 * LockRefresh flag is set around programmatic changes so that the check handlers return early
 * instead of refiltering in the middle of an update.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Stimulsoft.Dashboard.Components.TreeView;
using Stimulsoft.Dashboard.Drawing.Helpers;
using Stimulsoft.Dashboard.Viewer.Controls;
using Stimulsoft.Dashboard.Viewer.Controls.TreeView;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Dashboard.Viewer.Elements.TreeView
{
    [ToolboxItem(false)]
    public class StiMultiTreeViewElementControl : StiTreeViewElementControl
    {
        #region Events

        /// <summary>
        /// Only updates raised for this control's own element reapply the color set, and nothing
        /// happens while the tree child does not exist.
        /// </summary>
        public override void RefreshControl(object sender, StiReportControlUpdateEventArgs e)
        {
            if (sender == Element && TreeViewControl != null)
                TreeViewControl.Colors = GetColorCollection();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Exists only when the element's ShowAllValue is set, because CreateSelectAllChild returns
        /// early otherwise.
        /// </summary>
        private StiAllCheckBox AllCheckBox { get; set; }

        /// <summary>
        /// The last key meter of the element, or null when it has none. RefreshFilter uses its
        /// expression, and outside full-path mode it keeps only items of this meter.
        /// </summary>
        public StiKeyTreeViewMeter KeyMeter
        {
            get
            {
                return TreeViewElement.KeyMeters?.LastOrDefault();
            }
        }

        #endregion

        #region Methods

        public override void RefreshChild(StiDataTable dataTable)
        {
            base.RefreshChild(dataTable);

            this.IsShowNoResult = dataTable == null;
            this.IsShowEmptyData = dataTable != null && dataTable.IsEmpty;
            // With no table or an empty one, the method returns before the nodes are rebuilt.
            if (IsShowNoResult || IsShowEmptyData)
                return;

            var items = StiTreeViewHelper.FetchItems(dataTable, this.TreeViewElement.ShowBlanks, 0, false);

            // The lock stays held while nodes are cleared, added and selected, so no handler
            // reacts to these programmatic changes. It is released only after EndUpdate.
            LockRefresh = true;
            TreeViewControl.BeginUpdate();
            TreeViewControl.Nodes.Clear();

            AddNodes(TreeViewControl.Nodes, items);
            // False is passed because this method already holds the lock, and true would release
            // it before the rebuild finishes.
            SetDefaultSelection(false);

            TreeViewControl.EndUpdate();

            this.IsFirstInitialized = true;
            LockRefresh = false;
        }

        public override void SetDefaultSelection(bool lockRefresh)
        {
            if (lockRefresh)
                LockRefresh = true;

            // The first top-level node becomes the selection and every node at every depth is
            // marked checked, so after a rebuild every item counts as checked.
            TreeViewControl.SelectedNode = TreeViewControl.Nodes.Cast<TreeNode>().FirstOrDefault();
            SetNodeStates(TreeViewControl.Nodes, true);
            TreeViewControl.SelectedNode?.EnsureVisible();

            UpdateSelectionProps();

            if (lockRefresh)
                LockRefresh = false;
        }

        public override void CreateChild()
        {
            Child = new StiTreeView()
            {
                Colors = GetColorCollection(),
                Dock = DockStyle.Fill,
            };
            if (Element is IStiControlElement)
                TreeViewControl.Font = StiDashboardStyleHelper.GetFont(Element as IStiControlElement);

            Controls.Add(Child);

            CreateSelectAllChild();

            TreeViewControl.AfterCheck += TreeViewControl_AfterCheck;
        }

        public override void DisposeChild()
        {
            base.DisposeChild();

            // Handlers are detached only for objects that exist, so disposing before CreateChild
            // has run does not fail here.
            if (TreeViewControl != null)
                TreeViewControl.AfterCheck -= TreeViewControl_AfterCheck;

            if (AllCheckBox != null)
                AllCheckBox.CheckedChanged -= AllCheckBox_CheckedChanged;
        }

        public override void RefreshFilter()
        {
            // Without a key meter no filter is built and nothing is refreshed.
            if (KeyMeter == null)
                return;

            var field = KeyMeter.Expression;
            // All top-level items checked means no restriction, so the rule list is empty. All
            // unchecked gives a single IsNotNull rule on the key expression. A mixed state builds
            // one equality rule per collected item.
            if (GetIsAllItemChecked())
                TreeViewElement.UserFilters = new List<StiDataFilterRule>();
            else if (GetIsAllItemUnchecked())
                TreeViewElement.UserFilters = new StiDataFilterRule(field, StiDataFilterCondition.IsNotNull).ToList();
            else
            {
                // In full-path mode every collected node on a path builds a filter; otherwise only
                // nodes of the key meter do.
                var isFullPath = TreeViewElement.FilterMode == StiItemFilterMode.FullPath;
                // Example in full-path mode: with "France" checked and its leaf "Paris" checked,
                // GetCheckedNodes returns France, then Paris and France again from the leaf's
                // path. Distinct drops the repeated node, and two equality rules result, one per
                // meter expression. Items with a null key yield no rule.
                TreeViewElement.UserFilters = GetCheckedNodes(TreeViewControl.Nodes, isFullPath)
                    .Distinct()
                    .Select(i => i.Tag)
                    .Cast<StiTreeItem>()
                    .Where(m => (isFullPath || m.Meter == KeyMeter) && m.Key != null)
                    .Select(i => StiDataFilterCreator.CreateEqualBasedOnValue(i.Key, i.Meter.Expression, TreeViewElement))
                    .ToList();
            }

            // Dependent elements and viewer data are refreshed only after UserFilters has been
            // replaced.
            RefreshAllChilds();
            RefreshViewerData();
        }

        public override void ResetFilter()
        {
            TreeViewElement.UserFilters = new List<StiDataFilterRule>();
        }

        private void UpdateSelectionProps()
        {
            if (TreeViewElement == null)
                return;

            var textListSeparator = Thread.CurrentThread.CurrentUICulture.TextInfo.ListSeparator + " ";
            // Passing false collects only the checked nodes themselves, without their ancestors,
            // and untagged nodes are dropped.
            var selectedTreeItems = GetCheckedNodes(TreeViewControl.Nodes, false).Where(t => t.Tag is StiTreeItem);
            // One or no checked item gives a single key or null, and more give an array of keys.
            // SelectedKey follows the same split, with GetSelectedKey formatting the case of many
            // items.
            TreeViewElement.SelectedValue = selectedTreeItems.Count() <= 1 ? (selectedTreeItems.Select(i => i.Tag).FirstOrDefault() as StiTreeItem)?.Key : selectedTreeItems.Select(i => (i.Tag as StiTreeItem).Key).ToArray();
            TreeViewElement.SelectedKey = selectedTreeItems.Count() <= 1 ? (selectedTreeItems.Select(i => i.Tag).FirstOrDefault() as StiTreeItem)?.Key?.ToString() : GetSelectedKey(selectedTreeItems?.ToList());
            // Labels are joined with the UI culture's list separator plus a space, for example "A,
            // B" where that separator is a comma.
            TreeViewElement.SelectedLabel = string.Join(textListSeparator, selectedTreeItems.Select(i => i.Text));
            // The index is looked up among top-level nodes only.
            TreeViewElement.SelectedIndex = TreeViewControl.Nodes.IndexOf(TreeViewControl.SelectedNode);
        }

        private string GetSelectedKey(List<TreeNode> items)
        {
            var textListSeparator = Thread.CurrentThread.CurrentUICulture.TextInfo.ListSeparator + " ";

            // The all-checked test runs first, so a fully checked tree yields "ListAll()" whatever
            // the list holds. A null or empty list gives "ListNone()"; otherwise the result looks
            // like "List(A, B)", with null keys skipped.
            if (GetIsAllItemChecked())
                return "ListAll()";

            if (items == null || items.Count == 0)
                return "ListNone()";

            if (items != null && items.Count > 0)
                return "List(" + string.Join(textListSeparator, items.Select(i => (i.Tag as StiTreeItem).Key).Where(i => i != null)) + ")";

            return string.Empty;
        }

        private void CreateSelectAllChild()
        {
            if (!TreeViewElement.ShowAllValue)
                return;

            AllCheckBox = new StiAllCheckBox()
            {
                Checked = true,
                Dock = DockStyle.Top,
                Colors = GetColorCollection(),
                Font = TreeViewControl.Font,
            };
            AllCheckBox.CheckedChanged += AllCheckBox_CheckedChanged;

            Controls.Add(AllCheckBox);
        }

        /// <summary>
        /// Recursively applies one state to every node at every depth.
        /// </summary>
        private void SetNodeStates(TreeNodeCollection nodes, bool value)
        {
            foreach (StiTreeNode node in nodes)
            {
                node.State = value ? Base.Drawing.StiCheckState.Checked : Base.Drawing.StiCheckState.Unchecked;
                SetNodeStates(node.Nodes, value);
            }
        }

        /// <summary>
        /// Each item becomes a checked node tagged with its item, and a null key is formatted as
        /// empty text. Children are added recursively before the node joins its collection.
        /// </summary>
        private void AddNodes(TreeNodeCollection nodes, List<StiTreeItem> items)
        {
            if (items == null)
                return;

            foreach (var item in items)
            {
                var node = new StiTreeNode(StiTreeViewHelper.Format(TreeViewElement, item.Key == null ? string.Empty : item.Key))
                {
                    Checked = true,
                    Tag = item
                };

                AddNodes(node.Nodes, item.Items);

                nodes.Add(node);
            }
        }

        private bool GetIsAllItemChecked()
        {
            // Only top-level nodes are compared, and a node whose text is the localized All text
            // is skipped. With no nodes the result is true.
            foreach (StiTreeNode tn in TreeViewControl.Nodes)
            {
                if (tn.Text == StiLocHelper.LocAll)
                    continue;
                if (tn.State != Base.Drawing.StiCheckState.Checked)
                    return false;
            }
            return true;
        }

        private bool GetIsAllItemUnchecked()
        {
            // Uses the same scan as GetIsAllItemChecked: top-level nodes only, All-text nodes
            // skipped, and true when there are no nodes.
            foreach (StiTreeNode tn in TreeViewControl.Nodes)
            {
                if (tn.Text == StiLocHelper.LocAll)
                    continue;

                if (tn.State != Base.Drawing.StiCheckState.Unchecked)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Walks the whole tree depth first. Each tagged node in any state other than Unchecked
        /// contributes itself, or in full-path mode itself and its tagged ancestors, so an ancestor
        /// can appear several times.
        /// </summary>
        private List<TreeNode> GetCheckedNodes(TreeNodeCollection nodes, bool isFullPath)
        {
            var res = new List<TreeNode>();

            foreach (StiTreeNode node in nodes)
            {
                if (node.Tag != null && node.State != Base.Drawing.StiCheckState.Unchecked)
                    res.AddRange(GetFullPathNodes(node, isFullPath));

                var temp = GetCheckedNodes(node.Nodes, isFullPath);
                res.AddRange(temp);
            }

            return res;
        }

        protected override void Dispose(bool disposing)
        {
            // Disposing detaches the event handlers through DisposeChild before the base disposal
            // runs.
            if (disposing)
                DisposeChild();

            base.Dispose(disposing);
        }

        private void AllCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (LockRefresh)
                return;
            
            // The lock is held while every node takes the checkbox's value, so any AfterCheck
            // raised by those changes returns early. The selection properties and the filter
            // refresh then run once.
            LockRefresh = true;
            SetNodeStates(TreeViewControl.Nodes, AllCheckBox.Checked);
            UpdateSelectionProps();
            StartRefreshingFilter();
            LockRefresh = false;
        }

        private void TreeViewControl_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (LockRefresh)
                return;
            
            // The lock covers only the All checkbox update, so a CheckedChanged raised by it
            // returns early instead of pushing one state onto every node. The selection and filter
            // work follows after the lock is released.
            try
            {
                LockRefresh = true;
                if (ShowAllValue)
                {
                    // The checkbox is checked when all top-level items are checked, unchecked when
                    // none are, and indeterminate otherwise.
                    if (GetIsAllItemChecked())
                        AllCheckBox.CheckState = CheckState.Checked;
                    else if (GetIsAllItemUnchecked())
                        AllCheckBox.CheckState = CheckState.Unchecked;
                    else
                        AllCheckBox.CheckState = CheckState.Indeterminate;
                }
            }
            finally
            {
                LockRefresh = false;
            }

            UpdateSelectionProps();
            StartRefreshingFilter();
        }

        #endregion

        public StiMultiTreeViewElementControl(IStiElement element) : base(element)
        {
        }
    }
}
