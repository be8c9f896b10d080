using System;
using System.Drawing;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report
{
    /// <summary>
    /// The colors of a map style for the heatmap kind: a region takes Color, lighter or darker by its value (Mode);
    /// a region without a value takes ZeroColor.
    /// </summary>
    public class StiHeatmapStyleData : ICloneable
    {
        [StiSerializable]
        public Color Color { get; set; } = Color.FromArgb(68, 114, 196);

        [StiSerializable]
        public Color ZeroColor { get; set; } = Color.FromArgb(239, 239, 239);

        [StiSerializable]
        public StiHeatmapFillMode Mode { get; set; } = StiHeatmapFillMode.Lightness;

        public object Clone() => MemberwiseClone();
    }
}
