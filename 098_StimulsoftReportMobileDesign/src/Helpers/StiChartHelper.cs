using System.Collections;
using System.Linq;
using Stimulsoft.Report.Chart;

namespace Stimulsoft.Report.MobileDesign
{
    /// <summary>
    /// The style of a chart as the mobile designer reads and sets it (as StiGaugeHelper does for gauges): "type" is the
    /// style's class name, "name" the report's chart style that a custom style names, or the built-in style's name.
    /// </summary>
    internal static class StiChartHelper
    {
        public static Hashtable GetStyle(StiChart chart)
        {
            var custom = chart.Style as StiCustomStyle;
            return new Hashtable
            {
                {"type", chart.Style.GetType().Name},
                {"name", custom != null && custom.CustomCore?.ReportStyleName != null ? custom.CustomCore.ReportStyleName : ((Stimulsoft.Report.Chart.StiChartStyle)chart.Style).ServiceName}
            };
        }

        /// <summary>
        /// Sets the style of the chart named by param["componentName"]: a custom style takes the report's chart style
        /// of the name, any other type is the built-in style of that class. An unknown style leaves the chart's style.
        /// </summary>
        public static void SetChartStyle(StiReport report, Hashtable param, Hashtable callbackResult)
        {
            var chart = report.GetComponentByName((string)param["componentName"]) as StiChart;
            if (chart == null) return;

            var styleType = (string)param["styleType"];
            var styleName = (string)param["styleName"];

            if (styleType == nameof(StiCustomStyle))
            {
                var style = report.Styles.ToList().FirstOrDefault(x => x.Name == styleName) as Stimulsoft.Report.StiChartStyle;
                if (style != null)
                {
                    chart.CustomStyleName = style.Name;
                    chart.Style = new StiCustomStyle(style.Name);
                }
            }
            else
            {
                var style = typeof(StiReport).Assembly.CreateInstance("Stimulsoft.Report.Chart." + styleType) as Stimulsoft.Report.Chart.StiChartStyle;
                if (style != null)
                {
                    chart.CustomStyleName = string.Empty;
                    chart.Style = style;
                }
            }

            chart.ApplyStyle();
        }
    }
}
