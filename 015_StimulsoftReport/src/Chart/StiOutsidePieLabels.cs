using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The labels stand outside the slices, joined to them by a line.
    /// </summary>
    public class StiOutsidePieLabels : StiCenterPieLabels, IStiOutsidePieLabels
    {
        public override bool Outside => true;

        [StiSerializable]
        [DefaultValue(false)]
        public bool ShowValue { get; set; }

        [StiSerializable]
        [DefaultValue(20f)]
        public float LineLength { get; set; } = 20f;

        [StiSerializable]
        public Color LineColor { get; set; } = Color.Black;
    }
}
