using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Draws the line of a line series through its points (straight, a smooth curve of the given tension, or
    /// steps) and, for an area series, the room between the line and its base points filled.
    /// </summary>
    public class StiLineSeriesGeom : StiCellGeom
    {
        #region Properties
        public StiAreaGeom AreaGeom { get; }

        public StiBaseLineSeries Series { get; }

        public List<PointF> Points { get; }

        public List<PointF> BasePoints { get; }

        public float? Tension { get; }

        public bool Stepped { get; }

        public StiBrush Fill { get; }

        public bool DrawLine { get; }
        #endregion

        #region Methods
        public override void Draw(StiContext context)
        {
            context.PushSmoothingModeToAntiAlias();

            var line = GetPath(Points);
            if (Fill != null && Points.Count > 1)
            {
                var area = new List<StiSegmentGeom>(line);
                var back = GetPath(Enumerable.Reverse(BasePoints).ToList());
                area.Add(new StiLineSegmentGeom(Points.Last(), BasePoints.Last()));
                area.AddRange(back);
                area.Add(new StiLineSegmentGeom(BasePoints.First(), Points.First()));
                context.FillPath(Fill, area, AreaGeom.ClientRectangle, this);
            }

            if (DrawLine && Points.Count > 1 && Series.LineStyle != StiPenStyle.None)
            {
                var pen = new StiPenGeom(Series.LineColor, Series.LineWidth) { PenStyle = Series.LineStyle };
                context.DrawPath(pen, line, AreaGeom.ClientRectangle);
            }

            context.PopSmoothingMode();
        }

        private List<StiSegmentGeom> GetPath(List<PointF> points)
        {
            var path = new List<StiSegmentGeom>();
            for (var index = 0; index < points.Count - 1; index++)
            {
                var p1 = points[index];
                var p2 = points[index + 1];
                if (Stepped)
                {
                    path.Add(new StiLineSegmentGeom(p1.X, p1.Y, p2.X, p1.Y));
                    path.Add(new StiLineSegmentGeom(p2.X, p1.Y, p2.X, p2.Y));
                }
                else if (Tension != null)
                {
                    var p0 = index > 0 ? points[index - 1] : p1;
                    var p3 = index + 2 < points.Count ? points[index + 2] : p2;
                    var t = Tension.Value / 3;
                    var c1 = new PointF(p1.X + (p2.X - p0.X) * t, p1.Y + (p2.Y - p0.Y) * t);
                    var c2 = new PointF(p2.X - (p3.X - p1.X) * t, p2.Y - (p3.Y - p1.Y) * t);
                    path.Add(new StiBezierSegmentGeom(p1, c1, c2, p2));
                }
                else
                    path.Add(new StiLineSegmentGeom(p1, p2));
            }
            return path;
        }
        #endregion

        public StiLineSeriesGeom(StiAreaGeom areaGeom, StiBaseLineSeries series, List<PointF> points, List<PointF> basePoints,
            float? tension, bool stepped, StiBrush fill, bool drawLine)
            : base(areaGeom.ClientRectangle)
        {
            this.AreaGeom = areaGeom;
            this.Series = series;
            this.Points = points;
            this.BasePoints = basePoints;
            this.Tension = tension;
            this.Stepped = stepped;
            this.Fill = fill;
            this.DrawLine = drawLine;
        }
    }
}
