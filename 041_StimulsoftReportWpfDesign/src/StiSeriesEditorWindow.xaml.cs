/*
 * Edits the series list of a single StiChart in a modal WPF window. A tree view mirrors
 * chart.Series with one node per series, and each node's Tag holds the series object that the
 * property grid shows when the node is selected. The constructor loads the theme, localizes
 * captions, loads icons and tags each add-series menu item with its series Type, then calls Build
 * and UpdateState. The add, remove and move handlers change chart.Series and the tree items
 * together so their order stays in step. The add menu is filtered against the chart area's allowed
 * series types each time it opens, and Close pushes the result back to the designer.
 */
using StiWindow = Stimulsoft.Report.Wpf.ControlsV2.StiWindow;
using RibbonMainMenuItem = Stimulsoft.Report.Wpf.ControlsV2.RibbonMainMenuItem;
using RibbonMenuItem = Stimulsoft.Report.Wpf.ControlsV2.RibbonMenuItem;
using StiChartEditorWindow = Stimulsoft.Report.WpfDesign.Chart.Design.StiChartEditorWindow;
namespace Stimulsoft.Report.WpfDesign
{
	using Stimulsoft.Base;
	using Stimulsoft.Base.Localization;
	using Stimulsoft.Report.Chart;
    using Stimulsoft.Report.Wpf;
    using Stimulsoft.Report.WpfDesign.Chart.Design;
	using System;
    using System.ComponentModel;
    using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Documents;
	using System.Windows.Input;
	using System.Windows.Media.Imaging;

	[DesignTimeVisible(false)]
	public partial class StiSeriesEditorWindow : StiWindow
	{
		#region Fields
		/// <summary>
		/// Chart passed to the constructor. Every handler changes its Series collection directly,
		/// and the window keeps no copy to restore, so edits take effect as they are made.
		/// </summary>
		private StiChart chart;
		#endregion

