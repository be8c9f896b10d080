/*
 * Converts images between System.Drawing and WPF in both directions. GetImageSource turns a GDI+
 * Bitmap into a BitmapImage decoded at the UI scale factors. It handles any other image as a
 * Metafile, rasterizing it onto a white bitmap with a memory cap before wrapping it as a
 * BitmapSource. The GetImage overloads go the other way: they render a WPF visual into a
 * RenderTargetBitmap, encode it as PNG and load it back as a System.Drawing.Image. The remaining
 * helpers take an HBITMAP from a Bitmap, copy it into a BitmapSource, and hand the handle to
 * DeleteObject in a finally block.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Stimulsoft.Base;
using Image = System.Windows.Controls.Image;
using Point = System.Windows.Point;

namespace Stimulsoft.Controls.Wpf.Helpers
{
    public static class StiWpfControlsImageHelper
    {
        /// <summary>
        /// Byte limit for a rasterized metafile, counted as width * height * 4 bytes per pixel;
        /// larger bounds are shrunk proportionally to fit.
        /// </summary>
        private const int maxImageMemorySize = 45 * 1000 * 1000;

        [SecuritySafeCritical]
        public static BitmapSource GetImageSource(this System.Drawing.Image image)
        {
            // Null input yields null rather than an exception.
            if (image == null) return null;

            if (image is Bitmap)
            {
                var bmp = (Bitmap)image;
                // The Bitmap is encoded to PNG in memory so that BitmapImage can decode it. The
                // decode size is the source size times the StiScaleUI factors, so a 100-pixel-wide
                // bitmap at X = 1.5 decodes 150 pixels wide.
                var stream = new MemoryStream();
                bmp.ConvertAndSave(stream, ImageFormat.Png);
                var bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = stream;
                bitmapImage.DecodePixelWidth = (int)(bmp.Width * StiScaleUI.X);
                bitmapImage.DecodePixelHeight = (int)(bmp.Height * StiScaleUI.Y);
                bitmapImage.EndInit();
                return bitmapImage;
            }

            // Every image that is not a Bitmap reaches this path and is used as a Metafile.
            var metafile = image as Metafile;
            var oldUnit = GraphicsUnit.Pixel;
            var imageBounds = metafile.GetBounds(ref oldUnit);
            int width = (int)imageBounds.Width;
            int height = (int)imageBounds.Height;
            // Fractional bounds are rounded up, so a width of 100.3 becomes 101 and no part of the
            // drawing is clipped.
            if (width < imageBounds.Width) width++;
            if (height < imageBounds.Height) height++;
            // Both sides are divided by the square root of the overshoot, so the area lands just
            // under the cap. For example, 5000x3000 needs 60,000,000 bytes, giving delta =
            // sqrt(60/45) ≈ 1.1547. That yields 4330x2598, or 44,997,360 bytes.
            if (width * height * 4 > maxImageMemorySize)
            {
                double delta = Math.Sqrt(width * height * 4 / (double)maxImageMemorySize);
                width = (int)(width / delta);
                height = (int)(height / delta);
            }

            // Empty bounds, or scaling that truncates a side to zero, yield null because a
            // zero-sized Bitmap cannot be created.
            if (width == 0 || height == 0)
                return null;

            using (var bitmap = new Bitmap(width, height))
            {
                using (var gr = Graphics.FromImage(bitmap))
                {
                    // The white fill gives pixels the metafile does not paint an opaque
                    // background, instead of the bitmap's initial transparent black.
                    gr.Clear(System.Drawing.Color.White);
                    gr.DrawImage(metafile, new System.Drawing.Rectangle(0, 0, width, height));
                    var hbitmap = System.IntPtr.Zero;
                    try
                    {
                        // CreateBitmapSourceFromHBitmap copies the pixels into a WPF BitmapSource.
                        // The finally block then passes the GDI handle to DeleteObject on both the
                        // return and the exception path.
                        hbitmap = bitmap.GetHbitmap();
                        return Imaging.CreateBitmapSourceFromHBitmap(
                            hbitmap,
                            System.IntPtr.Zero,
                            Int32Rect.Empty,
                            BitmapSizeOptions.FromEmptyOptions());
                    }
                    finally
                    {
                        Win32.DeleteObject(hbitmap);
                    }
                }
            }
        }

        /// <summary>
        /// Renders at zoom 1 with no background fill.
        /// </summary>
        public static System.Drawing.Image GetImage(DrawingVisual visual, int width, int height)
        {
            return GetImage(visual, width, height, 1.0f, null);
        }

        public static System.Drawing.Image GetImage(DrawingVisual visual, int width, int height, float zoom, System.Windows.Media.Color? fillColor = null)
        {
            // Zoom scales both the pixel size and the DPI together. At zoom 2, a 200x100 visual
            // gets a 400x200 bitmap at 192 DPI, so its device-independent size stays 200x100 and
            // the visual's coordinates still cover it fully.
            var dpi = (int)(96 * zoom);
            var renderTargetBitmap = new RenderTargetBitmap((int) (width * zoom), (int) (height * zoom), dpi, dpi, PixelFormats.Pbgra32);

            // The background rectangle is rendered before the visual, so the visual composites
            // over it. renderTargetBitmap.Width and Height are in device-independent units and
            // match the unzoomed size.
            if (fillColor != null)
            {
                var backVisual = new DrawingVisual();
                using (var dc = backVisual.RenderOpen())
                    dc.DrawRectangle(StiColorHelper.ToWpfSolidColorBrush(fillColor.Value), null, new System.Windows.Rect(new Point(), new System.Windows.Size(renderTargetBitmap.Width, renderTargetBitmap.Height)));

                renderTargetBitmap.Render(backVisual);
            }

            renderTargetBitmap.Render(visual);
            var pngBitmapEncoder = new PngBitmapEncoder();
            pngBitmapEncoder.Frames.Add(BitmapFrame.Create(renderTargetBitmap));
            var stream = new MemoryStream();
            pngBitmapEncoder.Save(stream);
            // The stream is rewound after encoding; otherwise Image.FromStream would start reading
            // at its end.
            stream.Seek(0, SeekOrigin.Begin);
            return System.Drawing.Image.FromStream(stream);
        }

        /// <summary>
        /// Draws the source scaled into a width x height rectangle. Closing the context commits the
        /// drawing before the visual is rendered at zoom 1.
        /// </summary>
        public static System.Drawing.Image GetImage(ImageSource imageSource, int width, int height)
        {
            var visual = new DrawingVisual();
            var dc = visual.RenderOpen();
            dc.DrawImage(imageSource, new System.Windows.Rect(0, 0, width, height));
            dc.Close();

            return GetImage(visual, width, height);
        }

        /// <summary>
        /// Null or empty names give null. The name may be a relative or absolute URI, and
        /// Stretch.None shows the bitmap at its natural size.
        /// </summary>
        public static Image GetPixelBitmapFromResource(string imageName)
        {
            if (!string.IsNullOrEmpty(imageName))
                return new Image { Stretch = Stretch.None, Source = new BitmapImage(new Uri(imageName, UriKind.RelativeOrAbsolute)) };

            return null;
        }

        /// <summary>
        /// The image must be a Bitmap, because the cast throws for a Metafile. The result is an
        /// Image control at natural size; its body matches GetWpfImageFromImage.
        /// </summary>
        [SecuritySafeCritical]
        public static Image GetPixelBitmapFromImage(System.Drawing.Image image)
        {
            var hbitmap = System.IntPtr.Zero;
            try
            {
                hbitmap = ((Bitmap)image).GetHbitmap();
                return new Image
                {
                    Stretch = Stretch.None,
                    Source = Imaging.CreateBitmapSourceFromHBitmap(
                        hbitmap,
                        System.IntPtr.Zero,
                        Int32Rect.Empty,
                        BitmapSizeOptions.FromEmptyOptions())
                };
            }
            finally
            {
                Win32.DeleteObject(hbitmap);
            }
        }

        /// <summary>
        /// Produces the same Image control as GetPixelBitmapFromImage through the same HBITMAP
        /// copy.
        /// </summary>
        [SecuritySafeCritical]
        public static Image GetWpfImageFromImage(System.Drawing.Image image)
        {
            var hbitmap = System.IntPtr.Zero;
            try
            {
                hbitmap = ((Bitmap)image).GetHbitmap();
                return new Image
                {
                    Stretch = Stretch.None,
                    Source = Imaging.CreateBitmapSourceFromHBitmap(
                        hbitmap,
                        System.IntPtr.Zero,
                        Int32Rect.Empty,
                        BitmapSizeOptions.FromEmptyOptions())
                };
            }
            finally
            {
                Win32.DeleteObject(hbitmap);
            }
        }

        /// <summary>
        /// Returns the copied BitmapSource itself instead of an Image control; the input must be a
        /// Bitmap.
        /// </summary>
        [SecuritySafeCritical]
        public static BitmapSource GetWpfBitmapImageFromImage(System.Drawing.Image image)
        {
            var hbitmap = System.IntPtr.Zero;
            try
            {
                hbitmap = ((Bitmap)image).GetHbitmap();
                return Imaging.CreateBitmapSourceFromHBitmap(
                    hbitmap,
                    System.IntPtr.Zero,
                    Int32Rect.Empty,
                    BitmapSizeOptions.FromEmptyOptions());
            }
            finally
            {
                Win32.DeleteObject(hbitmap);
            }
        }

        /// <summary>
        /// Same HBITMAP-to-BitmapSource copy as GetWpfBitmapImageFromImage.
        /// </summary>
        [SecuritySafeCritical]
        public static BitmapSource GetBitmapImageFromImage(System.Drawing.Image image)
        {
            var hbitmap = System.IntPtr.Zero;
            try
            {
                hbitmap = ((Bitmap)image).GetHbitmap();
                return Imaging.CreateBitmapSourceFromHBitmap(
                    hbitmap,
                    System.IntPtr.Zero,
                    Int32Rect.Empty,
                    BitmapSizeOptions.FromEmptyOptions());
            }
            finally
            {
                Win32.DeleteObject(hbitmap);
            }
        }
    }
}
