using System;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The base interface for all series of data on the radar chart.
    /// </summary>
    public interface IStiRadarSeries :
        IStiSeries,
        ICloneable,
        IStiJsonReportObject,
        IStiShowNullsSeries
    {
        /// <summary>
        /// Gets or sets the marker of the series.
        /// </summary>
        IStiMarker Marker { get; set; }
    }
}
