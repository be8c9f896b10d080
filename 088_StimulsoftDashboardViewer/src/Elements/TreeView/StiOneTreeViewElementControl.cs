/*
 * Shows a dashboard tree view element as a tree without checkboxes, where one node is selected at
 * a time, and turns that selection into the element's user filters. RefreshChild rebuilds the
 * nodes, putting a localized All node first when ShowAllValue is set, and SetDefaultSelection
 * selects the first node. Selecting a node updates the element's selection properties and starts a
 * filter refresh, unless the LockRefresh flag is held during a rebuild.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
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
    public class StiOneTreeViewElementControl : StiTreeViewElementControl
    {
        #region Events

        public override void RefreshControl(object sender, StiReportControlUpdateEventArgs e)
        {
            if (sender == Element && TreeViewControl != null)
                TreeViewControl.Colors = GetColorCollection();
        }

        #endregion

        #region Methods

        public override void RefreshChild(StiDataTable dataTable)
        {
            base.RefreshChild(dataTable);

            this.IsShowNoResult = dataTable == null;
            this.IsShowEmptyData = dataTable != null && dataTable.IsEmpty;
            if (IsShowNoResult || IsShowEmptyData)
                return;
            
            var items = StiTreeViewHelper.FetchItems(dataTable, this.TreeViewElement.ShowBlanks, 0, false);

            LockRefresh = true;
            TreeViewControl.BeginUpdate();
            TreeViewControl.Nodes.Clear();
            // The All node has no Tag, which keeps it out of GetFullPathNodes and gives it no key
            // in UpdateSelectionProps.
            if (ShowAllValue)
                TreeViewControl?.Nodes.Add(new StiTreeNode(StiLocHelper.LocAll));

            AddNodes(TreeViewControl.Nodes, items);
            // False is passed because the lock is already held here, and true would release it
            // before EndUpdate.
            SetDefaultSelection(false);

            TreeViewControl.EndUpdate();

            this.IsFirstInitialized = true;
            LockRefresh = false;
        }

        public override void SetDefaultSelection(bool lockRefresh)
        {
            if (lockRefresh)
                LockRefresh = true;

            // When ShowAllValue is set the first node is the All node, so the default selection
            // maps to an empty filter list.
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
                CheckBoxes = false
            };
            if (Element is IStiControlElement)
                TreeViewControl.Font = StiDashboardStyleHelper.GetFont(Element as IStiControlElement);

            Controls.Add(Child);

            // Without an All item, a filter refresh is started as soon as the tree exists.
            if (!ShowAllValue)
                StartRefreshingFilter();

            TreeViewControl.AfterSelect += TreeViewControl_AfterSelect;
        }

        public override void DisposeChild()
        {
            base.DisposeChild();

            if (TreeViewControl != null)
                TreeViewControl.AfterSelect -= TreeViewControl_AfterSelect;
        }

        public override void RefreshFilter()
        {
            // Nothing is done while no node is selected.
            if (TreeViewControl.SelectedNode == null)
                return;

            // Selecting the All node clears the filters.
            if (TreeViewControl.SelectedNode == GetSelectAllItem())
                TreeViewElement.UserFilters = new List<StiDataFilterRule>();
            else
            {
                var isFullPath = TreeViewElement.FilterMode == StiItemFilterMode.FullPath;
                // The selected node's path becomes equality rules. Selecting "Paris" under
                // "France" gives rules for both nodes in full-path mode, and only for "Paris"
                // otherwise. Untagged nodes are never collected.
                TreeViewElement.UserFilters = GetFullPathNodes(TreeViewControl.SelectedNode, isFullPath)
                    .Distinct()
                    .Select(i => i.Tag)
                    .Cast<StiTreeItem>()
                    .Select(i => StiDataFilterCreator.CreateEqualBasedOnValue(i.Key, i.Meter.Expression, TreeViewElement))
                    .ToList();
            }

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
            
            // For the All node or no selection, the item is null, giving a null value and an empty
            // key while the label is still the node text. The index is searched among top-level
            // nodes only.
            var item = TreeViewControl.SelectedNode?.Tag as StiTreeItem;
            TreeViewElement.SelectedValue = item?.Key;
            TreeViewElement.SelectedKey = item?.Key != null ? item?.Key.ToString() : "";
            TreeViewElement.SelectedLabel = TreeViewControl.SelectedNode?.Text;
            TreeViewElement.SelectedIndex = TreeViewControl.Nodes.IndexOf(TreeViewControl.SelectedNode);
        }

        private TreeNode GetSelectAllItem()
        {
            // Returns null when no All node exists.
            return ShowAllValue ? TreeViewControl.Nodes.Cast<TreeNode>().FirstOrDefault() : null;
        }

        private void SetNodeStates(TreeNodeCollection nodes, bool value)
        {
            foreach (StiTreeNode node in nodes)
            {
                node.State = value ? Base.Drawing.StiCheckState.Checked : Base.Drawing.StiCheckState.Unchecked;
                SetNodeStates(node.Nodes, value);
            }
        }

        private void AddNodes(TreeNodeCollection nodes, List<StiTreeItem> items)
        {
            if (items == null)
                return;

            foreach (var item in items)
            {
                // Nodes are still created checked and tagged with their item, even though this
                // tree shows no checkboxes. Children are added before the node joins its
                // collection.
                var node = new StiTreeNode(StiTreeViewHelper.Format(TreeViewElement, item.Key == null ? string.Empty : item.Key))
                {
                    Checked = true,
                    Tag = item
                };

                AddNodes(node.Nodes, item.Items);

                nodes.Add(node);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                DisposeChild();

            base.Dispose(disposing);
        }

        private void TreeViewControl_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Selection changes made during a rebuild are ignored through LockRefresh.
            if (LockRefresh)
                return;

            UpdateSelectionProps();
            StartRefreshingFilter();
        }

        #endregion

        public StiOneTreeViewElementControl(IStiElement element) : base(element)
        {
        }
    }
}
