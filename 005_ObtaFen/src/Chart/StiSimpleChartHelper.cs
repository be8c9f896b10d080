/*
 * Produces a stripped-down chart from the result of cloning the given one. It hides the legend,
 * series labels, title and table, and switches off axes when the area is an axis area. It replaces
 * the series with fresh instances of the same types and clears constant lines and strips. Finally
 * it reapplies the style and empties the chart and area backgrounds.
 */
using System;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Dictionary;

namespace ObtaFen.Chart
{
    internal static class StiSimpleChartHelper
    {
        public static StiChart GetSimpleChart(StiChart chart)
        {
            var newChart = (StiChart)chart.Clone();
            newChart.Legend.Visible = false;
            newChart.SeriesLabels.Visible = false;
            newChart.Title.Visible = false;
            newChart.Table.Visible = false;

            var area = newChart.Area as StiAxisArea;
            if (area != null)
                area.AxisCore.SwitchOff();

            AddDefaultSeries(newChart);

            newChart.ConstantLines.Clear();
            newChart.Strips.Clear();

            // The empty brushes are assigned after ApplyStyle, so they are the values that remain.
            newChart.Core.ApplyStyle(newChart.Style);
            newChart.Brush = new StiEmptyBrush();
            newChart.Area.Brush = new StiEmptyBrush();
            // Every 3D pie series gets a fixed height of 10 and a distance of 2.
            newChart.Series.OfType<StiPie3dSeries>().ToList().ForEach(s => s.Options3D.Height = 10);
            newChart.Series.OfType<StiPie3dSeries>().ToList().ForEach(s => s.Options3D.Distance = 2);

            return newChart;
        }

        private static void AddDefaultSeries(StiChart chart)
        {
            // If the chart has one pie series, both new series are pies. If it has none, both use
            // the area's default series type.
            Type seriesType = chart.Series.Count > 0 ? chart.Series[0].GetType() : chart.Area.GetDefaultSeriesType();
            var series1 = (StiSeries)StiActivator.CreateObject(seriesType);
            
            Type seriesType2 = chart.Series.Count > 1 ? chart.Series[1].GetType() : seriesType;
            var series2 = (StiSeries)StiActivator.CreateObject(seriesType2);

            // The existing series are discarded here; only their types carry over, into freshly
            // activated instances.
            chart.Series.Clear();
            chart.Series.Add(series1);

            // When the second series is a funnel it is not added, so that chart ends up with a
            // single series.
            if (!(series2 is StiFunnelSeries))
                chart.Series.Add(series2);

            chart.Series.ApplyStyle(chart.Style);
        }
    }
}
