/*
 * Implements the backend-neutral chart drawing API on top of GDI+ by unwrapping the context as a
 * Graphics and forwarding each call to it or to shared text, shadow and brush helpers. Each
 * override casts the context with 'as', so a context that is not a Graphics surfaces as a null
 * reference error on first use. Report brushes are turned into GDI+ brushes per call, sized to the
 * area being drawn, and disposed as soon as the call finishes. One shared instance is handed out
 * through GetInstance, which the base class factory calls for any Graphics context.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Holds no per-drawing state of its own; all state lives in the Graphics passed in, which is
    /// why a single shared instance can serve every caller.
    /// </summary>
    public class StiGdiChartElements : StiChartElements
    {
        #region StiChartElements.override

        /// <summary>
        /// Lazily filled by GetInstance; because the field is public and writable, an instance
        /// assigned here from outside is what GetInstance will return.
        /// </summary>
        public static StiGdiChartElements Instance = null;

        /// <summary>
        /// Plain GDI+ measurement with no width limit, so the text is measured as if it could run
        /// on one unbroken line.
        /// </summary>
        public override SizeF MeasureString(object context, string text, Font font)
        {
            Graphics g = context as Graphics;
            return g.MeasureString(text, font);
        }

        /// <summary>
        /// The width caps the layout so the returned height grows as the text wraps under the given
        /// format.
        /// </summary>
        public override SizeF MeasureString(object context, string text, Font font, int width, StringFormat sf)
        {
            Graphics g = context as Graphics;
            return g.MeasureString(text, font, width, sf);
        }

        /// <summary>
        /// The report brush is converted against the target rectangle, giving the GDI+ brush the
        /// same bounds as the text box, and the converted brush is disposed once the text is drawn.
        /// </summary>
        public override void DrawString(object context, string text, Font font, StiBrush brush, Rectangle rect, StringFormat sf)
        {
            Graphics g = context as Graphics;
            using (Brush brush2 = StiBrush.GetBrush(brush, rect))
            {
                g.DrawString(text, font, brush2, rect, sf);
            }
        }

        public override void DrawString(object context, string text, Font font, StiBrush brush, RectangleF rect, StringFormat sf)
        {
            Graphics g = context as Graphics;
            using (Brush brush2 = StiBrush.GetBrush(brush, rect))
            {
                g.DrawString(text, font, brush2, rect, sf);
            }
        }

        /// <summary>
        /// Delegates to the rotated-text helper with the rotation mode fixed at CenterCenter.
        /// </summary>
        public override RectangleF MeasureRotatedString(object context, string text, Font font, RectangleF rect, StringFormat sf, float angle)
        {
            Graphics g = context as Graphics;
            return StiRotatedTextDrawing.MeasureString(g, text, font, rect, sf, StiRotationMode.CenterCenter, angle);
        }

        public override RectangleF MeasureRotatedString(object context, string text, Font font, RectangleF rect, StringFormat sf, StiRotationMode mode, float angle)
        {
            Graphics g = context as Graphics;
            return StiRotatedTextDrawing.MeasureString(g, text, font, rect, sf, mode, angle);
        }

        /// <summary>
        /// Point-based measuring: the text is placed relative to a point rather than fitted into a
        /// box, and maximalWidth limits how wide it may grow before wrapping.
        /// </summary>
        public override RectangleF MeasureRotatedString(object context, string text, Font font, PointF point, StringFormat sf, StiRotationMode mode, float angle, int maximalWidth)
        {
            Graphics g = context as Graphics;
            return StiRotatedTextDrawing.MeasureString(g, text, font, point, sf, mode, angle, maximalWidth);
        }

        public override RectangleF MeasureRotatedString(object context, string text, Font font, PointF point, StringFormat sf, StiRotationMode mode, float angle)
        {
            Graphics g = context as Graphics;
            return StiRotatedTextDrawing.MeasureString(g, text, font, point, sf, mode, angle);
        }

        /// <summary>
        /// Only unwraps the Graphics; how the shadow is rendered is decided entirely by the given
        /// shadow graphics object.
        /// </summary>
        public override void DrawShadow(object context, StiShadowGraphics sg, RectangleF rect, float radius)
        {
            Graphics g = context as Graphics;
            sg.DrawShadow(g, rect, radius);                        
        }

        public override void DrawRotatedString(object context, string text, Font font, StiBrush brush, Rectangle rect, StringFormat sf, float angle, bool antialiasing)
        {
            Graphics g = context as Graphics;
            using (Brush brush2 = StiBrush.GetBrush(brush, rect))
            {
                StiRotatedTextDrawing.DrawString(g, text, font, brush2, rect, sf, angle, antialiasing);
            }
        }

        public override void DrawRotatedString(object context, string text, Font font, StiBrush brush, RectangleF rect, StringFormat sf, float angle, bool antialiasing)
        {
            Graphics g = context as Graphics;
            using (Brush brush2 = StiBrush.GetBrush(brush, rect))
            {
                StiRotatedTextDrawing.DrawString(g, text, font, brush2, rect, sf, angle, antialiasing);
            }
        }

        /// <summary>
        /// With only an anchor point there is no area to size the brush to, so an empty rectangle
        /// is passed when converting it.
        /// </summary>
        public override void DrawRotatedString(object context, string text, Font font, StiBrush brush, PointF pos, StringFormat sf, StiRotationMode mode, float angle, bool antialiasing)
        {
            Graphics g = context as Graphics;
            using (Brush brush2 = StiBrush.GetBrush(brush, RectangleD.Empty))
            {
                StiRotatedTextDrawing.DrawString(g, text, font, brush2, pos, sf, mode, angle, antialiasing);
            }
        }

        public override void DrawRotatedString(object context, string text, Font font, StiBrush brush, Rectangle rect, StringFormat sf, StiRotationMode mode, float angle, bool antialiasing)
        {
            Graphics g = context as Graphics;
            using (Brush brush2 = StiBrush.GetBrush(brush, rect))
            {
                StiRotatedTextDrawing.DrawString(g, text, font, brush2, rect, sf, mode, angle, antialiasing);
            }
        }

        public override void DrawRotatedString(object context, string text, Font font, StiBrush brush, Rectangle rect, StringFormat sf, StiRotationMode mode, float angle, bool antialiasing, int maximalWidth)
        {
            Graphics g = context as Graphics;
            using (Brush brush2 = StiBrush.GetBrush(brush, rect))
            {
                StiRotatedTextDrawing.DrawString(g, text, font, brush2, rect, sf, mode, angle, antialiasing, maximalWidth);
            }
        }

        public override void DrawRotatedString(object context, string text, Font font, StiBrush brush, RectangleF rect, StringFormat sf, StiRotationMode mode, float angle, bool antialiasing, int maximalWidth)
        {
            Graphics g = context as Graphics;
            using (Brush brush2 = StiBrush.GetBrush(brush, rect))
            {
                StiRotatedTextDrawing.DrawString(g, text, font, brush2, rect, sf, mode, angle, antialiasing, maximalWidth);
            }
        }

        public override void DrawRotatedString(object context, string text, Font font, StiBrush brush, RectangleF rect, StringFormat sf, StiRotationMode mode, float angle, bool antialiasing)
        {
            Graphics g = context as Graphics;
            using (Brush brush2 = StiBrush.GetBrush(brush, rect))
            {
                StiRotatedTextDrawing.DrawString(g, text, font, brush2, rect, sf, mode, angle, antialiasing);
            }
        }

        public override void DrawRotatedString(object context, string text, Font font, StiBrush brush, PointF pos, StringFormat sf, StiRotationMode mode, float angle, bool antialiasing, int maximalWidth)
        {
            Graphics g = context as Graphics;
            using (Brush brush2 = StiBrush.GetBrush(brush, RectangleD.Empty))
            {
                StiRotatedTextDrawing.DrawString(g, text, font, brush2, pos, sf, mode, angle, antialiasing, maximalWidth);
            }
        }

        /// <summary>
        /// Forwards to the shared cached shadow painter; the sides argument selects which edges
        /// receive a shadow and isPrinting is passed straight through.
        /// </summary>
        public override void DrawCachedShadow(object context, Rectangle rect, StiShadowSides sides, bool isPrinting)
        {
            Graphics g = context as Graphics;
            StiShadow.DrawCachedShadow(g, rect, sides, isPrinting);
        }

        public override void DrawCachedShadow(object context, RectangleF rect, StiShadowSides sides, bool isPrinting)
        {
            Graphics g = context as Graphics;
            StiShadow.DrawCachedShadow(g, rect, sides, isPrinting);
        }

        /// <summary>
        /// Leaves the Graphics clip unchanged and returns null as the token for PopClip.
        /// </summary>
        public override object PushClip(object context, Rectangle rect)
        {
            return null;
        }

        public override object PushClip(object context, RectangleF rect)
        {
            return null;
        }

        /// <summary>
        /// Accepts the token from PushClip and does nothing with it.
        /// </summary>
        public override void PopClip(object context, object value)
        {
        }

        /// <summary>
        /// Adds (x, y) to the current transform of the Graphics.
        /// </summary>
        public override void PushTranslateTransform(object context, float x, float y)
        {
            Graphics g = context as Graphics;
            g.TranslateTransform(x, y);
        }

        /// <summary>
        /// Applies (x, y) as another translation, not a reversal; popping with (-10, -20) after
        /// pushing (10, 20) brings the origin back.
        /// </summary>
        public override void PopTranslateTransform(object context, float x, float y)
        {
            Graphics g = context as Graphics;
            g.TranslateTransform(x, y);
        }

        /// <summary>
        /// Rotates the current transform by angle degrees about the current origin.
        /// </summary>
        public override void PushRotateTransform(object context, float angle)
        {
            Graphics g = context as Graphics;
            g.RotateTransform(angle);
        }

        /// <summary>
        /// Applies another rotation of the given angle, so the caller passes the negated push angle
        /// to restore the previous orientation.
        /// </summary>
        public override void PopRotateTransform(object context, float angle)
        {
            Graphics g = context as Graphics;
            g.RotateTransform(angle);
        }

        public override void DrawLine(object context, Pen pen, float x1, float y1, float x2, float y2)
        {
            Graphics g = context as Graphics;
            g.DrawLine(pen, x1, y1, x2, y2);
        }

        /// <summary>
        /// Sanitizes the points before drawing: any NaN coordinate becomes 0, so a point of (NaN,
        /// 5) is drawn at (0, 5).
        /// </summary>
        public override void DrawLines(object context, Pen pen, PointF[] points)
        {
            Graphics g = context as Graphics;
            for (int index = 0; index < points.Length; index++)
            {
                // PointF is a struct, so the cleaned copy is written back by index; this means the
                // caller's own array is changed as well.
                PointF p = points[index];
                if (double.IsNaN(p.X)) p.X = 0;
                if (double.IsNaN(p.Y)) p.Y = 0;
                points[index] = p;
            }
            g.DrawLines(pen, points);
        }

        public override void DrawRectangle(object context, Pen pen, Rectangle rect)
        {
            Graphics g = context as Graphics;
            g.DrawRectangle(pen, rect);
        }

        public override void DrawRectangle(object context, Pen pen, int x, int y, int width, int height)
        {
            Graphics g = context as Graphics;
            g.DrawRectangle(pen, x, y, width, height);
        }

        public override void DrawRectangle(object context, Pen pen, float x, float y, float width, float height)
        {
            Graphics g = context as Graphics;
            g.DrawRectangle(pen, x, y, width, height);
        }

        public override void DrawEllipse(object context, Pen pen, float x, float y, float width, float height)
        {
            Graphics g = context as Graphics;
            g.DrawEllipse(pen, x, y, width, height);
        }

        public override void DrawEllipse(object context, Pen pen, RectangleF rect)
        {
            Graphics g = context as Graphics;
            g.DrawEllipse(pen, rect);
        }

        /// <summary>
        /// The four values are packed into one rectangle so the brush and the ellipse share the
        /// same bounds.
        /// </summary>
        public override void FillEllipse(object context, StiBrush brush, float x, float y, float width, float height)
        {
            Graphics g = context as Graphics;

            RectangleF rect = new RectangleF(x, y, width, height);
            using (Brush brush2 = StiBrush.GetBrush(brush, rect))
            {
                g.FillEllipse(brush2, rect);
            }
        }

        public override void FillEllipse(object context, StiBrush brush, RectangleF rect)
        {
            Graphics g = context as Graphics;
            using (Brush brush2 = StiBrush.GetBrush(brush, rect))
            {
                g.FillEllipse(brush2, rect);
            }
        }

        public override void DrawPath(object context, Pen pen, GraphicsPath path)
        {
            Graphics g = context as Graphics;
            g.DrawPath(pen, path);
        }

        /// <summary>
        /// The rectangle only sizes the brush; the filled shape comes from the path, so a rectangle
        /// smaller than the path's bounds changes how the brush spreads, not what gets filled.
        /// </summary>
        public override void FillPath(object context, StiBrush brush, GraphicsPath path, RectangleF rect)
        {
            Graphics g = context as Graphics;
            using (Brush brush2 = StiBrush.GetBrush(brush, rect))
            {
                g.FillPath(brush2, path);
            }
        }

        public override void DrawCurve(object context, Pen pen, PointF[] points, float tension)
        {
            Graphics g = context as Graphics;
            g.DrawCurve(pen, points, tension);
        }

        public override void FillRectangle(object context, StiBrush brush, Rectangle rect)
        {
            Graphics g = context as Graphics;
            using (Brush brush2 = StiBrush.GetBrush(brush, rect))
            {
                g.FillRectangle(brush2, rect);
            }
        }

        public override void FillRectangle(object context, StiBrush brush, RectangleF rect)
        {
            Graphics g = context as Graphics;
            using (Brush brush2 = StiBrush.GetBrush(brush, rect))
            {
                g.FillRectangle(brush2, rect);
            }
        }

        /// <summary>
        /// Integer coordinates are widened to a float rectangle so the brush and the fill use the
        /// same bounds.
        /// </summary>
        public override void FillRectangle(object context, StiBrush brush, int x, int y, int width, int height)
        {
            Graphics g = context as Graphics;

            RectangleF rect = new RectangleF(x, y, width, height);
            using (Brush brush2 = StiBrush.GetBrush(brush, rect))
            {
                g.FillRectangle(brush2, rect);
            }
        }

        /// <summary>
        /// Returns the GraphicsState from Save, which RestoreState expects back unchanged.
        /// </summary>
        public override object SaveState(object context)
        {
            Graphics g = context as Graphics;
            return g.Save();
        }

        /// <summary>
        /// The cast throws if the value did not come from SaveState.
        /// </summary>
        public override void RestoreState(object context, object value)
        {
            Graphics g = context as Graphics;
            g.Restore((GraphicsState)value);
        }

        /// <summary>
        /// Returns the current transform matrix as an object for RestoreTransform to assign back
        /// later.
        /// </summary>
        public override object SaveTransform(object context)
        {
            Graphics g = context as Graphics;
            return g.Transform;
        }

        /// <summary>
        /// Assigns the saved value back as the transform; a value that is not a Matrix becomes null
        /// through the 'as' cast before it is assigned.
        /// </summary>
        public override void RestoreTransform(object context, object value)
        {
            Graphics g = context as Graphics;
            g.Transform = value as Matrix;
        }

        public override void ResetClip(object context)
        {
            Graphics g = context as Graphics;
            g.ResetClip();
        }

        /// <summary>
        /// The SmoothingMode enum comes back boxed so callers can hold it without referencing GDI+
        /// types.
        /// </summary>
        public override object GetSmoothingMode(object context)
        {
            Graphics g = context as Graphics;
            return g.SmoothingMode;
        }

        /// <summary>
        /// Unboxes the value, so it must be a boxed SmoothingMode, typically one returned by
        /// GetSmoothingMode; anything else throws an invalid cast error.
        /// </summary>
        public override void SetSmoothingMode(object context, object value)
        {
            Graphics g = context as Graphics;
            g.SmoothingMode = (SmoothingMode)value;
        }

        public override void SetSmoothingModeToAntiAlias(object context)
        {
            Graphics g = context as Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
        }

        public override void SetSmoothingModeToDefault(object context)
        {
            Graphics g = context as Graphics;
            g.SmoothingMode = SmoothingMode.Default;
        }

        public override object GetTextRenderingHint(object context)
        {
            Graphics g = context as Graphics;
            return g.TextRenderingHint;
        }

        /// <summary>
        /// The value must be a boxed TextRenderingHint, as returned by GetTextRenderingHint.
        /// </summary>
        public override void SetTextRenderingHint(object context, object value)
        {
            Graphics g = context as Graphics;
            g.TextRenderingHint = (System.Drawing.Text.TextRenderingHint)value;
        }

        public override void SetTextRenderingHintToAntiAlias(object context)
        {
            Graphics g = context as Graphics;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
        }
        #endregion

        #region Methods.static        
        /// <summary>
        /// Creates the shared instance on first call and returns that same object on every later
        /// call.
        /// </summary>
        public static StiGdiChartElements GetInstance()
        {
            if (Instance == null) Instance = new StiGdiChartElements();
            return Instance;
        }
        #endregion
    }
}
