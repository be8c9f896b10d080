using System.Drawing;
using System.Drawing.Drawing2D;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Draws and fills shapes with colors, creating and releasing the GDI+ pens and brushes itself.
    /// Transparent colors draw nothing.
    /// </summary>
    public static class StiDrawing
    {
        #region Methods.Fill
        public static void FillRectangle(Graphics g, Color color, Rectangle rect)
        {
            FillRectangle(g, color, rect.X, rect.Y, rect.Width, rect.Height);
        }

        public static void FillRectangle(Graphics g, Color color, RectangleF rect)
        {
            FillRectangle(g, color, rect.X, rect.Y, rect.Width, rect.Height);
        }

        public static void FillRectangle(Graphics g, Color color, float x, float y, float width, float height)
        {
            if (color.A == 0)
                return;

            using (var brush = new SolidBrush(color))
                g.FillRectangle(brush, x, y, width, height);
        }

        public static void FillRectangle(Graphics g, Color color, RectangleD rect)
        {
            FillRectangle(g, color, rect.X, rect.Y, rect.Width, rect.Height);
        }

        public static void FillRectangle(Graphics g, Color color, double x, double y, double width, double height)
        {
            FillRectangle(g, color, (float)x, (float)y, (float)width, (float)height);
        }

        public static void FillRectangle(Graphics g, Brush brush, RectangleD rect)
        {
            FillRectangle(g, brush, rect.X, rect.Y, rect.Width, rect.Height);
        }

        public static void FillRectangle(Graphics g, Brush brush, double x, double y, double width, double height)
        {
            g.FillRectangle(brush, (float)x, (float)y, (float)width, (float)height);
        }

        /// <summary>
        /// Fills the rectangle with the report brush, spread over the rectangle; an empty or
        /// transparent brush fills nothing.
        /// </summary>
        public static void FillRectangle(Graphics g, StiBrush brush, RectangleD rect)
        {
            if (StiBrush.IsTransparent(brush))
                return;

            using (var gdiBrush = StiBrush.GetBrush(brush, rect))
                g.FillRectangle(gdiBrush, (float)rect.X, (float)rect.Y, (float)rect.Width, (float)rect.Height);
        }

        public static void FillRectangle(Graphics g, StiBrush brush, RectangleF rect)
        {
            FillRectangle(g, brush, new RectangleD(rect.X, rect.Y, rect.Width, rect.Height));
        }

        public static void FillRectangle(Graphics g, StiBrush brush, double x, double y, double width, double height)
        {
            FillRectangle(g, brush, new RectangleD(x, y, width, height));
        }

        public static void FillPath(Graphics g, Color color, GraphicsPath path)
        {
            if (color.A == 0)
                return;

            using (var brush = new SolidBrush(color))
                g.FillPath(brush, path);
        }

        /// <summary>
        /// Fills the rectangle with the report brush; an empty or transparent brush fills nothing.
        /// </summary>
        public static void FillRectangle(Graphics g, StiBrush brush, Rectangle rect)
        {
            if (StiBrush.IsTransparent(brush))
                return;

            using (var gdiBrush = StiBrush.GetBrush(brush, rect))
                g.FillRectangle(gdiBrush, rect);
        }

        /// <summary>
        /// Fills the path with the report brush, spread over the bounds of the path; an empty or
        /// transparent brush fills nothing.
        /// </summary>
        public static void FillPath(Graphics g, StiBrush brush, GraphicsPath path)
        {
            if (StiBrush.IsTransparent(brush))
                return;

            using (var gdiBrush = StiBrush.GetBrush(brush, path.GetBounds()))
                g.FillPath(gdiBrush, path);
        }

        public static void FillEllipse(Graphics g, Color color, RectangleF rect)
        {
            if (color.A == 0)
                return;

            using (var brush = new SolidBrush(color))
                g.FillEllipse(brush, rect);
        }

        public static void FillEllipse(Graphics g, Brush brush, RectangleF rect)
        {
            g.FillEllipse(brush, rect);
        }

        public static void FillEllipse(Graphics g, Color color, RectangleD rect)
        {
            FillEllipse(g, color, rect.ToRectangleF());
        }

        /// <summary>
        /// Fills the rectangle with rounded corners of the radius, antialiased when asked.
        /// </summary>
        public static void FillRoundedRactangle(Graphics g, RectangleF rect, Color color, float radius, bool antialias)
        {
            if (color.A == 0)
                return;

            var prevMode = g.SmoothingMode;
            if (antialias)
                g.SmoothingMode = SmoothingMode.AntiAlias;

            using (var brush = new SolidBrush(color))
            using (var path = StiRoundedRectangleCreator.Create(rect, radius))
                g.FillPath(brush, path);

            g.SmoothingMode = prevMode;
        }
        #endregion

        #region Methods.Draw
        public static void DrawRectangle(Graphics g, Color color, Rectangle rect)
        {
            DrawRectangle(g, color, rect.X, rect.Y, rect.Width, rect.Height);
        }

        public static void DrawRectangle(Graphics g, Color color, RectangleF rect)
        {
            DrawRectangle(g, color, rect.X, rect.Y, rect.Width, rect.Height);
        }

        public static void DrawRectangle(Graphics g, Color color, float x, float y, float width, float height)
        {
            if (color.A == 0)
                return;

            using (var pen = new Pen(color))
                g.DrawRectangle(pen, x, y, width, height);
        }

        public static void DrawRectangle(Graphics g, Pen pen, Rectangle rect)
        {
            g.DrawRectangle(pen, rect);
        }

        public static void DrawLine(Graphics g, Color color, float x1, float y1, float x2, float y2)
        {
            if (color.A == 0)
                return;

            using (var pen = new Pen(color))
                g.DrawLine(pen, x1, y1, x2, y2);
        }

        public static void DrawLine(Graphics g, Color color, double x1, double y1, double x2, double y2)
        {
            DrawLine(g, color, (float)x1, (float)y1, (float)x2, (float)y2);
        }

        public static void DrawLine(Graphics g, Pen pen, double x1, double y1, double x2, double y2)
        {
            g.DrawLine(pen, (float)x1, (float)y1, (float)x2, (float)y2);
        }

        public static void DrawLine(Graphics g, Color color, PointF pt1, PointF pt2)
        {
            DrawLine(g, color, pt1.X, pt1.Y, pt2.X, pt2.Y);
        }

        public static void DrawPath(Graphics g, Color color, GraphicsPath path, float width)
        {
            if (color.A == 0)
                return;

            using (var pen = new Pen(color, width))
                g.DrawPath(pen, path);
        }

        /// <summary>
        /// Draws the outline of the rectangle with rounded corners of the radius, antialiased when asked.
        /// </summary>
        public static void DrawRoundedRactangle(Graphics g, RectangleF rect, Color color, float radius, bool antialias)
        {
            if (color.A == 0)
                return;

            var prevMode = g.SmoothingMode;
            if (antialias)
                g.SmoothingMode = SmoothingMode.AntiAlias;

            using (var pen = new Pen(color))
            using (var path = StiRoundedRectangleCreator.Create(rect, radius))
                g.DrawPath(pen, path);

            g.SmoothingMode = prevMode;
        }

        public static void DrawString(Graphics g, string text, Font font, Color color, RectangleF rect, StringFormat sf = null)
        {
            if (color.A == 0 || string.IsNullOrEmpty(text))
                return;

            using (var brush = new SolidBrush(color))
            {
                if (sf != null)
                    g.DrawString(text, font, brush, rect, sf);
                else
                    g.DrawString(text, font, brush, rect);
            }
        }
        #endregion
    }
}
