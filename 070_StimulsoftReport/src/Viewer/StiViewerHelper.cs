/*
 * Draws page borders and drop shadows in the viewer, with rounded corners and shadows only while
 * the viewer option for shadows and rounded corners is on. A single corner radius, derived from
 * zoom and the configured border radius and clamped to a fixed range, is shared by the border path
 * and the shadow. Each shadow is rendered once per radius, shadow size and back colour into a
 * small model bitmap, cut into eight pieces and kept in a static table. Corner pieces are drawn at
 * their own size while side pieces are stretched between them, and ClearPageShadowParts disposes
 * and empties the table.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Stimulsoft.Report.Viewer
{
    internal class StiViewerHelper
    {
        #region Methods
        /// <summary>
        /// Active pages get a 2-pixel round-capped pen in the active button colour, others a
        /// 1-pixel light grey pen; each pen is disposed after the private overload draws with it.
        /// </summary>
        internal static void DrawPageBorder(Graphics g, Rectangle rect, bool active, double zoom, int pageBorderRadius)
        {
            if (active)
            {
                Pen pen = new Pen(StiUX.ButtonBackgroundActive, 2);
                pen.StartCap = pen.EndCap = LineCap.Round;
                // The pen is created outside the using so its caps can be set first; the using
                // still disposes it.
                using (pen)
                    DrawPageBorder(g, pen, rect, zoom, pageBorderRadius);
            }
            else
            {
                using (Pen pen = new Pen(Color.FromArgb(255, 214, 214, 214), 1))
                    DrawPageBorder(g, pen, rect, zoom, pageBorderRadius);
            }
        }

        /// <summary>
        /// Returns without drawing when the option is off, the shadow size or its StiScaleUI.I
        /// value is not positive, the rectangle is empty, or the radius is not positive; otherwise
        /// draws the cached pieces around rect.
        /// </summary>
        internal static void DrawPageShadow(Graphics g, Rectangle rect, Color backColor, double zoom, int pageBorderRadius, int pageShadowSize)
        {
            if (!StiOptions.Viewer.Windows.UsePageShadowAndRoundedCorners)
                return;

            if (pageShadowSize <= 0)
                return;

            if (rect.Width <= 0 || rect.Height <= 0)
                return;

            int shadowSize = StiScaleUI.I(pageShadowSize);

            if (shadowSize <= 0)
                return;

            // This is the same radius the border uses, so the shadow's corners follow the border's
            // curve.
            int radius = GetPageCornerRadius(zoom, pageBorderRadius);
            if (radius <= 0)
                return;

            // The back colour is part of the lookup because it is baked into the cached bitmaps.
            var parts = GetPageShadowParts(radius, shadowSize, backColor);
            DrawPageShadow(g, rect, parts);
        }

        /// <summary>
        /// With no radius a plain rectangle is drawn; otherwise the rounded path is drawn
        /// antialiased, and the finally block restores the caller's smoothing and pixel-offset
        /// modes even if drawing throws.
        /// </summary>
        private static void DrawPageBorder(Graphics g, Pen pen, Rectangle rect, double zoom, int pageBorderRadius)
        {
            if (rect.Width <= 0 || rect.Height <= 0)
                return;

            int radius = GetPageCornerRadius(zoom, pageBorderRadius);
            if (radius <= 0)
            {
                g.DrawRectangle(pen, rect);
                return;
            }

            // Rectangle is a struct, so widening it by one pixel changes only this local copy, not
            // the caller's value.
            rect.Width++;
            rect.Height++;

            var smoothingMode = g.SmoothingMode;
            var pixelOffsetMode = g.PixelOffsetMode;
            try
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                using (var path = CreateRoundedRect(rect, radius))
                {
                    g.DrawPath(pen, path);
                }
            }
            finally
            {
                g.SmoothingMode = smoothingMode;
                g.PixelOffsetMode = pixelOffsetMode;
            }
        }

        /// <summary>
        /// Holds one cached shadow: the radius and shadow size it was cut for plus four corner and
        /// four side bitmaps. Dispose frees all eight; the class does not implement IDisposable, so
        /// ClearPageShadowParts is what calls it.
        /// </summary>
        private sealed class PageShadowParts
        {
            public int Radius { get; set; }

            public int ShadowSize { get; set; }

            public Bitmap TopLeft { get; set; }

            public Bitmap Top { get; set; }

            public Bitmap TopRight { get; set; }

            public Bitmap Right { get; set; }

            public Bitmap BottomRight { get; set; }

            public Bitmap Bottom { get; set; }

            public Bitmap BottomLeft { get; set; }

            public Bitmap Left { get; set; }

            public void Dispose()
            {
                TopLeft.Dispose();
                Top.Dispose();
                TopRight.Dispose();
                Right.Dispose();
                BottomRight.Dispose();
                Bottom.Dispose();
                BottomLeft.Dispose();
                Left.Dispose();
            }
        }

        /// <summary>
        /// Sides span the rectangle minus two radii and sit ShadowSize outside it; corners overlap
        /// the page by Radius. Example: rect (10,10) 100x140, radius 4, shadow 6 gives a top strip
        /// at (14,4) sized 92x6, a top-left corner at (4,4) sized 10x10 and a top-right corner at x
        /// 106, where the strip ends.
        /// </summary>
        private static void DrawPageShadow(Graphics g, Rectangle rect, PageShadowParts parts)
        {
            int centerWidth = rect.Width - parts.Radius * 2;
            int centerHeight = rect.Height - parts.Radius * 2;
            int right = rect.Right - 1;
            int bottom = rect.Bottom - 1;

            DrawSideImage(g, parts.Top, new Rectangle(rect.Left + parts.Radius, rect.Top - parts.ShadowSize, centerWidth, parts.ShadowSize));
            DrawSideImage(g, parts.Right, new Rectangle(right, rect.Top + parts.Radius, parts.ShadowSize, centerHeight));
            DrawSideImage(g, parts.Bottom, new Rectangle(rect.Left + parts.Radius, bottom, centerWidth, parts.ShadowSize));
            DrawSideImage(g, parts.Left, new Rectangle(rect.Left - parts.ShadowSize, rect.Top + parts.Radius, parts.ShadowSize, centerHeight));

            // Corners are drawn after the sides, so wherever the two overlap, the corner pixels
            // are the ones left on screen.
            DrawCornerImage(g, parts.TopLeft, rect.Left - parts.ShadowSize, rect.Top - parts.ShadowSize);
            DrawCornerImage(g, parts.TopRight, right - parts.Radius + 1, rect.Top - parts.ShadowSize);
            DrawCornerImage(g, parts.BottomRight, right - parts.Radius + 1, bottom - parts.Radius + 1);
            DrawCornerImage(g, parts.BottomLeft, rect.Left - parts.ShadowSize, bottom - parts.Radius + 1);
        }

        /// <summary>
        /// Empty rectangles, which occur when the page is no wider or taller than two radii, are
        /// skipped. The source is sampled one pixel short of the bitmap size, at least 1, with
        /// mirrored wrapping, which keeps GDI+ interpolation from fading the stretched strip's
        /// edges.
        /// </summary>
        private static void DrawSideImage(Graphics g, Bitmap image, Rectangle rect)
        {
            if (rect.Width <= 0 || rect.Height <= 0)
                return;

            g.DrawImage(image, rect, 0, 0, Math.Max(1, image.Width - 1), Math.Max(1, image.Height - 1), GraphicsUnit.Pixel, pageShadowImageAttributes);
        }

        /// <summary>
        /// Corner pieces are copied at their pixel size, never stretched.
        /// </summary>
        private static void DrawCornerImage(Graphics g, Bitmap image, int x, int y)
        {
            g.DrawImageUnscaled(image, x, y);
        }

        /// <summary>
        /// Created once for the static field below and shared by every side-strip draw.
        /// </summary>
        private static ImageAttributes CreatePageShadowImageAttributes()
        {
            var imageAttributes = new ImageAttributes();
            imageAttributes.SetWrapMode(WrapMode.TileFlipXY);
            return imageAttributes;
        }

        /// <summary>
        /// The bitmap is the page plus shadowSize on each side, cleared to backColor. A path
        /// gradient fades from faint black to transparent at the rounded outer edge, and
        /// FocusScales hold the centre colour so the fade covers a band about 1.1 shadow sizes
        /// deep; a 26-wide bitmap with shadow 6 gives 1 - 13.2/26 ≈ 0.49. Math.Max stops the scale
        /// going negative on small bitmaps.
        /// </summary>
        private static Bitmap CreatePageShadowBitmap(Size pageSize, int radius, int shadowSize, Color backColor)
        {
            var bitmap = new Bitmap(pageSize.Width + shadowSize * 2, pageSize.Height + shadowSize * 2);
            var bitmapRect = new Rectangle(Point.Empty, bitmap.Size);
            // The page area is one pixel larger than the page size, matching the one-pixel growth
            // of the border rectangle in DrawPageBorder.
            var pageRect = new Rectangle(shadowSize, shadowSize, pageSize.Width + 1, pageSize.Height + 1);

            using (var graphics = Graphics.FromImage(bitmap))
            using (var shadowPath = CreateRoundedRect(bitmapRect, radius + shadowSize))
            using (var pathBrush = new PathGradientBrush(shadowPath))
            using (var pagePath = CreateRoundedRect(pageRect, radius))
            using (var eraseBrush = new SolidBrush(Color.Transparent))
            {
                graphics.Clear(backColor);
                graphics.SmoothingMode = SmoothingMode.AntiAlias;

                pathBrush.CenterColor = Color.FromArgb(18, 0, 0, 0);
                pathBrush.SurroundColors = new[] { Color.FromArgb(0, 0, 0, 0) };
                pathBrush.FocusScales = new PointF(
                    (float)Math.Max(0, 1 - shadowSize * 2.2f / bitmapRect.Width),
                    (float)Math.Max(0, 1 - shadowSize * 2.2f / bitmapRect.Height));

                graphics.FillPath(pathBrush, shadowPath);
                // SourceCopy makes the fill replace pixels with transparent ones; under normal
                // blending a transparent fill would leave them unchanged.
                graphics.CompositingMode = CompositingMode.SourceCopy;
                graphics.FillPath(eraseBrush, pagePath);
            }

            return bitmap;
        }

        /// <summary>
        /// Four quarter arcs, starting at the top-left and going clockwise on screen; GraphicsPath
        /// joins consecutive arcs with straight lines that form the edges. Callers reach this only
        /// after checking that the radius is positive.
        /// </summary>
        private static GraphicsPath CreateRoundedRect(Rectangle rect, int radius)
        {
            int diameter = radius * 2;
            var path = new GraphicsPath();
            path.StartFigure();
            path.AddArc(rect.Left, rect.Top, diameter, diameter, 180, 90);
            path.AddArc(rect.Right - diameter, rect.Top, diameter, diameter, 270, 90);
            path.AddArc(rect.Right - diameter, rect.Bottom - diameter, diameter, diameter, 0, 90);
            path.AddArc(rect.Left, rect.Bottom - diameter, diameter, diameter, 90, 90);
            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// Returns 0 when the option is off; otherwise zoom times pageBorderRadius through
        /// StiScaleUI.I, clamped between the StiScaleUI.I values of 2 and 15. For example, if those
        /// bounds come out as 2 and 15, a computed 1 becomes 2, 9 stays 9 and 20 becomes 15.
        /// </summary>
        private static int GetPageCornerRadius(double zoom, int pageBorderRadius)
        {
            if (!StiOptions.Viewer.Windows.UsePageShadowAndRoundedCorners)
                return 0;

            int minRadius = StiScaleUI.I(2);
            int maxRadius = StiScaleUI.I(15);
            int scaledRadius = StiScaleUI.I(zoom * pageBorderRadius);

            if (scaledRadius < minRadius)
                return minRadius;

            return scaledRadius > maxRadius ? maxRadius : scaledRadius;
        }

        /// <summary>
        /// Each distinct radius, size and ARGB colour is rendered once and reused until
        /// ClearPageShadowParts runs; a missing key yields null from the Hashtable indexer, which
        /// fails the pattern match.
        /// </summary>
        private static PageShadowParts GetPageShadowParts(int radius, int shadowSize, Color backColor)
        {
            string key = $"{radius}_{shadowSize}_{backColor.ToArgb()}";
            if (pageShadowParts[key] is PageShadowParts value)
                return value;

            value = CreatePageShadowParts(radius, shadowSize, backColor);
            pageShadowParts[key] = value;
            return value;
        }

        /// <summary>
        /// The model page is two radii plus one side length square, just enough for two corners and
        /// a strip. Corners are cut as cornerSize squares and sides as side-long strips between
        /// them; with radius 4 and shadow 6 that is a 14x14 page, a 26x26 bitmap, 10x10 corners and
        /// a top strip at (10,0) sized 6x6. The clones belong to the returned parts and the model
        /// bitmap is disposed.
        /// </summary>
        private static PageShadowParts CreatePageShadowParts(int radius, int shadowSize, Color backColor)
        {
            int side = Math.Max(shadowSize, 1);
            var size = new Size(radius * 2 + side, radius * 2 + side);
            int cornerSize = radius + shadowSize;

            using (var shadow = CreatePageShadowBitmap(size, radius, shadowSize, backColor))
            {
                return new PageShadowParts
                {
                    Radius = radius,
                    ShadowSize = shadowSize,
                    TopLeft = shadow.Clone(new Rectangle(0, 0, cornerSize, cornerSize), shadow.PixelFormat),
                    Top = shadow.Clone(new Rectangle(cornerSize, 0, side, shadowSize), shadow.PixelFormat),
                    TopRight = shadow.Clone(new Rectangle(shadow.Width - cornerSize, 0, cornerSize, cornerSize), shadow.PixelFormat),
                    Right = shadow.Clone(new Rectangle(shadow.Width - shadowSize, cornerSize, shadowSize, side), shadow.PixelFormat),
                    BottomRight = shadow.Clone(new Rectangle(shadow.Width - cornerSize, shadow.Height - cornerSize, cornerSize, cornerSize), shadow.PixelFormat),
                    Bottom = shadow.Clone(new Rectangle(cornerSize, shadow.Height - shadowSize, side, shadowSize), shadow.PixelFormat),
                    BottomLeft = shadow.Clone(new Rectangle(0, shadow.Height - cornerSize, cornerSize, cornerSize), shadow.PixelFormat),
                    Left = shadow.Clone(new Rectangle(0, cornerSize, shadowSize, side), shadow.PixelFormat)
                };
            }
        }

        /// <summary>
        /// Later draws rebuild entries on demand after the table is emptied.
        /// </summary>
        internal static void ClearPageShadowParts()
        {
            foreach (PageShadowParts parts in pageShadowParts.Values)
                parts.Dispose();

            pageShadowParts.Clear();
        }
        #endregion

        #region Fields
        /// <summary>
        /// Static, so every caller shares it until ClearPageShadowParts empties it.
        /// </summary>
        private static readonly Hashtable pageShadowParts = new Hashtable();
        private static readonly ImageAttributes pageShadowImageAttributes = CreatePageShadowImageAttributes();
        #endregion
    }
}
