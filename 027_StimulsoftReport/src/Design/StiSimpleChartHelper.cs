/*
 * Builds a stripped-down preview chart, either from a clone of an existing chart or from a
 * dashboard chart element's series. Both paths replace the series with fresh instances through
 * AddDefaultSeries and clear constant lines and strips. They then apply the chart style, blank the
 * chart and area brushes, and hide legend, labels, title and table. 3D pie series get a fixed
 * height of 10 and distance of 2.
 */
#region Using directives

using Stimulsoft.Report.Dashboard;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Design;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report;
using Stimulsoft.Base.Drawing;

#endregion

namespace Stimulsoft.Report.Design
{
    internal static class StiSimpleChartHelper
    {
        public static StiChart GetSimpleChart(StiChart chart)
        {
            // All later changes are made on this clone, which is the object returned.
            var newChart = (StiChart)chart.Clone();

            if (newChart.Area is StiAxisArea axisArea)
            {
                axisArea.AxisCore.SwitchOff();

                axisArea.XAxis.StartFromZero = true;

                axisArea.GridLinesHorRight.Visible = false;
                axisArea.GridLinesHor.MinorVisible = false;
                axisArea.GridLinesVert.MinorVisible = false;
                axisArea.GridLinesHorRight.MinorVisible = false;

                axisArea.GridLinesHor.AllowApplyStyle = true;
                axisArea.GridLinesVert.AllowApplyStyle = true;
                axisArea.GridLinesHorRight.AllowApplyStyle = true;
                axisArea.InterlacingHor.AllowApplyStyle = true;
                axisArea.InterlacingVert.AllowApplyStyle = true;
            }

            AddDefaultSeries(newChart);

            newChart.ConstantLines.Clear();
            newChart.Strips.Clear();

            // The brushes are assigned after ApplyStyle, so StiEmptyBrush is what stays on the
            // chart and area whatever the style set.
            newChart.Core.ApplyStyle(newChart.Style);
            newChart.Brush = new StiEmptyBrush();
            newChart.Area.Brush = new StiEmptyBrush();
            newChart.Legend.Visible = false;
            newChart.SeriesLabels.Visible = false;
            newChart.Title.Visible = false;
            newChart.Table.Visible = false;
            newChart.AllowApplyStyle = true;
            newChart.Area.AllowApplyStyle = true;

            newChart.Series.OfType<StiPie3dSeries>().ToList().ForEach(s => s.Options3D.Height = 10);
            newChart.Series.OfType<StiPie3dSeries>().ToList().ForEach(s => s.Options3D.Distance = 2);

            return newChart;
        }

        public static StiChart GetSimpleChart(IStiChartElement element)
        {
            var chart = new StiChart();
            chart.Page = element.Page;
            // Only the element's series type survives here: AddDefaultSeries reads it, clears the
            // collection and adds new instances of that type.
            chart.Series.Clear();
            chart.Series.Add((StiSeries)element.GetChartSeries());

            if (chart.Area is StiAxisArea axisArea)
                axisArea.AxisCore.SwitchOff();

            AddDefaultSeries(chart);

            chart.ConstantLines.Clear();
            chart.Strips.Clear();

            chart.Core.ApplyStyle(chart.Style);
            chart.Brush = new StiEmptyBrush();
            chart.Area.Brush = new StiEmptyBrush();
            chart.Legend.Visible = false;
            chart.SeriesLabels.Visible = false;
            chart.Title.Visible = false;
            chart.Table.Visible = false;
            chart.AllowApplyStyle = true;
            chart.Area.AllowApplyStyle = true;

            chart.Series.OfType<StiPie3dSeries>().ToList().ForEach(s => s.Options3D.Height = 10);
            chart.Series.OfType<StiPie3dSeries>().ToList().ForEach(s => s.Options3D.Distance = 2);

            return chart;
        }

        private static void AddDefaultSeries(StiChart chart)
        {
            // Example: a chart with one column series gives column for both type1 and type2; an
            // empty chart uses the area's default series type for both. A third or later series is
            // not looked at.
            var type1 = chart.Series.Count > 0 ? chart.Series[0].GetType() : chart.Area.GetDefaultSeriesType();
            var series1 = (StiSeries)StiActivator.CreateObject(type1);

            var type2 = chart.Series.Count > 1 ? chart.Series[1].GetType() : type1;
            var series2 = (StiSeries)StiActivator.CreateObject(type2);

            chart.Series.Clear();

            if (series1 is IStiSunburstSeries || series2 is IStiSunburstSeries)
            {
                // Sunburst series get fixed sample arguments, four per series.
                series1.Arguments = new object[] { "A", "A", "B", "C" };
                series2.Arguments = new object[] { "C", "D", "E", "" };
            }

            // With a Pareto second series, the first gets the values 4, 2, 1, and only that first
            // series is added, because the check below drops a Pareto or funnel second series.
            if (series2 is StiParetoSeries)
            {
                series1.Values = new double?[] { 4, 2, 1 };
            }

            chart.Series.Add(series1);

            if (!(series2 is StiFunnelSeries || series2 is StiParetoSeries))
            {
                chart.Series.Add(series2);
            }

            // Runs after both adds so it covers every new series.
            chart.Series.ApplyStyle(chart.Style);
        }
    }
}
