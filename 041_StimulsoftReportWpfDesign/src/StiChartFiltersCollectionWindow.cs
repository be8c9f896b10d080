using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.WpfDesign.Chart;
using StiWindowHelper = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// The filters of a chart series (the series' Filters row of the property grid): the chart's filters control over
    /// the collection; OK writes its filters back into the collection.
    /// </summary>
    public class StiChartFiltersCollectionWindow : StiWindow
    {
        public StiChartFiltersCollectionWindow(StiChartFiltersCollection filters, StiSeries series)
        {
            this.Title = StiLocalization.Get("PropertyMain", "Filters");
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(500, 400), true);

            var control = new StiCloudChartFiltersCollectionControl();
            control.Init(filters, series);
            control.Build();

            StiCodeWindowHelper.SetContent(this, control, () => control.AddFilters(), new System.Drawing.Size(500, 400));
        }
    }
}
