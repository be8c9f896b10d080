using System.Linq;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Dashboard.Components.Chart;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Design.Editors.Helpers
{
	/// <summary>
	/// Provides methods for converting between different chart types and chart meters (X, Y, and argument/value meters).
	/// </summary>
	public static class StiChartConverter
	{
		/// <summary>
		/// Converts a chart element to a Bubble chart by replacing the function of all argument meter expressions with Sum().
		/// </summary>
		/// <param name="chart">The chart element to convert.</param>
		public static void ConvertToBubble(StiChartElement chart)
		{
			// A null chart or a null Arguments list makes this a no-op rather than an error, so
			// callers can run it on a partly built element.
			if (chart == null) return;

			if (chart.Arguments == null) return;

			// ToList takes a snapshot before assigning, so writing each Expression does not change
			// the sequence being walked; null entries in Arguments are skipped and stay in the
			// list.
			chart.Arguments.Where(a => a != null).ToList().ForEach(a => a.Expression = StiExpressionHelper.ReplaceFunction(a.Expression, "Sum"));
		}

		/// <summary>
		/// Converts a Bubble chart back to a standard chart by removing the function from all argument meter expressions.
		/// </summary>
		/// <param name="chart">The chart element to convert.</param>
		public static void ConvertFromBubble(StiChartElement chart)
		{
			if (chart == null) return;

			if (chart.Arguments == null) return;

			// Mirrors ConvertToBubble: the Sum wrapper added there is stripped here, leaving the
			// bare argument expression; null meters are skipped.
			chart.Arguments.Where(a => a != null).ToList().ForEach(a => a.Expression = StiExpressionHelper.RemoveFunction(a.Expression));
		}

		/// <summary>
		/// Converts a chart element to a Gantt chart by removing aggregation functions from all value meter expressions.
		/// </summary>
		/// <param name="chart">The chart element to convert.</param>
		public static void ConvertToGantt(StiChartElement chart)
		{
			// A null chart or a null Values list leaves the chart unchanged.
			if (chart == null) return;

			if (chart.Values == null) return;

			// Value expressions lose their aggregation function here; only Values are touched,
			// while Arguments keep whatever expression they already had.
			chart.Values.Where(a => a != null).ToList().ForEach(a => a.Expression = StiExpressionHelper.RemoveFunction(a.Expression));
		}

		/// <summary>
		/// Converts a Y chart meter to an X chart meter, preserving the key, expression, and label.
		/// </summary>
		/// <param name="from">The Y chart meter to convert from.</param>
		/// <returns>A new X chart meter with the same properties as the source Y meter.</returns>
		public static StiXChartMeter ConvertChartMeter(StiYChartMeter from)
			=> new StiXChartMeter(from.Key, from.Expression, from.Label);

		/// <summary>
		/// Converts an X chart meter to a Y chart meter, preserving the key, expression, and label.
		/// </summary>
		/// <param name="from">The X chart meter to convert from.</param>
		/// <returns>A new Y chart meter with the same properties as the source X meter.</returns>
		public static StiYChartMeter ConvertChartMeter(StiXChartMeter from)
			=> new StiYChartMeter(from.Key, from.Expression, from.Label);

		/// <summary>
		/// Converts a value chart meter to an argument chart meter, preserving the key, expression, and label.
		/// </summary>
		/// <param name="from">The value chart meter to convert from.</param>
		/// <returns>A new argument chart meter with the same properties as the source value meter.</returns>
		public static StiArgumentChartMeter ConvertChartMeter(StiValueChartMeter from)
			=> new StiArgumentChartMeter(from.Key, from.Expression, from.Label);

		/// <summary>
		/// Converts an argument chart meter to a value chart meter with a specified series type.
		/// </summary>
		/// <param name="from">The argument chart meter to convert from.</param>
		/// <param name="seriesType">The series type to use for the resulting value chart meter.</param>
		/// <returns>A new value chart meter with the specified series type and default values for other properties.</returns>
		public static StiValueChartMeter ConvertChartMeter(StiArgumentChartMeter from, StiChartSeriesType seriesType)
			=> new StiValueChartMeter(from.Key, from.Expression, from.Label, seriesType);
    }
}
