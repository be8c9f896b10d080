using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Stimulsoft.Dashboard.Components.TreeView;
using Stimulsoft.Dashboard.Components.TreeViewBox;
using Stimulsoft.Dashboard.Drawing.Wpf.Helpers;
using Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements.TreeViewBox
{
    /// <summary>
    /// The base of the tree view box element controls (the WPF side of the WinForms viewer's): the drop-down
    /// tree is filled from the element's data, an "All" node first when the element shows it, each node
    /// tagged with its tree item and checked.
    /// </summary>
    public abstract class StiWpfTreeViewBoxElementControl : StiWpfFilterElementControl
    {
        #region Properties
        protected StiTreeViewBoxElement TreeViewBoxElement => Element as StiTreeViewBoxElement;

        protected bool ShowAllValue => TreeViewBoxElement.ShowAllValue;

        protected StiWpfTreeViewBox TreeViewBoxControl => Child as StiWpfTreeViewBox;
        #endregion

        #region Methods.abstract
        protected abstract IStiTreeViewItem CreateNode(string text, bool isShowAll);

        protected abstract void UpdateMultiModeZoneControl();
        #endregion

        #region Methods
        public override void RefreshChild(StiDataTable dataTable)
        {
            base.RefreshChild(dataTable);

            // A null or empty table leaves the old nodes as they are.
            IsShowNoResult = dataTable == null || dataTable.IsEmpty;
            if (IsShowNoResult)
                return;

            var items = StiTreeViewHelper.FetchItems(dataTable, TreeViewBoxElement.ShowBlanks, 0, false);

            // Check and select events raised while the nodes are rebuilt refresh no filters.
            LockRefresh = true;

            var tree = TreeViewBoxControl.CurrentTreeView;
            tree.BeginInit();
            tree.Items.Clear();

            if (ShowAllValue)
                tree.Items.Add(CreateNode(StiLocHelper.LocAll, true));

            AddNodes(tree.Items, items);
            tree.EndInit();

            SetDefaultSelection(false);

            IsFirstInitialized = true;
            LockRefresh = false;
        }

        public override void SetDefaultSelection(bool lockRefresh)
        {
            if (lockRefresh)
                LockRefresh = true;

            // Default selection checks every node, so the box starts with no filter.
            var items = TreeViewBoxControl.CurrentTreeView.Items;
            if (items.Cast<TreeViewItem>().FirstOrDefault() is TreeViewItem first)
                first.IsSelected = true;

            SetNodeStates(items, true);
            UpdateMultiModeZoneControl();

            if (lockRefresh)
                LockRefresh = false;
        }

        private void SetNodeStates(ItemCollection nodes, bool value)
        {
            foreach (IStiTreeViewItem node in nodes)
            {
                node.IsChecked = value;
                SetNodeStates(node.Items, value);
            }
        }

        private void AddNodes(ItemCollection nodes, List<StiTreeItem> items)
        {
            if (items == null)
                return;

            foreach (var item in items)
            {
                // A null key is shown as an empty string; the tag keeps the item with its null key.
                var node = CreateNode(StiTreeViewHelper.Format(TreeViewBoxElement, item.Key ?? string.Empty), false);
                node.Tag = item;
                AddNodes(node.Items, item.Items);
                nodes.Add(node);
            }
        }

        /// <summary>
        /// The node and, for the full path, its ancestors that carry a tree item (the "All" node carries none).
        /// </summary>
        protected List<TreeViewItem> GetFullPathNodes(TreeViewItem node, bool isFullPath)
        {
            var nodes = new List<TreeViewItem>();
            while (node != null)
            {
                if (node.Tag != null)
                    nodes.Add(node);

                node = isFullPath ? node.Parent as TreeViewItem : null;
            }
            return nodes;
        }
        #endregion

        protected StiWpfTreeViewBoxElementControl(StiWpfDashboardViewerControl viewer, IStiElement element) : base(viewer, element)
        {
        }
    }
}
