/*
 * Provides a window for editing a chart's constant lines: the user can add them, remove them,
 * reorder them and edit their properties. The constructor loads the XAML layout, applies theme and
 * saved window state, and localizes captions. It then fills the tree with one top-level node per
 * constant line, and each node's Tag holds its line object. Selecting a node shows that line in
 * the property grid and refreshes which toolbar buttons are enabled. Each toolbar handler changes
 * the chart's ConstantLines collection and the tree together, so node order keeps matching
 * collection order.
 */
namespace Stimulsoft.Report.SLDesign.Chart
{
    using Stimulsoft.Base;
    using Stimulsoft.Base.Localization;
    using Stimulsoft.Controls.SL;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Chart;
    using Stimulsoft.Report.Controls;
    using Stimulsoft.Report.Dialogs;
    using Stimulsoft.Report.Engine;
    using Stimulsoft.Report.Events;
    using Stimulsoft.Report.SLDesign.Helpers;
    using Stimulsoft.Controls.Wpf.Helpers;
    using Stimulsoft.Report.SLDesign.ImageCache;
    using Stimulsoft.Report.SLDesign.PropertyGrid;
    using Stimulsoft.Report.SL;
    using Stimulsoft.Report.SL.Helpers;
    using Stimulsoft.Report.Units;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;

    [DesignTimeVisible(false)]
    public sealed class StiConstantLinesEditorWindow : StiWindow
    {
        // Private fields
        private readonly StiChart chart;
        /// <summary>
        /// Disposed and set to null when the window closes, so it must not be used after that.
        /// </summary>
        private StiToolTipService toolTipService = new StiToolTipService();

        internal StiToolBar toolBar;
        internal StiToolBarButton tbAddConstantLine;
        internal Image imageSeriesNew;
        internal StiToolBarButton tbRemove;
        internal Image imageRemove;
        internal StiToolBarButton tbUp;
        internal Image imageUp;
        internal StiToolBarButton tbDown;
        internal Image imageDown;
        internal StiToolBarButton tbClose;
        internal StiTreeView tvChart;
        internal StiPropertyGrid propertyGrid;
        private bool _contentLoaded;

        public StiConstantLinesEditorWindow(StiChart chart)
        {
            // Must run first, because it assigns the named control fields that every later step
            // uses; in design mode the constructor stops right after it and leaves chart unset.
            this.InitializeComponent();
            if (StiApplicationHelper.IsInDesignMode) return;

            this.ThemeInitialize();
            StiWindowHelper.LoadStateWindow(this);

            // Set before Build, which enumerates this chart's ConstantLines.
            this.chart = chart;
            this.Localize();

            this.imageRemove.Source = StiSLDictionaryImageCache.GetSource(StiDictionaryImageId.Remove90);
            this.imageUp.Source = StiSLDictionaryImageCache.GetSource(StiDictionaryImageId.Up);
            this.imageDown.Source = StiSLDictionaryImageCache.GetSource(StiDictionaryImageId.Down);
            this.imageSeriesNew.Source = StiImageSourceHelper.GetImageSource("/Stimulsoft.Report.SLDesign;component/Images/Chart/", "SeriesNew.png");

            this.Build();
            // No node is selected yet, so Up, Down and Remove start disabled.
            this.UpdateState();
        }

        private void Localize()
        {
            this.Title = StiLocalization.Get("Chart", "ConstantLinesEditorForm");
            this.tbClose.Content = StiLocalization.Get("Buttons", "Close");

            this.toolTipService.SetSimpleToolTip(this.tbAddConstantLine, StiLocalization.Get("Chart", "AddConstantLine"), PlacementMode.Bottom);
            this.toolTipService.SetSimpleToolTip(this.tbRemove, StiLocalization.Get("Chart", "RemoveConstantLine"), PlacementMode.Bottom);
            this.toolTipService.SetSimpleToolTip(this.tbUp, StiLocalization.Get("Chart", "MoveStripUp"), PlacementMode.Bottom);
            this.toolTipService.SetSimpleToolTip(this.tbDown, StiLocalization.Get("Chart", "MoveStripDown"), PlacementMode.Bottom);
            this.toolTipService.SetSimpleToolTip(this.tbClose, StiLocalization.Get("Buttons", "Close"), PlacementMode.Bottom);
        }

