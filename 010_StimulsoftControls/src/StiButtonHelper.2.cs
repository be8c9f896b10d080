/*
 * Paints button and input-glyph parts with GDI+: square or rounded backgrounds, borders whose
 * thickness depends on focus and the UI scale factor, images placed in a rectangle, chevron
 * arrows, a row of dots and a corner triangle. It also maps ContentAlignment and StringAlignment
 * values to StringAlignment and TextRenderer flags. The drawing methods that change SmoothingMode
 * (and sometimes PixelOffsetMode) save the caller's values first and restore them in a finally
 * block, so the Graphics is left as it was even if drawing throws. The Color and float overloads
 * wrap their radius in StiCornerRadius and forward to the core overloads. Arrow sizes come from
 * the shared static ButtonWidth and ButtonHeight, so changing them affects every later arrow and
 * the drop-down bitmap.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
	public class StiButtonHelper
	{
		/// <summary>
		/// Width of the box the up and down chevrons are drawn in; the left and right arrows swap
		/// it with ButtonHeight so they are the same chevron turned sideways. Being static and
		/// settable, a change applies to every later call from anywhere.
		/// </summary>
		public static int ButtonWidth { get; set; } = StiScaleUI.I6;

        public static int ButtonHeight { get; set; } = StiScaleUI.I3;

        /// <summary>
        /// Read fresh on each access; the arrow methods use it to pick a pen width of 1.6 when the
        /// factor is 2 or more, else 1.4.
        /// </summary>
        public static double ScaleFactor
        {
            get
            {
                return StiScaleUI.Factor;
            }
        }

		/// <summary>
		/// Falls back to the theme-wide default button corner radius from StiUX.
		/// </summary>
		public static void DrawButtonBackground(Graphics g, Rectangle rect, Color background)
		{
			DrawButtonBackground(g, rect, background, new StiCornerRadius(StiUX.DefaultButtonCornerRadius));
		}

        public static void DrawButtonBackground(Graphics g, Rectangle rect, Color background, float cornerRadius)
        {
            DrawButtonBackground(g, rect, background, new StiCornerRadius(cornerRadius));
        }

        public static void DrawButtonBackground(Graphics g, Rectangle rect, StiBrush brush, float cornerRadius)
        {
            DrawButtonBackground(g, rect, brush, new StiCornerRadius(cornerRadius));
        }

		/// <summary>
		/// Only the exact Color.Transparent value is skipped, because System.Drawing colour
		/// equality also compares the known-colour identity; a colour that is merely zero-alpha
		/// still goes on to be filled.
		/// </summary>
		public static void DrawButtonBackground(Graphics g, Rectangle rect, Color background, StiCornerRadius cornerRadius)
		{
            if (background == Color.Transparent)
                return;

			// A null or default radius takes the fast path: a plain rectangle fill with the
			// Graphics modes left untouched.
			if (cornerRadius == null || cornerRadius.IsDefault)
			{
				StiDrawing.FillRectangle(g, background, rect);
                return;
			}

            // Saved before the try so the finally block can put them back whether path creation or
            // filling succeeds or throws.
            var mode = g.SmoothingMode;
            var offsetMode = g.PixelOffsetMode;
            try
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                // The path is disposed right after filling, because each call builds a new one.
                using (var path = StiRoundedRectangleCreator.Create((RectangleF)rect, cornerRadius, 1f))
                {
                    StiDrawing.FillPath(g, background, path);
                }
            }
            finally
            {
                g.PixelOffsetMode = offsetMode;
                g.SmoothingMode = mode;
            }
        }

		public static void DrawButtonBackground(Graphics g, Rectangle rect, StiBrush brush, StiCornerRadius cornerRadius)
		{
            // A null brush or a StiEmptyBrush means there is no background, so nothing is drawn.
            if (brush == null || brush is StiEmptyBrush)
                return;

            if (cornerRadius == null || cornerRadius.IsDefault)
			{
				StiDrawing.FillRectangle(g, brush, rect);
                return;
			}

            var mode = g.SmoothingMode;
            var offsetMode = g.PixelOffsetMode;
            try
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                using (var path = StiRoundedRectangleCreator.Create((RectangleF)rect, cornerRadius, 1f))
                {
                    StiDrawing.FillPath(g, brush, path);
                }
            }
            finally
            {
                g.PixelOffsetMode = offsetMode;
                g.SmoothingMode = mode;
            }
        }

        /// <summary>
        /// Like the brush overload, but after filling a rounded shape it also outlines that path
        /// with a 1-wide stroke. On the square branch only the fill is drawn, so the stroke colour
        /// has an effect only when a non-default radius is given.
        /// </summary>
        public static void DrawButtonBackground(Graphics g, Rectangle rect, StiBrush brush, Color stroke, StiCornerRadius cornerRadius)
        {
            if (brush == null || brush is StiEmptyBrush)
                return;

            if (cornerRadius == null || cornerRadius.IsDefault)
            {
                StiDrawing.FillRectangle(g, brush, rect);
                return;
            }

            var mode = g.SmoothingMode;
            var offsetMode = g.PixelOffsetMode;
            try
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                using (var path = StiRoundedRectangleCreator.Create((RectangleF)rect, cornerRadius, 1f))
                {
                    StiDrawing.FillPath(g, brush, path);
                    // Drawn after the fill so the outline lies on top of the filled edge instead
                    // of being covered by it.
                    StiDrawing.DrawPath(g, stroke, path, 1);
                }
            }
            finally
            {
                g.PixelOffsetMode = offsetMode;
                g.SmoothingMode = mode;
            }
        }

		/// <summary>
		/// Focused and checked states look the same. With no radius given, the default button
		/// radius minus one is used. For example, a default of 1 gives 0, which selects the square
		/// pen branch, while a default of 4 gives 3 and the rounded branch.
		/// </summary>
		public static void DrawButtonBorder(Graphics g, Rectangle rect, Color borderColor,
			bool isEnabled = false, bool isFocused = false, bool isChecked = false, DashStyle dashStyle = DashStyle.Solid, float? cornerRadius = null)
		{
            if (borderColor == Color.Transparent)
                return;

            bool focused = isFocused || isChecked;

            float radius = cornerRadius ?? StiUX.DefaultButtonCornerRadius - 1;
            if (radius <= 0)
            {
                // standard style - use pen
                using (var pen = new Pen(borderColor))
                {
                    // A thick pen marks focus: width 2 below scale 1.75 and 4 at or above it.
                    // Inset alignment keeps that width inside rect.
                    if (focused)
                    {
                        pen.Width = Stimulsoft.Base.StiScaleUI.Factor < 1.75 ? 2 : 4;
                    }
                    else
                    {
                        // DrawRectangle covers Width+1 by Height+1 pixels, so a 1-pixel unfocused
                        // border would reach one pixel past the right and bottom edges without
                        // this shrink.
                        rect.Width--;
                        rect.Height--;
                    }

                    pen.DashStyle = dashStyle;
                    pen.Alignment = PenAlignment.Inset;
                    g.DrawRectangle(pen, rect);
                }
            }
            else
            {
                // rounded style - use a rounded path
                if (!focused)
                {
                    rect.Width--;
                    rect.Height--;
                }

                var mode = g.SmoothingMode;
                var offsetMode = g.PixelOffsetMode;
                try
                {
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    // High-quality pixel offset is applied only for the thicker focused outline;
                    // the thin outline keeps the caller's offset mode.
                    if (focused)
                        g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                    // In rounded style an outline is drawn only when focused or checked, or when
                    // disabled; an enabled, unfocused rounded button gets no border from this
                    // method.
                    if (focused || !isEnabled)
                    {
                        if (focused)
                        {
                            // The pen is centred on the path, so half its width would spill
                            // outside. At factor 1 a width-2 pen spills 1 pixel, so a 100x30 rect
                            // is inset to 98x28 and the stroke ends exactly at the original edge.
                            // At 1.75 and above the pen is 4 wide and the inset is 2.
                            var x = Stimulsoft.Base.StiScaleUI.Factor < 1.75 ? 1 : 2;
                            rect.Inflate(-x, -x);
                        }

                        using (var pen = new Pen(borderColor))
                        using (var path = StiRoundedRectangleCreator.Create((RectangleF)rect, radius, 1f))
                        {
                            if (focused)
                            {
                                pen.Width = Stimulsoft.Base.StiScaleUI.Factor < 1.75 ? 2 : 4;
                            }
                            pen.DashStyle = dashStyle;
                            g.DrawPath(pen, path);
                        }
                    }
                }
                finally
                {
                    g.PixelOffsetMode = offsetMode;
                    g.SmoothingMode = mode;
                }
            }
		}

		/// <summary>
		/// Uses the image's own pixel size, so no scaling takes place.
		/// </summary>
		public static void DrawButtonImage(Graphics g, Rectangle rect, Image image, bool isEnabled)
		{
			if (image == null)
				return;

			DrawButtonImage(g, rect, new Size(image.Width, image.Height), image, isEnabled);
		}

        public static void DrawButtonImage(Graphics g, Rectangle rect, Size imageSize, Image image, bool isEnabled)
        {
            if (image == null)
                return;

            // Centres the image, then shifts it one pixel right. Example: rect X=0, Width=40 and a
            // 16-wide image give x = 12+1 = 13; Height=24 with a 16-high image gives y = 4. A
            // larger image gives a negative offset, e.g. (10-16)/2 = -3, so it overhangs both
            // sides evenly.
            var imageRectangle = new Rectangle(
                rect.X + (rect.Width - imageSize.Width) / 2 + 1,
                rect.Y + (rect.Height - imageSize.Height) / 2,
                imageSize.Width,
                imageSize.Height);

            if (isEnabled)
                g.DrawImage(image, imageRectangle);
            else
                StiControlPaint.DrawImageDisabled(g, image, imageRectangle);
        }

		/// <summary>
		/// Places the image at its natural size. Non-centred sides are kept a scaled margin of 12
		/// (StiScaleUI.XXI / YYI) from the matching edge of rect. A value that matches no case,
		/// such as a combined flag value, leaves imageRectangle as Rectangle.Empty.
		/// </summary>
		public static void DrawButtonImage(Graphics g, Rectangle rect, Image image, ContentAlignment imageAlign, bool isEnabled)
		{
			if (image == null)
				return;

			var imageRectangle = Rectangle.Empty;

			switch (imageAlign)
			{
				case ContentAlignment.TopLeft:
					imageRectangle = new Rectangle(rect.X + StiScaleUI.XXI(12), rect.Y + StiScaleUI.YYI(12), image.Width, image.Height);
					break;

				case ContentAlignment.TopCenter:
					imageRectangle = new Rectangle(rect.X + (rect.Width - image.Width) / 2, rect.Y + StiScaleUI.YYI(12), image.Width, image.Height);
					break;

				case ContentAlignment.TopRight:
					imageRectangle = new Rectangle(rect.Right - image.Width - StiScaleUI.XXI(12), rect.Y + StiScaleUI.YYI(12), image.Width, image.Height);
					break;

				case ContentAlignment.MiddleLeft:
					imageRectangle = new Rectangle(rect.X + StiScaleUI.XXI(12), rect.Y + (rect.Height - image.Height) / 2, image.Width, image.Height);
					break;

				case ContentAlignment.MiddleCenter:
					imageRectangle = new Rectangle(rect.X + (rect.Width - image.Width) / 2, rect.Y + (rect.Height - image.Height) / 2, image.Width, image.Height);
					break;

				case ContentAlignment.MiddleRight:
					imageRectangle = new Rectangle(rect.Right - image.Width - StiScaleUI.XXI(12), rect.Y + (rect.Height - image.Height) / 2, image.Width, image.Height);
					break;

				case ContentAlignment.BottomLeft:
					imageRectangle = new Rectangle(rect.X + StiScaleUI.XXI(12), rect.Bottom - image.Height - StiScaleUI.YYI(12), image.Width, image.Height);
					break;

				case ContentAlignment.BottomCenter:
					imageRectangle = new Rectangle(rect.X + (rect.Width - image.Width) / 2, rect.Bottom - image.Height - StiScaleUI.YYI(12), image.Width, image.Height);
					break;

				case ContentAlignment.BottomRight:
					imageRectangle = new Rectangle(rect.Right - image.Width - StiScaleUI.XXI(12), rect.Bottom - image.Height - StiScaleUI.YYI(12), image.Width, image.Height);
					break;
			}

			if (isEnabled)
				g.DrawImage(image, imageRectangle);
			else
				StiControlPaint.DrawImageDisabled(g, image, imageRectangle);
		}

        /// <summary>
        /// Draws an open upward chevron from bottom-left through top-centre to bottom-right of a
        /// ButtonWidth x ButtonHeight box centred in rect. Null colours are filled from the theme.
        /// </summary>
        public static void DrawUpArrow(Graphics g, Rectangle rect, bool enabled, Color? color = null, Color? disabledColor = null, StiControlTheme? controlTheme = null)
		{
			SmoothingMode mode = g.SmoothingMode;
			try
			{
				g.SmoothingMode = SmoothingMode.AntiAlias;

				var arrowRect = new Rectangle(
					rect.X + (rect.Width - ButtonWidth) / 2, rect.Y + (rect.Height - ButtonHeight) / 2,
					ButtonWidth, ButtonHeight);

				if (color == null)
					color = StiUX.GetInputGlyph(controlTheme);

                if (disabledColor == null)
					disabledColor = StiUX.GetInputGlyphDisabled(controlTheme);

				float width = ScaleFactor >= 2 ? 1.6f : 1.4f;
                // The casts cannot fail, because both nullable colours were replaced with theme
                // values just above.
                using (var pen = new Pen(enabled ? (Color)color : (Color)disabledColor, width))
				{
					g.DrawLines(pen,
						new Point[]
						{
							new Point(arrowRect.X, arrowRect.Bottom),
							new Point(arrowRect.X + arrowRect.Width / 2, arrowRect.Y),
							new Point(arrowRect.Right, arrowRect.Bottom)
						});
				}
			}
			finally
			{
                g.SmoothingMode = mode;
			}
		}

		/// <summary>
		/// Read-only swaps in the theme's read-only glyph colour. The disabled colour always comes
		/// from the theme, and is used only when enabled is false.
		/// </summary>
		public static void DrawDownArrow(Graphics g, Rectangle rect, bool enabled = true, bool readOnly = false, StiControlTheme? controlTheme = null)
		{
			var color = readOnly ? StiUX.GetInputGlyphReadOnly(controlTheme) : 
				StiUX.GetInputGlyph(controlTheme);

            var disabledColor = StiUX.GetInputGlyphDisabled(controlTheme);
			DrawDownArrow(g, rect, enabled, color, disabledColor, controlTheme);
		}

        /// <summary>
        /// A downward chevron: top-left, bottom-centre, top-right of the centred arrow box. The
        /// theme's disabled colour is looked up only when the arrow is disabled and no colour was
        /// passed.
        /// </summary>
        public static void DrawDownArrow(Graphics g, Rectangle rect, bool enabled, Color color, Color? disabledColor = null, StiControlTheme? controlTheme = null)
		{
			SmoothingMode mode = g.SmoothingMode;
			try
			{
				g.SmoothingMode = SmoothingMode.AntiAlias;

				var arrowRect = new Rectangle(
					rect.X + (rect.Width - ButtonWidth) / 2, rect.Y + (rect.Height - ButtonHeight) / 2,
					ButtonWidth, ButtonHeight);

				float width = ScaleFactor >= 2 ? 1.6f : 1.4f;
				using (var pen = new Pen(enabled ? color : (disabledColor ?? StiUX.GetInputGlyphDisabled(controlTheme)), width))
				{
					g.DrawLines(pen,
						new Point[]
						{
							new Point(arrowRect.X, arrowRect.Y),
							new Point(arrowRect.X + arrowRect.Width / 2, arrowRect.Bottom),
							new Point(arrowRect.Right, arrowRect.Y)
						});
				}
			}
			finally
			{
                g.SmoothingMode = mode;
			}
		}

		/// <summary>
		/// Chooses the normal or read-only theme colour, then forwards to the explicit-colour
		/// overload.
		/// </summary>
		public static void DrawDots(Graphics g, Rectangle rect, bool enabled = true, bool readOnly = false, StiControlTheme? controlTheme = null)
		{
            var color = readOnly ? StiUX.GetInputGlyphReadOnly(controlTheme) :
				StiUX.GetInputGlyph(controlTheme);

            var disabledColor = StiUX.GetInputGlyphDisabled(controlTheme);
			DrawDots(g, rect, enabled, color, disabledColor, controlTheme);
		}

        public static void DrawDots(Graphics g, Rectangle rect, bool enabled, Color color, Color? disabledColor = null, StiControlTheme? controlTheme = null)
		{
			// ?? binds tighter than ?:, so this reads as enabled ? color : (disabledColor ?? theme
			// disabled colour).
			var actual = enabled ? color : disabledColor ?? StiUX.GetInputGlyphDisabled(controlTheme);

			// The starting x centres a span of StiScaleUI.I4 * 3 in rect. Each loop pass moves x
			// by StiScaleUI.XX(1) before drawing a square and by StiScaleUI.I3 after it, and all
			// three squares sit a fixed distance above rect.Bottom.
			int diametr = StiScaleUI.I4 * 3;
			int x = rect.X + (rect.Width - diametr) / 2;
			using (var brush = new SolidBrush(actual))
			{
				for (int index = 0; index < 3; index++)
				{
					x += (int)StiScaleUI.XX(1);
					g.FillRectangle(
						brush, 
						x, rect.Bottom - StiScaleUI.I6,
						StiScaleUI.I2, StiScaleUI.I2);
					x += StiScaleUI.I3;
				}
			}
		}

        /// <summary>
        /// Width and height are swapped relative to the up and down arrows, so the box is
        /// ButtonHeight wide and ButtonWidth tall. The default colour here is StiUX.InputGlyph
        /// rather than the theme-specific lookup, so controlTheme only affects the disabled colour.
        /// </summary>
        public static void DrawLeftArrow(Graphics g, Rectangle rect, bool enabled, Color? color = null, Color? disabledColor = null, StiControlTheme? controlTheme = null)
		{
			var mode = g.SmoothingMode;
			try
			{
				g.SmoothingMode = SmoothingMode.AntiAlias;

				var arrowRect = new Rectangle(
					rect.X + (rect.Width - ButtonHeight) / 2, rect.Y + (rect.Height - ButtonWidth) / 2,
					ButtonHeight, ButtonWidth);

                if (color == null)
					color = StiUX.InputGlyph;
                if (disabledColor == null)
					disabledColor = StiUX.GetInputGlyphDisabled(controlTheme);

				float width = ScaleFactor >= 2 ? 1.6f : 1.4f;
                using (var pen = new Pen(enabled ? (Color)color : (Color)disabledColor, width))
				{
					// A left-pointing chevron: top-right, middle-left, bottom-right.
					g.DrawLines(pen,
						new Point[]
						{
							new Point(arrowRect.Right, arrowRect.Y),
							new Point(arrowRect.X, arrowRect.Y + arrowRect.Height / 2),
							new Point(arrowRect.Right, arrowRect.Bottom)
						});
				}
			}
			finally
			{
                g.SmoothingMode = mode;
			}
		}

        /// <summary>
        /// Mirror of DrawLeftArrow: the same swapped box, with theme-based defaults for both
        /// colours.
        /// </summary>
        public static void DrawRightArrow(Graphics g, Rectangle rect, bool enabled, Color? color = null, Color? disabledColor = null, StiControlTheme? controlTheme = null)
		{
			var mode = g.SmoothingMode;
			try
			{
				g.SmoothingMode = SmoothingMode.AntiAlias;

				var arrowRect = new Rectangle(
					rect.X + (rect.Width - ButtonHeight) / 2, rect.Y + (rect.Height - ButtonWidth) / 2,
					ButtonHeight, ButtonWidth);

                if (color == null)
					color = StiUX.GetInputGlyph(controlTheme);
                if (disabledColor == null)
					disabledColor = StiUX.GetInputGlyphDisabled(controlTheme);

				float width = ScaleFactor >= 2 ? 1.6f : 1.4f;
                using (var pen = new Pen(enabled ? (Color)color : (Color)disabledColor, width))
				{
					g.DrawLines(pen,
						new Point[]
						{
							new Point(arrowRect.X, arrowRect.Y),
							new Point(arrowRect.Right, arrowRect.Y + arrowRect.Height / 2),
							new Point(arrowRect.X, arrowRect.Bottom)
						});
				}
			}
			finally
			{
                g.SmoothingMode = mode;
			}
		}

        /// <summary>
        /// Fills a small right triangle in rect's bottom-right corner, with both legs StiScaleUI.I4
        /// long.
        /// </summary>
        public static void DrawBottomRightEdgeArrow(Graphics g, Rectangle rect, bool enabled, Color? color = null, Color? disabledColor = null, StiControlTheme? controlTheme = null)
		{
			var mode = g.SmoothingMode;
            var offsetMode = g.PixelOffsetMode;
			try
			{
				g.SmoothingMode = SmoothingMode.AntiAlias;
				g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                if (color == null)
					color = StiUX.GetInputGlyph(controlTheme);
                if (disabledColor == null)
					disabledColor = StiUX.GetInputGlyphDisabled(controlTheme);

				int diametr = StiScaleUI.I4;
                using (var brush = new SolidBrush(enabled ? (Color)color : (Color)disabledColor))
				using (var path = new GraphicsPath())
				{
					// The two added lines form the bottom and right legs, and CloseFigure adds the
					// diagonal back to the start, so FillPath fills a closed triangle.
					path.AddLine((rect.Right - diametr), rect.Bottom, rect.Right, rect.Bottom);
					path.AddLine(rect.Right, rect.Bottom, rect.Right, rect.Bottom - diametr);
					path.CloseFigure();
					g.FillPath(brush, path);
				}
			}
			finally
			{
                g.SmoothingMode = mode;
				g.PixelOffsetMode = offsetMode;
			}
		}

        /// <summary>
        /// Returns a new bitmap that the caller owns and must dispose. The arrow's box is as wide
        /// as ButtonWidth and starts at x=0, so (ButtonWidth - ButtonWidth)/2 = 0 puts it flush
        /// left, while it is centred vertically in height. A width smaller than ButtonWidth clips
        /// the arrow's right side.
        /// </summary>
        public static Bitmap GetDropDownArrowBitmapLeftAligned(int width, int height, Color color, StiControlTheme? controlTheme = null)
		{
            var bmp = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            // Together with the Clear below, this makes every pixel start fully transparent, so
            // only the arrow strokes are visible.
            bmp.MakeTransparent(Color.Transparent);

            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.Transparent);
                DrawDownArrow(g, new Rectangle(0, 0, ButtonWidth, bmp.Height), true, color, controlTheme: controlTheme);
            }

            return bmp;
		}

		/// <summary>
		/// Chooses between truncating with an end ellipsis and wrapping at word breaks; the two are
		/// never combined.
		/// </summary>
		public static TextFormatFlags GetTextWordWrapping(bool autoEllipsis)
		{
			return autoEllipsis ? TextFormatFlags.EndEllipsis : TextFormatFlags.WordBreak;
		}

		/// <summary>
		/// Horizontal part of a ContentAlignment: left maps to Near, centre to Center, right to
		/// Far. Any other value, such as a combination of flags, falls back to Near.
		/// </summary>
		public static StringAlignment GetStringAlignment(ContentAlignment align)
		{
			switch (align)
			{
				case ContentAlignment.TopLeft:
				case ContentAlignment.MiddleLeft:
				case ContentAlignment.BottomLeft:
					return StringAlignment.Near;

				case ContentAlignment.TopCenter:
				case ContentAlignment.MiddleCenter:
				case ContentAlignment.BottomCenter:
					return StringAlignment.Center;

				case ContentAlignment.TopRight:
				case ContentAlignment.MiddleRight:
				case ContentAlignment.BottomRight:
					return StringAlignment.Far;

				default:
					return StringAlignment.Near;
			}
		}

		/// <summary>
		/// Vertical part of a ContentAlignment: top maps to Near, middle to Center, bottom to Far,
		/// and anything else to Near.
		/// </summary>
		public static StringAlignment GetLineAlignment(ContentAlignment align)
		{
			switch (align)
			{
				case ContentAlignment.TopLeft:
				case ContentAlignment.TopCenter:
				case ContentAlignment.TopRight:
					return StringAlignment.Near;

				case ContentAlignment.MiddleLeft:
				case ContentAlignment.MiddleCenter:
				case ContentAlignment.MiddleRight:
					return StringAlignment.Center;

				case ContentAlignment.BottomLeft:
				case ContentAlignment.BottomCenter:
				case ContentAlignment.BottomRight:
					return StringAlignment.Far;

				default:
					return StringAlignment.Near;
			}
		}

		/// <summary>
		/// Maps to TextRenderer flags. Left and Top are the zero-valued defaults, so only centre,
		/// right, vertical-centre and bottom ever appear as set bits; TopLeft therefore returns
		/// Default.
		/// </summary>
		public static TextFormatFlags GetTextAlign(ContentAlignment textAlign)
		{
			switch (textAlign)
			{
				case ContentAlignment.TopLeft:
					return TextFormatFlags.Default;

				case ContentAlignment.TopCenter:
					return TextFormatFlags.HorizontalCenter;

				case ContentAlignment.TopRight:
					return TextFormatFlags.Right;

				case ContentAlignment.MiddleLeft:
					return TextFormatFlags.VerticalCenter;

				case ContentAlignment.MiddleCenter:
					return TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;

				case ContentAlignment.MiddleRight:
					return TextFormatFlags.Right | TextFormatFlags.VerticalCenter;

				case ContentAlignment.BottomLeft:
					return TextFormatFlags.Bottom;

				case ContentAlignment.BottomCenter:
					return TextFormatFlags.HorizontalCenter | TextFormatFlags.Bottom;

				case ContentAlignment.BottomRight:
					return TextFormatFlags.Right | TextFormatFlags.Bottom;

				default:
					return TextFormatFlags.Default;
			}
		}

		/// <summary>
		/// Treats the value as a horizontal alignment and always centres vertically; Near needs no
		/// horizontal flag because left is the default. Default is returned only for values outside
		/// the enum.
		/// </summary>
		public static TextFormatFlags GetTextAlign(StringAlignment textAlign)
		{
			switch (textAlign)
			{
				case StringAlignment.Near:
					return TextFormatFlags.VerticalCenter;

				case StringAlignment.Center:
					return TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;

				case StringAlignment.Far:
					return TextFormatFlags.Right | TextFormatFlags.VerticalCenter;

				default:
					return TextFormatFlags.Default;
			}
		}
	}
}
