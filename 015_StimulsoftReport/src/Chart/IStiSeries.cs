using System;
using Stimulsoft.Base;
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
    }
}
