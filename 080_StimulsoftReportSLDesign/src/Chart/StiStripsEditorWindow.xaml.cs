/*
 * Edits a chart's Strips collection through a tree view whose nodes each carry one strip in their
 * Tag, with a property grid showing the selected strip. The toolbar handlers change chart.Strips
 * and the tree together so both lists keep the same order: Add rebuilds the tree from the
 * collection, while Remove and Up/Down move or drop the node in place. UpdateState runs after each
 * change and each selection change, and enables Up, Down and Remove from the selected node's
 * position. The constructor fills the tree once from the collection, and closing saves the window
 * state and settings and disposes the tooltip service.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.SL;
using Stimulsoft.Report.SL.Helpers;
using Stimulsoft.Report.SLDesign.ImageCache;
using Stimulsoft.Report.SLDesign.Helpers;
using Stimulsoft.Controls.Wpf.Helpers;

#endregion

namespace Stimulsoft.Report.SLDesign.Chart
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed partial class StiStripsEditorWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// The chart whose Strips collection the handlers change directly; no step in this window
        /// applies or reverts the edits.
        /// </summary>
        private readonly StiChart chart;
        /// <summary>
        /// Holds the toolbar tooltips set in Localize; ThisClosed disposes it and sets it to null.
        /// </summary>
        private StiToolTipService tooltipService = new StiToolTipService();
        #endregion

        #region Events

        #region Toolbar
        /// <summary>
        /// Appends a strip to the end of the collection and gives it a gradient of two
        /// semi-transparent colours, each with alpha 100 of 255.
        /// </summary>
        private void tbAddStripClick(object sender, RoutedEventArgs e)
        {
            StiStrips strip = new StiStrips();
            this.chart.Strips.Add(strip);

            strip.StripBrush = new StiGradientBrush(System.Drawing.Color.FromArgb(100, 250, 240, 150), System.Drawing.Color.FromArgb(100, 150, 120, 60), 90);
            // Build must run before SelectNodeByTag, because the node for the new strip only
            // exists after the tree is rebuilt.
            this.Build();
            this.UpdateState();
            this.SelectNodeByTag(strip);
        }

        /// <summary>
        /// Removes the selected node's strip; with no selection SelectedItem is null and nothing
        /// is removed.
        /// </summary>
        private void tbRemoveClick(object sender, RoutedEventArgs e)
        {
            if (this.tvChart.SelectedItem == null)
                return;

            StiStrips strip = this.tvChart.SelectedItem.Tag as StiStrips;
            this.chart.Strips.Remove(strip);

            // The node is removed from the tree directly and a neighbour is selected. With nodes
            // A, B and C and A selected (index 0), B becomes selected; with C selected, B is
            // selected.
            if (this.tvChart.Items.Count > 0 && this.tvChart.SelectedItem != null)
            {
                StiTreeViewItem currentNode = this.tvChart.SelectedItem;
                int currentIndex = this.tvChart.Items.IndexOf(currentNode);

                StiTreeViewItem otherNode = (currentIndex == 0) ? currentNode.NextNode : currentNode.PrevNode;
                this.tvChart.Items.Remove(currentNode);
                this.tvChart.SelectedItem = otherNode;
            }
            else
                this.Build();

            // Refreshes the buttons for whatever selection is left after the removal.
            this.UpdateState();
        }

        /// <summary>
        /// Moves the selected strip one place up, using each list's own index so the tree and
        /// chart.Strips stay in step. It relies on UpdateState disabling Up for the first node,
        /// where index - 1 would be -1.
        /// </summary>
        private void tbUpClick(object sender, RoutedEventArgs e)
        {
            StiTreeViewItem node = this.tvChart.SelectedItem;
            StiStrips strip = node.Tag as StiStrips;

            int index = this.tvChart.Items.IndexOf(node);
            this.tvChart.Items.Remove(node);
            this.tvChart.Items.Insert(index - 1, node);

            index = this.chart.Strips.IndexOf(strip);
            this.chart.Strips.Remove(strip);
            this.chart.Strips.Insert(index - 1, strip);

            // The node was taken out of the tree and put back, so it is selected again.
            this.tvChart.SelectedItem = node;
        }

        /// <summary>
        /// Mirrors tbUpClick. It relies on Down being disabled for the last node, where index + 1
        /// would be past the end of the list once the node has been removed.
        /// </summary>
        private void tbDownClick(object sender, RoutedEventArgs e)
        {
            StiTreeViewItem node = this.tvChart.SelectedItem;
            StiStrips strip = node.Tag as StiStrips;

            int index = this.tvChart.Items.IndexOf(node);
            this.tvChart.Items.Remove(node);
            this.tvChart.Items.Insert(index + 1, node);

            index = this.chart.Strips.IndexOf(strip);
            this.chart.Strips.Remove(strip);
            this.chart.Strips.Insert(index + 1, strip);

            this.tvChart.SelectedItem = node;
        }

        private void tbCloseClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion

        /// <summary>
        /// Shows the selected strip in the property grid, or clears the grid when no item is
        /// selected, then refreshes the buttons.
        /// </summary>
        private void tvChartSelectedItemChanged(object sender, StiTreeViewEventArgs e)
        {
            this.propertyGrid.SelectedObject = e.Item == null ? null : e.Item.Tag;
            this.UpdateState();
        }

        /// <summary>
        /// Escape closes the window, and Handled stops other handlers from acting on the key.
        /// </summary>
        private void ThisWindowKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        /// <summary>
        /// The tooltip service is set to null here, so Localize must not run after the window
        /// closes.
        /// </summary>
        private void ThisClosed(object sender, EventArgs e)
        {
            StiWindowHelper.SaveStateWindow(this);
            StiSettings.Save();

            this.tooltipService.Dispose();
            this.tooltipService = null;
        }
        #endregion

        #region Methods
        /// <summary>
        /// The title, the Close caption and the toolbar tooltips come from the "Chart" and
        /// "Buttons" localization categories.
        /// </summary>
        private void Localize()
        {
            this.Title = StiLocalization.Get("Chart", "StripsEditorForm");

            this.tbClose.Content = StiLocalization.Get("Buttons", "Close");

            this.tooltipService.SetSimpleToolTip(this.tbAddStrip, StiLocalization.Get("Chart", "AddStrip"), System.Windows.Controls.Primitives.PlacementMode.Bottom);
            this.tooltipService.SetSimpleToolTip(this.tbRemove, StiLocalization.Get("Chart", "RemoveStrip"), System.Windows.Controls.Primitives.PlacementMode.Bottom);
            this.tooltipService.SetSimpleToolTip(this.tbUp, StiLocalization.Get("Chart", "MoveStripUp"), System.Windows.Controls.Primitives.PlacementMode.Bottom);
            this.tooltipService.SetSimpleToolTip(this.tbDown, StiLocalization.Get("Chart", "MoveStripDown"), System.Windows.Controls.Primitives.PlacementMode.Bottom);
            this.tooltipService.SetSimpleToolTip(this.tbClose, StiLocalization.Get("Buttons", "Close"), System.Windows.Controls.Primitives.PlacementMode.Bottom);
        }

        /// <summary>
        /// Only runs when the advanced settings window option is on. It removes the toolbar and
        /// tree margins and borders and restyles the toolbar with the Mac theme header brushes.
        /// </summary>
        private void ThemeInitialize()
        {
            if (StiWindowInternalHelper.Options.AllowAdvancedSettingsWindow)
            {
                this.toolBar.Margin = new Thickness(0);
                this.toolBar.HideAdditionalButton = true;
                this.toolBar.marginHorizontalValue = 3;
                this.tvChart.Margin = new Thickness(0);
                this.tvChart.BorderThickness = new Thickness(0, 0, 1, 0);

                // horizontalRoot and horizontalStackPanel are only touched once the toolbar
                // template has been applied, so this work happens in this handler. The root also
                // becomes the window's AdditionalAreaOfMovement.
                this.toolBar.ToolbarApplyTemplate += delegate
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
        /// Clears the tree and adds one node per strip in collection order, using strip.Text as the
        /// header and the strip as the Tag. The selection is lost, so callers select a node again
        /// if they need one.
        /// </summary>
        private void Build()
        {
            this.tvChart.Items.Clear();

            foreach (StiStrips strip in this.chart.Strips)
            {
                StiTreeViewItem node = new StiTreeViewItem();
                node.Header = strip.Text;
                node.Tag = strip;
                this.tvChart.Items.Add(node);
            }
            this.tvChart.ExpandAll();
        }

        /// <summary>
        /// Up is off for the first node and Down for the last; Remove needs a selected node.
        /// </summary>
        private void UpdateState()
        {
            if (this.tvChart.Items.Count > 0 && this.tvChart.SelectedItem != null)
            {
                // For example, with three nodes and the middle one selected (index 1), both Up and
                // Down are enabled; with a single node, both are disabled.
                int index = this.tvChart.Items.IndexOf(this.tvChart.SelectedItem);
                this.tbUp.IsEnabled = index != 0;
                this.tbDown.IsEnabled = index != this.tvChart.Items.Count - 1;
            }
            else
            {
                this.tbUp.IsEnabled = false;
                this.tbDown.IsEnabled = false;
            }

            this.tbRemove.IsEnabled = this.tvChart.Items.Count > 0 && this.tvChart.SelectedItem != null;
        }

        /// <summary>
        /// Searches depth first, checking each node before its children, and returns null when no
        /// node matches.
        /// </summary>
        private static StiTreeViewItem GetNodeByTag(ItemCollection nodes, object tag)
        {
            foreach (object node in nodes)
            {
                StiTreeViewItem childNode = (StiTreeViewItem)node;
                // Using == on object compares references, so only the exact strip instance
                // matches.
                if (childNode.Tag == tag)
                    return childNode;

                StiTreeViewItem retNode = GetNodeByTag(childNode.Items, tag);
                if (retNode != null)
                    return retNode;
            }
            return null;
        }

        public StiTreeViewItem GetNodeByTag(object tag)
        {
            return GetNodeByTag(this.tvChart.Items, tag);
        }

        /// <summary>
        /// If no node carries the tag, SelectedItem is set to null and the selection is cleared.
        /// </summary>
        public void SelectNodeByTag(object tag)
        {
            this.tvChart.SelectedItem = this.GetNodeByTag(tag);
        }
        #endregion

        #region Constructor
        /// <summary>
        /// In design mode only the XAML is built and the chart field stays null. At run time the
        /// theme, the saved window state, the icons and the texts are applied before the tree is
        /// filled.
        /// </summary>
        public StiStripsEditorWindow(StiChart chart)
        {
            InitializeComponent();

            if (StiApplicationHelper.IsInDesignMode)
                return;

            this.ThemeInitialize();
            StiWindowHelper.LoadStateWindow(this);
            
            this.chart = chart;
            this.imageRemove.Source = StiSLDictionaryImageCache.GetSource(StiDictionaryImageId.DictionaryRemove16);
            this.imageUp.Source = StiSLDictionaryImageCache.GetSource(StiDictionaryImageId.DictionaryUp16);
            this.imageDown.Source = StiSLDictionaryImageCache.GetSource(StiDictionaryImageId.DictionaryDown16);
            this.imageSeriesNew.Source = StiImageSourceHelper.GetImageSource("/Stimulsoft.Report.SLDesign;component/Images/Chart/", "SeriesNew.png");

            this.Localize();
            // Build must run before UpdateState, which reads the tree's items.
            this.Build();
            this.UpdateState();
        }
        #endregion
    }
}
