using System;
using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// A condition of the values of a series: a value that meets it is drawn in its color (the marker of a line
    /// series in its marker type and angle); a condition of the series labels draws the label of such a value in its color.
    /// </summary>
    public class StiChartCondition : StiChartFilter, IStiChartCondition
    {
        #region Properties
        [StiSerializable]
        public Color Color { get; set; } = Color.Red;

        /// <summary>
        /// Gets or sets the type of the marker of a value that meets the condition (line series).
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiMarkerType.Circle)]
        public StiMarkerType MarkerType { get; set; } = StiMarkerType.Circle;

        /// <summary>
        /// Gets or sets the rotation of that marker in degrees.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0f)]
        public float MarkerAngle { get; set; }
        #endregion

        #region Constructors
        public StiChartCondition()
        {
        }

        public StiChartCondition(Color color, StiFilterItem item, StiFilterDataType dataType, StiFilterCondition condition, string value)
            : this(color, item, dataType, condition, value, StiMarkerType.Circle, 0f)
        {
        }

        public StiChartCondition(Color color, StiFilterItem item, StiFilterDataType dataType, StiFilterCondition condition, string value,
            StiMarkerType markerType, float markerAngle)
            : base(item, dataType, condition, value)
        {
            this.Color = color;
            this.MarkerType = markerType;
            this.MarkerAngle = markerAngle;
        }
        #endregion
    }
}
