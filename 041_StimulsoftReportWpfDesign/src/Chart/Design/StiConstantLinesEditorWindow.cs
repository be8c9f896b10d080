/*
 * Lets the user edit the constant lines of one chart: each line appears as a tree item whose Tag
 * holds the StiConstantLines object, and selecting an item shows that object in the property grid.
 * The add, remove and move handlers change both the tree and chart.ConstantLines, keeping them in
 * the same order. After each change, UpdateState enables or disables the move and remove buttons
 * from the selected item's position. The constructor needs the chart set before Build runs, and
 * the window's size and position are restored on open and saved on close, with 552x516 as the
 * default size.
 */
namespace Stimulsoft.Report.WpfDesign.Chart.Design
{
    /// <summary>
    /// Interaction logic for StiConstantLinesEditorWindow.xaml
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiConstantLinesEditorWindow
    {
        #region Fields
        /// <summary>
        /// The chart whose ConstantLines collection is edited in place; set once in the constructor
        /// and read by Build and every handler.
        /// </summary>
        Stimulsoft.Report.Chart.StiChart chart;
        #endregion

        #region Methods
        /// <summary>
        /// Loads button icons from pack URIs inside the designer assembly; under the 2013 ribbon
        /// theme the "Office2013/" prefix picks a different image set, otherwise the prefix is
        /// empty and the base folders are used.
        /// </summary>
        private void InitImage()
        {
            string imageFolder = this.IsRibbon2013Present() ? "Office2013/" : string.Empty;
            this.imageAddConstantLine.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/SeriesNew.png", imageFolder)));
            this.imageRemoveConstantLine.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}StyleDesigner/Delete.png", imageFolder)));
            this.imageUp.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}StyleDesigner/StyleUp.png", imageFolder)));
            this.imageDown.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}StyleDesigner/StyleDown.png", imageFolder)));
        }

        /// <summary>
        /// Reads a theme resource and returns true only when it is a boxed bool equal to true; a
        /// missing or non-bool resource gives false.
        /// </summary>
        public bool IsRibbon2013Present()
        {
            object contextObj = Stimulsoft.Report.Wpf.StiThemesHelper.GetResource("IsRibbon2013Present", this);

            return (contextObj is bool) && (bool)contextObj;
        }

        private void Localize()
        {
            base.Title = Base.Localization.StiLocalization.Get("Chart", "ConstantLinesEditorForm");
            this.btClose.Content = Base.Localization.StiLocalization.Get("Buttons", "Close");

            this.btAddConstantLine.ToolTip = Base.Localization.StiLocalization.Get("Chart", "AddConstantLine");
            this.btRemove.ToolTip = Base.Localization.StiLocalization.Get("Chart", "RemoveConstantLine");
            this.btMoveUp.ToolTip = Base.Localization.StiLocalization.Get("Chart", "MoveConstantLineUp");
            this.btMoveDown.ToolTip = Base.Localization.StiLocalization.Get("Chart", "MoveConstantLineDown");
            this.btClose.ToolTip = Base.Localization.StiLocalization.Get("Buttons", "Close");
        }

        /// <summary>
        /// Rebuilds the tree from the chart: one item per constant line, in collection order, with
        /// the line's Text as header and the object itself as Tag so handlers can map a tree item
        /// back to the chart.
        /// </summary>
        private void Build()
        {
            this.tvChart.Items.Clear();
            foreach (Stimulsoft.Report.Chart.StiConstantLines constantLines in this.chart.ConstantLines)
            {
                System.Windows.Controls.TreeViewItem item = new System.Windows.Controls.TreeViewItem();
                item.Header = constantLines.Text;
                item.Tag = constantLines;
                this.tvChart.Items.Add(item);
            }
            Stimulsoft.Report.Wpf.StiTreeViewHelper.ExpandAll(this.tvChart);

            // Selecting the last item raises the selection handler, so the property grid shows
            // that line right after a rebuild.
            if (tvChart.Items.Count > 0)
                ((System.Windows.Controls.TreeViewItem)this.tvChart.Items[tvChart.Items.Count - 1]).IsSelected = true;
        }

        /// <summary>
        /// With 3 items and index 0 selected, Up is disabled and Down enabled; at index 2 it is the
        /// other way round; with one item both are off. The move handlers rely on this to keep
        /// index - 1 and index + 1 in range.
        /// </summary>
        private void UpdateState()
        {
            if ((this.tvChart.Items.Count > 0) && (this.tvChart.SelectedItem is System.Windows.Controls.TreeViewItem))
            {
                System.Windows.Controls.TreeViewItem item = (System.Windows.Controls.TreeViewItem)this.tvChart.SelectedItem;
                int index = this.tvChart.Items.IndexOf(item);
                if (index == 0)
                    this.btMoveUp.IsEnabled = false;
                else
                    this.btMoveUp.IsEnabled = true;

                if (index == (this.tvChart.Items.Count - 1))
                    this.btMoveDown.IsEnabled = false;
                else
                    this.btMoveDown.IsEnabled = true;
            }
            else
            {
                this.btMoveUp.IsEnabled = false;
                this.btMoveDown.IsEnabled = false;
            }

            // Remove needs a selected line, because the remove handler reads SelectedItem.
            this.btRemove.IsEnabled = this.tvChart.Items.Count > 0 && this.tvChart.SelectedItem is System.Windows.Controls.TreeViewItem;
        }

        /// <summary>
        /// The new line goes into the chart first, then the tree is rebuilt from the chart and the
        /// new object's node is selected by its Tag.
        /// </summary>
        private void btAddConstantLineClick(object sender, System.Windows.RoutedEventArgs e)
        {
            Report.Chart.StiConstantLines constantLines = new Report.Chart.StiConstantLines();
            this.chart.ConstantLines.Add(constantLines);

            this.Build();
            this.UpdateState();
            Stimulsoft.Report.Wpf.StiTreeViewHelper.SelectNodeByTag(this.tvChart, constantLines);
        }

        /// <summary>
        /// Puts the Tag of the newly selected tree item into the property grid, or clears the grid
        /// when the new value is not a tree item, then refreshes the buttons.
        /// </summary>
        private void tvChartSelectedItemChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<object> e)
        {
            if (e.NewValue is System.Windows.Controls.TreeViewItem)
            {
                this.propertyGrid.SelectedObject = ((System.Windows.Controls.TreeViewItem)e.NewValue).Tag;
            }
            else
                this.propertyGrid.SelectedObject = null;

            this.UpdateState();
        }

        /// <summary>
        /// Removes the selected line from the chart, then removes only its tree item instead of
        /// rebuilding, choosing the neighbour to select first while the indexes are still valid.
        /// </summary>
        private void btRemoveClick(object sender, System.Windows.RoutedEventArgs e)
        {
            Stimulsoft.Report.Chart.StiConstantLines constantLines = ((System.Windows.Controls.TreeViewItem)this.tvChart.SelectedItem).Tag as Report.Chart.StiConstantLines;
            this.chart.ConstantLines.Remove(constantLines);
            if ((this.tvChart.Items.Count > 0) && (this.tvChart.SelectedItem is System.Windows.Controls.TreeViewItem))
            {
                System.Windows.Controls.TreeViewItem item = this.tvChart.SelectedItem as System.Windows.Controls.TreeViewItem;
                int index = this.tvChart.Items.IndexOf(item);
                System.Windows.Controls.TreeViewItem selectedItem = null;
                // For [A, B, C], removing A (index 0) selects Items[1], B, which becomes first
                // once A is gone; removing C (index 2) selects Items[1], B, the item before it.
                if (index == 0)
                {
                    if (tvChart.Items.Count > 1)
                        selectedItem = this.tvChart.Items[1] as System.Windows.Controls.TreeViewItem;
                }
                else
                {
                    index--;
                    if (index < tvChart.Items.Count)
                        selectedItem = this.tvChart.Items[index] as System.Windows.Controls.TreeViewItem;
                }

                this.tvChart.Items.Remove(item);
                if (selectedItem != null) selectedItem.IsSelected = true;
            }
            else
                this.Build();
            this.UpdateState();
        }

        /// <summary>
        /// Needs a selected item that is not first (the Up button is disabled otherwise). The tree
        /// index and the collection index are looked up separately, and each list is moved by
        /// remove plus insert at one position lower.
        /// </summary>
        private void btMoveUpClick(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Windows.Controls.TreeViewItem item = this.tvChart.SelectedItem as System.Windows.Controls.TreeViewItem;
            Stimulsoft.Report.Chart.StiConstantLines constantLines = item.Tag as Report.Chart.StiConstantLines;
            int index = this.tvChart.Items.IndexOf(item);
            this.tvChart.Items.Remove(item);
            this.tvChart.Items.Insert(index - 1, item);
            index = this.chart.ConstantLines.IndexOf(constantLines);
            this.chart.ConstantLines.Remove(constantLines);
            this.chart.ConstantLines.Insert(index - 1, constantLines);
            // Selecting the moved item again keeps the same line selected after the tree changes.
            item.IsSelected = true;
        }

        /// <summary>
        /// Mirror of the move-up handler; it needs a selected item that is not last, which
        /// UpdateState enforces by disabling Down.
        /// </summary>
        private void btMoveDownClick(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Windows.Controls.TreeViewItem item = this.tvChart.SelectedItem as System.Windows.Controls.TreeViewItem;
            Stimulsoft.Report.Chart.StiConstantLines constantLines = item.Tag as Report.Chart.StiConstantLines;
            int index = this.tvChart.Items.IndexOf(item);
            this.tvChart.Items.Remove(item);
            this.tvChart.Items.Insert(index + 1, item);
            index = this.chart.ConstantLines.IndexOf(constantLines);
            this.chart.ConstantLines.Remove(constantLines);
            this.chart.ConstantLines.Insert(index + 1, constantLines);
            item.IsSelected = true;
        }

        /// <summary>
        /// Escape closes the window; marking the key handled keeps it from reaching other handlers.
        /// </summary>
        private void windowKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void btCloseClick(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Saves the window state on close, with the same default size that the constructor uses to
        /// load it.
        /// </summary>
        void ThisClosed(object sender, System.EventArgs e)
        {
            Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(552, 516), true);
        }
        #endregion

        #region Constructor
        public StiConstantLinesEditorWindow(Stimulsoft.Report.Chart.StiChart chart)
        {
            InitializeComponent();

            // In the XAML designer nothing below runs, so no chart is needed there.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            Wpf.StiThemesHelper.LoadTheme(this);
            InitImage();
            Wpf.StiTreeViewHelper.InitSelectionElementsOnRightButton(tvChart);

            // The chart must be set before Build and UpdateState, which read it.
            this.chart = chart;
            this.Localize();
            Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(552, 516), true, true);
            this.Build();
            this.UpdateState();
        }
        #endregion
    }
}
