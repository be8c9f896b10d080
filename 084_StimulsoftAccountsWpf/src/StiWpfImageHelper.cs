/*
 * Converts images between the System.Drawing and WPF imaging models. GetImageSource turns a GDI+
 * Bitmap into a WPF BitmapImage through a PNG stream. It rasterizes a Metafile onto a white bitmap
 * of capped memory size, then wraps that bitmap's GDI handle as a BitmapSource. GetImage goes the
 * other way: it renders a DrawingVisual to PNG and loads the result as a GDI+ Image.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Security;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Stimulsoft.Base;

namespace Stimulsoft.Accounts.Wpf
{
    public sealed class StiWpfImageHelper
    {
        /// <summary>
        /// Byte cap for rasterizing a metafile, counted at 4 bytes per pixel.
        /// </summary>
        private const int maxImageMemorySize = 45000000;

        #region Methods
        [SecuritySafeCritical]
        public static ImageSource GetImageSource(Image image)
        {
            if (image == null) return null;

            switch (image)
            {
                case Bitmap bitmap:
                {
                    var stream = new MemoryStream();
                    ImageExt.ConvertAndSave(bitmap, stream, ImageFormat.Png);
                    // Saving leaves the stream at its end, so rewinding lets BitmapImage read the
                    // PNG from the start.
                    stream.Seek(0, SeekOrigin.Begin);

                    var source = new BitmapImage();
                    source.BeginInit();
                    source.StreamSource = stream;
                    // The decode size is the bitmap's pixel size multiplied by the UI scale
                    // factors.
                    source.DecodePixelWidth = (int)(bitmap.Width * StiScaleUI.X);
                    source.DecodePixelHeight = (int)(bitmap.Height * StiScaleUI.Y);
                    source.EndInit();

                    return source;
                }
                case Metafile metafile:
                {
                    GraphicsUnit graphicsUnit = GraphicsUnit.Pixel;
                    var rect = metafile.GetBounds(ref graphicsUnit);

                    int width = (int)rect.Width;
                    // Rounds a fractional bound up, so 10.2 becomes 11 and no edge pixels are cut
                    // off.
                    if (width < rect.Width) width++;

                    int height = (int)rect.Height;
                    if (height < rect.Height) height++;

                    // Scale image if size is more than 45MB
                    const int maxSize = maxImageMemorySize;
                    if ((width * height * 4) > maxSize)
                    {
                        // Dividing both sides by the square root of the overshoot keeps the aspect
                        // ratio. For example, 5000 by 5000 needs 100,000,000 bytes, the ratio is
                        // about 1.49, and each side becomes 3354, or about 44,997,000 bytes.
                        var sizeRatio = Math.Sqrt(width * height * 4 / (double)maxSize);
                        width = (int)(width / sizeRatio);
                        height = (int)(height / sizeRatio);
                    }

                    // Image size is bad
                    if (width == 0 || height == 0) return null;

                    using (var bmp = new Bitmap(width, height))
                    {
                        using (var g = Graphics.FromImage(bmp))
                        {
                            g.Clear(System.Drawing.Color.White);
                            g.DrawImage(image, new Rectangle(0, 0, width, height));

                            IntPtr hbitmap = IntPtr.Zero;
                            try
                            {
                                hbitmap = bmp.GetHbitmap();
                                var source = Imaging.CreateBitmapSourceFromHBitmap(hbitmap, IntPtr.Zero, Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                                return source;
                            }
                            finally
                            {
                                // The handle from GetHbitmap is freed in finally, so it is
                                // released even when the conversion throws.
                                Stimulsoft.Base.Drawing.Win32.DeleteObject(hbitmap);
                            }
                        }
                    }
                }
                // Any other Image subtype gives null, the same as a null input.
                default: return null;
            }
        }

        public static Image GetImage(DrawingVisual visual, int width, int height)
        {
            return GetImage(visual, width, height, 1);
        }

        public static Image GetImage(DrawingVisual visual, int width, int height, float zoom)
        {
            // Zoom scales both the pixel size and the DPI: 100 by 50 at zoom 2 becomes 200 by 100
            // pixels at 192 DPI, so the visual is drawn twice as large.
            int dpi = (int)(96 * zoom);
            var rtb = new RenderTargetBitmap(
                (int)(width * zoom),
                (int)(height * zoom),
                dpi,
                dpi,
                PixelFormats.Pbgra32);

            rtb.Render(visual);

            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(rtb));

            var stream = new MemoryStream();
            encoder.Save(stream);

            stream.Seek(0, SeekOrigin.Begin);
            var image = Image.FromStream(stream);
            return image;
        }
        #endregion
    }
}
