using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Gauge.GaugeGeoms
{
    /// <summary>
    /// An ellipse in the rectangle.
    /// </summary>
    public class StiEllipseGaugeGeom : StiGaugeGeom
    {
        public override StiGaugeGeomType Type => StiGaugeGeomType.Ellipse;

        public RectangleF Rect { get; set; }

        public StiBrush Background { get; set; }

        public StiBrush BorderBrush { get; set; }

        public float BorderWidth { get; set; }

        public StiEllipseGaugeGeom(RectangleF rect, StiBrush background, StiBrush borderBrush, float borderWidth)
        {
            this.Rect = rect;
            this.Background = background;
            this.BorderBrush = borderBrush;
            this.BorderWidth = borderWidth;
        }
    }
}
