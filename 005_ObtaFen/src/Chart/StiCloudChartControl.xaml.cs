/*
 * A WPF tab control edits one chart owned by a chart window: common settings, legend, constant
 * lines, strips, title and table. Whenever the selected tab or list item changes, the matching
 * chart object goes into a shared property grid shell, and the window's sample preview is
 * repositioned. The constant line and strip tabs fill their tree views lazily on first visit,
 * guarded by two flags. Each tree item carries its chart object in Tag, and tree order matches the
 * chart collection index by index. Add, remove and move handlers edit both lists together so the
 * two indexes stay aligned.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Wpf.Images;
using ObtaFen.Images;
using System;
using System.Windows;
using System.Windows.Controls;
using ControlsV2 = Stimulsoft.Report.Wpf.ControlsV2;

namespace ObtaFen.Chart
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiCloudChartControl : UserControl
    {

        #region Fields
        /// <summary>
        /// Owning window; supplies the chart being edited, the sample preview refresh and the
        /// sample layout calls.
        /// </summary>
        private StiCloudChartWindow chartWindow;
        /// <summary>
        /// Property grid taken from the designer's properties panel; every tab or list change
        /// replaces its SelectedObject.
        /// </summary>
        private ObtaFen.PropertyGrid.PropertyGridV2Shell shell;
        /// <summary>
        /// Shared by every tree item built here: 3 left, 2 top, 0 right, 2 bottom.
        /// </summary>
        private Thickness padding = new Thickness(3, 2, 0, 2);

        /// <summary>
        /// Set on first visit to the constant lines tab so the tree is built once; later visits
        /// only re-show the current selection.
        /// </summary>
        private bool isConstantLinesBuild = false;
        /// <summary>
        /// Same one-time build guard as isConstantLinesBuild, for the strips tab.
        /// </summary>
        private bool isStripsBuild = false;
        #endregion

        #region Methods
        /// <summary>
        /// Needs a window whose designer control already exposes its properties panel, since the
        /// shell is read here.
        /// </summary>
        public StiCloudChartControl(StiCloudChartWindow chartWindow)
        { 
            // Both fields are assigned before InitializeComponent, so any handler raised while the
            // markup loads already finds them.
            this.chartWindow = chartWindow; 
            this.shell = this.chartWindow.DesignerControl.PropertiesPanelService.propertyGridShell;
            this.InitializeComponent();
            // In the visual designer only the markup is shown: no localized text and no tab
            // images.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
                return;
            this.Localize();
            this.DoScale();                        
        }

        /// <summary>
        /// Fills tab captions, list button tooltips and add-button labels from the localization
        /// tables.
        /// </summary>
        private void Localize()
        {
            this.pageCommonLabel.Text = StiLocalization.Get("Chart", "Common");
            this.pageLegendLabel.Text = StiLocalization.Get("Chart", "Legend");
            this.pageConstantLinesLabel.Text = StiLocalization.Get("PropertyMain", "ConstantLines");
            this.pageStripsLabel.Text = StiLocalization.Get("PropertyMain", "Strips");
            this.pageTitleLabel.Text = StiLocalization.Get("PropertyMain", "Title");
            this.pageTableLabel.Text = StiLocalization.Get("PropertyMain", "Table");

            // The constant line buttons reuse the strip tooltip keys; only the add label further
            // down has its own key.
            this.buttonAddConstantLines.ToolTip = StiLocalization.Get("Chart", "AddStrip");
            this.buttonRemoveConstantLines.ToolTip = StiLocalization.Get("Chart", "RemoveStrip");
            this.buttonMoveUpConstantLines.ToolTip = StiLocalization.Get("Chart", "MoveStripUp");
            this.buttonMoveDownConstantLines.ToolTip = StiLocalization.Get("Chart", "MoveStripDown");

            this.buttonAddStrips.ToolTip = StiLocalization.Get("Chart", "AddStrip");
            this.buttonRemoveStrips.ToolTip = StiLocalization.Get("Chart", "RemoveStrip");
            this.buttonMoveUpStrips.ToolTip = StiLocalization.Get("Chart", "MoveStripUp");
            this.buttonMoveDownStrips.ToolTip = StiLocalization.Get("Chart", "MoveStripDown");

            this.labelAddConstantLines.Text = StiLocalization.Get("Chart", "AddConstantLine");
            this.labelAddStrips.Text = StiLocalization.Get("Chart", "AddStrip");
        }

        /// <summary>
        /// Loads the tab header images; list button images load later in DoScaleConstantLines and
        /// DoScaleStrips.
        /// </summary>
        private void DoScale()
        {
            Images.StiDesignerWpfImages.InitImage(this.pageCommonImage, StiDesignerWpfImages.ChartWizard.ChartCommon(), false);
            Images.StiDesignerWpfImages.InitImage(this.pageLegendImage, StiDesignerWpfImages.ChartWizard.ChartLegend(), false);
            Images.StiDesignerWpfImages.InitImage(this.pageTitleImage, StiDesignerWpfImages.ChartWizard.ChartTitle(), false);
            Images.StiDesignerWpfImages.InitImage(this.pageConstantLinesImage, StiDesignerWpfImages.ChartWizard.ChartConstantLines(), false);
            Images.StiDesignerWpfImages.InitImage(this.pageStripsImage, StiDesignerWpfImages.ChartWizard.ChartStrips(), false);
            Images.StiDesignerWpfImages.InitImage(this.pageTableImage, StiDesignerWpfImages.ChartWizard.ChartTable(), false);
        }

        /// <summary>
        /// The constant lines and strips tabs pass one set of arguments to the sample layout, all
        /// other tabs another set; the property grid is then refreshed for the current tab.
        /// </summary>
        internal void CheckSamplePosition()
        {
            if (this.pageConstantLines.IsSelected || this.pageStrips.IsSelected)
                this.chartWindow.UpdateSamplePosition(1, 1, 1, 1, System.Windows.Visibility.Visible, System.Windows.Visibility.Visible);       
            else 
                this.chartWindow.UpdateSamplePosition(0, 0, 2, 2, System.Windows.Visibility.Visible, System.Windows.Visibility.Visible);
            
            this.UpdatePrortyGridState();
        }

        /// <summary>
        /// Picks the object for the property grid from the selected tab. Common wraps the chart in
        /// a new StiChartCommon on each call; legend, title and table hand over the chart's own
        /// objects.
        /// </summary>
        private void UpdatePrortyGridState()
        {
            if (this.pageCommon.IsSelected)
                this.shell.SelectedObject = new StiChartCommon(this.chartWindow.Chart);
            
            else if (this.pageLegend.IsSelected)
                this.shell.SelectedObject = this.chartWindow.Chart.Legend;
            
            else if (this.pageConstantLines.IsSelected)
            {
                // First visit: selecting the first built item raises the tree's change handler,
                // which sets the grid object, so this branch does not set it directly.
                if (!this.isConstantLinesBuild)
                {
                    this.isConstantLinesBuild = true;
                    this.DoScaleConstantLines();
                    this.BuildConstantLines();
                    this.UpdateStateConstantLines();
                }
                else
                {
                    // Later visits: re-show the item still selected in the tree, or clear the grid
                    // when nothing is selected.
                    var selectedItem = this.tvChartConstantLines.SelectedItem as ControlsV2.StiTreeViewItem;
                    this.shell.SelectedObject = selectedItem != null ? selectedItem.Tag : null;
                }
            }
            else if (this.pageStrips.IsSelected)
            {
                if (!this.isStripsBuild)
                {
                    this.isStripsBuild = true;
                    this.DoScaleStrips();
                    this.BuildStrips();
                    this.UpdateStateStrips();
                }
                else
                {
                    var selectedItem = this.tvChartStrips.SelectedItem as ControlsV2.StiTreeViewItem;
                    this.shell.SelectedObject = selectedItem != null ? selectedItem.Tag : null;
                }
            }
            else if (this.pageTitle.IsSelected) this.shell.SelectedObject = this.chartWindow.Chart.Title;
            else if (this.pageTable.IsSelected) this.shell.SelectedObject = this.chartWindow.Chart.Table;
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Marked handled so the event does not bubble up to parent selectors. The grid update runs
        /// twice, once here and once inside CheckSamplePosition; on a first visit the second pass
        /// takes the already-built branch and only re-reads the selection.
        /// </summary>
        private void tabControlSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;
            this.UpdatePrortyGridState();
            this.CheckSamplePosition();
        }

        #region Constant Lines
        /// <summary>
        /// Button images are set on first visit rather than in the constructor. Remove uses a
        /// report editor image here, while the strips tab uses a designer image.
        /// </summary>
        private void DoScaleConstantLines()
        {
            Images.StiDesignerWpfImages.InitImage(this.imageAddConstantLines, StiDesignerWpfImages.ChartActions.SeriesNew(), false);            
            this.buttonRemoveConstantLines.Content = Report.Wpf.Images.StiReportWpfImages.Editor.Delete().ToReportWpfImage();
            this.buttonMoveUpConstantLines.Content = Images.StiDesignerWpfImages.Actions.MoveUp().ToDesignerImage();
            this.buttonMoveDownConstantLines.Content = Images.StiDesignerWpfImages.Actions.MoveDown().ToDesignerImage();
        }

        /// <summary>
        /// Adds one tree item per constant line in chart order and selects the first. With an empty
        /// collection nothing gets selected, so the grid is cleared instead.
        /// </summary>
        private void BuildConstantLines()
        {
            if (this.chartWindow.Chart.ConstantLines.Count > 0)
            {
                foreach (StiConstantLines constantLine in this.chartWindow.Chart.ConstantLines)
                {
                    ControlsV2.StiTreeViewItem item = new ControlsV2.StiTreeViewItem();
                    item.Header = constantLine.Text;
                    item.Tag = constantLine;
                    item.Padding = this.padding;
                    this.tvChartConstantLines.Items.Add(item);
                }
                (this.tvChartConstantLines.Items[0] as ControlsV2.StiTreeViewItem).IsSelected = true;
            }
            else this.shell.SelectedObject = null;
        }

        /// <summary>
        /// Enables move up and down from the selected index. Example with 3 items: index 0 disables
        /// up, index 2 disables down, index 1 enables both; a single item disables both. Remove
        /// depends only on the item count, not on whether something is selected.
        /// </summary>
        private void UpdateStateConstantLines()
        {
            if (this.tvChartConstantLines.SelectedItem is ControlsV2.StiTreeViewItem)
            {
                ControlsV2.StiTreeViewItem item = (ControlsV2.StiTreeViewItem)this.tvChartConstantLines.SelectedItem;
                int index = this.tvChartConstantLines.Items.IndexOf(item);
                if (index == 0) this.buttonMoveUpConstantLines.IsEnabled = false;
                else this.buttonMoveUpConstantLines.IsEnabled = true;

                if (index == this.tvChartConstantLines.Items.Count - 1) this.buttonMoveDownConstantLines.IsEnabled = false;
                else this.buttonMoveDownConstantLines.IsEnabled = true;
            }
            else
            {
                this.buttonMoveUpConstantLines.IsEnabled = false;
                this.buttonMoveDownConstantLines.IsEnabled = false;
            }
            if (this.tvChartConstantLines.Items.Count > 0) this.buttonRemoveConstantLines.IsEnabled = true;
            else this.buttonRemoveConstantLines.IsEnabled = false;
        }        

        /// <summary>
        /// Fired when the tree selection changes, including when selection is set in code, so every
        /// selection change refreshes the grid and the button states.
        /// </summary>
        private void tvChartConstantLinesChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (e.NewValue is ControlsV2.StiTreeViewItem)
                this.shell.SelectedObject = ((ControlsV2.StiTreeViewItem)e.NewValue).Tag;
            else this.shell.SelectedObject = null;
            this.UpdateStateConstantLines();            
        }

        /// <summary>
        /// Appends to the chart and the tree at once, which keeps their indexes equal. Selecting
        /// the new last item shows it in the grid, and the preview is then redrawn.
        /// </summary>
        private void buttonAddConstantLinesClick(object sender, RoutedEventArgs e)
        {
            var constantLines = new StiConstantLines();
            this.chartWindow.Chart.ConstantLines.Add(constantLines);

            ControlsV2.StiTreeViewItem item = new ControlsV2.StiTreeViewItem();
            item.Header = constantLines.Text;
            item.Tag = constantLines;
            item.Padding = this.padding;
            this.tvChartConstantLines.Items.Add(item);
            (this.tvChartConstantLines.Items[this.tvChartConstantLines.Items.Count - 1] as ControlsV2.StiTreeViewItem).IsSelected = true;
            this.chartWindow.UpdateSample();
        }

        /// <summary>
        /// Picks the item to select after removal before the tree changes. Example with A, B, C:
        /// removing B (pos 1) selects A; removing A (pos 0) selects B, read at index 1 while A is
        /// still present; removing the only item selects nothing.
        /// </summary>
        private void buttonRemoveConstantLinesClick(object sender, RoutedEventArgs e)
        {
            StiConstantLines constantLines = (StiConstantLines)((ControlsV2.StiTreeViewItem)this.tvChartConstantLines.SelectedItem).Tag;
            this.chartWindow.Chart.ConstantLines.Remove(constantLines);

            ControlsV2.StiTreeViewItem item = (ControlsV2.StiTreeViewItem)this.tvChartConstantLines.SelectedItem;
            int pos = this.tvChartConstantLines.Items.IndexOf(item);
            ControlsV2.StiTreeViewItem nextItem = null;
            if (pos == 0)
            {
                if (this.tvChartConstantLines.Items.Count > 1)
                    nextItem = this.tvChartConstantLines.Items[1] as ControlsV2.StiTreeViewItem;
            }
            else
            {
                pos--;
                // After decrementing, pos is always below the count, because the removed item is
                // still in the list at this point.
                if (pos < this.tvChartConstantLines.Items.Count)
                    nextItem = this.tvChartConstantLines.Items[pos] as ControlsV2.StiTreeViewItem;
            }
            this.tvChartConstantLines.Items.Remove(item);
            if (nextItem != null) nextItem.IsSelected = true;
            this.chartWindow.UpdateSample();
        }

        /// <summary>
        /// Removes the item at pos from both lists and reinserts it one place earlier in both. This
        /// relies on the move up button being disabled at index 0, where pos would become -1.
        /// </summary>
        private void buttonMoveUpConstantLinesClick(object sender, RoutedEventArgs e)
        {
            ControlsV2.StiTreeViewItem item = (ControlsV2.StiTreeViewItem)this.tvChartConstantLines.SelectedItem;
            StiConstantLines constantLines = (StiConstantLines)item.Tag;
            int pos = this.tvChartConstantLines.Items.IndexOf(item);

            this.tvChartConstantLines.Items.RemoveAt(pos);
            this.chartWindow.Chart.ConstantLines.RemoveAt(pos);
            pos--;
            this.tvChartConstantLines.Items.Insert(pos, item);
            this.chartWindow.Chart.ConstantLines.Insert(pos, constantLines);
            // The item is removed from the tree and reinserted, so it is marked selected again at
            // its new place.
            item.IsSelected = true;
        }

        /// <summary>
        /// Mirror of move up: reinserts at pos + 1, computed after removal. This relies on the move
        /// down button being disabled on the last item.
        /// </summary>
        private void buttonMoveDownConstantLinesClick(object sender, RoutedEventArgs e)
        {
            ControlsV2.StiTreeViewItem item = (ControlsV2.StiTreeViewItem)this.tvChartConstantLines.SelectedItem;
            StiConstantLines constantLines = (StiConstantLines)item.Tag;
            int pos = this.tvChartConstantLines.Items.IndexOf(item);

            this.tvChartConstantLines.Items.RemoveAt(pos);
            this.chartWindow.Chart.ConstantLines.RemoveAt(pos);
            pos++;
            this.tvChartConstantLines.Items.Insert(pos, item);
            this.chartWindow.Chart.ConstantLines.Insert(pos, constantLines);
            item.IsSelected = true;
        }
        #endregion

        #region Strips
        /// <summary>
        /// Same lazy image setup as DoScaleConstantLines, for the strip list buttons.
        /// </summary>
        private void DoScaleStrips()
        {
            Images.StiDesignerWpfImages.InitImage(this.imageAddStrips, StiDesignerWpfImages.ChartActions.SeriesNew(), false);
            this.buttonRemoveStrips.Content = Images.StiDesignerWpfImages.Actions.Delete().ToDesignerImage();
            this.buttonMoveUpStrips.Content = Images.StiDesignerWpfImages.Actions.MoveUp().ToDesignerImage();
            this.buttonMoveDownStrips.Content = Images.StiDesignerWpfImages.Actions.MoveDown().ToDesignerImage();
        }

        /// <summary>
        /// Same build as BuildConstantLines over the chart's strips: one item per strip, first
        /// selected, grid cleared when empty.
        /// </summary>
        private void BuildStrips()
        {
            if (this.chartWindow.Chart.Strips.Count > 0)
            {
                foreach (StiStrips strips in this.chartWindow.Chart.Strips)
                {
                    ControlsV2.StiTreeViewItem item = new ControlsV2.StiTreeViewItem();
                    item.Header = strips.Text;                     
                    item.Tag = strips;
                    item.Padding = this.padding;
                    this.tvChartStrips.Items.Add(item);
                }
                (this.tvChartStrips.Items[0] as ControlsV2.StiTreeViewItem).IsSelected = true;
            }
            else this.shell.SelectedObject = null;
        }

        /// <summary>
        /// Same enabling rules as UpdateStateConstantLines, applied to the strip buttons.
        /// </summary>
        private void UpdateStateStrips()
        {
            if (this.tvChartStrips.SelectedItem is ControlsV2.StiTreeViewItem)
            {
                ControlsV2.StiTreeViewItem item = this.tvChartStrips.SelectedItem as ControlsV2.StiTreeViewItem;
                int index = this.tvChartStrips.Items.IndexOf(item);
                if (index == 0) this.buttonMoveUpStrips.IsEnabled = false;
                else this.buttonMoveUpStrips.IsEnabled = true;

                if (index == this.tvChartStrips.Items.Count - 1) this.buttonMoveDownStrips.IsEnabled = false;
                else this.buttonMoveDownStrips.IsEnabled = true;
            }
            else
            {
                this.buttonMoveUpStrips.IsEnabled = false;
                this.buttonMoveDownStrips.IsEnabled = false;
            }
            if (this.tvChartStrips.Items.Count > 0) this.buttonRemoveStrips.IsEnabled = true;
            else this.buttonRemoveStrips.IsEnabled = false;
        }

        /// <summary>
        /// Same as tvChartConstantLinesChanged, using a single as-cast in place of an is check
        /// followed by a cast.
        /// </summary>
        private void tvChartStripsChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            var item = e.NewValue as ControlsV2.StiTreeViewItem;
            if (item != null)
                this.shell.SelectedObject = item.Tag;
            else this.shell.SelectedObject = null;
            this.UpdateStateStrips();
        }

        /// <summary>
        /// A new strip gets a gradient brush whose two colors both have alpha 100 of 255, at a 90
        /// angle, before it is listed and selected.
        /// </summary>
        private void buttonAddStripsClick(object sender, RoutedEventArgs e)
        {
            var strips = new StiStrips();
            this.chartWindow.Chart.Strips.Add(strips);
            var brush = new Stimulsoft.Base.Drawing.StiGradientBrush(
                System.Drawing.Color.FromArgb(100, 250, 240, 150),
                System.Drawing.Color.FromArgb(100, 150, 120, 60), 90);
            strips.StripBrush = brush;

            ControlsV2.StiTreeViewItem item = new ControlsV2.StiTreeViewItem();
            item.Header = strips.Text;
            item.Tag = strips;
            item.Padding = this.padding;
            this.tvChartStrips.Items.Add(item);
            (this.tvChartStrips.Items[this.tvChartStrips.Items.Count - 1] as ControlsV2.StiTreeViewItem).IsSelected = true;
            this.chartWindow.UpdateSample();
        }

        private void buttonRemoveStripsClick(object sender, RoutedEventArgs e)
        {
            // Unlike constant line removal, this removes by index from the chart first, which
            // depends on the tree and the collection sharing indexes.
            int pos = this.tvChartStrips.Items.IndexOf(this.tvChartStrips.SelectedItem);
            this.chartWindow.Chart.Strips.RemoveAt(pos);
            this.tvChartStrips.Items.RemoveAt(pos);

            ControlsV2.StiTreeViewItem nextItem = null;
            // The tree is already shorter here, so after removing pos 0 the new first item sits at
            // index 0. Example with A, B, C: removing A selects B, and removing C (pos 2) selects
            // B at index 1.
            if (pos == 0)
            {
                if (this.tvChartStrips.Items.Count > 0)
                    nextItem = this.tvChartStrips.Items[0] as ControlsV2.StiTreeViewItem;
            }
            else
            {
                pos--;
                if (pos < this.tvChartStrips.Items.Count)
                    nextItem = this.tvChartStrips.Items[pos] as ControlsV2.StiTreeViewItem;
            }
            if (nextItem != null) nextItem.IsSelected = true;
            this.chartWindow.UpdateSample();
        }

        /// <summary>
        /// Same index swap as buttonMoveUpConstantLinesClick, applied to the strip tree and the
        /// chart's Strips collection.
        /// </summary>
        private void buttonMoveUpStripsClick(object sender, RoutedEventArgs e)
        {
            ControlsV2.StiTreeViewItem item = (ControlsV2.StiTreeViewItem)this.tvChartStrips.SelectedItem;
            StiStrips strips = (StiStrips)item.Tag;
            int pos = this.tvChartStrips.Items.IndexOf(item);

            this.tvChartStrips.Items.RemoveAt(pos);
            this.chartWindow.Chart.Strips.RemoveAt(pos);
            pos--;
            this.tvChartStrips.Items.Insert(pos, item);
            this.chartWindow.Chart.Strips.Insert(pos, strips);
            item.IsSelected = true;
        }

        /// <summary>
        /// Same as buttonMoveDownConstantLinesClick for strips; this relies on move down being
        /// disabled on the last strip.
        /// </summary>
        private void buttonMoveDownStripsClick(object sender, RoutedEventArgs e)
        {
            ControlsV2.StiTreeViewItem item = (ControlsV2.StiTreeViewItem)this.tvChartStrips.SelectedItem;
            StiStrips strips = (StiStrips)item.Tag;
            int pos = this.tvChartStrips.Items.IndexOf(item);

            this.tvChartStrips.Items.RemoveAt(pos);
            this.chartWindow.Chart.Strips.RemoveAt(pos);
            pos++;
            this.tvChartStrips.Items.Insert(pos, item);
            this.chartWindow.Chart.Strips.Insert(pos, strips);
            item.IsSelected = true;
        }
        #endregion

        #endregion
    }
}
