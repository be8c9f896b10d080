using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Base of the Gdi painters of the report components: it draws what all components share, the
    /// border with its shadow and the designer's corner markers.
    /// </summary>
    public class StiComponentGdiPainter : StiGdiPainter
    {
        #region Methods.Border
        /// <summary>
        /// Paints the border of the component around the rectangle at the page zoom, both in the
        /// formatting pass and in the pass of the topmost borders.
        /// </summary>
        public void PaintBorder(StiComponent component, Graphics g, RectangleD rect)
        {
            var zoom = component.Page != null ? (float)component.Page.Zoom : 1f;
            PaintBorder(component, g, rect.ToRectangleF(), zoom, true, true);
        }

        /// <summary>
        /// Paints the border of the component around the rectangle. The shadow is drawn in the
        /// formatting pass; the sides of a topmost border are drawn in the pass of the topmost
        /// borders (drawBorderSides), the sides of other borders in the formatting pass.
        /// </summary>
        public virtual void PaintBorder(StiComponent component, Graphics g, RectangleF rect, float zoom, bool drawBorderFormatting, bool drawBorderSides)
        {
            var border = (component as IStiBorder)?.Border;
            if (border == null || rect.Width <= 0 || rect.Height <= 0)
                return;

            if (drawBorderFormatting && border.DropShadow)
                PaintShadow(g, border, rect, zoom);

            bool drawSides = border.Topmost ? drawBorderSides : drawBorderFormatting;
            if (!drawSides)
                return;

            var advanced = border as StiAdvancedBorder;
            if (advanced != null)
            {
                PaintSide(g, advanced.TopSide.Color, advanced.TopSide.Size, advanced.TopSide.Style, zoom, rect.Left, rect.Top, rect.Right, rect.Top, false);
                PaintSide(g, advanced.BottomSide.Color, advanced.BottomSide.Size, advanced.BottomSide.Style, zoom, rect.Left, rect.Bottom, rect.Right, rect.Bottom, false);
                PaintSide(g, advanced.LeftSide.Color, advanced.LeftSide.Size, advanced.LeftSide.Style, zoom, rect.Left, rect.Top, rect.Left, rect.Bottom, true);
                PaintSide(g, advanced.RightSide.Color, advanced.RightSide.Size, advanced.RightSide.Style, zoom, rect.Right, rect.Top, rect.Right, rect.Bottom, true);
                return;
            }

            if (border.Side == StiBorderSides.None || border.Style == StiPenStyle.None)
                return;

            if (border.IsTopBorderSidePresent)
                PaintSide(g, border.Color, border.Size, border.Style, zoom, rect.Left, rect.Top, rect.Right, rect.Top, false);

            if (border.IsBottomBorderSidePresent)
                PaintSide(g, border.Color, border.Size, border.Style, zoom, rect.Left, rect.Bottom, rect.Right, rect.Bottom, false);

            if (border.IsLeftBorderSidePresent)
                PaintSide(g, border.Color, border.Size, border.Style, zoom, rect.Left, rect.Top, rect.Left, rect.Bottom, true);

            if (border.IsRightBorderSidePresent)
                PaintSide(g, border.Color, border.Size, border.Style, zoom, rect.Right, rect.Top, rect.Right, rect.Bottom, true);
        }

        /// <summary>
        /// Draws one side; a double side is two thin lines, one on each side of the border line.
        /// </summary>
        private static void PaintSide(Graphics g, Color color, double size, StiPenStyle style, float zoom,
            float x1, float y1, float x2, float y2, bool vertical)
        {
            if (style == StiPenStyle.None || color.A == 0)
                return;

            if (style == StiPenStyle.Double)
            {
                float offset = Math.Max(1f, zoom);
                using (var pen = new Pen(color, 1f))
                {
                    if (vertical)
                    {
                        g.DrawLine(pen, x1 - offset, y1 - offset, x2 - offset, y2 + offset);
                        g.DrawLine(pen, x1 + offset, y1 + offset, x2 + offset, y2 - offset);
                    }
                    else
                    {
                        g.DrawLine(pen, x1 - offset, y1 - offset, x2 + offset, y2 - offset);
                        g.DrawLine(pen, x1 + offset, y1 + offset, x2 - offset, y2 + offset);
                    }
                }
                return;
            }

            using (var pen = new Pen(color, (float)(size * zoom)))
            {
                pen.DashStyle = StiPenUtils.GetPenStyle(style);
                pen.StartCap = LineCap.Square;
                pen.EndCap = LineCap.Square;
                g.DrawLine(pen, x1, y1, x2, y2);
            }
        }

        /// <summary>
        /// Draws the shadow as two strips along the right and bottom edges, outside the rectangle.
        /// </summary>
        private static void PaintShadow(Graphics g, StiBorder border, RectangleF rect, float zoom)
        {
            float size = (float)(border.ShadowSize * zoom);
            if (size <= 0)
                return;

            var right = new RectangleD(rect.Right, rect.Top + size, size, rect.Height);
            var bottom = new RectangleD(rect.Left + size, rect.Bottom, rect.Width - size, size);

            StiDrawing.FillRectangle(g, border.ShadowBrush, right);
            StiDrawing.FillRectangle(g, border.ShadowBrush, bottom);
        }
        #endregion

        #region Methods.Designer
        /// <summary>
        /// Paints the markers that show the bounds of the component in the designer, as the designer's
        /// MarkersStyle asks: the corners or a dashed rectangle.
        /// </summary>
        public virtual void PaintMarkers(StiComponent component, Graphics g, RectangleD rect)
        {
            if (!component.IsDesigning || rect.Width <= 0 || rect.Height <= 0)
                return;

            var info = component.Report.Info;
            if (info.MarkersStyle == StiMarkersStyle.None || (info.IsComponentsMoving && !info.DrawMarkersWhenMoving))
                return;

            if (info.MarkersStyle == StiMarkersStyle.DashedRectangle)
            {
                using (var pen = new Pen(Color.DimGray) { DashStyle = DashStyle.Dash })
                    g.DrawRectangle(pen, (float)rect.X, (float)rect.Y, (float)rect.Width, (float)rect.Height);
                return;
            }

            float x = (float)rect.X;
            float y = (float)rect.Y;
            float right = (float)rect.Right;
            float bottom = (float)rect.Bottom;
            float size = (float)Math.Min(5, Math.Min(rect.Width, rect.Height) / 2);

            using (var pen = new Pen(Color.DimGray))
            {
                g.DrawLines(pen, new[] { new PointF(x, y + size), new PointF(x, y), new PointF(x + size, y) });
                g.DrawLines(pen, new[] { new PointF(right - size, y), new PointF(right, y), new PointF(right, y + size) });
                g.DrawLines(pen, new[] { new PointF(x, bottom - size), new PointF(x, bottom), new PointF(x + size, bottom) });
                g.DrawLines(pen, new[] { new PointF(right - size, bottom), new PointF(right, bottom), new PointF(right, bottom - size) });
            }
        }

        /// <summary>
        /// Paints the quick buttons of the component. They belong to the designer, whose painters
        /// draw them; the engine draws none.
        /// </summary>
        public virtual void PaintQuickButtons(StiComponent component, Graphics g)
        {
        }

        /// <summary>
        /// Paints the mark of the component's events. It belongs to the designer, whose painters
        /// draw it; the engine draws none.
        /// </summary>
        public virtual void PaintEvents(StiComponent component, Graphics g, RectangleD rect)
        {
        }
                /// <summary>
        /// Draws the turning arc of a component that waits for its data in the middle of the rectangle: a quarter of a
        /// circle from the angle given, three quarters once the wait has lasted long.
        /// </summary>
        public static void PaintProgress(Graphics g, RectangleD rect, Stimulsoft.Base.Helpers.StiProgressStatus status, float angle)
        {
            var size = Math.Min(rect.Width, rect.Height);
            if (size <= 4) return;

            var radius = (float)(size / 4);
            var sweep = status == Stimulsoft.Base.Helpers.StiProgressStatus.Long ? 270f : 90f;
            var x = (float)(rect.X + rect.Width / 2) - radius;
            var y = (float)(rect.Y + rect.Height / 2) - radius;

            using (var pen = new Pen(Color.FromArgb(0x19, 0x47, 0x8a), (float)Math.Max(2, size / 25)))
                g.DrawArc(pen, x, y, radius * 2, radius * 2, angle, sweep);
        }
        #endregion
    }
}
