using System;
using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The labels of the steps of an axis: the labels of a radar axis (style, font, color, antialiasing, text before and
    /// after) with an angle, a placement, a width and a format.
    /// </summary>
    public class StiAxisLabels : StiRadarAxisLabels, IStiAxisLabels
    {
        public StiAxisLabels()
        {
            Color = Color.FromArgb(90, 90, 90);
        }

        #region Properties
        [StiSerializable]
        [DefaultValue(0f)]
        public float Angle { get; set; }

        [StiSerializable]
        [DefaultValue(StiLabelsPlacement.OneLine)]
        public StiLabelsPlacement Placement { get; set; } = StiLabelsPlacement.OneLine;

        /// <summary>Gets or sets the step between the arguments that get a label (0: each).</summary>
        [StiSerializable]
        [DefaultValue(0f)]
        public float Step { get; set; }

        /// <summary>Gets or sets how a label's text stands within its width.</summary>
        [StiSerializable]
        [DefaultValue(StiMarkerAlignment.Right)]
        public StiMarkerAlignment TextAlignment { get; set; } = StiMarkerAlignment.Right;

        #endregion
    }
}
