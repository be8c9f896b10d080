/*
 * Paints a dashboard's background colour over the whole canvas and, when the viewer allows it, the
 * dashboard watermark on top in three layers: image, text, then a woven pattern of icons. Each
 * public static layer method pushes a clip to the target rect before drawing and pops it
 * afterwards, so overflowing tiles, stretched images and rotated icons stay inside the canvas. The
 * weave walks rows out from the centre of the canvas. GetImage supplies the image bytes and builds
 * a faded copy, cached on the watermark, when transparency is set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Wpf;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Controls
{
    [DesignTimeVisible(false)]
    public sealed class StiBackgroundCanvas : Canvas
    {
        #region Properties
        /// <summary>
        /// Must be set before rendering; while it is null, OnRender draws nothing beyond the base
        /// canvas.
        /// </summary>
        public StiWpfDashboardViewerControl Viewer { get; set; }
        #endregion

        //-------------------------------------------- EventHandlers ---------------------------------------------------
        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);

            if (this.Viewer == null)
                return;

            // Uses the rendered size, so the fill and every watermark layer follow the canvas as
            // it is resized.
            var rect = new Rect(0, 0, ActualWidth, ActualHeight);

            // Filled first so that every watermark layer draws over it.
            var brush = StiDashboardStyleHelper.GetDashboardBackColor(this.Viewer.Dashboard, true).ToWpfBrush();
            dc.DrawRectangle(brush, null, rect);

            // Nothing more is drawn when watermarks are switched off or the dashboard has no
            // watermark; the order of the three calls fixes the stacking, with the weave on top.
            if (this.Viewer.IsShowWatermark)
            {
                var watermark = this.Viewer.Dashboard?.DashboardWatermark;
                if (watermark == null)
                    return;

                PaintWatermarkImage(dc, watermark, rect);
                PaintWatermarkText(dc, watermark, rect);
                PaintWatermarkWeave(dc, watermark, rect);
            }
        }

        /// <summary>
        /// Draws the watermark text centred both ways in rect and rotated by TextAngle; the method
        /// returns before pushing a clip when the text is null or empty or text is turned off.
        /// </summary>
        public static void PaintWatermarkText(DrawingContext dc, StiAdvancedWatermark watermark, Rect rect)
        {
            if (string.IsNullOrEmpty(watermark.Text) || !watermark.TextEnabled)
                return;

            var size = (float)watermark.TextFont.Size;

            dc.PushClip(new RectangleGeometry(rect));

            var brush = watermark.TextColor.ToWpfBrush();

            // A new GDI+ Font is built from TextFont's family, style, unit and character-set
            // settings at the same size, and the using block disposes it once the text has been
            // drawn.
            using (var font = new Font(
                watermark.TextFont.FontFamily,
                size,
                watermark.TextFont.Style,
                watermark.TextFont.Unit,
                watermark.TextFont.GdiCharSet,
                watermark.TextFont.GdiVerticalFont))
            {
                StiTextHelper.DrawText(
                    dc,
                    watermark.Text,
                    rect,
                    font,
                    brush,
                    StringFormat.GenericDefault,
                    StiTextHorAlignment.Center,
                    StiVertAlignment.Center,
                    watermark.TextAngle);
            }

            // Pops the clip pushed above; every PushClip needs a matching Pop, or later drawing on
            // the same context stays clipped.
            dc.Pop();
        }

        /// <summary>
        /// Draws the watermark image in one of three modes: stretched over the rect, tiled from its
        /// top-left corner, or drawn at its pixel size and positioned by ImageAlignment.
        /// </summary>
        public static void PaintWatermarkImage(DrawingContext dc, StiAdvancedWatermark watermark, Rect rect)
        {
            if (!watermark.ImageEnabled)
                return;

            // Null when there is no image; the method then returns before any clip is pushed.
            var imageBytes = GetImage(watermark);
            if (imageBytes == null)
                return;

            dc.PushClip(new RectangleGeometry(rect));

            if (watermark.ImageStretch)
            {
                // Without ImageAspectRatio, the image is squeezed into exactly the canvas rect.
                var imageRect = new RectangleF((float)rect.X, (float)rect.Y, (float)rect.Width, (float)rect.Height);

                var stretchImage = new BitmapImage();
                stretchImage.BeginInit();
                stretchImage.StreamSource = new MemoryStream(imageBytes);
                stretchImage.EndInit();

                if (watermark.ImageAspectRatio)
                {
                    var scaleRatioWidth = imageRect.Width / stretchImage.PixelWidth;
                    var scaleRatioHeight = imageRect.Height / stretchImage.PixelHeight;

                    if (scaleRatioWidth > scaleRatioHeight)
                    {
                        imageRect.X = (imageRect.Width - stretchImage.PixelWidth * scaleRatioHeight) / 2;

                        imageRect.Width = stretchImage.PixelWidth * scaleRatioHeight;
                    }
                    else
                    {
                        imageRect.Y = (imageRect.Height - stretchImage.PixelHeight * scaleRatioWidth) / 2;

                        imageRect.Height = stretchImage.PixelHeight * scaleRatioWidth;
                    }

                    // Taking the larger ratio scales the image to cover the whole rect, so one
                    // side can overflow and is cut off by the clip. Example: a 100x100 image in a
                    // 400x200 rect gives ratios 4 and 2, so the image is sized 400x400 and placed
                    // by AlignSizeInRect according to ImageAlignment.
                    var scaleRatio = Math.Max(scaleRatioWidth, scaleRatioHeight);
                    var imageSize = new SizeD(stretchImage.PixelWidth * scaleRatio, stretchImage.PixelHeight * scaleRatio);

                    imageRect = StiRectangleUtils
                        .AlignSizeInRect(new RectangleD(rect.X, rect.Y, rect.Width, rect.Height), imageSize, watermark.ImageAlignment)
                        .ToRectangleF();
                }

                dc.DrawImage(stretchImage, imageRect.ToRect());
            }
            else
            {
                var image = new BitmapImage();
                image.BeginInit();
                image.StreamSource = new MemoryStream(imageBytes);
                image.EndInit();

                // The image keeps its pixel dimensions as its drawn size in both the tiled and the
                // aligned case.
                var size = new SizeD(image.PixelWidth, image.PixelHeight);

                if (watermark.ImageTiling)
                    PaintWatermarkTileImage(image, dc, rect, size);
                else
                {
                    var align = StiRectangleUtils.AlignSizeInRect(new RectangleD(rect.X, rect.Y, rect.Width, rect.Height), size, watermark.ImageAlignment);
                    dc.DrawImage(image, align.ToRect());
                }
            }

            dc.Pop();
        }

        /// <summary>
        /// Repeats the image edge to edge from the rect's top-left corner until it passes the right
        /// and bottom edges; the last row and column may stick out and rely on the caller's clip.
        /// Example: a 250-wide rect at x 0 with a 100-wide image gives columns at x = 0, 100 and
        /// 200.
        /// </summary>
        public static void PaintWatermarkTileImage(ImageSource image, DrawingContext dc, Rect rect, SizeD imageSize)
        {
            for (var y = (float)rect.Y; y < rect.Bottom; y += (float)imageSize.Height)
            {
                for (var x = (float)rect.X; x < rect.Right; x += (float)imageSize.Width)
                {
                    dc.DrawImage(image, new Rect(x, y, imageSize.Width, imageSize.Height));
                }
            }
        }

        /// <summary>
        /// Draws a tilted grid of alternating major and minor icons centred on the rect and turned
        /// by WeaveAngle; it needs the weave enabled and at least one icon set.
        /// </summary>
        public static void PaintWatermarkWeave(DrawingContext dc, StiAdvancedWatermark watermark, Rect rect)
        {
            if (!watermark.WeaveEnabled || (!watermark.WeaveMajorIcon.HasValue && !watermark.WeaveMinorIcon.HasValue))
                return;

            dc.PushClip(new RectangleGeometry(rect));

            // Icon sizes are five times the configured size, scaled by the system UI factor and
            // truncated; for example, a size of 3 at scale 1.25 gives 18 pixels.
            var weaveSizeMajor = (int)(5 * watermark.WeaveMajorSize * StiScaleUI.System);
            var weaveSizeMinor = (int)(5 * watermark.WeaveMinorSize * StiScaleUI.System);
            var weaveDist = (int)(watermark.WeaveDistance * StiScaleUI.System);

            // Each icon is rendered to a bitmap once and reused for every grid position; both
            // bitmaps are disposed only after both walks.
            System.Drawing.Image imageMajor = watermark.WeaveMajorIcon != null
                ? StiFontIconsHelper.ConvertFontIconToImage(watermark.WeaveMajorIcon.Value, watermark.WeaveMajorColor, weaveSizeMajor, weaveSizeMajor)
                : null;

            System.Drawing.Image imageMinor = watermark.WeaveMinorIcon != null
                ? StiFontIconsHelper.ConvertFontIconToImage(watermark.WeaveMinorIcon.Value, watermark.WeaveMinorColor, weaveSizeMinor, weaveSizeMinor)
                : null;

            // Rows start at the rect's centre, so the pattern stays centred whatever the size of
            // the canvas.
            var cx = rect.X + rect.Width / 2d;
            var cy = rect.Y + rect.Height / 2d;

            var posX = cx;
            var posY = cy;

            // top for right
            for (var c = 0; c < 30; c++)
            {
                // Rows advance at right angles to the weave direction, weaveDist apart; the walk
                // stops at the first row that draws no icon, or after 30 rows.
                var angle = (watermark.WeaveAngle + 90) * Math.PI / 180d;
                var x = posX + (float)(weaveDist * c * Math.Cos(angle));
                var y = posY + (float)(weaveDist * c * Math.Sin(angle));

                if (!DrawWeaveLine(dc, watermark, rect, weaveDist, imageMajor, imageMinor, (float)x, (float)y, c))
                    break;
            }

            // bottom for right
            posX = cx;
            posY = cy;

            for (var c = 0; c < 30; c++)
            {
                var angle = (watermark.WeaveAngle - 90) * Math.PI / 180d;
                var x = posX + (float)(weaveDist * c * Math.Cos(angle));
                var y = posY + (float)(weaveDist * c * Math.Sin(angle));

                // Passing -c keeps the major/minor alternation in step on this side, so
                // neighbouring rows are offset by one and the icons form a checkerboard.
                if (!DrawWeaveLine(dc, watermark, rect, weaveDist, imageMajor, imageMinor, (float)x, (float)y, -c))
                    break;
            }

            imageMajor?.Dispose();
            imageMinor?.Dispose();

            dc.Pop();
        }

        /// <summary>
        /// Draws one row of icons through (posX, posY) along WeaveAngle, taking up to 30 steps of
        /// dist in each direction. It reports whether any icon landed in rect, so the caller knows
        /// when the rows have left the canvas.
        /// </summary>
        private static bool DrawWeaveLine(DrawingContext dc, StiAdvancedWatermark watermark, Rect rect, int dist, System.Drawing.Image imageMajor, System.Drawing.Image imageMinor, float posX, float posY, int shift)
        {
            bool ret = false;
            bool needStop = false;

            var angle = watermark.WeaveAngle * Math.PI / 180d;

            // for right
            for (var c = 0; c < 30; c++)
            {
                var x = posX + (float)(dist * c * Math.Cos(angle));
                var y = posY + (float)(dist * c * Math.Sin(angle));

                // The icon is chosen by the parity of step plus shift. In a row with shift 1, step
                // 0 gives 1 (minor) and step 1 gives 2 (major); negative odd sums such as -1 also
                // pick the minor icon.
                var curImage = (c + shift) % 2 == 0 ? imageMajor : imageMinor;
                // An empty slot neither draws an icon nor ends the walk.
                if (curImage == null)
                    continue;

                if (ContainsWeaveImage(watermark, curImage, rect, x, y))
                {
                    DrawWeaveImage(dc, watermark, curImage, x, y);
                    ret = true;
                    // Steps that start outside the rect keep searching, but once an icon has been
                    // drawn, the first position outside the rect ends the walk; needStop carries
                    // over into the left walk below.
                    needStop = true;
                }
                else if (needStop)
                    break;
            }

            // for left
            for (var c = 1; c < 30; c++)
            {
                var x = posX - (float)(dist * c * Math.Cos(angle));
                var y = posY - (float)(dist * c * Math.Sin(angle));

                var curImage = (-c + shift) % 2 == 0 ? imageMajor : imageMinor;
                if (curImage == null)
                    continue;

                if (ContainsWeaveImage(watermark, curImage, rect, x, y))
                {
                    DrawWeaveImage(dc, watermark, curImage, x, y);
                    ret = true;
                    needStop = true;
                }
                else if (needStop)
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Rotates the image's four corners by WeaveAngle around (x, y) and counts the image as
        /// visible when at least one corner lies inside rect.
        /// </summary>
        private static bool ContainsWeaveImage(StiAdvancedWatermark watermark, System.Drawing.Image image, Rect rect, float x, float y)
        {
            if (image == null)
                return false;

            // Integer halves, so an odd width such as 15 gives 7.
            var w = image.Width / 2;
            var h = image.Height / 2;
            var angle = watermark.WeaveAngle * Math.PI / 180d;

            var p1 = new System.Windows.Point(x: -w * (float)Math.Cos(angle) + -h * (float)Math.Sin(angle) + x, y: -w * (float)Math.Sin(angle) - -h * (float)Math.Cos(angle) + y);
            var p2 = new System.Windows.Point(x: w * (float)Math.Cos(angle) + -h * (float)Math.Sin(angle) + x, y: w * (float)Math.Sin(angle) - -h * (float)Math.Cos(angle) + y);
            var p3 = new System.Windows.Point(x: -w * (float)Math.Cos(angle) + h * (float)Math.Sin(angle) + x, y: -w * (float)Math.Sin(angle) - h * (float)Math.Cos(angle) + y);
            var p4 = new System.Windows.Point(x: w * (float)Math.Cos(angle) + h * (float)Math.Sin(angle) + x, y: w * (float)Math.Sin(angle) - h * (float)Math.Cos(angle) + y);

            return rect.Contains(p1) || rect.Contains(p2) || rect.Contains(p3) || rect.Contains(p4);
        }

        /// <summary>
        /// Draws the image centred on (posX, posY) and turned by WeaveAngle degrees: the translate
        /// moves the origin to that point, the rotate turns around it, and the image is drawn with
        /// its centre on the new origin.
        /// </summary>
        private static void DrawWeaveImage(DrawingContext dc, StiAdvancedWatermark watermark, System.Drawing.Image image, float posX, float posY)
        {
            try
            {
                dc.PushTransform(new TranslateTransform(posX, posY));
                dc.PushTransform(new RotateTransform(watermark.WeaveAngle));

                posX = -image.Width / 2;
                posY = -image.Height / 2;

                var method = StiWpfControlsImageHelper.GetBitmapImageFromImage(image);
                var rect = new Rect(posX, posY, image.Width, image.Height);

                dc.DrawImage(method, rect);
            }
            finally
            {
                // Popped in reverse order of pushing, inside finally, so the transform stack of
                // the context stays balanced even if drawing throws.
                dc.Pop(); //rotate
                dc.Pop(); //translate
            }
        }

        #region Helpers
        /// <summary>
        /// Returns the raw image bytes when ImageTransparency is 0. Otherwise it returns a faded
        /// copy that is built once, stored on the watermark, and served from there for as long as
        /// GetCachedImage returns it.
        /// </summary>
        public static byte[] GetImage(StiAdvancedWatermark watermark)
        {
            var imageBytes = watermark.TakeImage();
            if (watermark.ImageTransparency == 0)
                return imageBytes;

            if (imageBytes == null)
                return null;

            if (watermark.GetCachedImage() == null)
            {
                var img = StiImageConverter.BytesToImage(imageBytes, 200, 200);
                // Opacity is the inverse of transparency on a 0-255 scale: a transparency of 51
                // gives 1 - 51/255 = 0.8.
                var trans = StiImageTransparenceHelper.GetTransparentedImage(img, 1f - watermark.ImageTransparency / 255f);
                watermark.PutCachedImage(StiImageConverter.ImageToBytes(trans));
            }

            return watermark.GetCachedImage();
        }
        #endregion
    }
}
