using System;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Represents the base interface for defining an axis of the radar chart.
    /// </summary>
    public interface IStiRadarAxis :
        ICloneable,
        IStiJsonReportObject
    {
        /// <summary>
        /// Gets or sets the logical core for the radar axis.
        /// </summary>
        StiRadarAxisCoreXF Core { get; set; }

        /// <summary>
        /// Indicates whether the chart style may overwrite this axis's appearance settings.
        /// </summary>
        bool AllowApplyStyle { get; set; }

        /// <summary>
        /// Gets or sets the area of the radar chart.
        /// </summary>
        IStiRadarArea Area { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this axis is visible.
        /// </summary>
        bool Visible { get; set; }

        /// <summary>
        /// Gets or sets the axis Range.
        /// </summary>
        IStiAxisRange Range { get; set; }
    }
}
