/*
 * Paints an octagon with cut corners into a WPF DrawingContext. The bevel comes from the octagon
 * shape type: it is converted with the report unit's ConvertToHInches when the shape has a report,
 * or taken as fractions of the rectangle when AutoSize is on. It is then capped at half the side,
 * rounded to two decimals and floored at 0.01 before the eight vertices are built. Filling with
 * FillGeometry comes before stroking each edge with StiWpfDrawing.DrawLine.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.ShapeTypes;
using System;
using System.Windows;
using System.Windows.Media;
using Brush = System.Windows.Media.Brush;

namespace Stimulsoft.Report.Painters
{
    public class StiOctagonWpfShapeTypePainter : StiWpfShapeTypePainter
    {
        #region Methods

        public override void Paint(object context, StiShape shape, StiShapeTypeService shapeType, System.Drawing.RectangleF rect, float zoom)
        {
            // Any context other than DrawingContext throws before any drawing.
            if (!(context is DrawingContext))
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            var g = context as DrawingContext;
            // shapeType must be an StiOctagonShapeType; otherwise the as-cast gives null and
            // reading Bevel throws.
            var octagonShapeType = shapeType as StiOctagonShapeType;
            // Without a report the Bevel value is used as it stands, and both axes start from the
            // same value.
            var bevelx = shape.Report != null ? (float)shape.Report.Unit.ConvertToHInches(octagonShapeType.Bevel) : octagonShapeType.Bevel;
            var bevely = bevelx;

            // AutoSize replaces the set bevel with a fixed fraction of each side, so the two axes
            // can differ; e.g. a 100 by 50 rect gives about 29.3 and 14.6.
            if (octagonShapeType.AutoSize)
            {
                bevelx = rect.Width/3.4133961f;
                bevely = rect.Height/3.4133961f;
            }

            // Capping at half the side keeps opposite cuts from crossing; e.g. a bevel of 40 on a
            // 60-wide rect becomes 30, so pt1 and pt2 meet.
            if (bevelx > rect.Width / 2f)
                bevelx = rect.Width / 2f;

            if (bevely > rect.Height / 2f)
                bevely = rect.Height / 2f;

            var wpfRect = GetRect(shape, rect);
            var brush = shape.Brush.ToWpfBrush();
            var pen = new Pen(shape.BorderColor.ToWpfBrush(), shape.Size)
            {
                DashStyle = Wpf.StiPenHelper.GetPenStyle(shape.Style)
            };

            // Fix for incorrect rendering on High-DPI screens
            bevelx = (float)Math.Round(bevelx, 2);
            bevely = (float)Math.Round(bevely, 2);

            // After rounding, any bevel below 0.01, zero or negative included, is raised to 0.01,
            // so each corner keeps a tiny cut.
            if (bevelx < 0.01)
                bevelx = 0.01f;

            if (bevely < 0.01)
                bevely = 0.01f;

            // Vertices run clockwise from the left end of the top edge. No vertex repeats the
            // start, so the outline's last DrawLine goes from pt8 back to pt1.
            var pt1 = new Point(wpfRect.X + bevelx, wpfRect.Y);
            var pt2 = new Point(wpfRect.Right - bevelx, wpfRect.Y);
            var pt3 = new Point(wpfRect.Right, wpfRect.Y + bevely);
            var pt4 = new Point(wpfRect.Right, wpfRect.Bottom - bevely);
            var pt5 = new Point(wpfRect.Right - bevelx, wpfRect.Bottom);
            var pt6 = new Point(wpfRect.X + bevelx, wpfRect.Bottom);
            var pt7 = new Point(wpfRect.X, wpfRect.Bottom - bevely);
            var pt8 = new Point(wpfRect.X, wpfRect.Y + bevely);

            // The fill is drawn first so the border strokes stay on top; a null brush skips the
            // fill.
            if (brush != null)
            {
                var figure = new PathFigure
                {
                    StartPoint = pt1
                };
                figure.Segments.Add(new LineSegment(pt2, true));
                figure.Segments.Add(new LineSegment(pt3, true));
                figure.Segments.Add(new LineSegment(pt4, true));
                figure.Segments.Add(new LineSegment(pt5, true));
                figure.Segments.Add(new LineSegment(pt6, true));
                figure.Segments.Add(new LineSegment(pt7, true));
                figure.Segments.Add(new LineSegment(pt8, true));

                FillGeometry(g, figure, brush);
            }

            if (shape.Style != StiPenStyle.None)
            {
                StiWpfDrawing.DrawLine(g, pen, pt1, pt2);
                StiWpfDrawing.DrawLine(g, pen, pt2, pt3);
                StiWpfDrawing.DrawLine(g, pen, pt3, pt4);
                StiWpfDrawing.DrawLine(g, pen, pt4, pt5);
                StiWpfDrawing.DrawLine(g, pen, pt5, pt6);
                StiWpfDrawing.DrawLine(g, pen, pt6, pt7);
                StiWpfDrawing.DrawLine(g, pen, pt7, pt8);
                StiWpfDrawing.DrawLine(g, pen, pt8, pt1);
            }
        }

        #endregion
    }
}
