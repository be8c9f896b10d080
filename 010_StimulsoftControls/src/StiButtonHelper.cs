/*
 * Paints the parts of themed WinForms buttons and drop-down controls onto a caller's Graphics:
 * filled or rounded backgrounds, focus and checked borders, centered or aligned images, arrow and
 * dot glyphs, and a bitmap holding a down arrow. It also maps ContentAlignment and StringAlignment
 * values to the StringAlignment and TextFormatFlags that text drawing needs. Each drawing method
 * that switches to anti-aliasing or high-quality pixel offset saves the caller's modes first and
 * restores them in a finally block, so the Graphics is handed back as it came even if drawing
 * throws. All arrow glyphs are sized by the shared static ButtonWidth and ButtonHeight, and their
 * colors fall back to StiUX glyph colors when the caller gives none.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    public class StiButtonHelper
    {
        #region Properties
        /// <summary>
        /// Static and settable, so one assignment changes the arrow size for every caller
        /// afterward, including the bitmap that GetDropDownArrowBitmapLeftAligned builds; it is the
        /// horizontal extent of up and down arrows and the vertical extent of left and right
        /// arrows.
        /// </summary>
        public static int ButtonWidth { get; set; } = StiScaleUI.I6;

        /// <summary>
        /// Paired with ButtonWidth: the arrow's vertical extent for up and down arrows and its
        /// horizontal extent for left and right arrows, where the two are swapped.
        /// </summary>
        public static int ButtonHeight { get; set; } = StiScaleUI.I3;

        /// <summary>
        /// Read anew on every access, so it follows StiScaleUI.Factor at draw time; the arrow
        /// methods compare it against 2 to choose a pen width.
        /// </summary>
        public static double ScaleFactor => StiScaleUI.Factor;

        #endregion

        #region Methods.DrawButtonBackground
        /// <summary>
        /// Uses the default button corner radius from StiUX, so a plain Color call gets rounded
        /// corners unless that default makes the radius IsDefault.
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
        /// Core Color overload that the float and default-radius Color overloads feed into.
        /// </summary>
        public static void DrawButtonBackground(Graphics g, Rectangle rect, Color background, StiCornerRadius cornerRadius)
        {
            // Color equality in System.Drawing compares name and state as well as ARGB, so only
            // the named Color.Transparent skips drawing; a color built from ARGB with zero alpha
            // still reaches the fill.
            if (background == Color.Transparent) return;

            // A null radius or one reporting IsDefault is painted as a plain rectangle with no
            // smoothing change, which keeps square buttons pixel-sharp.
            if (cornerRadius is null || cornerRadius.IsDefault)
            {
                StiDrawing.FillRectangle(g, background, rect);
            }
            else
            {
                // Both modes are saved before being changed so the finally block can return the
                // caller's Graphics to its prior state.
                var smoothingMode = g.SmoothingMode;
                var pixelOffsetMode = g.PixelOffsetMode;

                try
                {
                    // Anti-aliasing smooths the curved corners, and the high-quality pixel offset
                    // moves sampling to pixel centers so the rounded fill lines up with the edges
                    // of the rectangle.
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                    // The path is disposed right after the fill, so it is never kept between
                    // calls.
                    using (var path = StiRoundedRectangleCreator.Create(rect, cornerRadius, 1f))
                    {
                        StiDrawing.FillPath(g, background, path);
                    }
                }
                finally
                {
                    g.PixelOffsetMode = pixelOffsetMode;
                    g.SmoothingMode = smoothingMode;
                }
            }
        }

        /// <summary>
        /// Same steps as the Color overload, but the fill comes from an StiBrush, which lets
        /// gradients and other brush kinds paint the background.
        /// </summary>
        public static void DrawButtonBackground(Graphics g, Rectangle rect, StiBrush brush, StiCornerRadius cornerRadius)
        {
            // A null brush or an StiEmptyBrush means no background, and nothing is drawn.
            if (brush is null || brush is StiEmptyBrush) return;

            if (cornerRadius is null || cornerRadius.IsDefault)
            {
                StiDrawing.FillRectangle(g, brush, rect);
            }
            else
            {
                var smoothingMode = g.SmoothingMode;
                var pixelOffsetMode = g.PixelOffsetMode;

                try
                {
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                    using (var path = StiRoundedRectangleCreator.Create(rect, cornerRadius, 1f))
                    {
                        StiDrawing.FillPath(g, brush, path);
                    }
                }
                finally
                {
                    g.PixelOffsetMode = pixelOffsetMode;
                    g.SmoothingMode = smoothingMode;
                }
            }
        }

        /// <summary>
        /// Fills with an StiBrush and, only for rounded corners, outlines the same path in the
        /// stroke color; when the radius is null or IsDefault the stroke color is not used and only
        /// the rectangle is filled.
        /// </summary>
        public static void DrawButtonBackground(Graphics g, Rectangle rect, StiBrush brush, Color stroke, StiCornerRadius cornerRadius)
        {
            if (brush is null || brush is StiEmptyBrush) return;

            if (cornerRadius is null || cornerRadius.IsDefault)
            {
                StiDrawing.FillRectangle(g, brush, rect);
            }
            else
            {
                var smoothingMode = g.SmoothingMode;
                var pixelOffsetMode = g.PixelOffsetMode;

                try
                {
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                    using (var path = StiRoundedRectangleCreator.Create(rect, cornerRadius, 1f))
                    {
                        // Fill comes first so the one-pixel outline drawn next lies on top of the
                        // fill's anti-aliased edge.
                        StiDrawing.FillPath(g, brush, path);
                        StiDrawing.DrawPath(g, stroke, path, 1);
                    }
                }
                finally
                {
                    g.PixelOffsetMode = pixelOffsetMode;
                    g.SmoothingMode = smoothingMode;
                }
            }
        }
        #endregion

        #region Methods.DrawButtonBorder
        /// <summary>
        /// Draws the border only; onTop covers focused or checked buttons, which get a thicker pen.
        /// With the default arguments the button counts as disabled, unfocused and unchecked.
        /// </summary>
        public static void DrawButtonBorder(Graphics g, Rectangle rect, Color borderColor, bool isEnabled = false, bool isFocused = false, bool isChecked = false, DashStyle dashStyle = DashStyle.Solid, float? cornerRadius = null)
        {
            if (borderColor == Color.Transparent) return;

            var onTop = isFocused || isChecked;

            // With no explicit radius the border uses one less than the default button radius, so
            // it sits inside the background's rounded corner; a result of zero or below falls
            // through to the square branch.
            var autoCornerRadius = cornerRadius ?? StiUX.DefaultButtonCornerRadius - 1;

            if (autoCornerRadius <= 0)
            {
                using (Pen pen = new Pen(borderColor))
                {
                    if (onTop)
                        pen.Width = StiScaleUI.Factor < 1.75 ? 2 : 4;
                    else
                    {
                        // DrawRectangle with a one-pixel pen paints at X+Width and Y+Height, so
                        // shrinking by one keeps the outline in bounds: a 0,0,100,30 rectangle
                        // becomes 99 by 29 and its outline covers pixels 0 to 99 across and 0 to
                        // 29 down.
                        rect.Width--;
                        rect.Height--;
                    }

                    pen.DashStyle = dashStyle;
                    // Inset alignment asks GDI+ to keep the thicker onTop pen inside the rectangle
                    // rather than centered on its edge.
                    pen.Alignment = PenAlignment.Inset;
                    g.DrawRectangle(pen, rect);
                }
            }
            else
            {
                // Same one-pixel shrink as the square branch, applied only to the thin border; the
                // onTop case is inset further below instead.
                if (!onTop)
                {
                    rect.Width--;
                    rect.Height--;
                }

                var oldSmoothingMode = g.SmoothingMode;
                var oldPixelOffsetMode = g.PixelOffsetMode;

                try
                {
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    // High-quality pixel offset is only switched on for the thick onTop pen; the
                    // thin border keeps the caller's pixel offset mode.
                    if (onTop)
                        g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                    // In the rounded branch a border is drawn only when the button is focused,
                    // checked or disabled; an enabled button that is neither focused nor checked
                    // gets no outline from this method.
                    if (onTop || !isEnabled)
                    {
                        if (onTop)
                        {
                            var innerValue = StiScaleUI.Factor < 1.75 ? 1 : 2;
                            // GraphicsPath strokes are centered on the path, so half the pen width
                            // falls outside it; insetting by half the width keeps the stroke
                            // inside: the 2-pixel pen is inset by 1 and the 4-pixel pen by 2.
                            rect.Inflate(-innerValue, -innerValue);
                        }

                        using (Pen pen = new Pen(borderColor))
                        using (GraphicsPath path = StiRoundedRectangleCreator.Create(rect, autoCornerRadius, 1f))
                        {
                            if (onTop)
                                pen.Width = StiScaleUI.Factor < 1.75 ? 2 : 4;

                            pen.DashStyle = dashStyle;
                            g.DrawPath(pen, path);
                        }
                    }
                }
                finally
                {

                    g.PixelOffsetMode = oldPixelOffsetMode;
                    g.SmoothingMode = oldSmoothingMode;
                }
            }
        }
        #endregion

        #region Methods.DrawButtonImage
        /// <summary>
        /// Centers the image at its own pixel size by passing image.Width and image.Height on to
        /// the sized overload.
        /// </summary>
        public static void DrawButtonImage(Graphics g, Rectangle rect, Image image, bool isEnabled)
        {
            if (image is null)
                return;

            DrawButtonImage(g, rect, new Size(image.Width, image.Height), image, isEnabled);
        }

        /// <summary>
        /// The imageSize argument sets the drawn size, so a caller can scale the image into a fixed
        /// box regardless of its pixel size.
        /// </summary>
        public static void DrawButtonImage(Graphics g, Rectangle rect, Size imageSize, Image image, bool isEnabled)
        {
            if (image is null)
                return;

            // Integer division centers the image and the +1 moves it one pixel right: a 24 by 24
            // rectangle at 0,0 with a 16 by 16 image gives x = 4 + 1 = 5 and y = 4. An image
            // larger than the rectangle gets a negative offset and spills past both sides.
            var location = new Rectangle(
                rect.X + (rect.Width - imageSize.Width) / 2 + 1,
                rect.Y + (rect.Height - imageSize.Height) / 2,
                imageSize.Width,
                imageSize.Height);

            // Disabled images go through StiControlPaint.DrawImageDisabled at the same location
            // instead of being drawn as they are.
            if (isEnabled)
                g.DrawImage(image, location);
            else
                StiControlPaint.DrawImageDisabled(g, image, location);
        }

        /// <summary>
        /// Places the image at its own size within rect by alignment, keeping a scaled margin of
        /// StiScaleUI.XXI(12) from left or right edges and StiScaleUI.YYI(12) from top or bottom
        /// edges; center columns and middle rows use integer-division centering with no +1 shift.
        /// </summary>
        public static void DrawButtonImage(Graphics g, Rectangle rect, Image image, ContentAlignment imageAlign, bool isEnabled)
        {
            if (image is null)
                return;

            // A value outside the nine listed alignments leaves location as Rectangle.Empty, so
            // the image is drawn into a zero-size rectangle at the origin.
            var location = Rectangle.Empty;

            switch (imageAlign)
            {
                case ContentAlignment.TopLeft:
                    location = new Rectangle(rect.X + StiScaleUI.XXI(12), rect.Y + StiScaleUI.YYI(12), image.Width, image.Height);
                    break; 
                case ContentAlignment.TopCenter:
                    location = new Rectangle(rect.X + (rect.Width - image.Width) / 2, rect.Y + StiScaleUI.YYI(12), image.Width, image.Height);
                    break;
                case ContentAlignment.TopRight:
                    // Right alignment measures back from rect.Right: with a rectangle from 0 to
                    // 100, a 16-pixel image and a margin of 12, the image starts at 100 - 16 - 12
                    // = 72.
                    location = new Rectangle(rect.Right - image.Width - StiScaleUI.XXI(12), rect.Y + StiScaleUI.YYI(12), image.Width, image.Height);
                    break;

                case ContentAlignment.MiddleLeft:
                    location = new Rectangle(rect.X + StiScaleUI.XXI(12), rect.Y + (rect.Height - image.Height) / 2, image.Width, image.Height);
                    break;
                case ContentAlignment.MiddleCenter:
                    location = new Rectangle(
                        rect.X + (rect.Width - image.Width) / 2, 
                        rect.Y + (rect.Height - image.Height) / 2,
                        image.Width, 
                        image.Height);
                    break;
                case ContentAlignment.MiddleRight:
                    location = new Rectangle(
                        rect.Right - image.Width - StiScaleUI.XXI(12), 
                        rect.Y + (rect.Height - image.Height) / 2,
                        image.Width, 
                        image.Height);
                    break;

                case ContentAlignment.BottomLeft:
                    location = new Rectangle(
                        rect.X + StiScaleUI.XXI(12),
                        rect.Bottom - image.Height - StiScaleUI.YYI(12), 
                        image.Width, 
                        image.Height);
                    break;
                case ContentAlignment.BottomCenter:
                    location = new Rectangle(
                        rect.X + (rect.Width - image.Width) / 2, 
                        rect.Bottom - image.Height - StiScaleUI.YYI(12), 
                        image.Width, 
                        image.Height);
                    break;
                case ContentAlignment.BottomRight:
                    location = new Rectangle(
                        rect.Right - image.Width - StiScaleUI.XXI(12), 
                        rect.Bottom - image.Height - StiScaleUI.YYI(12), 
                        image.Width,
                        image.Height);
                    break;
            }

            // Same enabled and disabled split as the centered overload.
            if (isEnabled)
                g.DrawImage(image, location);
            else
                StiControlPaint.DrawImageDisabled(g, image, location);
        }
        #endregion

        #region Methods.DrawArrows
        /// <summary>
        /// Draws an open chevron pointing up as a three-point polyline, bottom-left to top-middle
        /// to bottom-right of a ButtonWidth by ButtonHeight box centered in rect.
        /// </summary>
        public static void DrawUpArrow(Graphics g, Rectangle rect, bool enabled, Color? color = null, Color? disabledColor = null, StiControlTheme? controlTheme = null)
        {
            var oldSmoothingMode = g.SmoothingMode;

            try
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;

                // The box is centered by integer division: for rect 10,10,30,20 with ButtonWidth
                // 10 and ButtonHeight 5, x = 10 + 20 / 2 = 20 and y = 10 + 15 / 2 = 17, so the box
                // spans 20..30 across and 17..22 down.
                var arrowRect = new Rectangle(rect.X + (rect.Width - ButtonWidth) / 2, rect.Y + (rect.Height - ButtonHeight) / 2, ButtonWidth, ButtonHeight);
                // Only missing colors are filled in from the theme, so a caller's explicit colors
                // always win.
                color ??= StiUX.GetInputGlyph(controlTheme);
                disabledColor ??= StiUX.GetInputGlyphDisabled(controlTheme);
                // A slightly wider stroke from a scale factor of 2 up keeps the anti-aliased
                // chevron from looking thin on high-DPI screens.
                var penWidth = ScaleFactor >= 2 ? 1.6f : 1.4f;

                var brushColor = enabled ? color.GetValueOrDefault() : disabledColor.GetValueOrDefault();

                using (var pen = new Pen(brushColor, penWidth))
                {
                    g.DrawLines(pen, new[]
                    {
                        new Point(arrowRect.X, arrowRect.Bottom),
                        new Point(arrowRect.X + arrowRect.Width / 2, arrowRect.Y),
                        new Point(arrowRect.Right, arrowRect.Bottom)
                    });
                }
            }
            finally
            {
                g.SmoothingMode = oldSmoothingMode;
            }
        }

        /// <summary>
        /// Picks the read-only glyph color when readOnly is set and the theme's normal glyph color
        /// otherwise, then defers to the Color overload with the theme's disabled color.
        /// </summary>
        public static void DrawDownArrow(Graphics g, Rectangle rect, bool enabled = true, bool readOnly = false, StiControlTheme? controlTheme = null)
        {
            var color = readOnly ? StiUX.GetInputGlyphReadOnly(controlTheme) : StiUX.GetInputGlyph(controlTheme);
            var disabledColor = StiUX.GetInputGlyphDisabled(controlTheme);
            DrawDownArrow(g, rect, enabled, color, disabledColor, controlTheme);
        }

        /// <summary>
        /// Draws the downward chevron: top-left to bottom-middle to top-right of the same centered
        /// box the up arrow uses.
        /// </summary>
        public static void DrawDownArrow(Graphics g, Rectangle rect, bool enabled, Color color, Color? disabledColor = null, StiControlTheme? controlTheme = null)
        {
            var oldSmoothingMode = g.SmoothingMode;

            try
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;

                var arrowRect = new Rectangle(rect.X + (rect.Width - ButtonWidth) / 2, rect.Y + (rect.Height - ButtonHeight) / 2, ButtonWidth, ButtonHeight);
                var penWidth = ScaleFactor >= 2 ? 1.6f : 1.4f;
                // The theme's disabled color is fetched only when the arrow is disabled, since the
                // ternary evaluates just the chosen branch, and it is used only when no
                // disabledColor was passed.
                var brushColor = enabled 
                    ? color
                    : disabledColor.GetValueOrDefault(StiUX.GetInputGlyphDisabled(controlTheme));

                using (var pen = new Pen(brushColor, penWidth))
                {
                    g.DrawLines(pen, new[]
                    {
                        new Point(arrowRect.X, arrowRect.Y),
                        new Point(arrowRect.X + arrowRect.Width / 2, arrowRect.Bottom),
                        new Point(arrowRect.Right, arrowRect.Y)
                    });
                }
            }
            finally
            {
                g.SmoothingMode = oldSmoothingMode;
            }
        }

        /// <summary>
        /// Picks colors the same way as the parameterless DrawDownArrow overload, then hands off to
        /// the Color overload of DrawDots.
        /// </summary>
        public static void DrawDots(Graphics g, Rectangle rect, bool enabled = true, bool readOnly = false, StiControlTheme? controlTheme = null)
        {
            var color = readOnly ? StiUX.GetInputGlyphReadOnly(controlTheme) : StiUX.GetInputGlyph(controlTheme);
            var disabledColor = StiUX.GetInputGlyphDisabled(controlTheme);

            DrawDots(g, rect, enabled, color, disabledColor, controlTheme);
        }

        /// <summary>
        /// Fills three small squares along the bottom of rect; unlike the arrows it leaves the
        /// smoothing mode alone, so the squares keep sharp edges.
        /// </summary>
        public static void DrawDots(Graphics g, Rectangle rect, bool enabled, Color color, Color? disabledColor = null, StiControlTheme? controlTheme = null)
        {
            var brushColor = enabled 
                ? color
                : disabledColor.GetValueOrDefault(StiUX.GetInputGlyphDisabled(controlTheme));

            // The row is treated as three slots of StiScaleUI.I4 each, and that total width
            // centers the row horizontally in rect.
            var arrowWidth = StiScaleUI.I4 * 3;
            var arrowX = rect.X + (rect.Width - arrowWidth) / 2;

            using (SolidBrush brush = new SolidBrush(brushColor))
            {
                for (int n = 0; n < 3; n++)
                {
                    // Each pass steps right by the scaled one-pixel gap before drawing and by
                    // StiScaleUI.I3 after, so consecutive squares start StiScaleUI.XX(1) truncated
                    // plus I3 apart.
                    arrowX += (int)StiScaleUI.XX(1d);
                    // Every square sits StiScaleUI.I6 above rect.Bottom and is StiScaleUI.I2 on
                    // each side, so all three share one baseline.
                    g.FillRectangle(brush, arrowX, rect.Bottom - StiScaleUI.I6, StiScaleUI.I2, StiScaleUI.I2);
                    arrowX += StiScaleUI.I3;
                }
            }
        }

        /// <summary>
        /// Draws a left-pointing chevron from top-right to left-middle to bottom-right of the
        /// rotated box.
        /// </summary>
        public static void DrawLeftArrow(Graphics g, Rectangle rect, bool enabled, Color? color = null, Color? disabledColor = null, StiControlTheme? controlTheme = null)
        {
            var oldSmoothingMode = g.SmoothingMode;

            try
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;

                // Position is swapped, due to the rotation at 90 degrees clockwise
                var arrowRect = new Rectangle(rect.X + (rect.Width - ButtonHeight) / 2, rect.Y + (rect.Height - ButtonWidth) / 2, ButtonHeight, ButtonWidth);
                // With no color given, this arrow uses StiUX.InputGlyph, which does not take
                // controlTheme, while its disabled color still comes from the theme.
                color ??= StiUX.InputGlyph;
                disabledColor ??= StiUX.GetInputGlyphDisabled(controlTheme);
                var penWidth = ScaleFactor >= 2 ? 1.6f : 1.4f;

                var brushColor = enabled ? color.GetValueOrDefault() : disabledColor.GetValueOrDefault();

                using (Pen pen = new Pen(brushColor, penWidth))
                {
                    g.DrawLines(pen, new[]
                    {
                        new Point(arrowRect.Right, arrowRect.Y),
                        new Point(arrowRect.X, arrowRect.Y + arrowRect.Height / 2),
                        new Point(arrowRect.Right, arrowRect.Bottom)
                    });
                }
            }
            finally
            {
                g.SmoothingMode = oldSmoothingMode;
            }
        }

        /// <summary>
        /// Mirror of DrawLeftArrow: top-left to right-middle to bottom-left of the same rotated
        /// box, with its default color taken from the theme.
        /// </summary>
        public static void DrawRightArrow(Graphics g, Rectangle rect, bool enabled, Color? color = null, Color? disabledColor = null, StiControlTheme? controlTheme = null)
        {
            var oldSmoothingMode = g.SmoothingMode;

            try
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;

                // Position is swapped, due to the rotation at 90 degrees clockwise
                var arrowRect = new Rectangle(rect.X + (rect.Width - ButtonHeight) / 2, rect.Y + (rect.Height - ButtonWidth) / 2, ButtonHeight, ButtonWidth);
                color ??= StiUX.GetInputGlyph(controlTheme);
                disabledColor ??= StiUX.GetInputGlyphDisabled(controlTheme);
                var penWidth = ScaleFactor >= 2 ? 1.6f : 1.4f;

                var brushColor = enabled ? color.GetValueOrDefault() : disabledColor.GetValueOrDefault();

                using (Pen pen = new Pen(brushColor, penWidth))
                {
                    g.DrawLines(pen, new[]
                    {
                        new Point(arrowRect.X, arrowRect.Y),
                        new Point(arrowRect.Right, arrowRect.Y + arrowRect.Height / 2),
                        new Point(arrowRect.X, arrowRect.Bottom) });
                }
            }
            finally
            {
                g.SmoothingMode = oldSmoothingMode;
            }
        }

        /// <summary>
        /// Fills a solid right triangle with legs of StiScaleUI.I4 tucked into the bottom-right
        /// corner of rect, the right angle sitting at rect.Right, rect.Bottom.
        /// </summary>
        public static void DrawBottomRightEdgeArrow(Graphics g, Rectangle rect, bool enabled, Color? color = null, Color? disabledColor = null, StiControlTheme? controlTheme = null)
        {
            var oldSmoothingMode = g.SmoothingMode;
            var oldPixelOffSetMode = g.PixelOffsetMode;

            try
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                // High-quality pixel offset keeps the small triangle flush with the corner instead
                // of half a pixel off; both modes are restored in the finally block.
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                color ??= StiUX.GetInputGlyph(controlTheme);
                disabledColor ??= StiUX.GetInputGlyphDisabled(controlTheme);

                var size = StiScaleUI.I4;
                var brushColor = enabled ? color.GetValueOrDefault() : disabledColor.GetValueOrDefault();

                using (SolidBrush brush = new SolidBrush(brushColor))
                {
                    using (GraphicsPath path = new GraphicsPath())
                    {
                        // The two lines run along the bottom edge and then up the right edge;
                        // CloseFigure adds the diagonal back to the start, closing the triangle
                        // for FillPath.
                        path.AddLine(rect.Right - size, rect.Bottom, rect.Right, rect.Bottom);
                        path.AddLine(rect.Right, rect.Bottom, rect.Right, rect.Bottom - size);
                        path.CloseFigure();
                        g.FillPath(brush, path);
                    }
                }
            }
            finally
            {
                g.SmoothingMode = oldSmoothingMode;
                g.PixelOffsetMode = oldPixelOffSetMode;
            }
        }

        /// <summary>
        /// The arrow is left aligned! To center it in a control, you need to half the width of the combo-box and subtract ButtonWidth/2 from that result.
        /// For example: Stimulsoft.Controls.StiComboBox.LockModalControl.ClientSize.Width / 2 - Stimulsoft.Controls.StiButtonHelper.ButtonWidth / 2 = centered arrow.
        /// </summary>
        public static Bitmap GetDropDownArrowBitmapLeftAligned(int width, int height, Color color, StiControlTheme? controlTheme = null)
        {
            // The caller owns the returned bitmap and must dispose it; nothing here keeps a
            // reference to it.
            Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            bitmap.MakeTransparent(Color.Transparent);

            using (Graphics g = Graphics.FromImage(bitmap))
            {
                // Clearing to transparent gives an empty 32-bit ARGB canvas, so only the arrow's
                // pixels are opaque.
                g.Clear(Color.Transparent);
                // The drawing box is ButtonWidth wide at x 0 and spans the full bitmap height, so
                // the arrow is centered vertically but starts at the left edge; it is always drawn
                // enabled, so the theme's disabled color is never used, and a bitmap narrower than
                // ButtonWidth clips the arrow.
                DrawDownArrow(g, new Rectangle(0, 0, ButtonWidth, bitmap.Height), true, color, controlTheme: controlTheme);
            }

            return bitmap;
        }
        #endregion

        #region Methods. Text
        /// <summary>
        /// Returns one flag or the other, never both: wrapping text gets WordBreak, and ellipsis
        /// text gets EndEllipsis without WordBreak.
        /// </summary>
        public static TextFormatFlags GetTextWordWrapping(bool autoEllipsis)
        {
            if (!autoEllipsis)
                return TextFormatFlags.WordBreak;

            return TextFormatFlags.EndEllipsis;
        }

        /// <summary>
        /// Maps the horizontal column of a ContentAlignment to StringAlignment: left to Near,
        /// center to Center, right to Far; any value outside the nine falls back to Near.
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
        /// Maps the vertical row instead: top to Near, middle to Center, bottom to Far, with the
        /// same Near fallback; used with GetStringAlignment, it fills both alignments of a
        /// StringFormat.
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
        /// TextFormatFlags.Left and Top are both zero, so left and top alignment need no flag:
        /// TopLeft maps to Default, MiddleLeft to VerticalCenter alone and BottomLeft to Bottom
        /// alone.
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
        /// Treats a StringAlignment as horizontal placement and always adds VerticalCenter, so Near
        /// gives middle-left text; only values outside the three fall back to Default, which is
        /// top-left.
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
        #endregion
    }
}
