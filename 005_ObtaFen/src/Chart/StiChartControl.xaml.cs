/*
 * Hosts the chart editor's tab pages (common settings, legend, title, constant lines, strips and
 * table) and keeps the designer's shared property grid pointed at whatever the selected tab or
 * tree node edits. Changing tabs runs UpdatePrortyGridState, which sets the grid's SelectedObject
 * and, on the first visit to the constant-lines or strips page, fills that page's tree from the
 * chart. Each tree node's Tag holds the chart item it shows, and tree order is kept equal to the
 * chart collection's order so that add, delete and move can work on both by the same index. After
 * a tree or collection change, the owning window is asked to redraw its sample.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using ObtaFen.PropertyGrid;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Chart;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.Chart
{
    /// <summary>
    /// Interaction logic for StiChartControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiChartControl : UserControl
    {

        #region Fields
        /// <summary>
        /// Owning window; it supplies the chart being edited, the designer's property grid and the
        /// sample-redraw calls.
        /// </summary>
        private StiChartWindow chartWindow;
        /// <summary>
        /// Property grid shared with the designer; every page and tree selection in this control
        /// writes its edited object into SelectedObject.
        /// </summary>
        private PropertyGridV2Shell shell;
        /// <summary>
        /// Set on the first visit to the constant-lines page so that its tree is filled from the
        /// chart once; later visits only restore the grid from the current tree selection.
        /// </summary>
        private bool isConstantLinesBuild;
        private bool isStripsBuild;
        #endregion

        #region Methods
        public StiChartControl(StiChartWindow chartWindow)
        {
            this.chartWindow = chartWindow;
            this.shell = chartWindow.DesignerControl.PropertiesPanelService.PropertyGridShell;

            this.InitializeComponent();

            // In the visual designer there is no live chart to read, so localization, icons and
            // page visibility are skipped.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            {
                Localize();
                DoScaling();

                UpdatePagesVisibility();
            }
        }

        private void UpdatePagesVisibility()
        {
            // Sankey areas collapse the constant-lines, strips and table pages and, in the next
            // statement, the legend page; all other area types show them.
            this.pageConstantLines.Visibility = this.pageStrips.Visibility = this.pageTable.Visibility =
                (chartWindow.Chart.Area is IStiSankeyArea)
                ? Visibility.Collapsed : Visibility.Visible;

            this.pageLegend.Visibility = (chartWindow.Chart.Area is IStiSankeyArea) ? Visibility.Collapsed : Visibility.Visible;
        }

        private void Localize()
        {
            this.pageCommon.Text = StiLocalization.Get("Chart", "Common");
            this.pageLegend.Text = StiLocalization.Get("Chart", "Legend");
            this.pageConstantLines.Text = StiLocalization.Get("PropertyMain", "ConstantLines");
            this.pageStrips.Text = StiLocalization.Get("PropertyMain", "Strips");
            this.pageTitle.Text = StiLocalization.Get("PropertyMain", "Title");
            this.pageTable.Text = StiLocalization.Get("PropertyMain", "Table");

            {
                buttonAddConstantLines.ToolTip = StiLocalization.Get("Chart", "AddStrip");
                buttonAddConstantLines.Content = StiLocalization.Get("Chart", "AddConstantLine");

                buttonMoveUpConstantLines.ToolTip = StiLocalization.Get("Chart", "MoveStripUp");
                buttonMoveDownConstantLines.ToolTip = StiLocalization.Get("Chart", "MoveStripDown");
            }

            {
                buttonAddStrips.ToolTip = StiLocalization.Get("Chart", "AddStrip");
                buttonAddStrips.Content = StiLocalization.Get("Chart", "AddStrip");

                buttonMoveUpStrips.ToolTip = StiLocalization.Get("Chart", "MoveStripUp");
                buttonMoveDownStrips.ToolTip = StiLocalization.Get("Chart", "MoveStripDown");
            }
        }

        /// <summary>
        /// Loads small-size icons for each tab page header.
        /// </summary>
        private void DoScaling()
        {
            #region TabItems
            this.pageCommon.Icon = StiDesignerWpfImages.Tasks.ChartCommon(StiImageSize.Small).ToImage();
            this.pageLegend.Icon = StiDesignerWpfImages.Tasks.ChartLegend(StiImageSize.Small).ToImage();
            this.pageTitle.Icon = StiDesignerWpfImages.Tasks.ChartTitle(StiImageSize.Small).ToImage();
            this.pageConstantLines.Icon = StiDesignerWpfImages.Tasks.ChartConstantLines(StiImageSize.Small).ToImage();
            this.pageStrips.Icon = StiDesignerWpfImages.Tasks.ChartStrips(StiImageSize.Small).ToImage();
            this.pageTable.Icon = StiDesignerWpfImages.Tasks.ChartTable(StiImageSize.Small).ToImage();
            #endregion
        }

        /// <summary>
        /// Picks one of two fixed argument sets for the window's sample placement, one for the
        /// constant-lines and strips pages and another for every other page, then refreshes the
        /// property grid for the selected page.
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
            UpdatePrortyGridState();
        }

        /// <summary>
        /// Checks the pages in a fixed order and returns on the first selected one, so at most one
        /// object reaches the grid. The common page gets a new StiChartCommon wrapper around the
        /// chart each time, while legend, title and table pass the chart's own objects.
        /// </summary>
        private void UpdatePrortyGridState()
        {
            if (this.pageCommon.IsSelected)
            {
                this.shell.SelectedObject = new StiChartCommon(chartWindow.Chart);
                return;
            }
            if (this.pageLegend.IsSelected)
            {
                this.shell.SelectedObject = chartWindow.Chart.Legend;
                return;
            }
            if (this.pageConstantLines.IsSelected)
            {
                if (!this.isConstantLinesBuild)
                {
                    // The flag is raised before building so that the selection events fired while
                    // the tree is filled run normally and no second build can start.
                    this.isConstantLinesBuild = true;

                    DoScaleConstantLines();
                    // Selecting the first node during the build raises the tree's
                    // SelectedItemChanged, which passes that node's Tag to the grid; with no lines
                    // the grid is cleared instead.
                    BuildConstantLines();
                    UpdateStateConstantLines();
                }
                else
                {
                    // On later visits the tree already exists, so the grid is restored from its
                    // current selection, or cleared when nothing is selected.
                    StiTreeViewItem selectedNode = this.treeViewChartConstantLines.SelectedItem as StiTreeViewItem;
                    this.shell.SelectedObject = selectedNode != null ? selectedNode.Tag : null;
                }
                return;
            }
            if (this.pageStrips.IsSelected)
            {
                if (!this.isStripsBuild)
                {
                    this.isStripsBuild = true;

                    DoScaleStrips();
                    BuildStrips();
                    UpdateStateStrips();
                }
                else
                {
                    StiTreeViewItem selectedNode = this.treeViewChartStrips.SelectedItem as StiTreeViewItem;
                    this.shell.SelectedObject = selectedNode != null ? selectedNode.Tag : null;
                }
                return;
            }
            if (this.pageTitle.IsSelected)
            {
                this.shell.SelectedObject = chartWindow.Chart.Title;
                return;
            }
            if (this.pageTable.IsSelected)
            {
                this.shell.SelectedObject = chartWindow.Chart.Table;
                return;
            }
        }

        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged bubbles as a routed event; marking it handled stops it from
            // reaching handlers further up the tree.
            e.Handled = true;
            UpdatePrortyGridState();
            CheckSamplePosition();
        }
        #endregion

        #region ConstantLines
        private void DoScaleConstantLines()
        {
            this.buttonMoveUpConstantLines.Content = StiControlsWpfImages.Actions.MoveUp().ToImage();
            this.buttonMoveDownConstantLines.Content = StiControlsWpfImages.Actions.MoveDown().ToImage();
        }

        /// <summary>
        /// Creates one deletable node per constant line in collection order, with the line's Text
        /// as header and the line itself as Tag, so tree index and collection index match.
        /// </summary>
        private void BuildConstantLines()
        {
            if (chartWindow.Chart.ConstantLines.Count > 0)
            {
                foreach (StiConstantLines line in chartWindow.Chart.ConstantLines)
                {
                    var node = new StiTreeViewItemWithDelete() { Header = line.Text, Tag = line };
                    node.DeleteClick += NodeConstantLines_DeleteClick;
                    this.treeViewChartConstantLines.Items.Add(node);
                }
                (this.treeViewChartConstantLines.Items[0] as StiTreeViewItem).IsSelected = true;
            }
            else
            {
                this.shell.SelectedObject = null;
            }
        }

        /// <summary>
        /// Disables Move Up on the first node and Move Down on the last; with a single node both
        /// are off, since index 0 equals Count - 1. The move handlers depend on this to never step
        /// past either end.
        /// </summary>
        private void UpdateStateConstantLines()
        {
            if (this.treeViewChartConstantLines.SelectedItem is StiTreeViewItem)
            {
                StiTreeViewItem node = this.treeViewChartConstantLines.SelectedItem as StiTreeViewItem;
                int index = this.treeViewChartConstantLines.Items.IndexOf(node);
                this.buttonMoveUpConstantLines.IsEnabled = (index != 0);
                this.buttonMoveDownConstantLines.IsEnabled = (index != this.treeViewChartConstantLines.Items.Count - 1);
            }
            else
            {
                this.buttonMoveUpConstantLines.IsEnabled = false;
                this.buttonMoveDownConstantLines.IsEnabled = false;
            }
        }

        /// <summary>
        /// Removes the line from the chart by reference, then picks the node to select next before
        /// the node leaves the tree. Deleting the first node picks Items[1], which becomes the new
        /// first; otherwise the previous node is picked, e.g. deleting index 2 of 3 selects index
        /// 1.
        /// </summary>
        private void NodeConstantLines_DeleteClick(object sender, EventArgs e)
        {
            StiTreeViewItem node = (StiTreeViewItemWithDelete)sender;
            StiConstantLines line = (StiConstantLines)node.Tag;
            chartWindow.Chart.ConstantLines.Remove(line);

            int index = this.treeViewChartConstantLines.Items.IndexOf(node);
            StiTreeViewItem selectNode = null;
            if (index == 0)
            {
                if (this.treeViewChartConstantLines.Items.Count > 1)
                    selectNode = this.treeViewChartConstantLines.Items[1] as StiTreeViewItem;
            }
            else
            {
                index--;
                if (index < this.treeViewChartConstantLines.Items.Count)
                    selectNode = this.treeViewChartConstantLines.Items[index] as StiTreeViewItem;
            }
            // The node is removed only after the next selection is chosen, because the indexes
            // above refer to the tree before removal.
            this.treeViewChartConstantLines.Items.Remove(node);
            if (selectNode != null)
                selectNode.IsSelected = true;

            chartWindow.UpdateSample();
        }

        /// <summary>
        /// Every tree selection change, including ones made in code, sends the node's Tag to the
        /// grid and refreshes the move buttons.
        /// </summary>
        private void TreeViewChartConstantLines_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (e.NewValue is StiTreeViewItem)
            {
                this.shell.SelectedObject = ((StiTreeViewItem)e.NewValue).Tag;
            }
            else
            {
                this.shell.SelectedObject = null;
            }

            UpdateStateConstantLines();
        }

        /// <summary>
        /// A new default line is appended to the chart and to the tree, so both stay in the same
        /// order; selecting the node puts it into the property grid.
        /// </summary>
        private void ButtonAddConstantLines_Click(object sender, RoutedEventArgs e)
        {
            StiConstantLines line = new StiConstantLines();
            chartWindow.Chart.ConstantLines.Add(line);
            var node = new StiTreeViewItemWithDelete() { Header = line.Text, Tag = line };
            node.DeleteClick += NodeConstantLines_DeleteClick;
            this.treeViewChartConstantLines.Items.Add(node);
            node.IsSelected = true;

            chartWindow.UpdateSample();
        }

        /// <summary>
        /// Moves the selected line up one place in the tree and in the chart at the same index,
        /// e.g. index 2 is removed from both and reinserted at 1. Move Up is disabled on the first
        /// node, so index is never 0 here.
        /// </summary>
        private void ButtonMoveUpConstantLines_Click(object sender, RoutedEventArgs e)
        {
            StiTreeViewItem node = (StiTreeViewItem)this.treeViewChartConstantLines.SelectedItem;
            StiConstantLines line = (StiConstantLines)node.Tag;
            int index = this.treeViewChartConstantLines.Items.IndexOf(node);
            this.treeViewChartConstantLines.Items.RemoveAt(index);
            chartWindow.Chart.ConstantLines.RemoveAt(index);
            index--;
            this.treeViewChartConstantLines.Items.Insert(index, node);
            chartWindow.Chart.ConstantLines.Insert(index, line);
            // Removing the node from the tree drops its selection, so it is selected again to keep
            // it in the grid and refresh the buttons.
            node.IsSelected = true;
        }

        /// <summary>
        /// Mirror of the move-up handler: remove at the same index from both lists and reinsert one
        /// place later. Move Down is disabled on the last node, so the new index never exceeds the
        /// shortened list's count.
        /// </summary>
        private void ButtonMoveDownConstantLines_Click(object sender, RoutedEventArgs e)
        {
            StiTreeViewItem node = (StiTreeViewItem)this.treeViewChartConstantLines.SelectedItem;
            StiConstantLines line = (StiConstantLines)node.Tag;
            int index = this.treeViewChartConstantLines.Items.IndexOf(node);
            this.treeViewChartConstantLines.Items.RemoveAt(index);
            chartWindow.Chart.ConstantLines.RemoveAt(index);
            index++;
            this.treeViewChartConstantLines.Items.Insert(index, node);
            chartWindow.Chart.ConstantLines.Insert(index, line);
            node.IsSelected = true;
        }
        #endregion

        #region Strips
        private void DoScaleStrips()
        {
            this.buttonMoveUpStrips.Content = StiControlsWpfImages.Actions.MoveUp().ToImage();
            this.buttonMoveDownStrips.Content = StiControlsWpfImages.Actions.MoveDown().ToImage();
        }

        /// <summary>
        /// Fills the strips tree the same way as the constant-lines tree: one deletable node per
        /// strip in collection order, first node selected, or the grid cleared when there are none.
        /// </summary>
        private void BuildStrips()
        {
            if (chartWindow.Chart.Strips.Count > 0)
            {
                foreach (StiStrips strip in chartWindow.Chart.Strips)
                {
                    var node = new StiTreeViewItemWithDelete() { Header = strip.Text, Tag = strip };
                    node.DeleteClick += NodeStrips_DeleteClick;
                    this.treeViewChartStrips.Items.Add(node);
                }
                (this.treeViewChartStrips.Items[0] as StiTreeViewItem).IsSelected = true;
            }
            else
            {
                this.shell.SelectedObject = null;
            }
        }

        /// <summary>
        /// Same rule as for constant lines: first node cannot move up, last cannot move down, and
        /// with no selection both buttons are disabled.
        /// </summary>
        private void UpdateStateStrips()
        {
            if (this.treeViewChartStrips.SelectedItem is StiTreeViewItem)
            {
                StiTreeViewItem node = this.treeViewChartStrips.SelectedItem as StiTreeViewItem;
                int index = this.treeViewChartStrips.Items.IndexOf(node);
                this.buttonMoveUpStrips.IsEnabled = (index != 0);
                this.buttonMoveDownStrips.IsEnabled = (index != this.treeViewChartStrips.Items.Count - 1);
            }
            else
            {
                this.buttonMoveUpStrips.IsEnabled = false;
                this.buttonMoveDownStrips.IsEnabled = false;
            }
        }

        private void TreeViewChartStrips_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            StiTreeViewItem node = e.NewValue as StiTreeViewItem;
            this.shell.SelectedObject = node != null ? node.Tag : null;

            UpdateStateStrips();
        }

        private void ButtonAddStrips_Click(object sender, RoutedEventArgs e)
        {
            // New strips get a semi-transparent gradient fill; both colors use alpha 100 out of
            // 255, so chart content behind the strip stays visible.
            StiStrips strip = new StiStrips()
            {
                StripBrush = new StiGradientBrush(System.Drawing.Color.FromArgb(100, 250, 240, 150), System.Drawing.Color.FromArgb(100, 150, 120, 60), 90)
            };
            chartWindow.Chart.Strips.Add(strip);
            var node = new StiTreeViewItemWithDelete() { Header = strip.Text, Tag = strip };
            node.DeleteClick += NodeStrips_DeleteClick;
            this.treeViewChartStrips.Items.Add(node);
            (this.treeViewChartStrips.Items[this.treeViewChartStrips.Items.Count - 1] as StiTreeViewItem).IsSelected = true;

            chartWindow.UpdateSample();
        }

        /// <summary>
        /// Unlike constant lines, strips are removed by the node's index from both lists first,
        /// then the next node is chosen in the shortened tree: after deleting index 0 the new first
        /// node is selected, otherwise the previous one, e.g. deleting index 3 selects index 2.
        /// </summary>
        private void NodeStrips_DeleteClick(object sender, EventArgs e)
        {
            StiTreeViewItemWithDelete node = (StiTreeViewItemWithDelete)sender;
            int index = this.treeViewChartStrips.Items.IndexOf(node);
            chartWindow.Chart.Strips.RemoveAt(index);
            this.treeViewChartStrips.Items.RemoveAt(index);

            StiTreeViewItem selectNode = null;
            if (index == 0)
            {
                if (this.treeViewChartStrips.Items.Count > 0)
                    selectNode = this.treeViewChartStrips.Items[0] as StiTreeViewItem;
            }
            else
            {
                index--;
                if (index < this.treeViewChartStrips.Items.Count)
                    selectNode = this.treeViewChartStrips.Items[index] as StiTreeViewItem;
            }

            if (selectNode != null)
                selectNode.IsSelected = true;

            chartWindow.UpdateSample();
        }

        /// <summary>
        /// Same index-based swap as for constant lines, on the strips tree and the chart's Strips
        /// collection; the disabled Move Up button on the first node keeps index above 0.
        /// </summary>
        private void ButtonMoveUpStrips_Click(object sender, RoutedEventArgs e)
        {
            StiTreeViewItem node = (StiTreeViewItem)this.treeViewChartStrips.SelectedItem;
            StiStrips strip = (StiStrips)node.Tag;
            int index = this.treeViewChartStrips.Items.IndexOf(node);
            this.treeViewChartStrips.Items.RemoveAt(index);
            chartWindow.Chart.Strips.RemoveAt(index);
            index--;
            this.treeViewChartStrips.Items.Insert(index, node);
            chartWindow.Chart.Strips.Insert(index, strip);
            node.IsSelected = true;
        }

        /// <summary>
        /// Moves the selected strip down one place in both lists; Move Down is disabled on the last
        /// node, so the insert index stays within range.
        /// </summary>
        private void ButtonMoveDownStrips_Click(object sender, RoutedEventArgs e)
        {
            StiTreeViewItem node = (StiTreeViewItem)this.treeViewChartStrips.SelectedItem;
            StiStrips strip = (StiStrips)node.Tag;
            int index = this.treeViewChartStrips.Items.IndexOf(node);
            this.treeViewChartStrips.Items.RemoveAt(index);
            chartWindow.Chart.Strips.RemoveAt(index);
            index++;
            this.treeViewChartStrips.Items.Insert(index, node);
            chartWindow.Chart.Strips.Insert(index, strip);
            node.IsSelected = true;
        }
        #endregion
    }
}
