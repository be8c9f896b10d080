/*
 * A WPF control that edits one chart's settings on tabbed pages and feeds a property grid owned by
 * its chart window. Choosing a tab puts the matching settings object (common settings, legend,
 * title, table, or the selected constant line or strip) into that grid and repositions the
 * window's preview sample. The constant-line and strip pages each keep a tree view whose items
 * mirror the chart's collection in the same order; each item's Tag holds the chart object. The
 * add, remove and move buttons change the tree and the collection together, so the item indexes
 * keep matching. The window and its property grid are stored in the constructor and used by every
 * handler afterwards.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.WpfDesign.Images;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.WpfDesign.Chart
{
    [DesignTimeVisible(false)]
    public partial class StiCloudChartControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Owning window that supplies the chart being edited, the shared property grid, and the
        /// sample update calls every edit ends with.
        /// </summary>
        private StiCloudChartWindow chartWindow = null;
        /// <summary>
        /// Taken from the window in the constructor; every tab or tree selection change writes its
        /// SelectedObjects, and null clears the grid.
        /// </summary>
        private StiPropertyGrid propertyGrid = null;
        /// <summary>
        /// Padding given to every tree item this control creates: left 3, top 2, right 0, bottom 2.
        /// </summary>
        private Thickness padding = new Thickness(3, 2, 0, 2);

        /// <summary>
        /// Set on the first visit to the constant lines page so the tree is filled only once;
        /// without it each revisit would append the whole collection again as duplicate items.
        /// </summary>
        private bool isConstantLinesBuild = false;
        /// <summary>
        /// Same one-time guard for the strips tree.
        /// </summary>
        private bool isStripsBuild = false;
        #endregion

        #region Methods
        /// <summary>
        /// Polar, polar stacked and Sankey areas collapse the constant lines, strips and table
        /// pages, but only a Sankey area also collapses the legend page; for example a polar area
        /// keeps the legend visible and hides the other three.
        /// </summary>
        private void UpdatePagesVisibility()
        {
            var visibility = chartWindow.Chart.Area is IStiPolarArea ||
                             chartWindow.Chart.Area is IStiPolarStackedArea ||
                             chartWindow.Chart.Area is IStiSankeyArea ? Visibility.Collapsed : Visibility.Visible;

            this.pageConstantLines.Visibility = visibility;
            this.pageStrips.Visibility = visibility;
            this.pageTable.Visibility = visibility;

            this.pageLegend.Visibility = chartWindow.Chart.Area is IStiSankeyArea ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// Each text is looked up by category and key; the add buttons get text as Content, while
        /// the remove and move buttons get images as Content in DoScaling.
        /// </summary>
        private void Localize()
        {
            this.pageCommon.Text = StiLocalization.Get("Chart", "Common");
            this.pageLegend.Text = StiLocalization.Get("Chart", "Legend");
            this.pageConstantLines.Text = StiLocalization.Get("PropertyMain", "ConstantLines");
            this.pageStrips.Text = StiLocalization.Get("PropertyMain", "Strips");
            this.pageTitle.Text = StiLocalization.Get("PropertyMain", "Title");
            this.pageTable.Text = StiLocalization.Get("PropertyMain", "Table");

            this.buttonAddConstantLines.ToolTip = StiLocalization.Get("Chart", "AddStrip");
            this.buttonRemoveConstantLines.ToolTip = StiLocalization.Get("Chart", "RemoveStrip");
            this.buttonMoveUpConstantLines.ToolTip = StiLocalization.Get("Chart", "MoveStripUp");
            this.buttonMoveDownConstantLines.ToolTip = StiLocalization.Get("Chart", "MoveStripDown");

            this.buttonAddStrips.ToolTip = StiLocalization.Get("Chart", "AddStrip");
            this.buttonRemoveStrips.ToolTip = StiLocalization.Get("Chart", "RemoveStrip");
            this.buttonMoveUpStrips.ToolTip = StiLocalization.Get("Chart", "MoveStripUp");
            this.buttonMoveDownStrips.ToolTip = StiLocalization.Get("Chart", "MoveStripDown");

            this.buttonAddConstantLines.Content = StiLocalization.Get("Chart", "AddConstantLine");
            this.buttonAddStrips.Content = StiLocalization.Get("Chart", "AddStrip");
        }

        /// <summary>
        /// Sets small page icons and image Content for the remove and move buttons; the add buttons
        /// are left alone here, so their text Content set by Localize stays.
        /// </summary>
        private void DoScaling()
        {
            this.pageCommon.Icon = StiDesignerWpfImages.Tasks.ChartCommon(StiImageSize.Small).ToImage();
            this.pageLegend.Icon = StiDesignerWpfImages.Tasks.ChartLegend(StiImageSize.Small).ToImage();
            this.pageTitle.Icon = StiDesignerWpfImages.Tasks.ChartTitle(StiImageSize.Small).ToImage();
            this.pageConstantLines.Icon = StiDesignerWpfImages.Tasks.ChartConstantLines(StiImageSize.Small).ToImage();
            this.pageStrips.Icon = StiDesignerWpfImages.Tasks.ChartStrips(StiImageSize.Small).ToImage();
            this.pageTable.Icon = StiDesignerWpfImages.Tasks.ChartTable(StiImageSize.Small).ToImage();

            this.buttonRemoveConstantLines.Content = StiControlsWpfImages.Actions.Remove().ToImage();
            this.buttonMoveUpConstantLines.Content = StiControlsWpfImages.Actions.MoveUp().ToImage();
            this.buttonMoveDownConstantLines.Content = StiControlsWpfImages.Actions.MoveDown().ToImage();

            this.buttonRemoveStrips.Content = StiControlsWpfImages.Actions.Remove().ToImage();
            this.buttonMoveUpStrips.Content = StiControlsWpfImages.Actions.MoveUp().ToImage();
            this.buttonMoveDownStrips.Content = StiControlsWpfImages.Actions.MoveDown().ToImage();
        }
        #endregion

        #region Methods.Tabs
        /// <summary>
        /// Passes one of two fixed argument sets to the window's UpdateSamplePosition: one while
        /// the constant lines or strips page is selected and the other for every other page, with
        /// both visibilities Visible in either case.
        /// </summary>
        internal void CheckSamplePosition()
        {
            if (this.pageConstantLines.IsSelected || this.pageStrips.IsSelected)
            {
                chartWindow.UpdateSamplePosition(1, 1, 1, 1, Visibility.Visible, Visibility.Visible);
            }
            else
            {
                chartWindow.UpdateSamplePosition(0, 0, 2, 2, Visibility.Visible, Visibility.Visible);
            }
        }
        #endregion

        #region EventHandlers.Tabs
        /// <summary>
        /// Exactly one page branch picks what the grid shows, and the method always ends by
        /// updating the sample position for the newly selected page.
        /// </summary>
        private void tabControlSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Marking the routed event handled stops this selection change from bubbling to
            // ancestor controls.
            e.Handled = true;

            if (this.pageCommon.IsSelected)
            {
                // A new StiChartCommon wrapper around the chart is created on each visit to the
                // common page.
                propertyGrid.SelectedObjects = new object[] { new StiChartCommon(chartWindow.Chart) };
            }
            else if (this.pageLegend.IsSelected)
            {
                propertyGrid.SelectedObjects = new object[] { chartWindow.Chart.Legend };
            }
            else if (this.pageConstantLines.IsSelected)
            {
                // On the first visit the tree is built and the button states are set;
                // BuildConstantLines clears the grid when the collection is empty and otherwise
                // selects the first item.
                if (!isConstantLinesBuild)
                {
                    isConstantLinesBuild = true;
                    BuildConstantLines();
                    UpdateStateConstantLines();
                }
                else
                {
                    // On later visits the tree is already filled, so the grid is restored from the
                    // current tree selection, or cleared when nothing is selected.
                    StiTreeViewItem item = tvChartConstantLines.SelectedItem as StiTreeViewItem;
                    propertyGrid.SelectedObjects = item != null ? new object[] { item.Tag } : null;
                }
            }
            else if (this.pageStrips.IsSelected)
            {
                if (!isStripsBuild)
                {
                    isStripsBuild = true;
                    BuildStrips();
                    UpdateStateStrips();
                }
                else
                {
                    var item = tvChartStrips.SelectedItem as StiTreeViewItem;
                    propertyGrid.SelectedObjects = item != null ? new object[] { item.Tag } : null;
                }
            }
            else if (this.pageTitle.IsSelected)
            {
                propertyGrid.SelectedObjects = new object[] { chartWindow.Chart.Title };
            }
            else if (this.pageTable.IsSelected)
            {
                propertyGrid.SelectedObjects = new object[] { chartWindow.Chart.Table };
            }

            CheckSamplePosition();
        }
        #endregion

        #region EventHandlers.ConstantLines        
        /// <summary>
        /// Adds one item per constant line in collection order, with the line's Text as header and
        /// the line itself as Tag; remove and move depend on item i matching collection entry i.
        /// </summary>
        private void BuildConstantLines()
        {
            if (chartWindow.Chart.ConstantLines.Count > 0)
            {
                foreach (StiConstantLines strip in chartWindow.Chart.ConstantLines)
                {
                    StiTreeViewItem item = new StiTreeViewItem();
                    item.Padding = this.padding;
                    item.Header = strip.Text;
                    item.Tag = strip;
                    this.tvChartConstantLines.Items.Add(item);
                }
                ((StiTreeViewItem)this.tvChartConstantLines.Items[0]).IsSelected = true;
            }
            else
            {
                // An empty collection leaves no item to select, so the grid is cleared explicitly
                // instead of showing the previous page's object.
                propertyGrid.SelectedObjects = null;
            }
        }

        /// <summary>
        /// Up is disabled at the first index and down at the last; for example, with three items
        /// and the third selected, up is enabled and down disabled, and a single item disables
        /// both. Remove depends only on the list not being empty, whether or not an item is
        /// selected.
        /// </summary>
        private void UpdateStateConstantLines()
        {
            if (this.tvChartConstantLines.SelectedItem is StiTreeViewItem)
            {
                StiTreeViewItem item = (StiTreeViewItem)this.tvChartConstantLines.SelectedItem;
                int index = this.tvChartConstantLines.Items.IndexOf(item);
                if (index == 0)
                {
                    this.buttonMoveUpConstantLines.IsEnabled = false;
                }
                else
                {
                    this.buttonMoveUpConstantLines.IsEnabled = true;
                }

                if (index == this.tvChartConstantLines.Items.Count - 1)
                {
                    this.buttonMoveDownConstantLines.IsEnabled = false;
                }
                else
                {
                    this.buttonMoveDownConstantLines.IsEnabled = true;
                }

            }
            else
            {
                this.buttonMoveUpConstantLines.IsEnabled = false;
                this.buttonMoveDownConstantLines.IsEnabled = false;
            }

            if (this.tvChartConstantLines.Items.Count > 0)
            {
                this.buttonRemoveConstantLines.IsEnabled = true;
            }
            else
            {
                this.buttonRemoveConstantLines.IsEnabled = false;
            }
        }

        /// <summary>
        /// Shows the newly selected item's Tag in the grid, or clears the grid when the new value
        /// is not a tree item, then refreshes the button states.
        /// </summary>
        private void tvChartConstantLinesChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (e.NewValue is StiTreeViewItem)
            {
                propertyGrid.SelectedObjects = new object[] { ((StiTreeViewItem)e.NewValue).Tag };
            }
            else
            {
                propertyGrid.SelectedObjects = null;
            }

            UpdateStateConstantLines();
        }

        /// <summary>
        /// Appends to the chart collection and to the tree at the same end, so both lists keep the
        /// same order; the new item is then selected and the sample redrawn.
        /// </summary>
        private void buttonAddConstantLinesClick(object sender, RoutedEventArgs e)
        {
            StiConstantLines strip = new StiConstantLines();
            chartWindow.Chart.ConstantLines.Add(strip);

            StiTreeViewItem item = new StiTreeViewItem();
            item.Padding = this.padding;
            item.Header = strip.Text;
            item.Tag = strip;
            this.tvChartConstantLines.Items.Add(item);
            ((StiTreeViewItem)this.tvChartConstantLines.Items[this.tvChartConstantLines.Items.Count - 1]).IsSelected = true;

            chartWindow.UpdateSample();
        }

        /// <summary>
        /// Needs a selected item because of the casts. The next selection is chosen before the item
        /// leaves the tree, while indexes still count it: removing the first item selects the one
        /// after it (Items[1]), and any other removal selects the item before it. For example,
        /// removing index 2 of 4 selects index 1, and removing the only item selects nothing.
        /// </summary>
        private void buttonRemoveConstantLinesClick(object sender, RoutedEventArgs e)
        {
            StiConstantLines strip = (StiConstantLines)((StiTreeViewItem)this.tvChartConstantLines.SelectedItem).Tag;
            chartWindow.Chart.ConstantLines.Remove(strip);

            StiTreeViewItem currentItem = (StiTreeViewItem)this.tvChartConstantLines.SelectedItem;
            int index = this.tvChartConstantLines.Items.IndexOf(currentItem);
            StiTreeViewItem selectedItem = null;
            if (index == 0)
            {
                if (this.tvChartConstantLines.Items.Count > 1)
                {
                    selectedItem = this.tvChartConstantLines.Items[1] as StiTreeViewItem;
                }
            }
            else
            {
                index--;
                if (index < this.tvChartConstantLines.Items.Count)
                {
                    selectedItem = this.tvChartConstantLines.Items[index] as StiTreeViewItem;
                }
            }
            // Removing the item only after choosing its neighbour keeps the index arithmetic above
            // correct.
            this.tvChartConstantLines.Items.Remove(currentItem);
            if (selectedItem != null)
            {
                selectedItem.IsSelected = true;
            }

            chartWindow.UpdateSample();
        }

        /// <summary>
        /// Removes the item and its constant line at the same index from both lists, then reinserts
        /// both one place earlier. UpdateStateConstantLines disables this button at index 0, which
        /// keeps index - 1 at zero or above.
        /// </summary>
        private void buttonMoveUpConstantLinesClick(object sender, RoutedEventArgs e)
        {
            StiTreeViewItem item = (StiTreeViewItem)this.tvChartConstantLines.SelectedItem;
            StiConstantLines strip = (StiConstantLines)item.Tag;
            int index = this.tvChartConstantLines.Items.IndexOf(item);

            this.tvChartConstantLines.Items.RemoveAt(index);
            chartWindow.Chart.ConstantLines.RemoveAt(index);
            index--;
            this.tvChartConstantLines.Items.Insert(index, item);
            chartWindow.Chart.ConstantLines.Insert(index, strip);

            // Reselects the moved item so the grid and button states follow it to its new
            // position.
            item.IsSelected = true;
        }

        /// <summary>
        /// Mirror of move up: both lists drop the entry and reinsert it one place later. For
        /// example, moving index 1 of 3 down leaves two items and inserts at index 2, the end. The
        /// button is disabled on the last item, so the insert index never exceeds the count.
        /// </summary>
        private void buttonMoveDownConstantLinesClick(object sender, RoutedEventArgs e)
        {
            StiTreeViewItem item = (StiTreeViewItem)this.tvChartConstantLines.SelectedItem;
            StiConstantLines strip = (StiConstantLines)item.Tag;
            int index = this.tvChartConstantLines.Items.IndexOf(item);

            this.tvChartConstantLines.Items.RemoveAt(index);
            chartWindow.Chart.ConstantLines.RemoveAt(index);
            index++;
            this.tvChartConstantLines.Items.Insert(index, item);
            chartWindow.Chart.ConstantLines.Insert(index, strip);

            item.IsSelected = true;
        }
        #endregion

        #region EventHandlers.Strips
        /// <summary>
        /// Fills the strips tree in collection order with each strip as Tag, the same way as the
        /// constant lines tree, and clears the grid when the chart has no strips.
        /// </summary>
        private void BuildStrips()
        {
            if (chartWindow.Chart.Strips.Count > 0)
            {
                foreach (StiStrips strip in chartWindow.Chart.Strips)
                {
                    StiTreeViewItem item = new StiTreeViewItem();
                    item.Padding = this.padding;
                    item.Header = strip.Text;
                    item.Tag = strip;
                    this.tvChartStrips.Items.Add(item);
                }
                ((StiTreeViewItem)this.tvChartStrips.Items[0]).IsSelected = true;
            }
            else
            {
                propertyGrid.SelectedObjects = null;
            }
        }

        /// <summary>
        /// Same rules as for constant lines: up is disabled on the first item, down on the last,
        /// both with no selection, and remove whenever the tree has items.
        /// </summary>
        private void UpdateStateStrips()
        {
            if (this.tvChartStrips.SelectedItem is StiTreeViewItem)
            {
                StiTreeViewItem item = this.tvChartStrips.SelectedItem as StiTreeViewItem;
                int index = this.tvChartStrips.Items.IndexOf(item);
                if (index == 0)
                {
                    this.buttonMoveUpStrips.IsEnabled = false;
                }
                else
                {
                    this.buttonMoveUpStrips.IsEnabled = true;
                }

                if (index == this.tvChartStrips.Items.Count - 1)
                {
                    this.buttonMoveDownStrips.IsEnabled = false;
                }
                else
                {
                    this.buttonMoveDownStrips.IsEnabled = true;
                }
            }
            else 
            {
                this.buttonMoveUpStrips.IsEnabled = false;
                this.buttonMoveDownStrips.IsEnabled = false;
            }

            if (this.tvChartStrips.Items.Count > 0)
            {
                this.buttonRemoveStrips.IsEnabled = true;
            }
            else
            {
                this.buttonRemoveStrips.IsEnabled = false;
            }
        }

        /// <summary>
        /// Shows the selected strip in the grid, or clears it when the new value is not a tree
        /// item, then refreshes the strip buttons.
        /// </summary>
        private void tvChartStripsChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            var item = e.NewValue as StiTreeViewItem;

            if (item != null)
            {
                propertyGrid.SelectedObjects = new object[] { item.Tag };
            }
            else
            {
                propertyGrid.SelectedObjects = null;
            }

            UpdateStateStrips();
        }

        /// <summary>
        /// A new strip is appended to the chart collection and the tree at the same end, then given
        /// a gradient brush of two colours, each with alpha 100 of 255, at angle 90.
        /// </summary>
        private void buttonAddStripsClick(object sender, RoutedEventArgs e)
        {
            StiStrips strip = new StiStrips();
            chartWindow.Chart.Strips.Add(strip);
            strip.StripBrush = new StiGradientBrush(System.Drawing.Color.FromArgb(100, 250, 240, 150), System.Drawing.Color.FromArgb(100, 150, 120, 60), 90);

            StiTreeViewItem item = new StiTreeViewItem();
            item.Padding = this.padding;
            item.Header = strip.Text;
            item.Tag = strip;
            this.tvChartStrips.Items.Add(item);
            ((StiTreeViewItem)this.tvChartStrips.Items[this.tvChartStrips.Items.Count - 1]).IsSelected = true;

            chartWindow.UpdateSample();
        }

        /// <summary>
        /// Unlike the constant lines version, this removes the entry from both lists first and then
        /// picks the new selection from the shortened tree. Index 0 selects the item that moved
        /// into slot 0, and any other index selects the item before it; for example, removing index
        /// 0 of 3 selects the former index 1. Removing the last remaining strip selects nothing.
        /// </summary>
        private void buttonRemoveStripsClick(object sender, RoutedEventArgs e)
        {
            int index = this.tvChartStrips.Items.IndexOf(this.tvChartStrips.SelectedItem);
            chartWindow.Chart.Strips.RemoveAt(index);
            this.tvChartStrips.Items.RemoveAt(index);
            StiTreeViewItem selectedItem = null;
            if (index == 0)
            {
                if (this.tvChartStrips.Items.Count > 0)
                {
                    selectedItem = this.tvChartStrips.Items[0] as StiTreeViewItem;
                }
            }
            else
            {
                index--;
                if (index < this.tvChartStrips.Items.Count)
                {
                    selectedItem = this.tvChartStrips.Items[index] as StiTreeViewItem;
                }
            }

            if (selectedItem != null)
            {
                selectedItem.IsSelected = true;
            }

            chartWindow.UpdateSample();
        }

        /// <summary>
        /// Moves the selected strip one place earlier in both the tree and the chart collection at
        /// matching indexes; the button is disabled on the first item, so index - 1 is at least 0.
        /// </summary>
        private void buttonMoveUpStripsClick(object sender, RoutedEventArgs e)
        {
            StiTreeViewItem item = (StiTreeViewItem)this.tvChartStrips.SelectedItem;
            StiStrips strip = (StiStrips)item.Tag;
            int index = this.tvChartStrips.Items.IndexOf(item);

            this.tvChartStrips.Items.RemoveAt(index);
            chartWindow.Chart.Strips.RemoveAt(index);
            index--;
            this.tvChartStrips.Items.Insert(index, item);
            chartWindow.Chart.Strips.Insert(index, strip);

            item.IsSelected = true;
        }

        /// <summary>
        /// Moves the selected strip one place later in both lists; the button is disabled on the
        /// last item, so the insert index is at most the shortened count.
        /// </summary>
        private void buttonMoveDownStripsClick(object sender, RoutedEventArgs e)
        {
            StiTreeViewItem item = (StiTreeViewItem)this.tvChartStrips.SelectedItem;
            StiStrips strip = (StiStrips)item.Tag;
            int index = this.tvChartStrips.Items.IndexOf(item);

            this.tvChartStrips.Items.RemoveAt(index);
            chartWindow.Chart.Strips.RemoveAt(index);
            index++;
            this.tvChartStrips.Items.Insert(index, item);
            chartWindow.Chart.Strips.Insert(index, strip);

            item.IsSelected = true;
        }
        #endregion

        /// <summary>
        /// The window and its grid are stored before InitializeComponent, so any handler raised
        /// while the markup loads already has them. In the designer the constructor stops after
        /// building the markup, so no localized text, images or page visibility are applied there.
        /// </summary>
        public StiCloudChartControl(StiCloudChartWindow chartWindow)
        {
            this.chartWindow = chartWindow;
            this.propertyGrid = chartWindow.PropertyGrid;

            InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            Localize();
            DoScaling();
            UpdatePagesVisibility();
        }
    }
}
