/*
 * Draws the outline and soft drop shadow around a page in the Windows viewer. DrawPageBorder
 * strokes a plain or rounded outline, depending on the radius from GetPageCornerRadius, which is
 * zero when the UsePageShadowAndRoundedCorners option is off. DrawPageShadow renders one small
 * shadow bitmap per radius, shadow size and background color. It cuts that bitmap into four
 * corners and four side strips and keeps them in a static cache. It then stretches the strips
 * along the page edges and draws the corners at native size. ClearPageShadowParts disposes and
 * empties that cache, so later calls rebuild it.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Viewer
{
	internal class StiViewerHelper
	{
        /// <summary>
        /// Active pages get a 2-pixel outline in StiUX.ButtonBackgroundActive with square caps, and
        /// inactive pages get a 1-pixel light gray outline; either pen is disposed after drawing.
        /// </summary>
        internal static void DrawPageBorder(Graphics g, Rectangle rect, bool active, double zoom, int pageBorderRadius)
        {
            if (active)
            {
                var pen = new Pen(StiUX.ButtonBackgroundActive, 2);
                pen.StartCap = LineCap.Square;
                pen.EndCap = LineCap.Square;

                using (var _pen = pen)
                    DrawPageBorder(g, _pen, rect, zoom, pageBorderRadius);
            }
            else
            {
                using (var pen = new Pen(Color.FromArgb(255, 214, 214, 214), 1))
                    DrawPageBorder(g, pen, rect, zoom, pageBorderRadius);
            }
        }

        /// <summary>
        /// Each guard returns before any bitmap work: the option is off, the configured or scaled
        /// shadow size is not positive, the page rectangle is empty, or the corner radius is zero.
        /// </summary>
        internal static void DrawPageShadow(Graphics g, Rectangle rect, Color backColor, double zoom, int pageBorderRadius, int pageShadowSize)
        {
            if (!StiOptions.Viewer.Windows.UsePageShadowAndRoundedCorners)
                return;

            if (pageShadowSize <= 0)
                return;

            if (rect.Width <= 0 || rect.Height <= 0)
                return;

            var shadowSize = StiScaleUI.I(pageShadowSize);
            if (shadowSize <= 0)
                return;

            var radius = GetPageCornerRadius(zoom, pageBorderRadius);
            if (radius <= 0)
                return;
            var parts = GetPageShadowParts(radius, shadowSize, backColor);
            DrawPageShadow(g, rect, parts);
        }

        /// <summary>
        /// Falls back to a plain rectangle when the radius is zero, which happens when rounded
        /// corners are turned off.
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

            // Widening by one pixel matches the extra pixel that CreatePageShadowBitmap adds to
            // its transparent page cut-out; rect is a struct copy, so the caller's value is
            // unchanged.
            rect.Width++;
            rect.Height++;

            // Smoothing and pixel offset are saved and restored in finally, so the caller's
            // Graphics keeps its settings even if drawing throws.
            var smoothingMode = g.SmoothingMode;
            var pixelOffsetMode = g.PixelOffsetMode;

            try
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.PixelOffsetMode = PixelOffsetMode.None;

                using (var path = CreateRoundedRect(rect, radius))
                    g.DrawPath(pen, path);
            }
            finally
            {
                g.SmoothingMode = smoothingMode;
                g.PixelOffsetMode = pixelOffsetMode;
            }
        }

        /// <summary>
        /// Cache of shadow pieces keyed by radius, shadow size and background ARGB; entries live
        /// until ClearPageShadowParts disposes them, so callers must not dispose the returned
        /// bitmaps.
        /// </summary>
        private static readonly Hashtable pageShadowParts = new Hashtable();
        /// <summary>
        /// Shared attributes for stretched side strips; TileFlipXY mirrors the image past its
        /// edges, so scaling samples edge pixels instead of empty space.
        /// </summary>
        private static readonly ImageAttributes pageShadowImageAttributes = CreatePageShadowImageAttributes();

        /// <summary>
        /// Eight pieces cut from one shadow bitmap; Radius and ShadowSize record how they were
        /// built, so DrawPageShadow can place them.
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

            /// <summary>
            /// Called by ClearPageShadowParts to release all eight bitmaps.
            /// </summary>
            public void Dispose()
            {
                this.TopLeft.Dispose();
                this.Top.Dispose();
                this.TopRight.Dispose();
                this.Right.Dispose();
                this.BottomRight.Dispose();
                this.Bottom.Dispose();
                this.BottomLeft.Dispose();
                this.Left.Dispose();
            }
        }

        /// <summary>
        /// Sides are stretched over the span between corners and drawn first, then the corners are
        /// drawn over their ends. The right and bottom pieces start at the last pixel column and
        /// row of rect. Example: rect (10,20,100,140) with radius 4 and shadow 6 gives a top strip
        /// at (14,14,92,6) and a right strip at (109,24,6,132).
        /// </summary>
        private static void DrawPageShadow(Graphics g, Rectangle rect, PageShadowParts parts)
        {
            var middleWidth = rect.Width - parts.Radius * 2;
            var middleHeight = rect.Height - parts.Radius * 2;
            var right = rect.Right - 1;
            var bottom = rect.Bottom - 1;

            DrawSideImage(g, parts.Top, new Rectangle(rect.Left + parts.Radius, rect.Top - parts.ShadowSize, middleWidth, parts.ShadowSize));
            DrawSideImage(g, parts.Right, new Rectangle(right, rect.Top + parts.Radius, parts.ShadowSize, middleHeight));
            DrawSideImage(g, parts.Bottom, new Rectangle(rect.Left + parts.Radius, bottom, middleWidth, parts.ShadowSize));
            DrawSideImage(g, parts.Left, new Rectangle(rect.Left - parts.ShadowSize, rect.Top + parts.Radius, parts.ShadowSize, middleHeight));

            DrawCornerImage(g, parts.TopLeft, rect.Left - parts.ShadowSize, rect.Top - parts.ShadowSize);
            DrawCornerImage(g, parts.TopRight, right - parts.Radius + 1, rect.Top - parts.ShadowSize);
            DrawCornerImage(g, parts.BottomRight, right - parts.Radius + 1, bottom - parts.Radius + 1);
            DrawCornerImage(g, parts.BottomLeft, rect.Left - parts.ShadowSize, bottom - parts.Radius + 1);
        }

        private static void DrawSideImage(Graphics g, Bitmap image, Rectangle rect)
        {
            // A page smaller than two radii leaves a non-positive middle span, and that strip is
            // skipped.
            if (rect.Width <= 0 || rect.Height <= 0)
                return;

            // The source area is one pixel less than the image in each direction, but never below
            // 1.
            g.DrawImage(image, rect, 0, 0, Math.Max(1, image.Width - 1), Math.Max(1, image.Height - 1), GraphicsUnit.Pixel, pageShadowImageAttributes);
        }

        private static void DrawCornerImage(Graphics g, Bitmap image, int x, int y)
        {
            g.DrawImageUnscaled(image, x, y);
        }

        private static ImageAttributes CreatePageShadowImageAttributes()
        {
            var imageAttributes = new ImageAttributes();
            imageAttributes.SetWrapMode(WrapMode.TileFlipXY);
            return imageAttributes;
        }

        /// <summary>
        /// Renders the shadow around a small model page on a backColor fill, so the pieces already
        /// contain that background and match only that color.
        /// </summary>
        private static Bitmap CreatePageShadowBitmap(Size pageSize, int radius, int shadowSize, Color backColor)
        {
            var size = new Size(pageSize.Width + shadowSize * 2, pageSize.Height + shadowSize * 2);
            var bitmap = new Bitmap(size.Width, size.Height);

            var fullRect = new Rectangle(Point.Empty, bitmap.Size);
            var pageRect = new Rectangle(shadowSize, shadowSize, pageSize.Width + 1, pageSize.Height + 1);

            using (var graphics = Graphics.FromImage(bitmap))
            using (var path = CreateRoundedRect(fullRect, radius + shadowSize))
            using (var brush = new PathGradientBrush(path))
            using (var pageShadow = CreateRoundedRect(pageRect, radius))
            using (var pageBrush = new SolidBrush(Color.Transparent))
            {
                graphics.Clear(backColor);
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                brush.CenterColor = Color.FromArgb(18, 0, 0, 0);
                brush.SurroundColors = new[] { Color.FromArgb(0, 0, 0, 0) };
                // Each axis of the full-strength center shrinks by 2.2 shadow widths in total,
                // which leaves a fade band about 1.1 shadow widths wide on each side; the clamp to
                // zero covers very small bitmaps.
                brush.FocusScales = new PointF(Math.Max(0, 1f - (shadowSize * 2.2f / fullRect.Width)), Math.Max(0, 1f - (shadowSize * 2.2f / fullRect.Height)));
                graphics.FillPath(brush, path);
                // SourceCopy makes the transparent fill replace pixels, clearing the shadow and
                // background under the page; normal blending would leave them unchanged.
                graphics.CompositingMode = CompositingMode.SourceCopy;
                graphics.FillPath(pageBrush, pageShadow);
            }

            return bitmap;
        }

        /// <summary>
        /// Joins four quarter arcs clockwise from the top-left corner into a closed outline; each
        /// arc's box is radius*2 square and lies inside rect.
        /// </summary>
        private static GraphicsPath CreateRoundedRect(Rectangle rect, int radius)
        {
            var diameter = radius * 2;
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
        /// Returns 0 when rounded corners are off; otherwise the zoomed radius is clamped to the
        /// scaled range 2 to 15. Where StiScaleUI.I leaves values unchanged, zoom 2 with radius 10
        /// gives 15, and zoom 0.1 gives 2.
        /// </summary>
        private static int GetPageCornerRadius(double zoom, int pageBorderRadius)
        {
            if (!StiOptions.Viewer.Windows.UsePageShadowAndRoundedCorners)
                return 0;

            int min = StiScaleUI.I(2);
            int max = StiScaleUI.I(15);
            int radius = StiScaleUI.I(zoom * pageBorderRadius);

            if (radius < min)
                return min;

            return radius > max ? max : radius;
        }

        /// <summary>
        /// Each combination is built once and then reused; the key includes the background because
        /// it is baked into the pieces.
        /// </summary>
        private static PageShadowParts GetPageShadowParts(int radius, int shadowSize, Color backColor)
        {
            var key = string.Format("{0}_{1}_{2}", radius, shadowSize, backColor.ToArgb());
            var parts = pageShadowParts[key] as PageShadowParts;
            if (parts != null)
                return parts;

            parts = CreatePageShadowParts(radius, shadowSize, backColor);
            pageShadowParts[key] = parts;
            return parts;
        }

        private static PageShadowParts CreatePageShadowParts(int radius, int shadowSize, Color backColor)
        {
            // The model page is two radii plus one edge segment wide, so the bitmap holds two
            // corners and one side segment per axis, and edgeSide is at least 1. Example: radius 4
            // and shadow 6 give a 14x14 page, a 26x26 bitmap and 10x10 corners, with Top at
            // (10,0,6,6) and Right at (20,10,6,6).
            var edgeSide = Math.Max(shadowSize, 1);
            var pageSize = new Size((radius * 2) + edgeSide, (radius * 2) + edgeSide);
            var cornerSize = radius + shadowSize;

            // The full bitmap is disposed after cloning, while the cloned pieces remain as
            // separate bitmaps.
            using (var image = CreatePageShadowBitmap(pageSize, radius, shadowSize, backColor))
            {
                return new PageShadowParts
                {
                    Radius = radius,
                    ShadowSize = shadowSize,
                    TopLeft = image.Clone(new Rectangle(0, 0, cornerSize, cornerSize), image.PixelFormat),
                    Top = image.Clone(new Rectangle(cornerSize, 0, edgeSide, shadowSize), image.PixelFormat),
                    TopRight = image.Clone(new Rectangle(image.Width - cornerSize, 0, cornerSize, cornerSize), image.PixelFormat),
                    Right = image.Clone(new Rectangle(image.Width - shadowSize, cornerSize, shadowSize, edgeSide), image.PixelFormat),
                    BottomRight = image.Clone(new Rectangle(image.Width - cornerSize, image.Height - cornerSize, cornerSize, cornerSize), image.PixelFormat),
                    Bottom = image.Clone(new Rectangle(cornerSize, image.Height - shadowSize, edgeSide, shadowSize), image.PixelFormat),
                    BottomLeft = image.Clone(new Rectangle(0, image.Height - cornerSize, cornerSize, cornerSize), image.PixelFormat),
                    Left = image.Clone(new Rectangle(0, cornerSize, shadowSize, edgeSide), image.PixelFormat)
                };
            }
        }

        /// <summary>
        /// Disposes every cached set and empties the cache; the next DrawPageShadow call rebuilds
        /// what it needs.
        /// </summary>
        internal static void ClearPageShadowParts()
        {
            foreach (PageShadowParts parts in pageShadowParts.Values)
            {
                parts.Dispose();
            }

            pageShadowParts.Clear();
        }
    }
}
