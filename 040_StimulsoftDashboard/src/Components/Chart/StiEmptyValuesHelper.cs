/*
 * Answers capability questions about a chart series type by building a new series with
 * StiChartSeriesCreator.New and testing which interfaces it implements, so every call creates a
 * fresh instance. IsShowZeros rejects range series, while IsShowZerosSimple does not. IsSimple is
 * true when the series is not a baseline series.
 */
using Stimulsoft.Base;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Chart;

namespace Stimulsoft.Dashboard.Components.Chart
{
    public static class StiEmptyValuesHelper
    {
        /// <summary>
        /// Example: a type whose series implements both IStiShowZerosSeries and IStiRangeSeries
        /// gives false here but true from IsShowZerosSimple.
        /// </summary>
        public static bool IsShowZeros(StiChartSeriesType seriesType)
        {
            var series = StiChartSeriesCreator.New(seriesType);

            return
                series is IStiShowZerosSeries &&
                !(series is IStiRangeSeries);
        }

        public static bool IsShowNulls(StiChartSeriesType seriesType)
        {
            return StiChartSeriesCreator.New(seriesType) is IStiShowNullsSeries;
        }

        public static bool IsShowZerosSimple(StiChartSeriesType seriesType)
        {
            return StiChartSeriesCreator.New(seriesType) is IStiShowZerosSeries;
        }

        public static bool IsSimple(StiChartSeriesType seriesType)
        {
            return !(StiChartSeriesCreator.New(seriesType) is IStiBaseLineSeries);
        }
    }
}
