using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Gauge.GaugeGeoms
{
    /// <summary>
    /// A rectangle filled with the background and framed with the border brush.
    /// </summary>
    public class StiRectangleGaugeGeom : StiGaugeGeom
    {
        public override StiGaugeGeomType Type => StiGaugeGeomType.Rectangle;

        public RectangleF Rect { get; set; }

        public StiBrush Background { get; set; }

        public StiBrush BorderBrush { get; set; }

        public float BorderWidth { get; set; }

        public StiRectangleGaugeGeom(RectangleF rect, StiBrush background, StiBrush borderBrush, float borderWidth)
        {
            this.Rect = rect;
            this.Background = background;
            this.BorderBrush = borderBrush;
            this.BorderWidth = borderWidth;
        }
    }
}
