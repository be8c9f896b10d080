using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Base of the labels of the slices of pies, doughnuts and funnels; the area's core places them, inside the
    /// slices or outside.
    /// </summary>
    public abstract class StiPieSeriesLabels : StiSeriesLabels
    {
        [StiSerializable]
        [DefaultValue(false)]
        public bool ShowInPercent { get; set; }

        /// <summary>
        /// Whether the labels stand outside the slices.
        /// </summary>
        [Browsable(false)]
        public virtual bool Outside => false;

        public override PointF? GetLabelPoint(RectangleF rect, SizeF size, bool horizontal, bool negative)
        {
            return null;
        }
    }
}
