using System;
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Represents the interface of the radar grid lines of the radar axis.
    /// </summary>
    public interface IStiRadarGridLines :
        ICloneable,
        IStiJsonReportObject
    {
        /// <summary>
        /// Gets or sets the logical core for the metric.
        /// </summary>
        StiRadarGridLinesCoreXF Core { get; set; }

        /// <summary>
        /// Indicates whether the chart style may overwrite the color and style of these grid lines.
        /// </summary>
        bool AllowApplyStyle { get; set; }

        /// <summary>
        /// Gets or sets the grid line color.
        /// </summary>
        Color Color { get; set; }

        /// <summary>
        /// Gets or sets the grid line style.
        /// </summary>
        StiPenStyle Style { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to display grid lines in area or not.
        /// </summary>
        bool Visible { get; set; }

        /// <summary>
        /// Gets or sets the radar area.
        /// </summary>
        IStiArea Area { get; set; }
    }
}