        private void ThemeInitialize()
        {
            // The flat toolbar styling is applied only when this option is on.
            if (StiWindowInternalHelper.Options.AllowAdvancedSettingsWindow)
            {
                this.toolBar.Margin = new Thickness(0);
                this.toolBar.marginHorizontalValue = 3;
                this.toolBar.HideAdditionalButton = true;
                this.tvChart.Margin = new Thickness(0);
                this.tvChart.BorderThickness = new Thickness(0, 0, 1, 0);

                // horizontalRoot and horizontalStackPanel are reached only inside this handler,
                // which runs when the toolbar template is applied.
                this.toolBar.ToolbarApplyTemplate += (sender, e) =>
                {
                    this.toolBar.horizontalRoot.CornerRadius = new CornerRadius(0);
                    this.toolBar.horizontalRoot.BorderThickness = new Thickness(0, 0, 0, 1);
                    this.toolBar.horizontalRoot.Background = StiMacThemeHelper.RibbonMacMainTabHeaderBackground;
                    this.toolBar.horizontalRoot.BorderBrush = StiMacThemeHelper.RibbonMacMainTabHeaderBorderBrush;
                    this.toolBar.horizontalStackPanel.Visibility = Visibility.Collapsed;
                    this.AdditionalAreaOfMovement = this.toolBar.horizontalRoot;
                };
            }
        }

        /// <summary>
        /// Rebuilds the whole tree from the collection, which drops any current selection; headers
        /// take each line's Text as it is at build time.
        /// </summary>
        private void Build()
        {
            // Build the tree
            this.tvChart.Items.Clear();
            foreach (StiConstantLines constantLines in this.chart.ConstantLines)
            {
                var node = new StiTreeViewItem { Header = constantLines.Text, Tag = constantLines };
                StiTreeViewItem parentNode = node;
                this.tvChart.Items.Add(parentNode);
            }
            this.tvChart.ExpandAll();
        }

        private void UpdateState()
        {
            // With three items and index 2 selected, Up is enabled and Down disabled; with a
            // single item both are disabled.
            if (this.tvChart.Items.Count > 0 && this.tvChart.SelectedItem != null)
            {
                var selectedNodeIndex = this.tvChart.Items.IndexOf(this.tvChart.SelectedItem);
                this.tbUp.IsEnabled = selectedNodeIndex != 0;
                this.tbDown.IsEnabled = selectedNodeIndex != this.tvChart.Items.Count - 1;
            }
            else
            {
                this.tbUp.IsEnabled = false;
                this.tbDown.IsEnabled = false;
            }
            this.tbRemove.IsEnabled = this.tvChart.Items.Count > 0 && this.tvChart.SelectedItem != null;
        }

        /// <summary>
        /// Depth-first search that compares Tag by reference and returns null when no node matches.
        /// </summary>
        private static StiTreeViewItem GetNodeByTag(ItemCollection nodes, object tag)
        {
            foreach (StiTreeViewItem node in nodes)
            {
                if (node.Tag == tag) return node;
                var foundNode = GetNodeByTag(node.Items, tag);
                if (foundNode != null) return foundNode;
            }
            return null;
        }

        public StiTreeViewItem GetNodeByTag(object tag)
        {
            return GetNodeByTag(this.tvChart.Items, tag);
        }

        public void SelectNodeByTag(object tag)
        {
            // If no node carries this tag, the selection is cleared.
            this.tvChart.SelectedItem = this.GetNodeByTag(tag);
        }

        #region Handlers

        /// <summary>
        /// Add new constant line.
        /// </summary>
        void tbAddConstantLineClick(object sender, RoutedEventArgs e)
        {
            // A new line is appended to the end of the collection, then the tree is rebuilt and
            // the new line's node is selected.
            var constantLine = new StiConstantLines();
            this.chart.ConstantLines.Add(constantLine);
            this.Build();
            this.UpdateState();
            this.SelectNodeByTag(constantLine);
        }

        void tbRemoveClick(object sender, RoutedEventArgs e)
        {
            // The line is removed from the chart first; the tree is updated afterwards.
            var constantLine = this.tvChart.SelectedItem == null ? null : this.tvChart.SelectedItem.Tag as StiConstantLines;
            if (constantLine != null) this.chart.ConstantLines.Remove(constantLine);
            if (this.tvChart.Items.Count > 0 && this.tvChart.SelectedItem != null)
            {
                var selNode = this.tvChart.SelectedItem;
                var selNodeIndex = this.tvChart.Items.IndexOf(selNode);
                // The neighbour is read before the node leaves the tree: removing the first node
                // selects the one after it, otherwise the one before it. For example, removing
                // index 2 of 4 selects index 1.
                var nextSelNode = selNodeIndex == 0 ? selNode.NextNode : selNode.PrevNode;
                this.tvChart.Items.Remove(selNode);
                this.tvChart.SelectedItem = nextSelNode;
            }
            else
            {
                // With no selection, the tree is simply rebuilt from the collection.
                this.Build();
            }
            this.UpdateState();
        }

