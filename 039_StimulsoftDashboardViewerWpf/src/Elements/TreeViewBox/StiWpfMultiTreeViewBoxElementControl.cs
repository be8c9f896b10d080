/*
 * Drives a WPF tree view box with check boxes that lets a dashboard user check several values, and
 * turns those checks into the element's user filters and selection properties. CreateChild builds
 * the multi-check tree box and subscribes to its CheckedChanged and zone close events.
 * CurrentTreeView_CheckedChanged then sets the zone text ("All", an N-selected count, or hidden),
 * keeps the optional "all" entry at index 0 in step with the other items, calls
 * StartRefreshingFilter, and writes SelectedValue, SelectedKey, SelectedLabel and SelectedIndex.
 * RefreshFilter builds filter rules from the checked items that belong to the last key meter. The
 * LockRefresh flag is shared by the handlers so that check changes made in code do not re-run the
 * handler.
 */
#region Usings
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Data;
using Stimulsoft.Data.Engine;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.TreeView;
using Stimulsoft.Dashboard.Components.TreeViewBox;
using Stimulsoft.Dashboard.Drawing.Helpers;
using Stimulsoft.Dashboard.Drawing.Wpf.Helpers;
using Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Wpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
#endregion

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements.TreeViewBox
{
    /// <summary>
    /// The logic that interacts with the multi tree view box element.
    /// </summary>
    public sealed class StiWpfMultiTreeViewBoxElementControl : StiWpfTreeViewBoxElementControl
    {
        #region Methods.override
        /// <summary>
        /// Acts only when the update comes from this control's own element, and then re-applies the
        /// color collection. The null-conditional call covers the time before CreateChild has built
        /// the tree box.
        /// </summary>
        public override void RefreshControl(object sender, StiReportControlUpdateEventArgs e)
        {
            if (sender == this.Element)
            {
                this.TreeViewBoxControl?.UpdateTheme(this.GetColorCollection());
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Returns the last entry of the element's key meters when it is a StiKeyTreeViewBoxMeter.
        /// It returns null when the list is null or empty, or when its last entry is another meter
        /// type. RefreshFilter uses this meter both for the column expression and to pick which
        /// checked items become rules.
        /// </summary>
        public StiKeyTreeViewBoxMeter KeyMeter
        {
            get
            {
                var keyMeters = this.TreeViewBoxElement.KeyMeters;

                if (keyMeters == null)
                    return null;

                return keyMeters.LastOrDefault() as StiKeyTreeViewBoxMeter;
            }
        }
        #endregion

        #region Methods.override
        public override void CreateChild()
        {
            // Check boxes and checked zones are turned on, and a double click does not close the
            // drop-down.
            this.Child = new StiWpfMultiTreeViewBox(this.GetColorCollection(), true)
            {
                AllowCloseDropDownOnDoubleClick = false,
                AllowShowCheckedZones = true,
                CheckBoxes = true,
                KeyMeter = this.KeyMeter,
                TextFormat = this.TreeViewBoxElement.TextFormat,
            };

            var element = this.Element;
            if (element is IStiFont)
            {
                this.TreeViewBoxControl.FontFamily = new FontFamily((element as IStiFont).Font.Name);
                // The element font size is scaled by 1.4, so a 10 pt element font becomes 14.
                this.TreeViewBoxControl.FontSize = (element as IStiFont).Font.Size * 1.4;
            }

            this.Content = this.Child;

            // The handlers are attached each time CreateChild runs, and they are attached to the
            // child built in this call.
            this.TreeViewBoxControl.CurrentTreeView.CheckedChanged += this.CurrentTreeView_CheckedChanged;
            this.TreeViewBoxControl.ZoneControl.CloseClick += this.ZoneControl_CloseClick;
        }

        /// <summary>
        /// There are three cases. When every top-level item apart from "all" is checked, the rule
        /// list is empty and nothing is filtered. When none is checked, a single IsAlwaysFalse rule
        /// filters out every row. Otherwise there is one equality rule for each checked node
        /// anywhere in the tree that has a non-null key and belongs to KeyMeter. For example, A and
        /// C checked out of A, B and C gives two rules. With no key meter the filters are left
        /// untouched.
        /// </summary>
        protected override void RefreshFilter()
        {
            if (this.KeyMeter == null)
                return;

            string columnName = this.KeyMeter.Expression;

            if (this.GetIsAllItemChecked())
            {
                this.TreeViewBoxElement.UserFilters = new List<StiDataFilterRule>();
            }
            else if (this.GetIsAllItemUnchecked())
            {
                this.TreeViewBoxElement.UserFilters = new StiDataFilterRule(columnName, StiDataFilterCondition.IsAlwaysFalse).ToList();
            }
            else
            {
                this.TreeViewBoxElement.UserFilters = this.GetCheckedNodes(null)
                    .Select(i => i.Tag)
                    .Cast<StiTreeItem>()
                    .Where(i => i.Meter == this.KeyMeter && i.Key != null)
                    .Select(i => StiDataFilterCreator.CreateEqualBasedOnValue(i.Key, columnName, this.TreeViewBoxElement))
                    .ToList();
            }

            // Dependent elements and the viewer data are refreshed only after UserFilters has been
            // replaced.
            this.RefreshAllChilds();
            this.RefreshViewerData();
        }

        protected override void ResetFilter()
        {
            this.TreeViewBoxElement.UserFilters = new List<StiDataFilterRule>();
        }

        /// <summary>
        /// isShowAll marks the "all" entry, which gets a visible separator. The helper methods
        /// below find that entry by comparing Header with StiLocHelper.LocAll.
        /// </summary>
        protected override IStiTreeViewItem CreateNode(string text, bool isShowAll)
        {
            var node = new StiWpfMultiTreeViewItem()
            {
                Header = text
            };

            if (isShowAll)
                node.ShowSeparator = Visibility.Visible;

            return node;
        }

        /// <summary>
        /// Applies the same zone rules as CurrentTreeView_CheckedChanged, but only to the zone. It
        /// changes no check states and starts no filter refresh.
        /// </summary>
        protected override void UpdateMultiModeZoneControl()
        {
            if (this.ShowAllValue)
            {
                var item = this.TreeViewBoxControl.CurrentTreeView.SelectedItem as StiWpfMultiTreeViewItem;
                // When ShowAllValue is set, the "all" entry is expected to be the first top-level
                // item.
                var item2 = this.TreeViewBoxControl.CurrentTreeView.Items[0] as StiWpfMultiTreeViewItem;

                // If the highlighted item is the "all" entry, that entry's own check state decides
                // the zone. Otherwise the states of the other top-level items decide it.
                if (item == item2)
                {
                    if (item2.IsChecked == true)
                    {
                        this.TreeViewBoxControl.ZoneControl.Content = StiLocHelper.LocAll;
                        this.TreeViewBoxControl.ZoneControl.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        this.TreeViewBoxControl.ZoneControl.Content = null;
                        this.TreeViewBoxControl.ZoneControl.Visibility = Visibility.Collapsed;
                    }
                }
                else
                {
                    bool isAllItemChecked = this.GetIsAllItemChecked();
                    if (isAllItemChecked)
                    {
                        this.TreeViewBoxControl.ZoneControl.Content = StiLocHelper.LocAll;
                        this.TreeViewBoxControl.ZoneControl.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        bool isAllItemUnchecked = this.GetIsAllItemUnchecked();
                        if (isAllItemUnchecked)
                        {
                            this.TreeViewBoxControl.ZoneControl.Content = null;
                            this.TreeViewBoxControl.ZoneControl.Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            // The localized "NSelected" format gets the checked count, so 2
                            // checked out of 5 shows the text for 2.
                            this.TreeViewBoxControl.ZoneControl.Content = string.Format(StiLocalization.Get("Dashboard", "NSelected"), GetCheckedCount());
                            this.TreeViewBoxControl.ZoneControl.Visibility = Visibility.Visible;
                        }
                    }
                }
            }
            else
            {
                // Without an "all" entry, a count of zero only hides the zone and leaves its old
                // Content in place.
                int checkedCount = this.GetCheckedCount();
                if (checkedCount == 0)
                    this.TreeViewBoxControl.ZoneControl.Visibility = Visibility.Collapsed;
                else
                {
                    this.TreeViewBoxControl.ZoneControl.Content = string.Format(StiLocalization.Get("Dashboard", "NSelected"), checkedCount);
                    this.TreeViewBoxControl.ZoneControl.Visibility = Visibility.Visible;
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// With more than one checked node that has a StiTreeItem tag, SelectedValue is an array of
        /// keys. SelectedKey then joins the non-null keys with the UI culture's list separator plus
        /// a space; keys 1 and 2 under a comma separator give "1, 2". With exactly one such node,
        /// both hold that node's key, with SelectedKey as its string. With none, both are null.
        /// </summary>
        private void UpdateSelectionProps()
        {
            if (this.TreeViewBoxElement == null)
                return;

            var separator = Thread.CurrentThread.CurrentUICulture.TextInfo.ListSeparator + " ";
            var checkedNodes = this.GetCheckedNodes(this.TreeViewBoxControl.CurrentTreeView.Items);
            var nodes = checkedNodes.Where(t => (t.Tag as StiTreeItem) != null);
            this.TreeViewBoxElement.SelectedValue = nodes.Count() > 1 ? nodes.Select(i => (i.Tag as StiTreeItem).Key).ToArray() : nodes.Select(i => i.Tag as StiTreeItem).FirstOrDefault()?.Key;
            this.TreeViewBoxElement.SelectedKey = nodes.Count() > 1 ? string.Join(separator, nodes.Select(i => (i.Tag as StiTreeItem).Key).Where(i => i != null)) : nodes.Select(i => i.Tag as StiTreeItem).FirstOrDefault()?.Key?.ToString();
            // SelectedLabel always joins the headers, and it is an empty string when nothing is
            // checked.
            this.TreeViewBoxElement.SelectedLabel = string.Join(separator, nodes.Select(i => i.Header as string));

            // This is the highlighted item's position among the top-level items only. IndexOf
            // gives -1 when nothing is selected or the selected item is not found there.
            this.TreeViewBoxElement.SelectedIndex = this.TreeViewBoxControl.CurrentTreeView.Items.IndexOf(this.TreeViewBoxControl.CurrentTreeView.SelectedItem);
        }

        /// <summary>
        /// Counts checked top-level items only, so checked children are not counted. The "all"
        /// entry is skipped by its header text, and an indeterminate state does not count.
        /// </summary>
        private int GetCheckedCount()
        {
            int result = 0;

            foreach (StiWpfMultiTreeViewItem item in this.TreeViewBoxControl.CurrentTreeView.Items)
            {
                if (item.Header as string == StiLocHelper.LocAll)
                    continue;

                if (item.IsChecked == true)
                    result++;
            }

            return result;
        }

        /// <summary>
        /// An indeterminate (null) item counts as not checked here. With no items besides "all",
        /// both this method and GetIsAllItemUnchecked return true, and RefreshFilter then takes its
        /// no-filter branch first.
        /// </summary>
        private bool GetIsAllItemChecked()
        {
            foreach (StiWpfMultiTreeViewItem item in this.TreeViewBoxControl.CurrentTreeView.Items)
            {
                if (item.Header as string == StiLocHelper.LocAll)
                    continue;

                if (item.IsChecked != true)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// A null state counts as unchecked here, so a mix of unchecked and indeterminate items
        /// returns true.
        /// </summary>
        private bool GetIsAllItemUnchecked()
        {
            foreach (StiWpfMultiTreeViewItem item in this.TreeViewBoxControl.CurrentTreeView.Items)
            {
                if (item.Header as string == StiLocHelper.LocAll)
                    continue;

                if (item.IsChecked == true)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// A depth-first recursive walk that adds each checked parent before its checked
        /// descendants. Items with no Tag are never added, but their children are still visited.
        /// Passing null starts the walk from the top-level items.
        /// </summary>
        private List<StiWpfMultiTreeViewItem> GetCheckedNodes(ItemCollection nodes = null)
        {
            if (nodes == null)
                nodes = this.TreeViewBoxControl.CurrentTreeView.Items;

            var checkedItems = new List<StiWpfMultiTreeViewItem>();
            foreach (StiWpfMultiTreeViewItem item in nodes)
            {
                if (item.Tag != null)
                {
                    if (item.IsChecked == true)
                        checkedItems.Add(item);
                }

                List<StiWpfMultiTreeViewItem> collectionItems = this.GetCheckedNodes(item.Items);
                checkedItems.AddRange(collectionItems);
            }

            return checkedItems;
        }

        /// <summary>
        /// The zone is hidden before anything is unchecked. LockRefresh makes the handler return
        /// early for any check change raised during the loop.
        /// </summary>
        private void ZoneControl_CloseClick(object sender, EventArgs e)
        {
            this.TreeViewBoxControl.ZoneControl.Visibility = Visibility.Collapsed;

            if (this.ShowAllValue)
            {
                // Unchecks every node and the "all" entry while the handler is held off, then
                // makes one call so the zone, filter and selection are updated once.
                var selectAllNode = this.TreeViewBoxControl.CurrentTreeView.Items[0] as StiWpfMultiTreeViewItem;
                this.LockRefresh = true;
                this.TreeViewBoxControl.GetAllNodes().ForEach(n => ((StiWpfMultiTreeViewItem)n).IsChecked = false);
                selectAllNode.IsChecked = false;
                this.LockRefresh = false;

                this.CurrentTreeView_CheckedChanged(null, null);
            }
            else
            {
                // With no "all" entry, only the nodes from GetAllNodes are unchecked. The single
                // call that follows then finds a count of zero, calls StartRefreshingFilter and
                // updates the selection properties.
                this.LockRefresh = true;
                this.TreeViewBoxControl.GetAllNodes().ForEach(n => ((StiWpfMultiTreeViewItem)n).IsChecked = false);
                this.LockRefresh = false;

                this.CurrentTreeView_CheckedChanged(null, null);
            }
        }

        /// <summary>
        /// LockRefresh is set for the whole body, so nested calls caused by the check changes made
        /// here return at once. The finally block clears it even when an exception is thrown.
        /// </summary>
        private void CurrentTreeView_CheckedChanged(object sender, EventArgs e)
        {
            if (this.LockRefresh)
                return;

            try
            {
                this.LockRefresh = true;

                if (this.ShowAllValue)
                {
                    var item = this.TreeViewBoxControl.CurrentTreeView.SelectedItem as StiWpfMultiTreeViewItem;
                    StiWpfMultiTreeViewItem selectAllNode = this.TreeViewBoxControl.CurrentTreeView.Items[0] as StiWpfMultiTreeViewItem;

                    // The changed node is taken to be the highlighted item. When that is the "all"
                    // entry, its state is copied to every node from GetAllNodes.
                    if (item == selectAllNode)
                    {
                        if (selectAllNode.IsChecked == true)
                        {
                            this.TreeViewBoxControl.ZoneControl.Content = StiLocHelper.LocAll;
                            this.TreeViewBoxControl.ZoneControl.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            this.TreeViewBoxControl.ZoneControl.Content = null;
                            this.TreeViewBoxControl.ZoneControl.Visibility = Visibility.Collapsed;
                        }

                        this.TreeViewBoxControl.GetAllNodes().ForEach(n => ((StiWpfMultiTreeViewItem)n).IsChecked = selectAllNode.IsChecked);
                        this.StartRefreshingFilter();

                        this.UpdateSelectionProps();

                        return;
                    }

                    bool isAllItemChecked = this.GetIsAllItemChecked();
                    if (isAllItemChecked)
                    {
                        this.TreeViewBoxControl.ZoneControl.Content = StiLocHelper.LocAll;
                        this.TreeViewBoxControl.ZoneControl.Visibility = Visibility.Visible;
                        // The "all" entry mirrors the other items: all checked sets it to true,
                        // and none checked sets it to false.
                        selectAllNode.IsChecked = true;
                        // This return and the one for all unchecked still clear LockRefresh in the
                        // finally block; the filter refresh and selection update are made before
                        // them.
                        this.StartRefreshingFilter();
                        this.UpdateSelectionProps();
                        return;
                    }
                    else
                    {
                        bool isAllItemUnchecked = this.GetIsAllItemUnchecked();
                        if (isAllItemUnchecked)
                        {
                            this.TreeViewBoxControl.ZoneControl.Content = null;
                            this.TreeViewBoxControl.ZoneControl.Visibility = Visibility.Collapsed;
                            selectAllNode.IsChecked = false;
                            this.StartRefreshingFilter();
                            this.UpdateSelectionProps();
                            return;
                        }
                        else
                        {
                            this.TreeViewBoxControl.ZoneControl.Content = string.Format(StiLocalization.Get("Dashboard", "NSelected"), GetCheckedCount());
                            this.TreeViewBoxControl.ZoneControl.Visibility = Visibility.Visible;
                            // In the mixed case the "all" entry becomes indeterminate (null). For
                            // example, 2 of 5 checked gives null and the N-selected zone text.
                            selectAllNode.IsChecked = null;
                        }
                    }
                }
                else
                {
                    int checkedCount = this.GetCheckedCount();
                    if (checkedCount == 0)
                    {
                        this.TreeViewBoxControl.ZoneControl.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        this.TreeViewBoxControl.ZoneControl.Content = string.Format(StiLocalization.Get("Dashboard", "NSelected"), checkedCount);
                        this.TreeViewBoxControl.ZoneControl.Visibility = Visibility.Visible;
                    }
                }
            }
            finally
            {
                this.LockRefresh = false;
            }

            // The mixed case and the case without an "all" entry reach this point after the
            // finally block has already cleared LockRefresh.
            this.StartRefreshingFilter();

            this.UpdateSelectionProps();
        }
        #endregion

        #region Ctor
        /// <summary>
        /// No child is built here; the tree box and its event subscriptions come from CreateChild.
        /// </summary>
        public StiWpfMultiTreeViewBoxElementControl(StiWpfDashboardViewerControl viewer, IStiElement element) : base(viewer, element)
        {
        }
        #endregion
    }
}
