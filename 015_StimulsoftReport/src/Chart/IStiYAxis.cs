using System;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Newtonsoft.Json;
using Stimulsoft.Base.Design;

namespace Stimulsoft.Report.Chart
{
	/// <summary>
	/// Represents an interface describing the vertical axis of the chart.
	/// </summary>
    public interface IStiYAxis : IStiAxis, ICloneable, IStiDefault
    {
        /// <summary>
        /// Gets or sets whether to show the vertical Y-axis.
        /// </summary>
        StiShowYAxis ShowYAxis { get; set; }

        /// <summary>
        /// Gets or sets the range of the values along the axis (automatic, or from its minimum to its maximum).
        /// </summary>
        IStiAxisRange Range { get; set; }

        bool StartFromZero { get; set; }
    }
}
