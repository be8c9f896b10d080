/*
 * Builds a pared-down preview copy of a chart by working on a clone of it. On that copy, the axes
 * are switched off and the series are replaced with one or two freshly created series of the
 * original's types. Constant lines and strips are removed, the chart style is reapplied, chart and
 * area backgrounds are emptied, and legend, series labels, title and table are hidden.
 */
#region Usings
using System;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.QuickButtons;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
#endregion

namespace Stimulsoft.Report.WpfDesign
{
    internal static class StiSimpleChartHelper
    {
        #region Methods
        public static StiChart GetSimpleChart(StiChart chart)
        {           
            var simpleChart = (StiChart)chart.Clone();

            var axisArea = simpleChart.Area as StiAxisArea;
            if (axisArea != null)
                axisArea.AxisCore.SwitchOff();

            AddDefaultSeries(simpleChart);
            simpleChart.ConstantLines.Clear();
            simpleChart.Strips.Clear();

            simpleChart.Core.ApplyStyle(simpleChart.Style);

            simpleChart.Brush = new StiEmptyBrush();
            simpleChart.Area.Brush = new StiEmptyBrush();

            simpleChart.Legend.Visible = false;
            simpleChart.SeriesLabels.Visible = false;
            simpleChart.Title.Visible = false;
            simpleChart.Table.Visible = false;
            
            return simpleChart;
        }


        /// <summary>
        /// Picks the series types from the source chart. With Line and Bar series the copy gets a
        /// new Line and a new Bar; with a single Pie series it gets two Pies; with no series it
        /// gets two of the area's default type. The new series are created through StiActivator, so
        /// they start without the original series' settings.
        /// </summary>
        private static void AddDefaultSeries(StiChart chart)
        {
            Type t1 = null;
            if(chart.Series.Count > 0)
                t1 = chart.Series[0].GetType();
            else
                t1 = chart.Area.GetDefaultSeriesType();

            var series = (StiSeries)StiActivator.CreateObject(t1);

            Type t2 = null;
            if (chart.Series.Count > 1)
                t2 = chart.Series[1].GetType();
            else
                t2 = t1;

            StiSeries series2 = null;
            series2 = (StiSeries)StiActivator.CreateObject(t2);

            chart.Series.Clear();
            chart.Series.Add(series);
            // A funnel second series is not added, so a chart whose first two types are funnels
            // ends up with one series.
            if (!(series2 is StiFunnelSeries)) chart.Series.Add(series2);

            chart.Series.ApplyStyle(chart.Style);
        }
        #endregion
    }
}
