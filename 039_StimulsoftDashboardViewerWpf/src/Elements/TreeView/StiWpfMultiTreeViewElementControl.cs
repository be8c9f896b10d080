/*
 * Shows a dashboard tree-view element as a checkbox tree, with an optional "All" checkbox above
 * it, and turns the checked nodes into user filters on the element. CreateChild builds a two-row
 * grid that holds the checkbox and the tree, and RefreshChild rebuilds the nodes from a data table
 * with every node checked. A click on a node passes its state down to its descendants, recomputes
 * its ancestors as tri-state values and syncs the "All" box. It then rebuilds the filters and the
 * element's selected value, key, label and index. LockRefresh is raised around each programmatic
 * batch of IsChecked changes so the CheckedChanged handlers return early instead of re-entering.
 */
#region Usings
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Components;
using Stimulsoft.Data.Engine;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.TreeView;
using Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Dashboard.Drawing.Wpf.Helpers;
#endregion

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements.TreeView
{
    public class StiWpfMultiTreeViewElementControl : StiWpfTreeViewElementControl
    {
        #region Fields
        /// <summary>
        /// Two-row container created once by InitRootGrid: row 0 (auto height) takes the "All"
        /// checkbox, row 1 (star) takes the tree.
        /// </summary>
        private Grid rootGrid;
        #endregion

        public override void RefreshControl(object sender, StiReportControlUpdateEventArgs e)
        {
            if (sender == Element)
            {
                // Only reacts when the update comes from this control's own element.
                TreeViewControl?.UpdateTheme(GetColorCollection());
            }
        }

        #region Properties
        /// <summary>
        /// Exists only when the element's ShowAllValue was set at CreateChild time.
        /// </summary>
        private StiWpfAllCheckBox AllCheckBox { get; set; }

        /// <summary>
        /// The last key meter, which is the deepest tree level; only checked items of this meter
        /// become filter rules. Null when the element has no meters.
        /// </summary>
        public StiKeyTreeViewMeter KeyMeter
        {
            get
            {
                var meters = TreeViewElement.KeyMeters;
                return meters?.LastOrDefault();
            }
        }
        #endregion

        #region Methods
        public override void RefreshChild(StiDataTable dataTable)
        {
            base.RefreshChild(dataTable);

            // A null or empty table leaves the existing nodes untouched and just flags the
            // no-result state.
            IsShowNoResult = dataTable == null || dataTable.IsEmpty;
            if (IsShowNoResult)
                return;

            var items = StiTreeViewHelper.FetchItems(dataTable, TreeViewElement.ShowBlanks, default, false);
            // Locked so the IsChecked assignments made by SetNodeStates do not fire filter
            // refreshes node by node.
            this.LockRefresh = true;

            this.TreeViewControl.BeginInit();
            this.TreeViewControl.Items.Clear();
            AddNodes(this.TreeViewControl.Items, items);
            // A freshly loaded tree starts fully checked, which RefreshFilter reads as "no
            // filtering".
            SetNodeStates(this.TreeViewControl.Items, true);
            this.TreeViewControl.EndInit();

            StiWpfMultiTreeViewItem item = this.TreeViewControl.Items.Cast<StiWpfMultiTreeViewItem>().FirstOrDefault();
            if (item != null)
            {
                item.IsSelected = true;
                item?.BringIntoView();
            }

            IsFirstInitialized = true;
            this.LockRefresh = false;
        }

        public override void SetDefaultSelection(bool lockRefresh)
        {
            if (lockRefresh)
                this.LockRefresh = true;

            // Every item is a StiWpfMultiTreeViewItem because AddNodes creates only that type, so
            // the Cast cannot fail.
            var item = this.TreeViewControl.Items.Cast<StiWpfMultiTreeViewItem>().FirstOrDefault();
            if (item != null)
            {
                item.IsSelected = true;
                item.BringIntoView();
            }
            SetNodeStates(this.TreeViewControl.Items, true);
            UpdateSelectionProps();

            if (lockRefresh)
                this.LockRefresh = false;
        }

        public override void CreateChild()
        {
            InitRootGrid();

            this.Child = new StiWpfOneTreeView(GetColorCollection());
            this.Child.SetValue(Grid.RowProperty, 1);
            if (Element is IStiFont font)
            {
                TreeViewControl.FontFamily = new FontFamily(font.Font.Name);
                // Scales the element font for WPF, e.g. a 10 pt font becomes size 14.
                TreeViewControl.FontSize = (font.Font.Size * 1.4d);
            }

            rootGrid.Children.Add(this.Child);
            CreateSelectAllChild();
            // Subscribed after the nodes exist so the initial build does not route through the
            // handler.
            TreeViewControl.CheckedChanged += TreeViewControl_CheckedChanged;
        }

        protected override void RefreshFilter()
        {
            if (KeyMeter == null)
                return;

            var columnName = KeyMeter.Expression;

            // GetIsAllItemChecked and GetIsAllItemUnchecked inspect only top-level items, whose
            // states already summarize their subtrees through UpdateParentNodeState.
            if (GetIsAllItemChecked())
                TreeViewElement.UserFilters = new List<StiDataFilterRule>();
            else if (GetIsAllItemUnchecked())
                TreeViewElement.UserFilters = new StiDataFilterRule(columnName, StiDataFilterCondition.IsAlwaysFalse).ToList();
            else
                TreeViewElement.UserFilters = GetCheckedNodes()
                    .Select(i => i.Tag)
                    .Cast<StiTreeItem>()
                    .Where(m => m.Meter == KeyMeter && m.Key != null)
                    .Select(m => StiDataFilterCreator.CreateEqualBasedOnValue(m.Key, columnName, TreeViewElement))
                    .ToList();

            RefreshAllChilds();
            RefreshViewerData();
        }

        protected override void ResetFilter()
        {
            TreeViewElement.UserFilters = new List<StiDataFilterRule>();
        }

        private void UpdateSelectionProps()
        {
            if (TreeViewElement == null)
                return;

            // Culture list separator plus a space, e.g. ", " under en-US.
            string separator = $"{System.Threading.Thread.CurrentThread.CurrentUICulture.TextInfo.ListSeparator} ";

            var checkedItems = GetCheckedNodes().Where(t => t.Tag is StiTreeItem);

            // Zero or one checked item gives a scalar key (null when none). Two or more give an
            // array of keys.
            TreeViewElement.SelectedValue = checkedItems.Count() <= 1 ? checkedItems.Select(i => (i.Tag as StiTreeItem).Key).FirstOrDefault() : checkedItems.Select(i => (i.Tag as StiTreeItem).Key).ToArray();
            TreeViewElement.SelectedKey = checkedItems.Count() <= 1 ? checkedItems.Select(i => (i.Tag as StiTreeItem).Key).FirstOrDefault()?.ToString() : GetSelectedKey(checkedItems?.ToList());
            TreeViewElement.SelectedLabel = string.Join(separator, checkedItems.Select(i => i.Header as string));
            // -1 when the selected item is nested or nothing is selected, since only top-level
            // items are searched.
            TreeViewElement.SelectedIndex = this.TreeViewControl.Items.IndexOf(this.TreeViewControl.SelectedItem);
        }

        private string GetSelectedKey(List<StiWpfMultiTreeViewItem> items)
        {
            string separator = $"{System.Threading.Thread.CurrentThread.CurrentUICulture.TextInfo.ListSeparator} ";

            if (GetIsAllItemChecked())
                return "ListAll()";

            if (items == null && items.Count == 0)
                return "ListNone()";

            if (items != null && items.Count > 0)
                return "List(" + string.Join(separator, items.Select(i => (i.Tag as StiTreeItem)?.Key).Where(i => i != null)) + ")";

            return string.Empty;
        }

        private void CreateSelectAllChild()
        {
            if (!TreeViewElement.ShowAllValue)
                return;

            AllCheckBox = new StiWpfAllCheckBox(GetColorCollection())
            {
                Content = StiLocHelper.LocAll,
                IsChecked = true
            };
            // Ignored while locked, so the sync from TreeViewControl_CheckedChanged does not push
            // back into the nodes.
            AllCheckBox.CheckedChanged += (a, b) =>
            {
                if (this.LockRefresh)
                    return;

                this.LockRefresh = true;
                // An indeterminate "All" box is treated as unchecked here.
                SetNodeStates(this.TreeViewControl.Items, AllCheckBox.IsChecked.GetValueOrDefault());
                StartRefreshingFilter();

                this.LockRefresh = false;
                StartRefreshingFilter();
            };
            rootGrid.Children.Add(AllCheckBox);
        }

        private void SetNodeStates(ItemCollection nodes, bool value)
        {
            // Applies the value to every level, not only the top.
            foreach (StiWpfMultiTreeViewItem item in nodes)
            {
                item.IsChecked = value;
                SetNodeStates(item.Items, value);
            }
        }

        private void AddNodes(ItemCollection nodes, List<StiTreeItem> items)
        {
            if (items != null)
            {
                foreach (var node in items)
                {
                    var item = new StiWpfMultiTreeViewItem()
                    {
                        Header = StiTreeViewHelper.Format(TreeViewElement, node.Key ?? string.Empty),
                        Tag = node
                    };
                    AddNodes(item.Items, node.Items);
                    nodes.Add(item);
                }
            }
        }

        /// <summary>
        /// Returns true for an empty tree.
        /// </summary>
        private bool GetIsAllItemChecked()
        {
            foreach (StiWpfMultiTreeViewItem item in TreeViewControl.Items)
            {
                if (item.IsChecked != true)
                    return false;
            }
            return true;
        }

        private bool GetIsAllItemUnchecked()
        {
            foreach (StiWpfMultiTreeViewItem item in TreeViewControl.Items)
            {
                if (item.Header as string != StiLocHelper.LocAll)
                {
                    // Any state other than false, checked or indeterminate, counts as not
                    // unchecked. Items whose header equals the localized "All" text are skipped.
                    if (item.IsChecked == true || item.IsChecked != false)
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Depth-first, parent before children. Items without a Tag are not collected, but their
        /// children are still walked.
        /// </summary>
        private List<StiWpfMultiTreeViewItem> GetCheckedNodes(ItemCollection nodes = null)
        {
            nodes = nodes ?? this.TreeViewControl.Items;

            var checkedItems = new List<StiWpfMultiTreeViewItem>();
            foreach (StiWpfMultiTreeViewItem item in nodes)
            {
                if (item.Tag != null)
                {
                    if (item.IsChecked == true)
                        checkedItems.Add(item);
                }
                var childNodes = GetCheckedNodes(item.Items);
                checkedItems.AddRange(childNodes);
            }
            return checkedItems;
        }

        private void InitRootGrid()
        {
            // Idempotent, so repeated CreateChild calls reuse the same grid.
            if (rootGrid != null)
                return;

            rootGrid = new Grid();

            rootGrid.RowDefinitions.Add(new RowDefinition { Height = new System.Windows.GridLength(1, System.Windows.GridUnitType.Auto) });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = new System.Windows.GridLength(1, System.Windows.GridUnitType.Star) });

            this.Content = rootGrid;
        }

        private void UpdateNodeStates(StiWpfMultiTreeViewItem node)
        {
            // An indeterminate click value becomes false before it is passed to the descendants.
            var isChecked = node.IsChecked.GetValueOrDefault();

            UpdateChildStates(node, isChecked);
            UpdateParentNodeState(node);

            RefreshFilter();
        }

        private void UpdateParentNodeState(StiWpfMultiTreeViewItem node)
        {
            // Stops at a top-level item, whose Parent is not a tree item.
            if (!(node.Parent is StiWpfMultiTreeViewItem parentNode))
                return;

            parentNode.IsChecked = GetNodeState(parentNode);
            UpdateParentNodeState(parentNode);
        }

        /// <summary>
        /// Tri-state roll-up: 3 children with 2 checked and 1 unchecked give null. All checked give
        /// true and all unchecked give false. Any indeterminate child returns null at once, and a
        /// node with no children returns true because 0 == total.
        /// </summary>
        private bool? GetNodeState(StiWpfMultiTreeViewItem node)
        {
            int total = 0;
            int numChecked = 0;
            int numUnchecked = 0;
            foreach (StiWpfMultiTreeViewItem item in node.Items)
            {
                total++;
                if (item.IsChecked == true)
                    numChecked++;
                else if (item.IsChecked == false)
                    numUnchecked++;
                else
                    return null;
            }

            if (numChecked == total)
                return true;

            if (numUnchecked == total)
                return false;

            return null;
        }

        private void UpdateChildStates(StiWpfMultiTreeViewItem node, bool value)
        {
            // Recurses through all descendants, so a click on a parent overrides every nested
            // choice.
            foreach (var item in node.Items.Cast<StiWpfMultiTreeViewItem>().Where(c => c != null))
            {
                item.IsChecked = value;
                UpdateChildStates(item, value);
            }
        }

        private void TreeViewControl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.LockRefresh)
                return;

            try
            {
                this.LockRefresh = true;
                // Sender is the node the user toggled; the cascading IsChecked changes it triggers
                // return early because the lock is held.
                UpdateNodeStates((StiWpfMultiTreeViewItem)sender);

                // Mirrors the top-level states onto the "All" box: all checked, none checked, or
                // indeterminate.
                if (ShowAllValue)
                {
                    if (GetIsAllItemChecked())
                        AllCheckBox.IsChecked = true;
                    else if (GetIsAllItemUnchecked())
                        AllCheckBox.IsChecked = false;
                    else
                        AllCheckBox.IsChecked = null;
                }
            }
            finally
            {
                // The finally block releases the lock even if state propagation throws, so later
                // clicks are not ignored for good.
                this.LockRefresh = false;
            }

            // Runs after the lock is released, so the refresh and the selection update see the
            // final node states.
            StartRefreshingFilter();
            UpdateSelectionProps();
        }
        #endregion

        #region
        /// <summary>
        /// All setup is left to the base class; the visual tree is built later in CreateChild.
        /// </summary>
        public StiWpfMultiTreeViewElementControl(StiWpfDashboardViewerControl viewer, IStiElement element) : base(viewer, element)
        {
        }
        #endregion
    }
}
