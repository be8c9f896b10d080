using System;
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Represents the interface of the series drawn as a line through their points.
    /// </summary>
    public interface IStiBaseLineSeries :
        IStiSeries,
        ICloneable,
        IStiJsonReportObject,
        IStiShowNullsSeries
    {
        /// <summary>
        /// Gets or sets the marker drawn at each point of the line.
        /// </summary>
        IStiMarker Marker { get; set; }

        /// <summary>
        /// Gets or sets the marker drawn for the series in the legend.
        /// </summary>
        IStiLineMarker LineMarker { get; set; }

        bool Lighting { get; set; }

        bool ShowShadow { get; set; }

        Color LineColor { get; set; }

        float LineWidth { get; set; }

        StiPenStyle LineStyle { get; set; }
    }
}