        /// <summary>
        /// Requires a selected node that is not first; UpdateState enforces this by disabling the
        /// button otherwise.
        /// </summary>
        void tbUpClick(object sender, RoutedEventArgs e)
        {
            var node = this.tvChart.SelectedItem;
            var constantLine = this.tvChart.SelectedItem.Tag as StiConstantLines;

            // Tree index and collection index are looked up separately, and each item moves back
            // by one, so both orders stay matched. For example, the node at index 2 is removed and
            // reinserted at 1.
            var i = this.tvChart.Items.IndexOf(node);
            this.tvChart.Items.Remove(node);
            this.tvChart.Items.Insert(i - 1, node);

            i = this.chart.ConstantLines.IndexOf(constantLine);
            this.chart.ConstantLines.Remove(constantLine);
            this.chart.ConstantLines.Insert(i - 1, constantLine);

            // Reassigning the selection keeps the moved node selected after it was taken out and
            // put back.
            this.tvChart.SelectedItem = node;
        }
        
        /// <summary>
        /// Mirror of tbUpClick; requires a selected node that is not last, which UpdateState also
        /// enforces.
        /// </summary>
        void tbDownClick(object sender, RoutedEventArgs e)
        {
            var node = this.tvChart.SelectedItem;
            var constantLine = this.tvChart.SelectedItem.Tag as StiConstantLines;

            // Node at index 1 of 3 is removed and reinserted at 2, and the line moves the same way
            // in the collection.
            var i = this.tvChart.Items.IndexOf(node);
            this.tvChart.Items.Remove(node);
            this.tvChart.Items.Insert(i + 1, node);

            i = this.chart.ConstantLines.IndexOf(constantLine);
            this.chart.ConstantLines.Remove(constantLine);
            this.chart.ConstantLines.Insert(i + 1, constantLine);

            this.tvChart.SelectedItem = node;
        }

        void tbCloseClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        void tvChartSelectedItemChanged(object sender, StiTreeViewEventArgs e)
        {
            // The property grid edits the StiConstantLines object itself, and a null item clears
            // the grid.
            this.propertyGrid.SelectedObject = e.Item == null ? null : e.Item.Tag;
            this.UpdateState();
        }

        private void ThisWindowKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marked handled so Escape is not processed further after the window closes.
                e.Handled = true;
                this.Close();
            }
        }

        private void ThisClosed(object sender, EventArgs e)
        {
            // Window state is stored and then settings are saved, before the tooltip service is
            // released.
            StiWindowHelper.SaveStateWindow(this);
            StiSettings.Save();

            this.toolTipService.Dispose();
            this.toolTipService = null;
        }
        #endregion

        /// <summary>
        /// Guarded by _contentLoaded, so repeat calls do nothing; otherwise it loads the XAML and
        /// binds each named element to its field.
        /// </summary>
        [DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (this._contentLoaded)
            {
                return;
            }
            this._contentLoaded = true;
            Application.LoadComponent(this, new Uri("/Stimulsoft.Report.SLDesign;component/Chart/StiConstantLinesEditorWindow.xaml", UriKind.Relative));
            this.toolBar = (StiToolBar) base.FindName("toolBar");
            this.tbAddConstantLine = (StiToolBarButton) base.FindName("tbAddConstantLine");
            this.imageSeriesNew = (Image) base.FindName("imageSeriesNew");
            this.tbRemove = (StiToolBarButton) base.FindName("tbRemove");
            this.imageRemove = (Image) base.FindName("imageRemove");
            this.tbUp = (StiToolBarButton) base.FindName("tbUp");
            this.imageUp = (Image) base.FindName("imageUp");
            this.tbDown = (StiToolBarButton) base.FindName("tbDown");
            this.imageDown = (Image) base.FindName("imageDown");
            this.tbClose = (StiToolBarButton) base.FindName("tbClose");
            this.tvChart = (StiTreeView) base.FindName("tvChart");
            this.propertyGrid = (StiPropertyGrid) base.FindName("propertyGrid");
        }
    }
}
