using System;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Represents the interface of a series of the chart.
    /// </summary>
    public interface IStiSeries :
        ICloneable,
        IStiJsonReportObject
    {
        /// <summary>
        /// Gets or sets the chart that owns the series.
        /// </summary>
        IStiChart Chart { get; set; }

        /// <summary>
        /// Gets or sets the core object that draws the series.
        /// </summary>
        StiSeriesCoreXF Core { get; set; }

        string Title { get; set; }

        bool ShowInLegend { get; set; }

        IStiSeriesTopN TopN { get; set; }

        string ArgumentDataColumn { get; set; }

        StiArgumentExpression Argument { get; set; }

        StiListOfArgumentsExpression ListOfArguments { get; set; }

        IStiSeriesInteraction Interaction { get; set; }

        /// <summary>
        /// Gets or sets the values of the series (null for a missing value).
        /// </summary>
        double?[] Values { get; set; }

        object[] Arguments { get; set; }

        /// <summary>
        /// The values that the top N gathered in its "Others" point (null where nothing was gathered).
        /// </summary>
        object OriginalTopNValues { get; set; }

        /// <summary>
        /// Gets the title the series is shown with (its title evaluated when the report rendered).
        /// </summary>
        string CoreTitle { get; set; }

        /// <summary>
        /// Returns the brush of the value at index: the given brush of the series, or the color of the first
        /// condition of the series that the value meets.
        /// </summary>
        StiBrush ProcessSeriesBrushes(int index, StiBrush brush);
    }
}
