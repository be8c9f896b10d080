using System;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json;
using Stimulsoft.Base.Design;

namespace Stimulsoft.Report.Chart
{
	/// <summary>
	/// Represents an interface describing the horizontal axis of the chart.
    /// </summary>
    public interface IStiXAxis : IStiAxis, ICloneable, IStiDefault
    {
        /// <summary>
        /// Gets or sets a value indicating whether to show edge Values near the axis label or not.
        /// </summary>
        bool ShowEdgeValues { get; set; }

        /// <summary>
        /// Gets or sets whether to show the horizontal X-axis.
        /// </summary>
        StiShowXAxis ShowXAxis { get; set; }

        /// <summary>
        /// Gets or sets the date and time step used to group arguments along this axis.
        /// </summary>
        IStiAxisDateTimeStep DateTimeStep { get; set; }

        /// <summary>
        /// Gets or sets whether the axis starts from zero.
        /// </summary>
        bool StartFromZero { get; set; }

        IStiAxisRange Range { get; set; }
    }
}
