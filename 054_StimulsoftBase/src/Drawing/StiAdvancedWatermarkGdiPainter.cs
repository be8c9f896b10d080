using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using Stimulsoft.Report.Helpers;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Draws an advanced watermark onto a GDI+ surface: the weave of font icons, the image and the
    /// rotated text, in that order, clipped to the area (with its rounded corners when given).
    /// </summary>
    public static class StiAdvancedWatermarkGdiPainter
    {
        #region Methods
        /// <summary>
        /// Paints the watermark over the rectangle at the zoom; the text is passed apart from the
        /// watermark, as callers may have calculated it from the watermark's expression.
        /// </summary>
        public static void PaintWatermark(Graphics g, StiAdvancedWatermark watermark, StiCornerRadius cornerRadius, RectangleD rect, double zoom, string text)
        {
            if (watermark == null || rect.Width <= 0 || rect.Height <= 0)
                return;

            var area = rect.ToRectangleF();
            var state = g.Save();
            try
            {
                if (cornerRadius != null)
                {
                    using (var path = StiRoundedRectangleCreator.Create(area, cornerRadius, (float)zoom))
                        g.SetClip(path, CombineMode.Intersect);
                }
                else
                {
                    g.SetClip(area, CombineMode.Intersect);
                }

                if (watermark.WeaveEnabled)
                    PaintWeave(g, watermark, area, (float)zoom);

                if (watermark.ImageEnabled)
                    PaintImage(g, watermark, area, (float)zoom);

                if (watermark.TextEnabled && !string.IsNullOrEmpty(text))
                    PaintText(g, watermark, area, (float)zoom, text);
            }
            finally
            {
                g.Restore(state);
            }
        }

        private static void PaintText(Graphics g, StiAdvancedWatermark watermark, RectangleF rect, float zoom, string text)
        {
            var baseFont = watermark.TextFont;
            if (baseFont == null || watermark.TextColor.A == 0)
                return;

            var state = g.Save();
            using (var font = new Font(baseFont.FontFamily, Math.Max(1f, baseFont.Size * zoom), baseFont.Style, baseFont.Unit))
            using (var brush = new SolidBrush(watermark.TextColor))
            using (var sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                g.TextRenderingHint = TextRenderingHint.AntiAlias;
                g.TranslateTransform(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
                g.RotateTransform(-watermark.TextAngle);
                g.DrawString(text, font, brush, PointF.Empty, sf);
            }
            g.Restore(state);
        }

        private static void PaintImage(Graphics g, StiAdvancedWatermark watermark, RectangleF rect, float zoom)
        {
            var image = StiImageConverter.TryBytesToImage(watermark.TakeImage());
            if (image == null)
                return;

            using (image)
            using (var attributes = new ImageAttributes())
            {
                var alpha = (255 - Math.Max(0, Math.Min(255, watermark.ImageTransparency))) / 255f;
                attributes.SetColorMatrix(new ColorMatrix { Matrix33 = alpha });

                if (watermark.ImageStretch)
                {
                    var size = rect.Size;
                    if (watermark.ImageAspectRatio)
                    {
                        var scale = Math.Min(rect.Width / image.Width, rect.Height / image.Height);
                        size = new SizeF(image.Width * scale, image.Height * scale);
                    }
                    DrawImage(g, image, Align(size, rect, watermark.ImageAlignment), attributes);
                    return;
                }

                var imageSize = new SizeF(image.Width * zoom, image.Height * zoom);
                if (imageSize.Width < 1 || imageSize.Height < 1)
                    return;

                if (watermark.ImageTiling)
                {
                    for (var y = rect.Top; y < rect.Bottom; y += imageSize.Height)
                        for (var x = rect.Left; x < rect.Right; x += imageSize.Width)
                            DrawImage(g, image, new RectangleF(x, y, imageSize.Width, imageSize.Height), attributes);
                    return;
                }

                DrawImage(g, image, Align(imageSize, rect, watermark.ImageAlignment), attributes);
            }
        }

        /// <summary>
        /// Fills the area with rows of the major and minor icons, alternating, WeaveDistance apart and
        /// the whole pattern turned by WeaveAngle around the center of the area.
        /// </summary>
        private static void PaintWeave(Graphics g, StiAdvancedWatermark watermark, RectangleF rect, float zoom)
        {
            var major = watermark.WeaveMajorIcon != null ? StiFontIconsHelper.GetContent(watermark.WeaveMajorIcon.Value) : null;
            var minor = watermark.WeaveMinorIcon != null ? StiFontIconsHelper.GetContent(watermark.WeaveMinorIcon.Value) : null;
            if (string.IsNullOrEmpty(major) && string.IsNullOrEmpty(minor))
                return;

            var step = Math.Max(4f, watermark.WeaveDistance * zoom);
            var family = StiFontIconsHelper.GetFontFamilyIcons();

            var state = g.Save();
            using (var majorFont = new Font(family, Math.Max(1f, watermark.WeaveMajorSize * 2 * zoom), GraphicsUnit.Pixel))
            using (var minorFont = new Font(family, Math.Max(1f, watermark.WeaveMinorSize * 2 * zoom), GraphicsUnit.Pixel))
            using (var majorBrush = new SolidBrush(watermark.WeaveMajorColor))
            using (var minorBrush = new SolidBrush(watermark.WeaveMinorColor))
            using (var sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                g.TextRenderingHint = TextRenderingHint.AntiAlias;
                g.TranslateTransform(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
                g.RotateTransform(watermark.WeaveAngle);

                // The turned pattern must still cover the corners: it spans the diagonal each way.
                var half = (float)Math.Sqrt(rect.Width * rect.Width + rect.Height * rect.Height) / 2;
                int row = 0;
                for (var y = -half; y <= half; y += step, row++)
                {
                    int column = 0;
                    var shift = (row & 1) == 0 ? 0 : step / 2;
                    for (var x = -half + shift; x <= half; x += step, column++)
                    {
                        bool isMajor = ((row + column) & 1) == 0;
                        var icon = isMajor ? major ?? minor : minor ?? major;
                        g.DrawString(icon, isMajor ? majorFont : minorFont, isMajor ? majorBrush : minorBrush, x, y, sf);
                    }
                }
            }
            g.Restore(state);
        }

        private static void DrawImage(Graphics g, Image image, RectangleF dest, ImageAttributes attributes)
        {
            var points = new[]
            {
                new PointF(dest.Left, dest.Top),
                new PointF(dest.Right, dest.Top),
                new PointF(dest.Left, dest.Bottom)
            };
            g.DrawImage(image, points, new RectangleF(0, 0, image.Width, image.Height), GraphicsUnit.Pixel, attributes);
        }

        private static RectangleF Align(SizeF size, RectangleF rect, ContentAlignment alignment)
        {
            var x = rect.X;
            var y = rect.Y;

            if (alignment == ContentAlignment.TopCenter || alignment == ContentAlignment.MiddleCenter || alignment == ContentAlignment.BottomCenter)
                x += (rect.Width - size.Width) / 2;
            else if (alignment == ContentAlignment.TopRight || alignment == ContentAlignment.MiddleRight || alignment == ContentAlignment.BottomRight)
                x += rect.Width - size.Width;

            if (alignment == ContentAlignment.MiddleLeft || alignment == ContentAlignment.MiddleCenter || alignment == ContentAlignment.MiddleRight)
                y += (rect.Height - size.Height) / 2;
            else if (alignment == ContentAlignment.BottomLeft || alignment == ContentAlignment.BottomCenter || alignment == ContentAlignment.BottomRight)
                y += rect.Height - size.Height;

            return new RectangleF(x, y, size.Width, size.Height);
        }
        #endregion
    }
}
