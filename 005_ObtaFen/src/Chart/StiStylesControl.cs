using ObtaFen.PropertyGrid;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace ObtaFen.Chart
{
    /// <summary>
    /// The styles page of the chart window (written from the window, which makes it, rebuilds it with
    /// BuildStylesAsync and calls CheckPropertyGridValue): the enabled chart styles as thumbnails of the edited
    /// chart in the window's styles list (StiChartStylesControl); a click gives the chart that style.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiStylesControl : UserControl
    {
        #region Fields
        private readonly StiChartWindow chartWindow;
        private readonly PropertyGridV2Shell shell;
        private readonly StiChartStylesControl stylesList = new StiChartStylesControl();
        private System.Collections.Generic.List<Stimulsoft.Report.Chart.StiChartStyle> styles;
        #endregion

        #region Methods
        public StiStylesControl(StiChartWindow chartWindow)
        {
            this.chartWindow = chartWindow;
            this.shell = chartWindow.DesignerControl.PropertiesPanelService.PropertyGridShell;
            this.Content = this.stylesList;
            this.stylesList.SelectionChanged += this.StylesList_SelectionChanged;
            this.Loaded += this.This_Loaded;
        }

        internal async Task BuildStylesAsync(bool force)
        {
            if (this.styles != null && !force) return;

            this.styles = StiOptions.Services.ChartStyles.Where(s => s.ServiceEnabled).ToList();
            this.stylesList.SetProperties((StiChart)this.chartWindow.Chart.Clone(), this.styles);
            await this.stylesList.UpdateStylesAsync();
        }

        internal void CheckPropertyGridValue()
        {
            this.shell.SelectedObject = null;
        }
        #endregion

        #region Handlers
        private async void This_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Loaded -= this.This_Loaded;
            await this.BuildStylesAsync(true);
        }

        private void StylesList_SelectionChanged(object sender, int index)
        {
            var style = this.styles[index];
            var chart = this.chartWindow.Chart;
            chart.Style = (Stimulsoft.Report.Chart.StiChartStyle)style.Clone();
            if (style is StiCustomStyle customStyle)
                chart.CustomStyleName = customStyle.CustomCore.ReportChartStyle.Name;

            chart.Core.ApplyStyle(chart.Style);
            this.chartWindow.UpdateSample();
        }
        #endregion
    }
}
