using System;
using System.Drawing;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report
{
    /// <summary>
    /// The colors of a map style for the heatmap-with-group kind: a region takes the color of its group (Colors, in
    /// the groups' order), lighter or darker by its value (Mode); a region without a value takes ZeroColor.
    /// </summary>
    public class StiHeatmapWithGroupStyleData : ICloneable
    {
        [StiSerializable(StiSerializationVisibility.List)]
        public Color[] Colors { get; set; } =
        {
            Color.FromArgb(68, 114, 196),
            Color.FromArgb(237, 125, 49),
            Color.FromArgb(165, 165, 165),
            Color.FromArgb(255, 192, 0),
            Color.FromArgb(91, 155, 213),
            Color.FromArgb(112, 173, 71)
        };

        [StiSerializable]
        public Color ZeroColor { get; set; } = Color.FromArgb(239, 239, 239);

        [StiSerializable]
        public StiHeatmapFillMode Mode { get; set; } = StiHeatmapFillMode.Lightness;

        public object Clone()
        {
            var data = (StiHeatmapWithGroupStyleData)MemberwiseClone();
            data.Colors = (Color[])this.Colors?.Clone();
            return data;
        }
    }
}
