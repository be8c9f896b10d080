using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Dashboard.Components.TreeView;
using Stimulsoft.Dashboard.Drawing.Wpf.Helpers;
using Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements.TreeViewBox
{
    /// <summary>
    /// The tree view box element with one selected node (the WPF side of the WinForms viewer's): the
    /// selected node, with its ancestors in the full path mode, becomes the element's user filters; the
    /// "All" node clears them.
    /// </summary>
    public sealed class StiWpfOneTreeViewBoxElementControl : StiWpfTreeViewBoxElementControl
    {
        #region Methods.override
        public override void RefreshControl(object sender, StiReportControlUpdateEventArgs e)
        {
            if (sender == Element)
                TreeViewBoxControl?.UpdateTheme(GetColorCollection());
        }

        public override void CreateChild()
        {
            Child = new StiWpfTreeViewBox(GetColorCollection(), false)
            {
                AllowCloseDropDownOnDoubleClick = true,
                AllowShowCheckedZones = false,
                CheckBoxes = false,
                TextFormat = TreeViewBoxElement.TextFormat,
            };

            if (Element is IStiFont font)
            {
                TreeViewBoxControl.FontFamily = new FontFamily(font.Font.Name);
                // The element's font size is scaled by 1.4, e.g. 10 becomes 14.
                TreeViewBoxControl.FontSize = font.Font.Size * 1.4;
            }

            Content = Child;
            TreeViewBoxControl.CurrentTreeView.SelectedItemChanged += CurrentTreeView_SelectedItemChanged;
        }

        public override void SetDefaultSelection(bool lockRefresh)
        {
            base.SetDefaultSelection(lockRefresh);
            UpdateSelectionProps();
        }

        protected override void RefreshFilter()
        {
            var node = TreeViewBoxControl.CurrentTreeView.SelectedItem as StiWpfOneTreeViewItem;
            if (node == null)
                return;

            if (ShowAllValue && node.Header as string == StiLocHelper.LocAll)
            {
                TreeViewBoxElement.UserFilters = new List<StiDataFilterRule>();
            }
            else
            {
                // In the full path mode each ancestor with an item adds its own rule.
                var isFullPath = TreeViewBoxElement.FilterMode == StiItemFilterMode.FullPath;
                TreeViewBoxElement.UserFilters = GetFullPathNodes(node, isFullPath).Distinct()
                    .Select(i => i.Tag).Cast<StiTreeItem>()
                    .Select(i => StiDataFilterCreator.CreateEqualBasedOnValue(i.Key, i.Meter.Expression, TreeViewBoxElement))
                    .ToList();
            }

            RefreshAllChilds();
            RefreshViewerData();
        }

        protected override void ResetFilter()
        {
            TreeViewBoxElement.UserFilters = new List<StiDataFilterRule>();
        }

        protected override IStiTreeViewItem CreateNode(string text, bool isShowAll)
        {
            var node = new StiWpfOneTreeViewItem { Header = text };
            if (isShowAll)
                node.ShowSeparator = Visibility.Visible;

            return node;
        }

        /// <summary>
        /// One selected node shows no zone.
        /// </summary>
        protected override void UpdateMultiModeZoneControl()
        {
        }
        #endregion

        #region Methods
        private void UpdateSelectionProps()
        {
            if (TreeViewBoxElement == null)
                return;

            var node = TreeViewBoxControl.CurrentTreeView.SelectedItem as StiWpfOneTreeViewItem;
            var item = node?.Tag as StiTreeItem;
            TreeViewBoxElement.SelectedValue = item?.Key;
            TreeViewBoxElement.SelectedKey = item?.Key != null ? item.Key.ToString() : "";
            TreeViewBoxElement.SelectedLabel = node?.Header as string;
            // IndexOf looks only at the top level, so a selected child node gives -1.
            TreeViewBoxElement.SelectedIndex = TreeViewBoxControl.CurrentTreeView.Items.IndexOf(node);
        }

        private void CurrentTreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (LockRefresh)
                return;

            UpdateSelectionProps();
            StartRefreshingFilter();
        }
        #endregion

        public StiWpfOneTreeViewBoxElementControl(StiWpfDashboardViewerControl viewer, IStiElement element) : base(viewer, element)
        {
        }
    }
}
