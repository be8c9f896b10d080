using System;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Represents the interface of the Area radar series of the radar chart.
    /// </summary>
    public interface IStiRadarAreaSeries :
        IStiRadarLineSeries,
        IStiRadarSeries,
        IStiSeries,
        ICloneable,
        IStiJsonReportObject,
        IStiShowNullsSeries
    {
        /// <summary>
        /// Gets or sets the brush to fill a plot area of series.
        /// </summary>
        StiBrush Brush { get; set; }
    }
}
