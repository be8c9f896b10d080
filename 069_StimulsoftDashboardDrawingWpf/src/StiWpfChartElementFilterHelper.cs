/*
 * Turns a clicked chart geometry into data filter rules keyed on the chart's column paths.
 * GetElementGeomFilters chooses the rule shape by series type. Bubble and heatmap points filter on
 * both the X and Y columns. Other series filter on the argument column, the series column, or both
 * as one paired rule, and with neither column the list comes back empty. The value helpers turn
 * interaction data into strings, reducing lists to their first item and dates to one fixed format.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Context;
using Stimulsoft.Data;
using Stimulsoft.Data.Extensions;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Chart;
using Stimulsoft.Dashboard.Components.Chart;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Stimulsoft.Dashboard.Drawing.Wpf
{
    internal static partial class StiWpfChartElementFilterHelper
    {
		#region Methods


		/// <summary>
		/// True when the chart has an argument column, has a non-null series collection, or is a
		/// heatmap with both X and Y columns.
		/// </summary>
		private static bool IsAllowInteractive(StiChartElement chartElement)
		{
			return chartElement.Arguments.FirstOrDefault() != null ||
				   chartElement.Series != null ||
				   chartElement.IsHeatmapChart && chartElement.XValues.FirstOrDefault() != null && chartElement.YValues.FirstOrDefault() != null;
		}

		internal static List<StiDataFilterRule> GetElementGeomFilters(StiChartElement chartElement, IStiSeriesElement geom, bool isDrillDown = false)
		{
			var filters = new List<StiDataFilterRule>();

			if (geom.Series is StiBubbleSeries)
			{
				filters.Add(new StiDataFilterRule(GetBubbleXColumnPath(chartElement), StiDataFilterCondition.EqualTo, GetBubbleXArgument((StiSeriesElementGeom)geom)));
				filters.Add(new StiDataFilterRule(GetBubbleYColumnPath(chartElement), StiDataFilterCondition.EqualTo, GetBubbleYValue((StiSeriesElementGeom)geom)));
			}
			else if (geom.Series is StiHeatmapSeries)
			{
				filters.Add(new StiDataFilterRule(GetHeatmapXColumnPath(chartElement), StiDataFilterCondition.EqualTo, GetHeatmapX((StiSeriesElementGeom)geom)));
				filters.Add(new StiDataFilterRule(GetHeatmapYColumnPath(chartElement), StiDataFilterCondition.EqualTo, GetHeatmapY((StiSeriesElementGeom)geom)));
			}
			else
			{
				// The drill-down level only matters when isDrillDown is set; otherwise the
				// argument column for level 0 is used.
				var drillDown = isDrillDown ? chartElement.DrillDownCurrentLevel : 0;
				var argumentColumnPath = GetArgumentColumnPath(chartElement, drillDown);

				var seriesColumnPath = GetSeriesColumnPath(chartElement);

				if (!string.IsNullOrEmpty(argumentColumnPath) && string.IsNullOrEmpty(seriesColumnPath))
				{
					var topN = chartElement.TopN;
					// A non-numeric ElementIndex leaves elemIndex at 0, which cannot equal a
					// positive topN.Count.
					int.TryParse(geom.ElementIndex, out int elemIndex);

					// With Top N set, Count above 0 and ShowOthers on, the element whose index
					// equals Count gets one EqualTo rule per value in OriginalTopNValues instead
					// of a single rule; for example, this is index 5 when Count is 5.
					if (topN.Mode != StiDataTopNMode.None && topN.Count > 0 && topN.ShowOthers && topN.Count == elemIndex && geom.Series.OriginalTopNValues != null)
					{
						filters.AddRange(((object[])geom.Series.OriginalTopNValues).Select(c => new StiDataFilterRule(geom.ElementIndex, argumentColumnPath, StiDataFilterCondition.EqualTo, GetValue(c))));
					}
					else
					{
						filters.Add(new StiDataFilterRule(geom.ElementIndex, argumentColumnPath, StiDataFilterCondition.EqualTo, GetValue(geom)));
					}
				}
				else if (string.IsNullOrEmpty(argumentColumnPath) && !string.IsNullOrEmpty(seriesColumnPath))
				{
					filters.Add(new StiDataFilterRule(geom.ElementIndex, seriesColumnPath, StiDataFilterCondition.EqualTo, geom.Series.CoreTitle));
				}
				else if (!string.IsNullOrEmpty(argumentColumnPath) && !string.IsNullOrEmpty(seriesColumnPath))
				{
					// When both columns are set, one PairEqualTo rule matches the argument value
					// and the series title together.
					filters.Add(new StiDataFilterRule(geom.ElementIndex, argumentColumnPath, seriesColumnPath, StiDataFilterCondition.PairEqualTo, GetValue(geom), geom.Series.CoreTitle));
				}
			}

			return filters;
		}

		private static string GetSeries(StiSeriesElementGeom g)
		{
			return g.Interaction.Series.CoreTitle;
		}

		private static string GetValue(object value)
		{
            // A list value is reduced to its first item, and null and DBNull both become null.
            var obj = value.IsList() ? value.ToList()?.FirstOrDefault() : value;

			if (obj == null || obj == DBNull.Value) return null;

			if (obj is DateTime)
			{
				var dt = (DateTime)obj;

				// The culture is switched to English only while formatting and is restored in
				// finally, even if formatting throws. The result is month-day-year with a
				// four-digit year.
				var ci = Thread.CurrentThread.CurrentCulture;
				try
				{
					Thread.CurrentThread.CurrentCulture = StiCultureInfo.GetEN();

					return dt.ToString("MM-dd-yyyy");
				}
				finally
				{
					Thread.CurrentThread.CurrentCulture = ci;
				}
			}

			return obj.ToString();
		}

        private static string GetValue(IStiSeriesElement g)
		{
			if (g.Interaction?.Series is StiSeries series)
			{
				// The original argument at the point's index is preferred over
				// Interaction.Argument when the index lies inside OriginalArguments.
				if (series.OriginalArguments != null && g.Interaction.PointIndex >= 0 && g.Interaction.PointIndex < series.OriginalArguments.Length)
				{
					return GetValue(series.OriginalArguments[g.Interaction.PointIndex]);
				}
			}

			return GetValue(g.Interaction?.Argument);
		}

		private static string GetBubbleXArgument(StiSeriesElementGeom g)
		{
			return g.Interaction.Argument?.ToString();
		}

		private static string GetBubbleYValue(StiSeriesElementGeom g)
		{
			var value = g.Interaction.Value;

			if (value == null) return null;

			return value.ToString();
		}

		private static string GetHeatmapX(StiSeriesElementGeom g)
		{
			return g.Interaction.X?.ToString();
		}

		private static string GetHeatmapY(StiSeriesElementGeom g)
		{
			return g.Interaction.Y?.ToString();
		}

		#endregion
    }
}
