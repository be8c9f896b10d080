using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.WpfDesign.Chart.Designer;
using StiWindowHelper = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper;

namespace Stimulsoft.Report.WpfDesign.Chart.Design
{
    /// <summary>
    /// The chart's type and style (the series editor's chart wizard button): a page of the chart types (areas) and a
    /// page of the chart styles, drawn on a copy of the chart; OK gives the chart the chosen area (its series made
    /// again of the area's default type, as many as it had) and style.
    /// </summary>
    public class StiChartEditorWindow : StiWindow
    {
        public StiChartEditorWindow(StiChart chart)
        {
            this.Title = StiLocalization.Get("Components", "StiChart");
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(700, 500), true);

            var areas = StiOptions.Services.ChartAreas.Where(s => s.ServiceEnabled).ToArray();
            var styles = StiOptions.Services.ChartStyles;
            var sample = (StiChart)chart.Clone();
            sample.ConstantLines.Clear();

            var typesControl = new StiChartTypesControl { window = this };
            typesControl.SetProperties(sample, areas);
            var stylesControl = new StiChartStylesControl { window = this };
            stylesControl.SetProperties(sample, styles);
            stylesControl.UpdateStyles();

            var tabControl = new TabControl();
            tabControl.Items.Add(new TabItem { Header = StiLocalization.Get("PropertyMain", "Type"), Content = typesControl });
            tabControl.Items.Add(new TabItem { Header = StiLocalization.Get("PropertyMain", "Style"), Content = stylesControl });

            StiCodeWindowHelper.SetContent(this, tabControl, () =>
            {
                    var typeIndex = typesControl.SelectedIndex;
                    if (typeIndex >= 0 && typeIndex < areas.Length && areas[typeIndex].GetType() != chart.Area?.GetType())
                    {
                        chart.Area = (StiArea)areas[typeIndex].Clone();
                        var count = System.Math.Max(1, chart.Series.Count);
                        chart.Series.Clear();
                        for (var index = 0; index < count; index++)
                            chart.Series.Add((StiSeries)StiActivator.CreateObject(chart.Area.GetDefaultSeriesType()));
                    }
    
                    var styleIndex = stylesControl.SelectedIndex;
                    if (styleIndex >= 0 && styleIndex < styles.Count)
                    {
                        chart.Style = (Stimulsoft.Report.Chart.StiChartStyle)styles[styleIndex].Clone();
                        chart.Core.ApplyStyle(chart.Style);
                    }
            }, new System.Drawing.Size(700, 500));
        }
    }
}
