using System;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Components.Chart
{
    /// <summary>
    /// Makes a new series of the engine for a series type of the chart element (the class Sti{type}Series); a clustered
    /// column series where the engine has no class of that type.
    /// </summary>
    public static class StiChartSeriesCreator
    {
        public static StiSeries New(StiChartSeriesType seriesType)
        {
            var type = typeof(StiSeries).Assembly.GetType($"Stimulsoft.Report.Chart.Sti{seriesType}Series", false, true);

            return type != null && !type.IsAbstract && typeof(StiSeries).IsAssignableFrom(type)
                ? (StiSeries)Activator.CreateInstance(type)
                : new StiClusteredColumnSeries();
        }
    }
}
