using System;
using System.Drawing;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Represents the interface of the labels of an axis.
    /// </summary>
    public interface IStiAxisLabels :
        ICloneable,
        IStiJsonReportObject
    {
        bool AllowApplyStyle { get; set; }

        Font Font { get; set; }

        Color Color { get; set; }

        /// <summary>
        /// Gets or sets the rotation of the labels in degrees.
        /// </summary>
        float Angle { get; set; }

        /// <summary>
        /// Gets or sets how the labels are placed: none, on one line, on two lines or rotated as they need.
        /// </summary>
        StiLabelsPlacement Placement { get; set; }

        /// <summary>
        /// Gets or sets the largest width of a label; 0 leaves the width free.
        /// </summary>
        float Width { get; set; }

        bool Antialiasing { get; set; }

        string Format { get; set; }

        string TextBefore { get; set; }

        string TextAfter { get; set; }

        float Step { get; set; }

        StiMarkerAlignment TextAlignment { get; set; }

        bool WordWrap { get; set; }
    }
}