		#region Methods
		/// <summary>
		/// Fills every caption and tooltip from StiLocalization. Category items get the same text
		/// as both Header and SubHeader. It must run after InitializeComponent, because the named
		/// controls exist only from then on.
		/// </summary>
		private void Localize()
		{
			this.Title = StiHint.CreateHint(StiLocalization.Get("Chart", "SeriesEditorForm"));
			tbClose.Content = StiLocalization.Get("Buttons", "Close");
            // WPF uses an underscore as the access-key marker in Content, so an ampersand mnemonic
            // in the localized text is turned into an underscore.
            toolButtonRunChartWizard.Content = StiLocalization.Get("Chart", "RunChartWizard").Replace("&", "_");
            toolButtonRunChartWizard.ToolTip = StiHint.CreateHint(StiLocalization.Get("Chart", "RunChartWizard")).Replace("&", "_");
			tbAddSeries.ToolTip = StiHint.CreateHint(StiLocalization.Get("Chart", "AddSeries"));
			textAddSeries.Text = StiHint.CreateHint(StiLocalization.Get("Chart", "AddSeries"));
			tbRemove.ToolTip = StiHint.CreateHint(StiLocalization.Get("Chart", "RemoveSeries"));
			tbUp.ToolTip = StiHint.CreateHint(StiLocalization.Get("Chart", "MoveSeriesUp"));
            tbDown.ToolTip = StiHint.CreateHint(StiLocalization.Get("Chart", "MoveSeriesDown"));
			tbClose.ToolTip = StiHint.CreateHint(StiLocalization.Get("Buttons", "Close"));

			categoryClusteredColumn.Header = StiLocalization.Get("Chart", "ClusteredColumn");
			categoryFinancial.Header = StiLocalization.Get("Chart", "Financial");
			categoryLine.Header = StiLocalization.Get("Chart", "Line");
			categoryArea.Header = StiLocalization.Get("Chart", "Area");
			categoryRange.Header = StiLocalization.Get("Chart", "Range");
			categoryClusteredBar.Header = StiLocalization.Get("Chart", "ClusteredBar");
			categoryScatter.Header = StiLocalization.Get("Chart", "Scatter");
			categoryRadar.Header = StiLocalization.Get("Chart", "Radar");
			categoryPie.Header = StiLocalization.Get("Chart", "Pie");
			categoryFunnel.Header = StiLocalization.Get("Chart", "Funnel");
            // The shared "Others" entry is borrowed from another form, and any "..." in its text
            // is dropped so the category reads as a plain heading.
            categoryOther.Header = StiLocalization.Get("FormColorBoxPopup", "Others").Replace("...", "");

			categoryClusteredColumn.SubHeader = StiLocalization.Get("Chart", "ClusteredColumn");
			categoryFinancial.SubHeader = StiLocalization.Get("Chart", "Financial");
			categoryLine.SubHeader = StiLocalization.Get("Chart", "Line");
			categoryArea.SubHeader = StiLocalization.Get("Chart", "Area");
			categoryRange.SubHeader = StiLocalization.Get("Chart", "Range");
			categoryClusteredBar.SubHeader = StiLocalization.Get("Chart", "ClusteredBar");
			categoryScatter.SubHeader = StiLocalization.Get("Chart", "Scatter");
			categoryRadar.SubHeader = StiLocalization.Get("Chart", "Radar");
			categoryPie.SubHeader = StiLocalization.Get("Chart", "Pie");
			categoryFunnel.SubHeader = StiLocalization.Get("Chart", "Funnel");
			categoryOther.SubHeader = StiLocalization.Get("FormColorBoxPopup", "Others").Replace("...", "");

			typeScatterLine.Header = StiLocalization.Get("Chart", "ScatterLine");
			typeScatterSpline.Header = StiLocalization.Get("Chart", "ScatterSpline");
			typeSpline.Header = StiLocalization.Get("Chart", "Spline");
			typeSplineArea.Header = StiLocalization.Get("Chart", "SplineArea");
			typeSplineRange.Header = StiLocalization.Get("Chart", "SplineRange");
			typeStackedArea.Header = StiLocalization.Get("Chart", "StackedArea");
			typeStackedBar.Header = StiLocalization.Get("Chart", "StackedBar");
			typeStackedColumn.Header = StiLocalization.Get("Chart", "StackedColumn");
			typeStackedLine.Header = StiLocalization.Get("Chart", "StackedLine");
			typeStackedSpline.Header = StiLocalization.Get("Chart", "StackedSpline");
			typeStackedSplineArea.Header = StiLocalization.Get("Chart", "StackedSplineArea");
			typeSteppedArea.Header = StiLocalization.Get("Chart", "SteppedArea");
			typeSteppedLine.Header = StiLocalization.Get("Chart", "SteppedLine");
			typeArea.Header = StiLocalization.Get("Chart", "Area");
			typeBarRange.Header = StiLocalization.Get("Chart", "RangeBar");
			typeCandlestick.Header = StiLocalization.Get("Chart", "Candlestick");
			typeClusteredBar.Header = StiLocalization.Get("Chart", "ClusteredBar");
			typeClusteredColumn.Header = StiLocalization.Get("Chart", "ClusteredColumn");
			typeDoughnut.Header = StiLocalization.Get("Chart", "Doughnut");
			typeFullStackedArea.Header = StiLocalization.Get("Chart", "FullStackedArea");
			typeFullStackedBar.Header = StiLocalization.Get("Chart", "FullStackedBar");
			typeFullStackedColumn.Header = StiLocalization.Get("Chart", "FullStackedColumn");
			typeFullStackedLine.Header = StiLocalization.Get("Chart", "FullStackedLine");
			typeFullStackedSpline.Header = StiLocalization.Get("Chart", "FullStackedSpline");
			typeFullStackedSplineArea.Header = StiLocalization.Get("Chart", "FullStackedSplineArea");
			typeFunnel.Header = StiLocalization.Get("Chart", "Funnel");
			typeFunnelWeightedSlices.Header = StiLocalization.Get("Chart", "FunnelWeightedSlices");
			typeGantt.Header = StiLocalization.Get("Chart", "Gantt");
			typeLine.Header = StiLocalization.Get("Chart", "Line");
			typePie.Header = StiLocalization.Get("Chart", "Pie");
			typeRadarPoint.Header = StiLocalization.Get("Chart", "RadarPoint");
			typeRadarLine.Header = StiLocalization.Get("Chart", "RadarLine");
			typeRadarArea.Header = StiLocalization.Get("Chart", "RadarArea");
			typeRange.Header = StiLocalization.Get("Chart", "Range");
			typeScatter.Header = StiLocalization.Get("Chart", "Scatter");
			typeScatterLine.Header = StiLocalization.Get("Chart", "ScatterLine");
			typeScatterSpline.Header = StiLocalization.Get("Chart", "ScatterSpline");
			typeSpline.Header = StiLocalization.Get("Chart", "Spline");
			typeSplineArea.Header = StiLocalization.Get("Chart", "SplineArea");
			typeStackedArea.Header = StiLocalization.Get("Chart", "StackedArea");
			typeStackedBar.Header = StiLocalization.Get("Chart", "StackedBar");
			typeStackedColumn.Header = StiLocalization.Get("Chart", "StackedColumn");
			typeStackedLine.Header = StiLocalization.Get("Chart", "StackedLine");
			typeStackedSpline.Header = StiLocalization.Get("Chart", "StackedSpline");
			typeStackedSplineArea.Header = StiLocalization.Get("Chart", "StackedSplineArea");
			typeSteppedArea.Header = StiLocalization.Get("Chart", "SteppedArea");
			typeSteppedLine.Header = StiLocalization.Get("Chart", "SteppedLine");
			typeSteppedRange.Header = StiLocalization.Get("Chart", "SteppedRange");
			typeStock.Header = StiLocalization.Get("Chart", "Stock");
			typeBubble.Header = StiLocalization.Get("Chart", "Bubble");
		}
		
