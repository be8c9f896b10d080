/*
 * Adapts the chart painter's drawing calls to WPF by turning GDI+ style arguments (Font,
 * StringFormat, Pen, StiBrush, Rectangle) into WPF text, pen and brush objects. Text calls build a
 * StiTextInfo from the StringFormat, font, text, target rectangle and angle, then hand it to
 * StiTextHelper either to measure it or to draw it. Line and rectangle calls cast the untyped
 * context to a WPF DrawingContext and draw through StiWpfDrawing after converting the pen or
 * brush. Transform calls use the DrawingContext's push/pop stack, so callers must pop in reverse
 * order of pushing. A single shared instance is handed out by GetInstance.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Wpf;
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;

namespace Stimulsoft.Report.Painters
{
	/// <summary>
	/// Holds no per-drawing state of its own: every call receives its target surface through the
	/// context argument, so one instance can serve any number of surfaces.
	/// </summary>
	public class StiWpfChartElements : StiChartElements
	{
		#region Static Fields
		/// <summary>
		/// Lazily created by GetInstance and then reused for every later request.
		/// </summary>
		private static StiWpfChartElements Instance;
		#endregion

		#region Methods
		/// <summary>
		/// Uses a fresh StiTextInfo rather than one built from a StringFormat, and passes 0 as the
		/// width to MeasureText. The WPF Size comes back in doubles and is narrowed to float; for
		/// example, a measured 52.375 x 15.96 becomes SizeF(52.375f, 15.96f).
		/// </summary>
		public override SizeF MeasureString(object context, string text, Font font)
		{
            StiTextInfo txtInfo = new StiTextInfo();
            txtInfo.Font = font;
            txtInfo.Text = text;

            System.Windows.Size sizeF = StiTextHelper.MeasureText(0, txtInfo);

            return new SizeF((float)sizeF.Width, (float)sizeF.Height);
		}

		/// <summary>
		/// Alignment and wrapping settings come from the StringFormat through
		/// GetTextInfoFromStringFormat. The int width is widened to double and passed to
		/// MeasureText as the layout width.
		/// </summary>
		public override SizeF MeasureString(object context, string text, Font font, int width, StringFormat sf)
		{
            StiTextInfo txtInfo = StiTextHelper.GetTextInfoFromStringFormat(sf);
            txtInfo.Font = font;
            txtInfo.Text = text;

            System.Windows.Size sizeF = StiTextHelper.MeasureText(width, txtInfo);

            return new SizeF((float)sizeF.Width, (float)sizeF.Height);
		}

		public override void DrawString(object context, string text, Font font, StiBrush brush, Rectangle rect, StringFormat sf)
		{
		}

		public override void DrawString(object context, string text, Font font, StiBrush brush, RectangleF rect, StringFormat sf)
		{
		}

		/// <summary>
		/// The rectangle and angle are stored on the text info, and rect.Width doubles as the
		/// measuring width. The returned rectangle is always anchored at (0, 0), so callers get
		/// only the measured size back, not a position.
		/// </summary>
		public override RectangleF MeasureRotatedString(object context, string text, Font font, RectangleF rect, StringFormat sf, float angle)
		{
            StiTextInfo txtInfo = StiTextHelper.GetTextInfoFromStringFormat(sf);
            txtInfo.Font = font;
            txtInfo.Text = text;
            // WPF's Rect constructor throws ArgumentException on a negative width or height, so
            // rect must not have negative dimensions.
            txtInfo.Rect = new System.Windows.Rect(rect.X, rect.Y, rect.Width, rect.Height);
            txtInfo.Angle = angle;

            System.Windows.Size sizeF = StiTextHelper.MeasureText(rect.Width, txtInfo);

            return new RectangleF(0f, 0f, (float)sizeF.Width, (float)sizeF.Height);
		}

		/// <summary>
		/// Builds the text info and measures it exactly like the overload above; the returned
		/// rectangle again sits at the origin.
		/// </summary>
		public override RectangleF MeasureRotatedString(object context, string text, Font font, RectangleF rect, StringFormat sf, StiRotationMode mode, float angle)
		{
            StiTextInfo txtInfo = StiTextHelper.GetTextInfoFromStringFormat(sf);
            txtInfo.Font = font;
            txtInfo.Text = text;
            txtInfo.Rect = new System.Windows.Rect(rect.X, rect.Y, rect.Width, rect.Height);
            txtInfo.Angle = angle;

            System.Windows.Size sizeF = StiTextHelper.MeasureText(rect.Width, txtInfo);

            return new RectangleF(0f, 0f, (float)sizeF.Width, (float)sizeF.Height);
		}

		/// <summary>
		/// A point has no size, so the text info's rectangle takes maximalWidth as its width and 0
		/// as its height. The same maximalWidth is passed to MeasureText.
		/// </summary>
		public override RectangleF MeasureRotatedString(object context, string text, Font font, PointF point, StringFormat sf, StiRotationMode mode, float angle, int maximalWidth)
		{
            StiTextInfo txtInfo = StiTextHelper.GetTextInfoFromStringFormat(sf);
            txtInfo.Font = font;
            txtInfo.Text = text;
            txtInfo.Rect = new System.Windows.Rect(point.X, point.Y, maximalWidth, 0);
            txtInfo.Angle = angle;

            System.Windows.Size sizeF = StiTextHelper.MeasureText(maximalWidth, txtInfo);

            return new RectangleF(0f, 0f, (float)sizeF.Width, (float)sizeF.Height);
		}

		/// <summary>
		/// With no width available, both the text info's rectangle and the MeasureText call use 0
		/// as the width.
		/// </summary>
		public override RectangleF MeasureRotatedString(object context, string text, Font font, PointF point, StringFormat sf, StiRotationMode mode, float angle)
		{
            StiTextInfo txtInfo = StiTextHelper.GetTextInfoFromStringFormat(sf);
            txtInfo.Font = font;
            txtInfo.Text = text;
            txtInfo.Rect = new System.Windows.Rect(point.X, point.Y, 0, 0);
            txtInfo.Angle = angle;

            System.Windows.Size sizeF = StiTextHelper.MeasureText(0, txtInfo);

            return new RectangleF(0f, 0f, (float)sizeF.Width, (float)sizeF.Height);
		}

		public override void DrawShadow(object context, StiShadowGraphics sg, RectangleF rect, float radius)
		{
		}

		/// <summary>
		/// Converts the StiBrush to a WPF brush and passes the filled text info to
		/// StiTextHelper.DrawText together with the context cast to DrawingContext. The position,
		/// size and rotation reach DrawText only through the text info's Rect and Angle.
		/// </summary>
		public override void DrawRotatedString(object context, string text, Font font, StiBrush brush, Rectangle rect, StringFormat sf, float angle, bool antialiasing)
		{
            StiTextInfo txtInfo = StiTextHelper.GetTextInfoFromStringFormat(sf);
            txtInfo.Font = font;
            txtInfo.Text = text;
            txtInfo.Rect = new System.Windows.Rect(rect.X, rect.Y, rect.Width, rect.Height);
            txtInfo.Angle = angle;
            txtInfo.Brush = StiBrushHelper.BrushToWpfBrush(brush);

            System.Windows.Media.DrawingContext dc = context as System.Windows.Media.DrawingContext;
            StiTextHelper.DrawText(dc, txtInfo);
		}

		/// <summary>
		/// Same steps as the Rectangle overload; the float rectangle is widened to the double-based
		/// WPF Rect.
		/// </summary>
		public override void DrawRotatedString(object context, string text, Font font, StiBrush brush, RectangleF rect, StringFormat sf, float angle, bool antialiasing)
		{
            StiTextInfo txtInfo = StiTextHelper.GetTextInfoFromStringFormat(sf);
            txtInfo.Font = font;
            txtInfo.Text = text;
            txtInfo.Rect = new System.Windows.Rect(rect.X, rect.Y, rect.Width, rect.Height);
            txtInfo.Angle = angle;
            txtInfo.Brush = StiBrushHelper.BrushToWpfBrush(brush);

            System.Windows.Media.DrawingContext dc = context as System.Windows.Media.DrawingContext;
            StiTextHelper.DrawText(dc, txtInfo);		
		}

		/// <summary>
		/// Unlike the point overload with maximalWidth, the layout width here is a fixed constant
		/// rather than a value from the caller, and the height is 0.
		/// </summary>
		public override void DrawRotatedString(object context, string text, Font font, StiBrush brush, PointF pos, StringFormat sf, StiRotationMode mode, float angle, bool antialiasing)
		{
            StiTextInfo txtInfo = StiTextHelper.GetTextInfoFromStringFormat(sf);
            txtInfo.Font = font;
            txtInfo.Text = text;
            txtInfo.Rect = new System.Windows.Rect(pos.X, pos.Y, 1.0E+17, 0);
            txtInfo.Angle = angle;
            txtInfo.Brush = StiBrushHelper.BrushToWpfBrush(brush);

            System.Windows.Media.DrawingContext dc = context as System.Windows.Media.DrawingContext;
            StiTextHelper.DrawText(dc, txtInfo);		
		}

		/// <summary>
		/// Builds the text info from the full rectangle, just like the overload without a rotation
		/// mode.
		/// </summary>
		public override void DrawRotatedString(object context, string text, Font font, StiBrush brush, Rectangle rect, StringFormat sf, StiRotationMode mode, float angle, bool antialiasing)
		{
            StiTextInfo txtInfo = StiTextHelper.GetTextInfoFromStringFormat(sf);
            txtInfo.Font = font;
            txtInfo.Text = text;
            txtInfo.Rect = new System.Windows.Rect(rect.X, rect.Y, rect.Width, rect.Height);
            txtInfo.Angle = angle;
            txtInfo.Brush = StiBrushHelper.BrushToWpfBrush(brush);

            System.Windows.Media.DrawingContext dc = context as System.Windows.Media.DrawingContext;
            StiTextHelper.DrawText(dc, txtInfo);		
		}
		
		/// <summary>
		/// maximalWidth replaces rect.Width as the width of the text rectangle, while rect's
		/// position and height are kept.
		/// </summary>
		public override void DrawRotatedString(object context, string text, Font font, StiBrush brush, Rectangle rect, StringFormat sf, StiRotationMode mode, float angle, bool antialiasing, int maximalWidth)
		{
            StiTextInfo txtInfo = StiTextHelper.GetTextInfoFromStringFormat(sf);
            txtInfo.Font = font;
            txtInfo.Text = text;
            txtInfo.Rect = new System.Windows.Rect(rect.X, rect.Y, maximalWidth, rect.Height);
            txtInfo.Angle = angle;
            txtInfo.Brush = StiBrushHelper.BrushToWpfBrush(brush);

            System.Windows.Media.DrawingContext dc = context as System.Windows.Media.DrawingContext;
            StiTextHelper.DrawText(dc, txtInfo);		
		}

		/// <summary>
		/// Same as the integer version: maximalWidth overrides the rectangle's width and its height
		/// is kept.
		/// </summary>
		public override void DrawRotatedString(object context, string text, Font font, StiBrush brush, RectangleF rect, StringFormat sf, StiRotationMode mode, float angle, bool antialiasing, int maximalWidth)
		{
            StiTextInfo txtInfo = StiTextHelper.GetTextInfoFromStringFormat(sf);
            txtInfo.Font = font;
            txtInfo.Text = text;
            txtInfo.Rect = new System.Windows.Rect(rect.X, rect.Y, maximalWidth, rect.Height);
            txtInfo.Angle = angle;
            txtInfo.Brush = StiBrushHelper.BrushToWpfBrush(brush);

            System.Windows.Media.DrawingContext dc = context as System.Windows.Media.DrawingContext;
            StiTextHelper.DrawText(dc, txtInfo);		
		}

		public override void DrawRotatedString(object context, string text, Font font, StiBrush brush, RectangleF rect, StringFormat sf, StiRotationMode mode, float angle, bool antialiasing)
		{
            StiTextInfo txtInfo = StiTextHelper.GetTextInfoFromStringFormat(sf);
            txtInfo.Font = font;
            txtInfo.Text = text;
            txtInfo.Rect = new System.Windows.Rect(rect.X, rect.Y, rect.Width, rect.Height);
            txtInfo.Angle = angle;
            txtInfo.Brush = StiBrushHelper.BrushToWpfBrush(brush);

            System.Windows.Media.DrawingContext dc = context as System.Windows.Media.DrawingContext;
            StiTextHelper.DrawText(dc, txtInfo);		
		}

		/// <summary>
		/// The point becomes a rectangle of width maximalWidth and height 0 at that position.
		/// </summary>
		public override void DrawRotatedString(object context, string text, Font font, StiBrush brush, PointF pos, StringFormat sf, StiRotationMode mode, float angle, bool antialiasing, int maximalWidth)
		{
            StiTextInfo txtInfo = StiTextHelper.GetTextInfoFromStringFormat(sf);
            txtInfo.Font = font;
            txtInfo.Text = text;
            txtInfo.Rect = new System.Windows.Rect(pos.X, pos.Y, maximalWidth, 0);
            txtInfo.Angle = angle;
            txtInfo.Brush = StiBrushHelper.BrushToWpfBrush(brush);

            System.Windows.Media.DrawingContext dc = context as System.Windows.Media.DrawingContext;
            StiTextHelper.DrawText(dc, txtInfo);		
		}

		public override void DrawCachedShadow(object context, Rectangle rect, StiShadowSides sides, bool isPrinting)
		{
		}

		public override void DrawCachedShadow(object context, RectangleF rect, StiShadowSides sides, bool isPrinting)
		{
		}

		public override object PushClip(object context, Rectangle rect)
		{
			return null;
		}

		public override object PushClip(object context, RectangleF rect)
		{
			return null;
		}

		public override void PopClip(object context, object value)
		{
		}
		
		/// <summary>
		/// The translation stays in effect for everything drawn on this DrawingContext until a
		/// matching Pop, so this call must be paired with PopTranslateTransform.
		/// </summary>
		public override void PushTranslateTransform(object context, float x, float y)
		{
            System.Windows.Media.DrawingContext dc = context as System.Windows.Media.DrawingContext;
			dc.PushTransform(new System.Windows.Media.TranslateTransform(x, y));
		}
		
		/// <summary>
		/// x and y are not used here. DrawingContext.Pop removes whatever operation was pushed
		/// last, of any kind. For example, after a translate by (10, 5) and then a rotate by 45,
		/// the first Pop undoes the rotation, not the translation.
		/// </summary>
		public override void PopTranslateTransform(object context, float x, float y)
		{
            System.Windows.Media.DrawingContext dc = context as System.Windows.Media.DrawingContext;
			dc.Pop();			
		}
		
		/// <summary>
		/// WPF's RotateTransform with only an angle turns clockwise by that many degrees around the
		/// origin of the current coordinate space. To turn around a chosen point, push a
		/// translation to that point first.
		/// </summary>
		public override void PushRotateTransform(object context, float angle)
		{
            System.Windows.Media.DrawingContext dc = context as System.Windows.Media.DrawingContext;
			dc.PushTransform(new System.Windows.Media.RotateTransform(angle));
		}
		
		/// <summary>
		/// Like PopTranslateTransform, this pops the most recent push whatever it was; the angle
		/// argument is not used.
		/// </summary>
		public override void PopRotateTransform(object context, float angle)
		{
            System.Windows.Media.DrawingContext dc = context as System.Windows.Media.DrawingContext;
			dc.Pop();			
		}
		
		/// <summary>
		/// Converts the GDI+ pen to a WPF pen on each call and widens the float coordinates to WPF
		/// points.
		/// </summary>
		public override void DrawLine(object context, Pen pen, float x1, float y1, float x2, float y2)
		{
            System.Windows.Media.DrawingContext dc = context as System.Windows.Media.DrawingContext;
			StiWpfDrawing.DrawLine(dc, StiPenHelper.PenToWpfPen(pen), 
				new System.Windows.Point(x1, y1), new System.Windows.Point(x2, y2));
		}
		
		/// <summary>
		/// Converts the pen once and reuses it for every segment, joining consecutive points into a
		/// polyline.
		/// </summary>
		public override void DrawLines(object context, Pen pen, PointF[] points)
		{
            System.Windows.Media.DrawingContext dc = context as System.Windows.Media.DrawingContext;
            System.Windows.Media.Pen wpfPen = StiPenHelper.PenToWpfPen(pen);

            // Draws Length - 1 segments. Four points give the segments 0-1, 1-2 and 2-3. An array
            // with one point or none draws nothing, because the loop bound is then 0 or -1.
            for (int index = 0; index < points.Length - 1; index++)
			{                
                System.Drawing.PointF point1 = points[index];
                System.Drawing.PointF point2 = points[index + 1];

                StiWpfDrawing.DrawLine(dc, wpfPen,
                    new System.Windows.Point(point1.X, point1.Y),
                    new System.Windows.Point(point2.X, point2.Y));
			}
		}
		
		/// <summary>
		/// Passes null for the brush, so only the converted pen is supplied and the rectangle is
		/// outlined, not filled.
		/// </summary>
		public override void DrawRectangle(object context, Pen pen, Rectangle rect)
		{
            System.Windows.Media.DrawingContext dc = context as System.Windows.Media.DrawingContext;
            StiWpfDrawing.DrawRectangle(dc, null, StiPenHelper.PenToWpfPen(pen),
                new System.Windows.Rect(rect.X, rect.Y, rect.Width, rect.Height));
		}
		
		/// <summary>
		/// The int values are widened to double for the WPF Rect; as with any WPF Rect, a negative
		/// width or height throws.
		/// </summary>
		public override void DrawRectangle(object context, Pen pen, int x, int y, int width, int height)
		{
            System.Windows.Media.DrawingContext dc = context as System.Windows.Media.DrawingContext;
            StiWpfDrawing.DrawRectangle(dc, null, StiPenHelper.PenToWpfPen(pen), 
                new System.Windows.Rect(x, y, width, height));
		}
		
		public override void DrawRectangle(object context, Pen pen, float x, float y, float width, float height)
		{
            System.Windows.Media.DrawingContext dc = context as System.Windows.Media.DrawingContext;
            StiWpfDrawing.DrawRectangle(dc, null, StiPenHelper.PenToWpfPen(pen),
                new System.Windows.Rect(x, y, width, height));
		}

		public override void DrawEllipse(object context, Pen pen, float x, float y, float width, float height)
		{
		}

		public override void DrawEllipse(object context, Pen pen, RectangleF rect)
		{
		}

		public override void FillEllipse(object context, StiBrush brush, float x, float y, float width, float height)
		{
		}

		public override void FillEllipse(object context, StiBrush brush, RectangleF rect)
		{
		}

		public override void DrawPath(object context, Pen pen, GraphicsPath path)
		{
		}

		public override void FillPath(object context, StiBrush brush, GraphicsPath path, RectangleF rect)
		{
		}

		public override void DrawCurve(object context, Pen pen, PointF[] points, float tension)
		{
		}
		
		/// <summary>
		/// The mirror of DrawRectangle: passes the converted brush with a null pen, so the area is
		/// filled without an outline.
		/// </summary>
		public override void FillRectangle(object context, StiBrush brush, Rectangle rect)
		{
            System.Windows.Media.DrawingContext dc = context as System.Windows.Media.DrawingContext;
            StiWpfDrawing.DrawRectangle(dc, StiBrushHelper.BrushToWpfBrush(brush), null,
                new System.Windows.Rect(rect.X, rect.Y, rect.Width, rect.Height));
		}
		
		public override void FillRectangle(object context, StiBrush brush, RectangleF rect)
		{
            System.Windows.Media.DrawingContext dc = context as System.Windows.Media.DrawingContext;
            StiWpfDrawing.DrawRectangle(dc, StiBrushHelper.BrushToWpfBrush(brush), null,
                new System.Windows.Rect(rect.X, rect.Y, rect.Width, rect.Height));
		}
		
		/// <summary>
		/// The int arguments map directly onto the WPF Rect's x, y, width and height after widening
		/// to double.
		/// </summary>
		public override void FillRectangle(object context, StiBrush brush, int x, int y, int width, int height)
		{
            System.Windows.Media.DrawingContext dc = context as System.Windows.Media.DrawingContext;
            StiWpfDrawing.DrawRectangle(dc, StiBrushHelper.BrushToWpfBrush(brush), null,
                new System.Windows.Rect(x, y, width, height));
		}

		public override object SaveState(object context)
		{
			return null;
		}

		public override void RestoreState(object context, object value)
		{
		}

		public override object SaveTransform(object context)
		{
			return null;
		}

		public override void RestoreTransform(object context, object value)
		{
		}

		public override void ResetClip(object context)
		{
		}
		
		public override object GetSmoothingMode(object context)
		{
			return null;
		}

		public override void SetSmoothingMode(object context, object value)
		{
		}

		public override void SetSmoothingModeToAntiAlias(object context)
		{
		}

		public override void SetSmoothingModeToDefault(object context)
		{
		}

		public override object GetTextRenderingHint(object context)
		{
			return null;
		}

		public override void SetTextRenderingHint(object context, object value)
		{
		}

		public override void SetTextRenderingHintToAntiAlias(object context)
		{
		}
		#endregion

		#region Methods.static
		/// <summary>
		/// Creates the shared instance the first time it is requested and returns that same object
		/// on every later call.
		/// </summary>
		public static StiWpfChartElements GetInstance()
		{
			if (Instance == null)
			{
				Instance = new StiWpfChartElements();
			}
			return Instance;
		}
		#endregion
	}
}
