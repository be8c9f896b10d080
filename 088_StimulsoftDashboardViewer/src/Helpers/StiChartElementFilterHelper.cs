using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Stimulsoft.Base;
using Stimulsoft.Data.Engine;
using Stimulsoft.Data.Extensions;
using Stimulsoft.Report.Chart;
using Stimulsoft.Dashboard.Components.Chart;

namespace Stimulsoft.Dashboard.Viewer
{
    /// <summary>
    /// Turns a clicked part of a chart element into filter rules on the columns of the chart's meters (the WinForms
    /// side of the WPF viewer's chart filter helper).
    /// </summary>
    internal static class StiChartElementFilterHelper
    {
        /// <summary>
        /// Bubbles and heatmaps give two EqualTo rules on their X and Y columns; other charts filter on the argument
        /// (of the drill-down level when drilling down), the series, or both as a PairEqualTo rule.
        /// </summary>
        internal static List<StiDataFilterRule> GetElementGeomFilters(StiChartElement chartElement, IStiSeriesElement geom, bool isDrillDown = false)
        {
            var filters = new List<StiDataFilterRule>();
            var interaction = geom.Interaction;

            if (geom.Series is StiBubbleSeries)
            {
                filters.Add(new StiDataFilterRule(chartElement.Arguments.FirstOrDefault()?.Expression, StiDataFilterCondition.EqualTo, interaction.Argument?.ToString()));
                filters.Add(new StiDataFilterRule(chartElement.Values.FirstOrDefault()?.Expression, StiDataFilterCondition.EqualTo, interaction.Value?.ToString()));
            }
            else if (geom.Series is StiHeatmapSeries)
            {
                filters.Add(new StiDataFilterRule(chartElement.XValues.FirstOrDefault()?.Expression, StiDataFilterCondition.EqualTo, interaction.X?.ToString()));
                filters.Add(new StiDataFilterRule(chartElement.YValues.FirstOrDefault()?.Expression, StiDataFilterCondition.EqualTo, interaction.Y?.ToString()));
            }
            else
            {
                var argumentPath = chartElement.Arguments.ElementAtOrDefault(isDrillDown ? chartElement.DrillDownCurrentLevel : 0)?.Expression;
                var seriesPath = chartElement.Series?.Expression;

                if (!string.IsNullOrEmpty(argumentPath) && string.IsNullOrEmpty(seriesPath))
                {
                    var topN = chartElement.TopN;
                    int.TryParse(geom.ElementIndex, out int elemIndex);

                    // With "show others" the element at index Count is the Others bucket: one rule per value it holds.
                    if (topN.Mode != StiDataTopNMode.None && topN.Count > 0 && topN.ShowOthers && topN.Count == elemIndex && geom.Series.OriginalTopNValues != null)
                        filters.AddRange(((object[])geom.Series.OriginalTopNValues).Select(c => new StiDataFilterRule(geom.ElementIndex, argumentPath, StiDataFilterCondition.EqualTo, GetValue(c))));
                    else
                        filters.Add(new StiDataFilterRule(geom.ElementIndex, argumentPath, StiDataFilterCondition.EqualTo, GetArgument(geom)));
                }
                else if (string.IsNullOrEmpty(argumentPath) && !string.IsNullOrEmpty(seriesPath))
                    filters.Add(new StiDataFilterRule(geom.ElementIndex, seriesPath, StiDataFilterCondition.EqualTo, geom.Series.CoreTitle));

                else if (!string.IsNullOrEmpty(argumentPath) && !string.IsNullOrEmpty(seriesPath))
                    filters.Add(new StiDataFilterRule(geom.ElementIndex, argumentPath, seriesPath, StiDataFilterCondition.PairEqualTo, GetArgument(geom), geom.Series.CoreTitle));
            }

            return filters;
        }

        /// <summary>
        /// The original, unformatted argument at the point's index where the series keeps one; the shown one otherwise.
        /// </summary>
        private static string GetArgument(IStiSeriesElement geom)
        {
            var series = geom.Interaction?.Series as StiSeries;
            var index = geom.Interaction?.PointIndex ?? -1;

            if (series?.OriginalArguments != null && index >= 0 && index < series.OriginalArguments.Length)
                return GetValue(series.OriginalArguments[index]);

            return GetValue(geom.Interaction?.Argument);
        }

        /// <summary>
        /// The value as filter text: a list's first item; dates as MM-dd-yyyy under the English culture.
        /// </summary>
        private static string GetValue(object value)
        {
            var obj = value.IsList() ? value.ToList()?.FirstOrDefault() : value;
            if (obj == null || obj == DBNull.Value)
                return null;

            if (!(obj is DateTime dt))
                return obj.ToString();

            var culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = StiCultureInfo.GetEN();
                return dt.ToString("MM-dd-yyyy");
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
