using System;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Represents the interface of the tick marks of an axis.
    /// </summary>
    public interface IStiAxisTicks :
        ICloneable,
        IStiJsonReportObject
    {
        bool Visible { get; set; }

        float Length { get; set; }

        bool MinorVisible { get; set; }

        float MinorLength { get; set; }

        /// <summary>
        /// Gets or sets how many minor ticks stand between two major ticks.
        /// </summary>
        int MinorCount { get; set; }

        /// <summary>
        /// Gets or sets the distance between major ticks; 0 lets the chart choose it.
        /// </summary>
        int Step { get; set; }

        /// <summary>
        /// The length of the ticks under the labels.
        /// </summary>
        float LengthUnderLabels { get; set; }
    }
}
