using System;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Dictionary;
using Newtonsoft.Json;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Represents the interface for the X-axis in a radar.
    /// </summary>
    public interface IStiXRadarAxis : IStiRadarAxis, ICloneable
    {
        /// <summary>
        /// Gets the X-axis logical core for the radar axis.
        /// </summary>
        StiXRadarAxisCoreXF XCore { get; }

        /// <summary>
        /// Radar X-axis labels use the radar-specific label type, unlike the Y-axis.
        /// </summary>
        IStiRadarAxisLabels Labels { get; set; }
    }
}
