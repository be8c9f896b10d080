using System;
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Represents the interface of the line series of data on the radar chart.
    /// </summary>
    public interface IStiRadarLineSeries :
        IStiRadarSeries,
        IStiSeries,
        ICloneable,
        IStiJsonReportObject,
        IStiShowNullsSeries
    {
        /// <summary>
        /// Gets or sets the line color of the radar line series.
        /// </summary>
        Color LineColor { get; set; }

        /// <summary>
        /// Gets or sets the line style of the radar line series.
        /// </summary>
        StiPenStyle LineStyle { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether a lighting effect is applied to series.
        /// </summary>
        bool Lighting { get; set; }

        /// <summary>
        /// Gets or sets the line width of the radar line series.
        /// </summary>
        float LineWidth { get; set; }
    }
}
