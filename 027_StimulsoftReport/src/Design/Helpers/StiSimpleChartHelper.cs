/*
 * Builds reduced preview charts, either from a clone of an existing chart or from a new chart fed
 * with a dashboard element's series. Both paths switch off the axes and replace the series with
 * new instances of the same types through AddDefaultSeries. They also clear constant lines and
 * strips and apply the chart style. Finally they blank the brushes and hide the legend, labels,
 * title and table.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Dashboard;
using System.Linq;

namespace Stimulsoft.Report.Design.Helpers;

internal static class StiSimpleChartHelper
{
    public static StiChart GetSimpleChart(StiChart chart)
    {
        var simpleChart = (StiChart)chart.Clone();

        if (simpleChart.Area is StiAxisArea area)
        {
            area.AxisCore.SwitchOff();

            area.XAxis.StartFromZero = true;

            // The Y range is fixed at 0 to 5.5 instead of automatic, and only for 2D axis areas in
            // the clone path.
            area.YAxis.Range.Auto = false;
            area.YAxis.Range.Minimum = 0;
            area.YAxis.Range.Maximum = 5.5;

            area.GridLinesHorRight.Visible = false;
            area.GridLinesHor.MinorVisible = false;
            area.GridLinesVert.MinorVisible = false;
            area.GridLinesHorRight.MinorVisible = false;

            area.GridLinesHor.AllowApplyStyle = true;
            area.GridLinesVert.AllowApplyStyle = true;
            area.GridLinesHorRight.AllowApplyStyle = true;
            area.InterlacingHor.AllowApplyStyle = true;
            area.InterlacingVert.AllowApplyStyle = true;
        }

        if (simpleChart.Area is StiAxisArea3D area3D)
        {
            area3D.AxisCore.SwitchOff();
        }

        AddDefaultSeries(simpleChart);

        simpleChart.ConstantLines.Clear();
        simpleChart.Strips.Clear();

        // The style is applied after the series are replaced, and the empty brushes are assigned
        // afterwards, so they are the last values set.
        simpleChart.Core.ApplyStyle(simpleChart.Style);
        simpleChart.Brush = new StiEmptyBrush();
        simpleChart.Area.Brush = new StiEmptyBrush();

        simpleChart.Legend.Visible = false;
        simpleChart.SeriesLabels.Visible = false;
        simpleChart.Title.Visible = false;
        simpleChart.Table.Visible = false;

        simpleChart.AllowApplyStyle = true;
        simpleChart.Area.AllowApplyStyle = true;

        // 3D pie series get a fixed height of 10 and a distance of 2 in the preview.
        simpleChart.Series.OfType<StiPie3dSeries>().ToList().ForEach(s => s.Options3D.Height = 10);
        simpleChart.Series.OfType<StiPie3dSeries>().ToList().ForEach(s => s.Options3D.Distance = 2);

        return simpleChart;
    }

    public static StiChart GetSimpleChart(IStiChartElement element)
    {
        // Page comes from the element, and the series list is emptied before the element's series
        // are added.
        var chart = new StiChart
        {
            Page = element.Page
        };
        chart.Series.Clear();
        chart.Series.Add(element.GetChartSeries());

        if (chart.Area is StiAxisArea area)
        {
            area.AxisCore.SwitchOff();
        }

        if (chart.Area is StiAxisArea3D area3D)
        {
            area3D.AxisCore.SwitchOff();
        }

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
        // Types come from the first two series, falling back to the first type or to the area's
        // default type. Only these types survive, because the list is cleared and new instances
        // are added.
        var seriesXType = chart.Series.Count > 0 ? chart.Series[0].GetType() : chart.Area.GetDefaultSeriesType();
        var seriesX = (StiSeries)StiActivator.CreateObject(seriesXType);

        var seriesYType = chart.Series.Count > 1 ? chart.Series[1].GetType() : seriesXType;
        var seriesY = (StiSeries)StiActivator.CreateObject(seriesYType);

        chart.Series.Clear();

        // Example: with a single Pareto series, both types are Pareto. X gets the values 4, 2, 1,
        // and only X is added, since funnel and Pareto previews keep one series.
        if (seriesX is IStiSunburstSeries || seriesY is IStiSunburstSeries)
        {
            seriesX.Arguments = ["A", "A", "B", "C"];
            seriesY.Arguments = ["C", "D", "E", ""];
        }

        if (seriesY is StiParetoSeries)
        {
            seriesX.Values = [4, 2, 1];
        }

        if (chart.Area is StiClusteredColumnArea area && !area.SideBySide)
        {
            if (seriesY is StiClusteredColumnSeries columnSeries)
            {
                columnSeries.Width = 0.5f;
            }
        }

        chart.Series.Add(seriesX);
        if (!(seriesY is StiFunnelSeries) && !(seriesY is StiParetoSeries))
        {
            chart.Series.Add(seriesY);
        }

        chart.Series.ApplyStyle(chart.Style);
    }
}
