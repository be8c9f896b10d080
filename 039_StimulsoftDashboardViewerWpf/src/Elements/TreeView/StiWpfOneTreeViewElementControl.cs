/*
 * Shows a tree view dashboard element as a single-selection tree whose chosen node becomes the
 * element's filter. RefreshChild rebuilds the nodes from a data table, optionally adds an "All"
 * item first, and selects the first item. While it rebuilds, LockRefresh keeps the
 * SelectedItemChanged handler from writing selection properties or starting a filter refresh. When
 * the user picks a node, the handler copies its key, label and index to the element and starts a
 * filter refresh. RefreshFilter then turns the node into equality filter rules, or clears them for
 * the "All" item, and refreshes the other elements and the viewer. CreateChild must run first,
 * because the other methods use the tree it creates.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Data.Engine;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls;
using Stimulsoft.Dashboard.Components.TreeView;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Drawing.Wpf.Helpers;
using Stimulsoft.Report.Dashboard;
using System.Windows.Media;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements.TreeView
{
    public class StiWpfOneTreeViewElementControl : StiWpfTreeViewElementControl
    {
        #region Methods.override
        public override void RefreshControl(object sender, Stimulsoft.Report.Events.StiReportControlUpdateEventArgs e)
        {
            // Refresh events raised for other elements are ignored; for this one only the theme
            // colors are reapplied and the items stay as they are.
            if (sender != Element)
                return;

            TreeViewControl?.UpdateTheme(GetColorCollection());
        }

        public override void RefreshChild(Stimulsoft.Data.Engine.StiDataTable dataTable)
        {
            base.RefreshChild(dataTable);

            // An empty or missing table sets the no-result flag and leaves the previous nodes in
            // place.
            IsShowNoResult = dataTable == null || dataTable.IsEmpty;
            if (IsShowNoResult)
                return;

            var items = Components.TreeView.StiTreeViewHelper.FetchItems(dataTable, TreeViewElement.ShowBlanks);

            // Locked so that selecting the first node below does not fire the handler's selection
            // and filtering logic.
            this.LockRefresh = true;

            TreeViewControl.BeginInit();
            TreeViewControl.Items.Clear();

            // The "All" item has no Tag, so RefreshFilter recognizes it by its position through
            // GetSelectAllItem.
            if (ShowAllValue)
            {
                var itemAll = new StiWpfOneTreeViewItem
                {
                    ShowSeparator = Visibility.Visible,
                    Header = StiLocHelper.LocAll
                };
                TreeViewControl.Items.Add(itemAll);
            }

            AddNodes(TreeViewControl.Items, items);

            // The first top-level item gets selected: the "All" item when it is shown, otherwise
            // the first data node.
            var selectedNode = TreeViewControl.Items.Cast<StiWpfOneTreeViewItem>().FirstOrDefault();
            if (selectedNode != null)
            {
                selectedNode.IsSelected = true;
                selectedNode.BringIntoView();
            }

            TreeViewControl.EndInit();

            this.IsFirstInitialized = true;
            this.LockRefresh = false;
        }

        public override void SetDefaultSelection(bool lockRefresh)
        {
            if (lockRefresh)
                LockRefresh = true;

            var selectedNode = TreeViewControl.Items.Cast<StiWpfOneTreeViewItem>().FirstOrDefault();
            if (selectedNode != null)
            {
                selectedNode.IsSelected = true;
                selectedNode.BringIntoView();
            }

            // Checks every node at every depth.
            SetNodeStates(TreeViewControl.Items, true);
            UpdateSelectionProps();

            if (lockRefresh)
                LockRefresh = false;
        }

        private void SetNodeStates(ItemCollection nodes, bool value)
        {
            // Recurses into each node's children, so all levels get the same value.
            foreach (StiWpfOneTreeViewItem node in nodes)
            {
                node.IsChecked = value;
                SetNodeStates(node.Items, value);
            }
        }

        public override void CreateChild()
        {
            Child = new StiWpfOneTreeView(GetColorCollection());

            if (this.Element is IStiFont)
            {
                TreeViewControl.FontFamily = new FontFamily((this.Element as IStiFont).Font.Name);
                // The font size is scaled by 1.4, so a 10 pt element font becomes 14.
                TreeViewControl.FontSize = ((Element as IStiFont).Font.Size * 1.4);
            }

            base.Content = Child;

            // When there is no "All" item, a filter refresh is started as soon as the control is
            // created.
            if (!ShowAllValue)
                StartRefreshingFilter();

            TreeViewControl.SelectedItemChanged += OneTreeViewControl_SelectedItemChanged;
        }

        protected override void RefreshFilter()
        {
            if (TreeViewControl.SelectedItem == null)
                return;

            // Selecting "All" removes every user filter.
            if (TreeViewControl.SelectedItem == this.GetSelectAllItem())
            {
                TreeViewElement.UserFilters = new List<Data.Engine.StiDataFilterRule>();
            }
            else
            {
                // A selected node without a StiTreeItem tag leaves the filters as they were and
                // skips the refresh.
                if ((TreeViewControl.SelectedItem as StiWpfOneTreeViewItem).Tag is not StiTreeItem nodeTag)
                    return;

                var expression = nodeTag.Meter.Expression;

                TreeViewElement.UserFilters = Report.Dashboard.StiDataFilterCreator.CreateEqualBasedOnValue(nodeTag.Key, expression, TreeViewElement).ToList();
            }

            RefreshAllChilds();
            RefreshViewerData();
        }

        protected override void ResetFilter()
        {
            TreeViewElement.UserFilters = new List<Data.Engine.StiDataFilterRule>();
        }
        #endregion

        #region Methods
        private void UpdateSelectionProps()
        {
            if (TreeViewElement == null)
                return;

            var  stiTreeNode = (TreeViewControl.SelectedItem as StiWpfOneTreeViewItem)?.Tag as StiTreeItem;
            TreeViewElement.SelectedValue = stiTreeNode?.Key;
            // A null key is stored as an empty string rather than as null.
            TreeViewElement.SelectedKey = stiTreeNode?.Key != null ? stiTreeNode.Key.ToString() : "";
            TreeViewElement.SelectedLabel = (TreeViewControl.SelectedItem as StiWpfOneTreeViewItem)?.Header as string;
            // IndexOf searches only the top-level items, so a nested node gives -1, and the "All"
            // item, when shown, has index 0.
            TreeViewElement.SelectedIndex = TreeViewControl.Items.IndexOf(TreeViewControl.SelectedItem);
        }

        private StiWpfOneTreeViewItem GetSelectAllItem()
        {
            if (!ShowAllValue)
                return null;

            // Relies on the "All" item being first, as RefreshChild adds it before any data node.
            return TreeViewControl.Items.Cast<StiWpfOneTreeViewItem>().FirstOrDefault();
        }

        private void AddNodes(ItemCollection nodes, List<StiTreeItem> items)
        {
            if (items == null)
                return;

            foreach (var item in items)
            {
                var treeViewItem = new StiWpfOneTreeViewItem
                {
                    Header = StiTreeViewHelper.Format(TreeViewElement, item.Key == null ? string.Empty : item.Key),
                    Tag = item,
                };

                // Children are built before the parent node is added, going down through
                // item.Items.
                AddNodes(treeViewItem.Items, item.Items);
                nodes.Add(treeViewItem);
            }
        }

        #endregion

        #region Handlers
        private void OneTreeViewControl_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Ignores selection changes made while the tree is rebuilt or the default selection is
            // set.
            if (LockRefresh)
                return;

            UpdateSelectionProps();
            StartRefreshingFilter();
        }
        #endregion

        #region Constructors (virtual)
        public StiWpfOneTreeViewElementControl(StiWpfDashboardViewerControl viewer, IStiElement element) : base(viewer, element)
        {
        }
        #endregion
    }
}
