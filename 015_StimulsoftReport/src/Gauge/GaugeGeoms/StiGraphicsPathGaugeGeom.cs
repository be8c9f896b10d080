using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Gauge.GaugeGeoms
{
    /// <summary>
    /// A path of lines and arcs from the start point, filled with the background and framed with the border brush.
    /// </summary>
    public class StiGraphicsPathGaugeGeom : StiGaugeGeom
    {
        #region Properties
        public override StiGaugeGeomType Type => StiGaugeGeomType.GraphicsPath;

        public RectangleF Rect { get; set; }

        public StiBrush Background { get; set; }

        public StiBrush BorderBrush { get; set; }

        public float BorderWidth { get; set; }

        public PointF StartPoint { get; set; }

        public List<StiGaugeGeom> Geoms { get; } = new List<StiGaugeGeom>();
        #endregion

        #region Methods
        public void AddGraphicsPathArcGaugeGeom(float x, float y, float width, float height, float startAngle, float sweepAngle)
        {
            Geoms.Add(new StiGraphicsPathArcGaugeGeom(x, y, width, height, startAngle, sweepAngle));
        }

        public void AddGraphicsPathLinesGaugeGeom(PointF[] points)
        {
            Geoms.Add(new StiGraphicsPathLinesGaugeGeom(points));
        }

        public void AddGraphicsPathLineGaugeGeom(PointF p1, PointF p2)
        {
            Geoms.Add(new StiGraphicsPathLineGaugeGeom(p1, p2));
        }

        public void AddGraphicsPathCloseFigureGaugeGeom()
        {
            Geoms.Add(new StiGraphicsPathCloseFigureGaugeGeom());
        }
        #endregion

        public StiGraphicsPathGaugeGeom(RectangleF rect, PointF startPoint, StiBrush background, StiBrush borderBrush, float borderWidth)
        {
            this.Rect = rect;
            this.StartPoint = startPoint;
            this.Background = background;
            this.BorderBrush = borderBrush;
            this.BorderWidth = borderWidth;
        }
    }
}
