using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Gauge.GaugeGeoms;

namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// Records the drawing of a gauge in its rectangle as geoms; the painter of a surface (GDI+, WPF…) measures
    /// texts and renders the geoms.
    /// </summary>
    public abstract class StiGaugeContextPainter
    {
        #region Properties
        public StiGauge Gauge { get; }

        public RectangleF Rect { get; set; }

        public float Zoom { get; }

        public List<StiGaugeGeom> Geoms { get; } = new List<StiGaugeGeom>();
        #endregion

        #region Methods
        public abstract SizeF MeasureString(string text, Font font);

        public abstract void Render();

        public void AddRectangleGaugeGeom(RectangleF rect, StiBrush background, StiBrush borderBrush, float borderWidth)
        {
            Geoms.Add(new StiRectangleGaugeGeom(rect, background, borderBrush, borderWidth));
        }

        public void AddRoundedRectangleGaugeGeom(RectangleF rect, StiBrush background, StiBrush borderBrush, float borderWidth, int leftTop, int rightTop, int rightBottom, int leftBottom)
        {
            Geoms.Add(new StiRoundedRectangleGaugeGeom(rect, background, borderBrush, borderWidth, leftTop, rightTop, rightBottom, leftBottom));
        }

        public void AddEllipseGaugeGeom(RectangleF rect, StiBrush background, StiBrush borderBrush, float borderWidth)
        {
            Geoms.Add(new StiEllipseGaugeGeom(rect, background, borderBrush, borderWidth));
        }

        public void AddPieGaugeGeom(RectangleF rect, StiBrush background, StiBrush borderBrush, float borderWidth, float startAngle, float sweepAngle)
        {
            Geoms.Add(new StiPieGaugeGeom(rect, background, borderBrush, borderWidth, startAngle, sweepAngle));
        }

        public void AddGraphicsArcGeometryGaugeGeom(RectangleF rect, StiBrush background, StiBrush borderBrush, float borderWidth, float startAngle, float sweepAngle, float startWidth, float endWidth)
        {
            Geoms.Add(new StiGraphicsArcGeometryGaugeGeom(rect, background, borderBrush, borderWidth, startAngle, sweepAngle, startWidth, endWidth));
        }

        public void AddRadialRangeGaugeGeom(RectangleF rect, StiBrush background, StiBrush borderBrush, float borderWidth, PointF centerPoint,
            float startAngle, float sweepAngle, float radius1, float radius2, float radius3, float radius4)
        {
            Geoms.Add(new StiRadialRangeGaugeGeom(rect, background, borderBrush, borderWidth, centerPoint, startAngle, sweepAngle, radius1, radius2, radius3, radius4));
        }

        public StiGraphicsPathGaugeGeom AddGraphicsPathGaugeGeom(RectangleF rect, PointF startPoint, StiBrush background, StiBrush borderBrush, float borderWidth)
        {
            var geom = new StiGraphicsPathGaugeGeom(rect, startPoint, background, borderBrush, borderWidth);
            Geoms.Add(geom);
            return geom;
        }

        public void AddTextGaugeGeom(string text, Font font, StiBrush foreground, RectangleF rect, StringFormat stringFormat)
        {
            Geoms.Add(new StiTextGaugeGeom(text, font, foreground, rect, stringFormat));
        }

        public void AddPushMatrixGaugeGeom(float angle, PointF centerPoint)
        {
            Geoms.Add(new StiPushMatrixGaugeGeom(angle, centerPoint));
        }

        public void AddPopTransformGaugeGeom()
        {
            Geoms.Add(new StiPopTranformGaugeGeom());
        }
        #endregion

        protected StiGaugeContextPainter(StiGauge gauge, RectangleF rect, float zoom)
        {
            this.Gauge = gauge;
            this.Rect = rect;
            this.Zoom = zoom;
        }
    }
}
