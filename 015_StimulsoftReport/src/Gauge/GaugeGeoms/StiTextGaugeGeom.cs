using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Gauge.GaugeGeoms
{
    /// <summary>
    /// A text drawn in the rectangle.
    /// </summary>
    public class StiTextGaugeGeom : StiGaugeGeom
    {
        public override StiGaugeGeomType Type => StiGaugeGeomType.Text;

        public string Text { get; set; }

        public Font Font { get; set; }

        public StiBrush Foreground { get; set; }

        public RectangleF Rect { get; set; }

        public StringFormat StringFormat { get; set; }

        public StiTextGaugeGeom(string text, Font font, StiBrush foreground, RectangleF rect, StringFormat stringFormat)
        {
            this.Text = text;
            this.Font = font;
            this.Foreground = foreground;
            this.Rect = rect;
            this.StringFormat = stringFormat;
        }
    }
}
