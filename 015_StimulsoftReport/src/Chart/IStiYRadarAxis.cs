using System;
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Dictionary;
using Newtonsoft.Json;
using Stimulsoft.Report.Painters;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Represents the interface for the Y-axis in a radar.
    /// </summary>
    public interface IStiYRadarAxis : IStiRadarAxis, ICloneable
    {
        /// <summary>
        /// Gets the Y-axis logical core for the radar axis.
        /// </summary>
        StiYRadarAxisCoreXF YCore { get; }

        /// <summary>
        /// Gets or sets the labels of the radar Y-axis.
        /// </summary>
        IStiAxisLabels Labels { get; set; }

        /// <summary>
        /// Gets or sets the tick marks drawn along the radar Y-axis.
        /// </summary>
        IStiAxisTicks Ticks { get; set; }

        /// <summary>
        /// Line style, color and width together describe how the axis line is drawn.
        /// </summary>
        StiPenStyle LineStyle { get; set; }

        Color LineColor { get; set; }

        float LineWidth { get; set; }

        /// <summary>
        /// Gets or sets the calculated axis information used while drawing.
        /// </summary>
        StiAxisInfoXF Info { get; set; }
    }
}
