using ObtaFen.PropertyGrid;
using Stimulsoft.Base;
using Stimulsoft.Report.Chart;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.Chart
{
    /// <summary>
    /// The series page of the chart window (written from the window, which makes it, shows it again with
    /// CheckSamplePosition and calls Save on OK): the edited chart's series in a list, a button per series type
    /// that the chart's area takes to add one, and a remove button; the selected series is edited in the
    /// designer's property grid. The series are those of the window's clone, so nothing is pending on Save.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiSeriesControl : UserControl
    {
        #region Fields
        private readonly StiChartWindow chartWindow;
        private readonly PropertyGridV2Shell shell;
        private readonly ListBox listSeries = new ListBox { Width = 200, Margin = new Thickness(0, 0, 4, 0) };
        private readonly WrapPanel panelTypes = new WrapPanel();
        private readonly Button buttonRemove = new Button { Margin = new Thickness(2), Padding = new Thickness(6, 2, 6, 2) };
        #endregion

        #region Methods
        public StiSeriesControl(StiChartWindow chartWindow)
        {
            this.chartWindow = chartWindow;
            this.shell = chartWindow.DesignerControl.PropertiesPanelService.PropertyGridShell;

            this.buttonRemove.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Remove");
            this.buttonRemove.Click += this.ButtonRemove_Click;
            this.listSeries.SelectionChanged += this.ListSeries_SelectionChanged;

            foreach (var type in chartWindow.Chart.Area.GetSeriesTypes())
            {
                var button = new Button { Margin = new Thickness(2), Padding = new Thickness(6, 2, 6, 2), Tag = type };
                button.Content = ((StiSeries)StiActivator.CreateObject(type)).ServiceName;
                button.Click += this.ButtonAdd_Click;
                this.panelTypes.Children.Add(button);
            }
            this.panelTypes.Children.Add(this.buttonRemove);

            var panel = new DockPanel();
            DockPanel.SetDock(this.panelTypes, Dock.Top);
            panel.Children.Add(this.panelTypes);
            panel.Children.Add(this.listSeries);
            this.Content = panel;

            this.FillSeries(null);
            this.CheckSamplePosition();
        }

        private void FillSeries(StiSeries selected)
        {
            this.listSeries.Items.Clear();
            foreach (StiSeries series in this.chartWindow.Chart.Series)
                this.listSeries.Items.Add(new ListBoxItem { Content = series.ToString(), Tag = series });

            int index = selected != null ? this.chartWindow.Chart.Series.IndexOf(selected) : 0;
            this.listSeries.SelectedIndex = this.listSeries.Items.Count > 0 ? System.Math.Max(index, 0) : -1;
        }

        internal void CheckSamplePosition()
        {
            this.chartWindow.UpdateSamplePosition(0, 1, 2, 1, Visibility.Visible);
            this.shell.SelectedObject = (this.listSeries.SelectedItem as ListBoxItem)?.Tag;
        }

        internal void Save()
        {
            this.shell.SelectedObject = null;
        }
        #endregion

        #region Handlers
        private void ListSeries_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.shell.SelectedObject = (this.listSeries.SelectedItem as ListBoxItem)?.Tag;
        }

        private void ButtonAdd_Click(object sender, RoutedEventArgs e)
        {
            var chart = this.chartWindow.Chart;
            var series = (StiSeries)StiActivator.CreateObject((System.Type)((Button)sender).Tag);
            chart.Series.Add(series);
            series.Core.ApplyStyle(chart.Style, chart.Style.Core.GetColorBySeries(series, series.Core.SeriesColors));

            this.FillSeries(series);
            this.chartWindow.UpdateSample();
        }

        private void ButtonRemove_Click(object sender, RoutedEventArgs e)
        {
            var series = (this.listSeries.SelectedItem as ListBoxItem)?.Tag as StiSeries;
            if (series == null) return;

            this.chartWindow.Chart.Series.Remove(series);
            this.FillSeries(null);
            this.chartWindow.UpdateSample();
        }
        #endregion
    }
}
