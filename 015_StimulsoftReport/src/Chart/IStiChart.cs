using System.Collections;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Represents the interface of the chart: its plot area, its series labels and its series.
    /// </summary>
    public interface IStiChart
    {
        IStiArea Area { get; set; }

        IStiSeriesLabels SeriesLabels { get; set; }

        /// <summary>
        /// The series in drawing order; each item is an IStiSeries.
        /// </summary>
        IList Series { get; }
    }
}
