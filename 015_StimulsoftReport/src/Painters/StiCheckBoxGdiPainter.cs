using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Gdi painter of the check box: the brush, the mark of the checked or unchecked state and the
    /// border. A mark is filled with the text brush and outlined with the contour color.
    /// </summary>
    public class StiCheckBoxGdiPainter : StiComponentGdiPainter
    {
        #region Fields
        // The marks in a unit square: a tick, and a cross of two bars.
        private static readonly PointF[] checkPoints =
        {
            new PointF(0.10f, 0.55f), new PointF(0.22f, 0.43f), new PointF(0.40f, 0.61f),
            new PointF(0.78f, 0.20f), new PointF(0.90f, 0.32f), new PointF(0.40f, 0.85f)
        };

        private static readonly PointF[] crossPoints =
        {
            new PointF(0.15f, 0.25f), new PointF(0.25f, 0.15f), new PointF(0.50f, 0.40f),
            new PointF(0.75f, 0.15f), new PointF(0.85f, 0.25f), new PointF(0.60f, 0.50f),
            new PointF(0.85f, 0.75f), new PointF(0.75f, 0.85f), new PointF(0.50f, 0.60f),
            new PointF(0.25f, 0.85f), new PointF(0.15f, 0.75f), new PointF(0.40f, 0.50f)
        };
        #endregion

        #region Methods
        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            if (!(e.Context is Graphics))
                throw new Exception("StiGdiPainter can work only with System.Drawing.Graphics context!");

            var checkBox = (StiCheckBox)component;

            // A pass that only draws topmost borders skips components whose border is not topmost.
            if (!e.DrawBorderFormatting && e.DrawTopmostBorderSides && (checkBox.Border == null || !checkBox.Border.Topmost))
                return;

            if (e.DrawBorderFormatting)
                checkBox.InvokePainting(checkBox, e);

            if (!e.Cancel && (checkBox.Enabled || checkBox.IsDesigning))
            {
                var g = e.Graphics;
                var rect = checkBox.GetPaintRectangle();

                if (rect.Width > 0 && rect.Height > 0 && (e.ClipRectangle.IsEmpty || rect.IntersectsWith(e.ClipRectangle)))
                {
                    float zoom = checkBox.Page != null ? (float)checkBox.Page.Zoom : 1f;

                    if (e.DrawBorderFormatting)
                    {
                        StiDrawing.FillRectangle(g, checkBox.Brush, rect);
                        PaintCheck(checkBox, g, rect.ToRectangleF(), zoom);
                        PaintMarkers(checkBox, g, rect);
                    }

                    PaintBorder(checkBox, g, rect.ToRectangleF(), zoom, e.DrawBorderFormatting, e.DrawTopmostBorderSides);
                }
            }

            e.Cancel = false;
            if (e.DrawBorderFormatting)
                checkBox.InvokePainted(checkBox, e);
        }

        /// <summary>
        /// Draws the mark of the state of the check box; the designer shows the mark of the checked
        /// state (the page designer shows the real state).
        /// </summary>
        public static void PaintCheck(StiCheckBox checkBox, Graphics g, RectangleF rect, float zoom)
        {
            bool isChecked = true;
            bool isUnchecked = false;

            if (!checkBox.IsDesigning || (checkBox.Report != null && checkBox.Report.IsPageDesigner))
            {
                isChecked = checkBox.IsChecked();
                isUnchecked = checkBox.IsUnchecked();
            }

            if (isChecked || isUnchecked)
                DrawCheckStyle(g, rect, isChecked ? checkBox.CheckStyleForTrue : checkBox.CheckStyleForFalse, checkBox, zoom);
        }

        /// <summary>
        /// Draws the mark of the style in the square centred in the rectangle.
        /// </summary>
        public static void DrawCheckStyle(Graphics g, RectangleF rect, StiCheckStyle checkStyle, StiCheckBox checkBox, float zoom)
        {
            if (checkStyle == StiCheckStyle.None)
                return;

            float size = Math.Min(rect.Width, rect.Height);
            var square = new RectangleF(rect.X + (rect.Width - size) / 2, rect.Y + (rect.Height - size) / 2, size, size);

            var state = g.Save();
            g.SetClip(rect, CombineMode.Intersect);
            g.SmoothingMode = SmoothingMode.AntiAlias;

            using (var path = new GraphicsPath())
            using (var contour = new Pen(checkBox.ContourColor, (float)Math.Max(0.5, checkBox.Size * zoom)))
            using (var brush = StiBrush.GetBrush(checkBox.TextBrush, square))
            {
                var frame = RectangleF.Inflate(square, -size * 0.05f, -size * 0.05f);

                // The frame of the style, and the mark in it.
                switch (checkStyle)
                {
                    case StiCheckStyle.CrossRectangle:
                    case StiCheckStyle.CheckRectangle:
                    case StiCheckStyle.DotRectangle:
                    case StiCheckStyle.NoneRectangle:
                        g.DrawRectangle(contour, frame.X, frame.Y, frame.Width, frame.Height);
                        break;

                    case StiCheckStyle.CrossCircle:
                    case StiCheckStyle.DotCircle:
                    case StiCheckStyle.NoneCircle:
                        g.DrawEllipse(contour, frame);
                        break;
                }

                switch (checkStyle)
                {
                    case StiCheckStyle.Cross:
                        path.AddPolygon(Map(crossPoints, square));
                        break;

                    case StiCheckStyle.Check:
                        path.AddPolygon(Map(checkPoints, square));
                        break;

                    case StiCheckStyle.CrossRectangle:
                    case StiCheckStyle.CrossCircle:
                        path.AddPolygon(Map(crossPoints, RectangleF.Inflate(square, -size * 0.1f, -size * 0.1f)));
                        break;

                    case StiCheckStyle.CheckRectangle:
                        path.AddPolygon(Map(checkPoints, RectangleF.Inflate(square, -size * 0.1f, -size * 0.1f)));
                        break;

                    case StiCheckStyle.DotCircle:
                        path.AddEllipse(RectangleF.Inflate(square, -size * 0.3f, -size * 0.3f));
                        break;

                    case StiCheckStyle.DotRectangle:
                        path.AddRectangle(RectangleF.Inflate(square, -size * 0.3f, -size * 0.3f));
                        break;
                }

                if (path.PointCount > 0)
                {
                    g.FillPath(brush, path);
                    g.DrawPath(contour, path);
                }
            }

            g.Restore(state);
        }

        private static PointF[] Map(PointF[] points, RectangleF rect)
        {
            var result = new PointF[points.Length];
            for (int index = 0; index < points.Length; index++)
                result[index] = new PointF(rect.X + points[index].X * rect.Width, rect.Y + points[index].Y * rect.Height);
            return result;
        }
        #endregion
    }
}
