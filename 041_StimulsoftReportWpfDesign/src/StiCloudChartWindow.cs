using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.WpfDesign.Chart;
using Stimulsoft.Report.WpfDesign.Chart.Editor;
using StiWindowHelper = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// The chart's editor (the chart component's designer): a copy of the chart edited on its chart and area pages, with
    /// the property grid of the object a page selects and a sample of the copy, which the pages place in the sample grid
    /// (UpdateSamplePosition) and redraw (UpdateSample). OK puts the copy in the place of the chart.
    /// </summary>
    public class StiCloudChartWindow : StiWindow
    {
        #region Fields
        private readonly StiChart originalChart;
        private readonly Grid gridSample = new Grid();
        private StiChartSample chartSample;
        #endregion

        #region Properties
        public StiChart Chart { get; }

        public StiPropertyGrid PropertyGrid { get; }
        #endregion

        #region Methods
        public void UpdateSample()
        {
            if (chartSample != null) gridSample.Children.Remove(chartSample);
            chartSample = new StiChartSample(Chart) { IsHitTestVisible = false };
            gridSample.Children.Add(chartSample);
        }

        public void UpdateSamplePosition(int row, int column, int rowSpan, int columnSpan, Visibility sampleVisibility, Visibility propertyGridVisibility)
        {
            Grid.SetRow(gridSample, row);
            Grid.SetColumn(gridSample, column);
            Grid.SetRowSpan(gridSample, rowSpan);
            Grid.SetColumnSpan(gridSample, columnSpan);
            gridSample.Visibility = sampleVisibility;
            PropertyGrid.Visibility = propertyGridVisibility;
        }

        private void Save()
        {
            var parent = originalChart.Parent;
            if (parent != null)
                parent.Components[parent.Components.IndexOf(originalChart)] = Chart;

            Chart.Select();
            if (Chart.Report != null)
                Chart.Report.IsModified = true;
        }
        #endregion

        public StiCloudChartWindow(StiChart chart)
        {
            this.originalChart = chart;
            this.Chart = (StiChart)chart.Clone();
            this.PropertyGrid = new StiPropertyGrid(chart.Report?.Designer?.DesignerControl as StiWpfDesignerControl) { IsMainPropertyGrid = false };

            this.Title = StiLocalization.Get("Components", "StiChart");
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(900, 600), true);

            var tabControl = new TabControl();
            tabControl.Items.Add(new TabItem { Header = StiLocalization.Get("Components", "StiChart"), Content = new StiCloudChartControl(this) });
            tabControl.Items.Add(new TabItem { Header = StiLocalization.Get("Chart", "Area"), Content = new StiCloudAreaControl(this) });

            var content = new Grid();
            content.RowDefinitions.Add(new RowDefinition());
            content.RowDefinitions.Add(new RowDefinition());
            content.ColumnDefinitions.Add(new ColumnDefinition());
            content.ColumnDefinitions.Add(new ColumnDefinition());
            content.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(280) });
            content.Children.Add(gridSample);
            Grid.SetColumn(PropertyGrid, 2);
            Grid.SetRowSpan(PropertyGrid, 2);
            content.Children.Add(PropertyGrid);
            UpdateSamplePosition(0, 0, 2, 2, Visibility.Visible, Visibility.Visible);
            UpdateSample();

            var body = new DockPanel();
            DockPanel.SetDock(tabControl, Dock.Left);
            tabControl.Width = 320;
            body.Children.Add(tabControl);
            body.Children.Add(content);

            StiCodeWindowHelper.SetContent(this, body, () => Save(), new System.Drawing.Size(900, 600));
        }
    }
}