		/// <summary>
		/// Points every icon at a resource inside the Stimulsoft.Report.WpfDesign assembly through
		/// a pack URI. {0} is the optional theme folder and {1} is the file name. A few items reuse
		/// another item's file, for example Doughnut and the Other category both load
		/// categoryOther.
		/// </summary>
		private void InitImage()
		{
            // The folder prefix is chosen by the current theme. When the 2013 ribbon is present,
            // the Delete icon resolves to ".../Images/Office2013/StyleDesigner/Delete.png";
            // otherwise it resolves to ".../Images/StyleDesigner/Delete.png".
            var Office2013Dir = IsRibbon2013Present() ? "Office2013/" : string.Empty;
            imageRemove.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}StyleDesigner/Delete.png", Office2013Dir)));
            imageUp.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}StyleDesigner/StyleUp.png", Office2013Dir)));
            imageDown.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}StyleDesigner/StyleDown.png", Office2013Dir)));
			imageSeriesNew.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "SeriesNew")));
			imageCategoryClusteredColumn.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "categoryClusteredColumn")));
			imageCategoryLine.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "categoryLine")));
			imageClusteredColumn.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "ClusteredColumn")));
			imageStackedColumn.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "StackedColumn")));
			imageFullStackedColumn.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "FullStackedColumn")));
			imageLine.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "Line")));
			imageStackedLine.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "StackedLine")));
			imageFullStackedLine.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "FullStackedLine")));
			imageSpline.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "Spline")));
			imageStackedSpline.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "StackedSpline")));
			imageFullStackedSpline.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "FullStackedSpline")));
			imageSteppedLine.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "SteppedLine")));
			imageCategoryArea.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "categoryArea")));
			imageArea.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "Area")));
			imageStackedArea.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "StackedArea")));
			imageFullStackedArea.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "FullStackedArea")));
			imageSplineArea.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "SplineArea")));
			imageStackedSplineArea.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "StackedSplineArea")));
			imageFullStackedSplineArea.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "FullStackedSplineArea")));
			imageSteppedArea.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "SteppedArea")));
			imageCategoryRange.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "CategoryRange")));
			imageRange.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "Range")));
			imageSplineRange.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "SplineRange")));
			imageSteppedRange.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "SteppedRange")));
			imageRangeBar.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "RangeBar")));
			imageCategoryClusteredBar.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "categoryClusteredBar")));
			imageClusteredBar.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "ClusteredBar")));
			imageStackedBar.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "StackedBar")));
			imageFullStackedBar.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "FullStackedBar")));
			imageCategoryScatter.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "categoryScatter")));
			imageScatter.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "Scatter")));
			imageScatterLine.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "ScatterLine")));
			imageScatterSpline.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "ScatterSpline")));
			imageCategoryPie.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "categoryPie")));
			imagePie.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "categoryPie")));
			imageCategoryRadar.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "RadarArea")));
			imageRadarPoint.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "RadarPoint")));
			imageRadarLine.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "RadarLine")));
			imageRadarArea.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "RadarArea")));
			imageCategoryFinancial.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "categoryFinancial")));
			imageCandlestick.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "Candlestick")));
			imageStock.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "Stock")));
			imageCategoryFunnel.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "Funnel")));
			imageFunnel.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "Funnel")));
			imageFunnelWeightedSlices.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "FunnelWeightedSlices")));
			imageGantt.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "Gantt")));
			imageDoughnut.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "categoryOther")));
            imageBubble.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "Bubble")));
			imageCategoryOther.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/{1}.png", Office2013Dir, "categoryOther")));
        }

        /// <summary>
        /// Reads a flag from the loaded theme resources. It returns true only when the resource is
        /// a boxed bool equal to true, so a missing resource or one of another type counts as
        /// false. LoadTheme must run before this for the result to reflect the theme.
        /// </summary>
        private bool IsRibbon2013Present()
        {
            var result = StiThemesHelper.GetResource("IsRibbon2013Present", this);
            return result is bool && (bool)result;
        }

		/// <summary>
		/// Rebuilds the tree from scratch in the order of chart.Series, so tree index i matches
		/// series index i after each call. It ends by selecting the first node when there is one.
		/// That raises SelectedItemChanged, which fills the property grid and runs UpdateState.
		/// </summary>
		private void Build()
		{
			tvChart.Items.Clear();
			foreach (StiSeries series in chart.Series)
			{
				TextBlock bodyTextBlock = new TextBlock();
				// Hit testing is turned off so mouse input goes to the TreeViewItem and not to the
				// inner text block.
				bodyTextBlock.IsHitTestVisible = false;
				bodyTextBlock.Margin = new Thickness(2);
				bodyTextBlock.Inlines.Add(new Bold(new Run((string)series.Title)));
				// The header shows the series title in bold, followed by a space and the series'
				// ToString text.
				bodyTextBlock.Inlines.Add(new Run(" " + series.ToString()));

				TreeViewItem node = new TreeViewItem();
				// The Tag link from node to series is what the remove, move, select and add
				// handlers use to find the series.
				node.Tag = series;
				node.Header = bodyTextBlock;
				tvChart.Items.Add(node);
			}
			if(tvChart.Items.Count  > 0)
			{
				((TreeViewItem)tvChart.Items[0]).IsSelected = true;
			}
		}

		/// <summary>
		/// Enables the toolbar buttons from the selected node's position. Up is disabled at index 0
		/// and Down at the last index, and both are disabled when the tree is empty or nothing is
		/// selected. Example: with 3 nodes and index 2 selected, Up is enabled and Down is
		/// disabled. With a single node, both are disabled.
		/// </summary>
		private void UpdateState()
		{
			if(tvChart.Items.Count > 0 && tvChart.SelectedItem != null)
			{
				TreeViewItem node = (TreeViewItem)tvChart.SelectedItem;
				int index = tvChart.Items.IndexOf(node);
				if(index == 0)
				{
					tbUp.IsEnabled = false;
				}
				else
				{
					tbUp.IsEnabled = true;
				}

				if(index == tvChart.Items.Count - 1)
				{
					tbDown.IsEnabled = false;
				}
				else
				{
					tbDown.IsEnabled = true;
				}
			}
			else
			{
				tbUp.IsEnabled = false;
				tbDown.IsEnabled = false;
			}

			// Remove depends only on the tree being non-empty, not on a selection. tbRemoveClick
			// therefore guards against a null selection itself.
			tbRemove.IsEnabled = tvChart.Items.Count > 0;
		}
		#endregion

		#region Handlers
		/// <summary>
		/// Escape closes the window without setting DialogResult, so the designer refresh in
		/// tbCloseClick does not run on this path.
		/// </summary>
		private void WindowKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
				this.Close();
		}

		/// <summary>
		/// Removes the selected series from the chart first, then fixes up the tree without a full
		/// rebuild. The node now at the same index is selected next, or the previous node when the
		/// last one was removed. Example: with 3 nodes, removing index 2 selects index 1. Removing
		/// index 0 keeps index 0, which selects the node that moved up into that place.
		/// </summary>
		private void tbRemoveClick(object sender, RoutedEventArgs e)
		{
			if(tvChart.SelectedItem == null)return;
			StiSeries series = ((TreeViewItem)tvChart.SelectedItem).Tag as StiSeries;
			chart.Series.Remove(series);

			// The second check fails only when the tree has no items or the selection is gone. In
			// that case a full Build brings the tree back in line with chart.Series.
			if(tvChart.Items.Count > 0 && tvChart.SelectedItem != null)
			{
                TreeViewItem treeItem = tvChart.SelectedItem as TreeViewItem;

				int index = tvChart.Items.IndexOf(treeItem);
				if (tvChart.Items.Count > 1)
				{
					if (index == tvChart.Items.Count - 1)
					{
						index--;
					}
				}
				else
				{
					// -1 marks that the removed node was the only one, so the tree will be empty
					// and nothing can be selected.
					index = -1;
				}

				tvChart.Items.Remove(treeItem);
				// The index is taken before the node is removed. The node that slides into that
				// slot, or the previous one after the index-- adjustment, is then selected.
				if (index != -1)((TreeViewItem)tvChart.Items[index]).IsSelected = true;
			}
			else
			{
				Build();
			}
			
            UpdateState();
		}

		/// <summary>
		/// Moves the selected series one place earlier in both the tree and chart.Series. It relies
		/// on UpdateState having disabled the button when nothing is selected or the node is first.
		/// Otherwise item would be null, or the insert position would be -1.
		/// </summary>
		private void tbUpClick(object sender, RoutedEventArgs e)
		{
            TreeViewItem item = tvChart.SelectedItem as TreeViewItem;
			StiSeries series = item.Tag as StiSeries;

			// Tree and collection positions are looked up separately, and each list uses its own
			// index. Example: a node at index 2 is removed, leaving two items before it, and is
			// inserted at 1. The former index-1 item shifts to 2.
			int index = tvChart.Items.IndexOf(item);
			tvChart.Items.Remove(item);
			tvChart.Items.Insert(index - 1, item);		

			index = chart.Series.IndexOf(series);
			chart.Series.Remove(series);
			chart.Series.Insert(index - 1, series);

			// Reselecting the moved node keeps the property grid on it. The selection change also
			// reruns UpdateState, so the buttons reflect the node's new position.
			item.IsSelected = true;
		}

		/// <summary>
		/// Mirror of tbUpClick that moves the series one place later. Example: in [a,b,c], removing
		/// a gives [b,c], and inserting at index 0+1 gives [b,a,c]. It relies on Down being
		/// disabled for the last node, since index+1 would otherwise be past the end.
		/// </summary>
		private void tbDown_Click(object sender, RoutedEventArgs e)
		{
            TreeViewItem item = tvChart.SelectedItem as TreeViewItem;
			StiSeries series = item.Tag as StiSeries;

			int index = tvChart.Items.IndexOf(item);
			tvChart.Items.Remove(item);
			tvChart.Items.Insert(index + 1, item);

			index = chart.Series.IndexOf(series);
			chart.Series.Remove(series);
			chart.Series.Insert(index + 1, series);
			item.IsSelected = true;

		}

        /// <summary>
        /// Opens the chart editor on the same chart object. The series list may change there, so
        /// the tree is rebuilt only when that dialog returns true. Build reselects the first node.
        /// </summary>
        private void toolButtonRunChartWizard_Click(object sender, RoutedEventArgs e)
        {
            var form = new StiChartEditorWindow(this.chart);
            if (form.ShowDialog() == true)
            {
                this.Build();
                this.UpdateState();
            }
        }

		/// <summary>
		/// Setting DialogResult to true ends the modal dialog, and the rest of the handler still
		/// runs before the window goes away. The designer control is reached through the chart's
		/// report. When it is null, the window closes without refreshing the designer. Otherwise
		/// StiWpfDesignerUpdate.Update receives the designer control and the edited chart, and the
		/// selected-objects-changed notification is raised.
		/// </summary>
		private void tbCloseClick(object sender, RoutedEventArgs e)
		{
            this.DialogResult = true;
			StiWpfDesignerControl wpfDesignerControl = (StiWpfDesignerControl)(object)chart.Report.Designer.DesignerControl;
			if (wpfDesignerControl == null) return;
			StiWpfDesignerUpdate.Update(wpfDesignerControl, chart);
			wpfDesignerControl.InvokeSelectedObjectsChanged();
		}

		/// <summary>
		/// Binds the property grid to the series held in the selected node's Tag, or clears the
		/// grid when nothing is selected, so property edits go straight to that series. It then
		/// refreshes the button states for the new position.
		/// </summary>
		private void tvChartSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
		{
			if (tvChart.SelectedItem == null)
			{
				properties.SelectedObject = null;
			}
			else
			{
				properties.SelectedObject = ((TreeViewItem)tvChart.SelectedItem).Tag;
			}
			UpdateState();
		}

		/// <summary>
		/// The clicked menu item's Tag holds the series Type set in the constructor, and
		/// StiActivator creates an instance of it. The new series is added to the chart before the
		/// style is applied, so it is already part of chart.Series when the style core picks its
		/// color.
		/// </summary>
		private void typeAddSeties_Click(object sender, RoutedEventArgs e)
		{
			RibbonMainMenuItem type = sender as RibbonMainMenuItem;

            var series = StiActivator.CreateObject((type.Tag as Type)) as StiSeries;
			this.chart.Series.Add(series);
			series.Core.ApplyStyle(this.chart.Style, this.chart.Style.Core.GetColorBySeries(series));
			// Build reselects the first node, so the new series is selected afterwards by finding
			// the node whose Tag is that series.
			this.Build();
            StiTreeViewHelper.SelectNodeByTag(this.tvChart, series);
        }

        /// <summary>
        /// Runs each time the add-series menu opens, so the allowed types always match the chart's
        /// current area. An item is enabled when its Tag type appears in the area's GetSeriesTypes
        /// list. When the chart has no series yet, every item is enabled whatever the area allows.
        /// A null area gives an empty list, which disables every item once at least one series
        /// exists.
        /// </summary>
        private void biAddSeriesButton_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            Type[] types = this.chart.Area == null ? new Type[]{} : this.chart.Area.GetSeriesTypes();

            // The typed loop variables cast each element, so the menu must keep this three-level
            // shape of RibbonMenuItem, then RibbonMainMenuItem, then Control. Children whose Tag
            // is not a Type are left unchanged.
            foreach (RibbonMenuItem menuItem in this.tbAddSeries.Items)
            {
                foreach (RibbonMainMenuItem ribbonMenuItem in menuItem.Items)
                {
                    foreach (Control item in ribbonMenuItem.Items)
                    {
                        var seriesType = item.Tag as Type;
                        if (seriesType == null) continue;

                        bool isEnabled = false;
                        foreach (Type chartType in types)
                        {
                            if (chartType == seriesType)
                            {
                                isEnabled = true;
                                break;
                            }
                        }

                        // An empty chart accepts any series as its first one, so the area's type
                        // list is ignored in that case.
                        if (this.chart.Series.Count == 0)
                            item.IsEnabled = true;
                        else
                            item.IsEnabled = isEnabled;
                    }
                }                
            }

            // Category states are worked out after the item loop because they depend on it. A
            // category is enabled only when at least one of its types is. Example: if the area
            // allows only StiPieSeries and a series exists, only typePie stays enabled, so
            // categoryPie is the only category left enabled.
            this.categoryClusteredColumn.IsEnabled =
                this.typeClusteredColumn.IsEnabled ||
                this.typeStackedColumn.IsEnabled ||
                this.typeFullStackedColumn.IsEnabled;

            this.categoryLine.IsEnabled =
                this.typeLine.IsEnabled ||
                this.typeStackedLine.IsEnabled ||
                this.typeFullStackedLine.IsEnabled ||
                this.typeSpline.IsEnabled ||
                this.typeStackedSpline.IsEnabled ||
                this.typeFullStackedSpline.IsEnabled ||
                this.typeSteppedLine.IsEnabled;

            this.categoryArea.IsEnabled =
                this.typeArea.IsEnabled ||
                this.typeStackedArea.IsEnabled ||
                this.typeFullStackedArea.IsEnabled ||
                this.typeSplineArea.IsEnabled ||
                this.typeStackedSplineArea.IsEnabled ||
                this.typeFullStackedSplineArea.IsEnabled ||
                this.typeSteppedArea.IsEnabled;

            this.categoryRange.IsEnabled = 
                this.typeBarRange.IsEnabled ||
                this.typeSplineRange.IsEnabled ||
                this.typeRange.IsEnabled ||
                this.typeSteppedRange.IsEnabled;

            this.categoryClusteredBar.IsEnabled =
                this.typeClusteredBar.IsEnabled ||
                this.typeStackedBar.IsEnabled ||
                this.typeFullStackedBar.IsEnabled;

            this.categoryScatter.IsEnabled =
                this.typeScatter.IsEnabled ||
                this.typeScatterLine.IsEnabled ||
                this.typeScatterSpline.IsEnabled;

            this.categoryPie.IsEnabled = this.typePie.IsEnabled;

            this.categoryRadar.IsEnabled =
                this.typeRadarPoint.IsEnabled ||
                this.typeRadarLine.IsEnabled ||
                this.typeRadarArea.IsEnabled;

            this.categoryFunnel.IsEnabled =
                this.typeFunnel.IsEnabled ||
                this.typeFunnelWeightedSlices.IsEnabled;

            this.categoryFinancial.IsEnabled =
                this.typeCandlestick.IsEnabled ||
                this.typeStock.IsEnabled;

            this.categoryOther.IsEnabled =
                this.typeGantt.IsEnabled ||
                this.typeDoughnut.IsEnabled ||
                this.typeBubble.IsEnabled;
        }
		#endregion

		#region Methods
		/// <summary>
		/// InitializeComponent must come first, because every named control used below is created
		/// by it. In design mode the method stops there, so the designer preview needs no chart.
		/// </summary>
		public StiSeriesEditorWindow(StiChart chart)
		{
			InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiTreeViewHelper.InitSelectionElementsOnRightButton(tvChart);

			HelpUrl = "user-manual/report_internals_charts.htm";

			// The theme is loaded before InitImage, because IsRibbon2013Present reads a theme
			// resource to choose the icon folder.
			StiThemesHelper.LoadTheme(this);
			this.Name = StiWindowHelper.GetName(this);

			// The chart is stored before Build and the menu handlers run, since all of them read
			// it.
			this.chart = chart;

			Localize();

			InitImage();

			// Each Tag maps a menu item to the series class it creates. typeAddSeties_Click
			// instantiates that class, and biAddSeriesButton_SubmenuOpened compares it with the
			// area's allowed types. An item without a Type tag is skipped by that filter and
			// cannot create a series.
			typeArea.Tag = typeof(StiAreaSeries);
			typeBubble.Tag = typeof(StiBubbleSeries);
			typeBarRange.Tag = typeof(StiRangeBarSeries);
			typeCandlestick.Tag = typeof(StiCandlestickSeries);
			typeClusteredBar.Tag = typeof(StiClusteredBarSeries);
			typeClusteredColumn.Tag = typeof(StiClusteredColumnSeries);
			typeDoughnut.Tag = typeof(StiDoughnutSeries);
			typeFullStackedArea.Tag = typeof(StiFullStackedAreaSeries);
			typeFullStackedBar.Tag = typeof(StiFullStackedBarSeries);
			typeFullStackedColumn.Tag = typeof(StiFullStackedColumnSeries);
			typeFullStackedLine.Tag = typeof(StiFullStackedLineSeries);
			typeFullStackedSpline.Tag = typeof(StiFullStackedSplineSeries);
			typeFullStackedSplineArea.Tag = typeof(StiFullStackedSplineAreaSeries);
			typeFunnel.Tag = typeof(StiFunnelSeries);
			typeFunnelWeightedSlices.Tag = typeof(StiFunnelWeightedSlicesSeries);
			typeGantt.Tag = typeof(StiGanttSeries);
			typeLine.Tag = typeof(StiLineSeries);
			typePie.Tag = typeof(StiPieSeries);
			typeRadarPoint.Tag = typeof(StiRadarPointSeries);
			typeRadarLine.Tag = typeof(StiRadarLineSeries);
			typeRadarArea.Tag = typeof(StiRadarAreaSeries);
			typeRange.Tag = typeof(StiRangeSeries);
			typeScatter.Tag = typeof(StiScatterSeries);
			typeScatterLine.Tag = typeof(StiScatterLineSeries);
			typeScatterSpline.Tag = typeof(StiScatterSplineSeries);
			typeSpline.Tag = typeof(StiSplineSeries);
			typeSplineRange.Tag = typeof(StiSplineRangeSeries);
			typeSplineArea.Tag = typeof(StiSplineAreaSeries);
			typeStackedArea.Tag = typeof(StiStackedAreaSeries);
			typeStackedBar.Tag = typeof(StiStackedBarSeries);
			typeStackedColumn.Tag = typeof(StiStackedColumnSeries);
			typeStackedLine.Tag = typeof(StiStackedLineSeries);
			typeStackedSpline.Tag = typeof(StiStackedSplineSeries);
			typeStackedSplineArea.Tag = typeof(StiStackedSplineAreaSeries);
			typeSteppedArea.Tag = typeof(StiSteppedAreaSeries);
			typeSteppedLine.Tag = typeof(StiSteppedLineSeries);
			typeSteppedRange.Tag = typeof(StiSteppedRangeSeries);
			typeStock.Tag = typeof(StiStockSeries);

			// Build selects the first node when there is one, which triggers UpdateState through
			// the selection event. The explicit call still sets the buttons when the chart has no
			// series and no selection event fires.
			Build();
			UpdateState();
		}
		#endregion
	}
}
