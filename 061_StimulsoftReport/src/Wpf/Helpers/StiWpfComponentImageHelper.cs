/*
 * Turns report image bytes, export settings and export services into WPF image objects. Metafile
 * bytes are drawn through GDI+ onto a white bitmap kept under a memory budget, then wrapped as a
 * BitmapSource through a temporary HBITMAP. Other image bytes are re-encoded as PNG and decoded by
 * a BitmapImage scaled by the UI scale. Settings and service types are mapped to fixed format
 * icons. Service bitmaps are read from manifest resources or converted from GDI+ bitmaps. The only
 * shared state is the memory budget constant.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Services;
using Win32 = Stimulsoft.Controls.Wpf.Win32;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Helpers;
using Image = System.Windows.Controls.Image;
using Point = System.Windows.Point;

namespace Stimulsoft.Report.Wpf.Helpers
{
    public static class StiWpfComponentImageHelper
    {
        #region Methods
        /// <summary>
        /// Memory budget in bytes for a raster at 4 bytes per pixel. A larger target is shrunk by
        /// the square root of the overshoot so its aspect ratio holds: 5000x5000 needs 100,000,000
        /// bytes, factor sqrt(100e6/45e6)≈1.49, giving 3354x3354 ≈ 44,997,264 bytes.
        /// </summary>
        private const int maxImageMemorySize = 45000000;

        [System.Security.SecuritySafeCritical]
        public static System.Windows.Media.ImageSource GetImageSource(byte[] image)
        {
            // Null input gives null output rather than an exception.
            if (image == null) return null;

            // Fix for PPTH-913 - it is impossible to process WMF correctly
            // the reason is that WPF can not convert correctly byte array to wmf image. It seems it can not support Windows standard
            // I make 2 steps: conver bytes to Image and then draw this image into bitmap and covert to source
            if (Stimulsoft.Report.Helpers.StiImageHelper.IsMetafile(image))
            {
                using (var wMetafile = StiImageConverter.BytesToImage(image, 200, 200, true) as Metafile)
                {
                    var unit = GraphicsUnit.Pixel;
                    // Bounds are asked for in pixels, so they map directly to the bitmap size
                    // below.
                    var rect = wMetafile.GetBounds(ref unit);
                    var width = (int)rect.Width;
                    var height = (int)rect.Height;
                    // Fractional bounds are rounded up, so 100.3 becomes 101 and the drawing is
                    // not clipped by truncation.
                    if (width < rect.Width) width++;
                    if (height < rect.Height) height++;

                    if (width * height * 4 > maxImageMemorySize)
                    {
                        double factor = Math.Sqrt(width * height * 4 / (double)maxImageMemorySize);
                        width = (int)(width / factor);
                        height = (int)(height / factor);
                    }

                    // Scaling down a very thin shape can truncate one side to 0, and a Bitmap
                    // cannot be built with a zero dimension, so null is returned instead.
                    if (width == 0 || height == 0) return null;

                    using (var destBitmap = new Bitmap(width, height))
                    using (var graphics = Graphics.FromImage(destBitmap))
                    {
                        // Areas the metafile does not paint end up white instead of transparent.
                        graphics.Clear(System.Drawing.Color.White);
                        graphics.DrawImage(wMetafile, new System.Drawing.Rectangle(0, 0, width, height));
                        var handle = IntPtr.Zero;
                        try
                        {
                            // GetHbitmap creates a GDI object owned by this code. The finally
                            // block deletes it whether or not the BitmapSource is created, and it
                            // runs after the return value has been computed.
                            handle = destBitmap.GetHbitmap();
                            var bitmapSource =
                                System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                                    handle,
                                    IntPtr.Zero,
                                    Int32Rect.Empty,
                                    BitmapSizeOptions.FromEmptyOptions());
                            return bitmapSource;
                        }
                        finally
                        {
                            Win32.DeleteObject(handle);
                        }
                    }
                }
            }

            // For other images
            using (var img = StiImageConverter.BytesToImage(image, 200, 200, true))
            {
                // EXIF-based rotation is applied only when the global engine option asks for it,
                // before the image is encoded.
                if (StiOptions.Engine.Image.RotateImageByExifOrientationData)
                    Stimulsoft.Report.Helpers.StiImageHelper.ApplyRotationFromExifOrientationData(img, true);

                // The PNG bytes become the BitmapImage's source stream. Unlike
                // GetImageFromBitmapService, no cache option is set and the stream is not closed
                // here.
                var ms = new MemoryStream();
                ImageExt.ConvertAndSave(img, ms, ImageFormat.Png);

                BitmapImage src = new BitmapImage();

                src.BeginInit();
                src.StreamSource = ms;
                // The decode size is the pixel size times the UI scale on each axis: a 100x50
                // image at scale 1.5 decodes to 150x75.
                src.DecodePixelWidth = (int)(img.Width * StiScaleUI.X);
                src.DecodePixelHeight = (int)(img.Height * StiScaleUI.Y);
                src.EndInit();

                return src;
            }
        }

        /// <summary>
        /// Picks an icon of the requested size by the settings' type. Checks run top to bottom, so
        /// the first match wins, and any unlisted type gives null.
        /// </summary>
        public static Image GetImageFromSettings(StiExportSettings settings, StiImageSize imageSize = StiImageSize.Size16)
        {
            if (settings is IStiPdfExportSettings) return StiControlsWpfImages.ToInteractiveImage(StiControlsWpfImages.Dictionary.ResourcePdf(imageSize));
            if (settings is StiXpsExportSettings) return StiControlsWpfImages.ToInteractiveImage(StiControlsWpfImages.Dictionary.ResourceXps(imageSize));
            if (settings is StiPowerPointExportSettings) return StiControlsWpfImages.ToInteractiveImage(StiControlsWpfImages.Dictionary.ResourcePowerPoint(imageSize));
            if (settings is IStiHtmlExportSettings) return StiControlsWpfImages.ToInteractiveImage(StiControlsWpfImages.Dictionary.ResourceHtml(imageSize));
            if (settings is StiTxtExportSettings) return StiControlsWpfImages.ToInteractiveImage(StiControlsWpfImages.Dictionary.ResourceTxt(imageSize));
            if (settings is StiRtfExportSettings) return StiControlsWpfImages.ToInteractiveImage(StiControlsWpfImages.Dictionary.ResourceRtf(imageSize));
            if (settings is StiWordExportSettings) return StiControlsWpfImages.ToInteractiveImage(StiControlsWpfImages.Dictionary.ResourceWord(imageSize));
            if (settings is StiOdtExportSettings) return StiControlsWpfImages.ToInteractiveImage(StiControlsWpfImages.Dictionary.ResourceOdt(imageSize));
            if (settings is IStiExcelExportSettings) return StiControlsWpfImages.ToInteractiveImage(StiControlsWpfImages.Dictionary.ResourceExcel(imageSize));
            if (settings is StiOdsExportSettings) return StiControlsWpfImages.ToInteractiveImage(StiControlsWpfImages.Dictionary.ResourceOdc(imageSize));
            if (settings is IStiImageExportSettings) return StiControlsWpfImages.ToInteractiveImage(StiControlsWpfImages.Dictionary.ResourceImage(imageSize));
            if (settings is IStiDataExportSettings) return StiControlsWpfImages.ToInteractiveImage(StiControlsWpfImages.Dictionary.ResourceData(imageSize));

            return null;
        }

        /// <summary>
        /// Same mapping keyed by export service, always at 16 pixels. Several services share one
        /// icon: HTML, HTML5 and MHT use the HTML icon; the three Excel services use the Excel
        /// icon; CSV, DBF, DIF, SYLK, XML and generic data use the data icon. An unlisted service
        /// gives null.
        /// </summary>
        public static Image GetExportImage(StiService service)
        {
            if (service is StiPdfExportService) return StiControlsWpfImages.ToInteractiveImage(StiControlsWpfImages.Dictionary.ResourcePdf(StiImageSize.Size16));
            if (service is StiXpsExportService) return StiControlsWpfImages.ToInteractiveImage(StiControlsWpfImages.Dictionary.ResourceXps(StiImageSize.Size16));
            if (service is StiPowerPointExportService) return StiControlsWpfImages.ToInteractiveImage(StiControlsWpfImages.Dictionary.ResourcePowerPoint(StiImageSize.Size16));
            if (service is StiHtmlExportService || service is StiHtml5ExportService || service is StiMhtExportService) return StiControlsWpfImages.ToInteractiveImage(StiControlsWpfImages.Dictionary.ResourceHtml(StiImageSize.Size16));
            if (service is StiTxtExportService) return StiControlsWpfImages.ToInteractiveImage(StiControlsWpfImages.Dictionary.ResourceTxt(StiImageSize.Size16));
            if (service is StiRtfExportService) return StiControlsWpfImages.ToInteractiveImage(StiControlsWpfImages.Dictionary.ResourceRtf(StiImageSize.Size16));
            if (service is StiWordExportService) return StiControlsWpfImages.ToInteractiveImage(StiControlsWpfImages.Dictionary.ResourceWord(StiImageSize.Size16));
            if (service is StiOdtExportService) return StiControlsWpfImages.ToInteractiveImage(StiControlsWpfImages.Dictionary.ResourceOdt(StiImageSize.Size16));
            if (service is StiExcelExportService || service is StiExcel2007ExportService || service is StiExcelXmlExportService) return StiControlsWpfImages.ToInteractiveImage(StiControlsWpfImages.Dictionary.ResourceExcel(StiImageSize.Size16));
            if (service is StiOdsExportService) return StiControlsWpfImages.ToInteractiveImage(StiControlsWpfImages.Dictionary.ResourceOdc(StiImageSize.Size16));
            if (service is StiImageExportService) return StiControlsWpfImages.ToInteractiveImage(StiControlsWpfImages.Dictionary.ResourceImage(StiImageSize.Size16));
            if (service is StiDataExportService || service is StiCsvExportService || service is StiDbfExportService || service is StiDifExportService || service is StiSylkExportService || service is StiXmlExportService) return StiControlsWpfImages.ToInteractiveImage(StiControlsWpfImages.Dictionary.ResourceData(StiImageSize.Size16));

            return null;
        }

        public static BitmapImage GetImageFromBitmapService(StiService service)
        {
            // The resource path comes from the service type's bitmap attribute, and the stream is
            // read from that type's own assembly.
            string assemblyResourceName = StiServiceBitmapAttribute.GetImagePath(service.GetType());
            Stream stream = service.GetType().Assembly.StiGetManifestResourceStream(assemblyResourceName);

            var bitmap = new BitmapImage();

            bitmap.BeginInit();
            // OnLoad makes EndInit read the whole stream, which is why the stream can be closed
            // right after.
            bitmap.CacheOption = BitmapCacheOption.OnLoad;
            bitmap.StreamSource = stream;
            bitmap.EndInit();
            stream.Close();
            stream.Dispose();
            return bitmap;
        }

        public static Image GetPixelBitmapFromBitmapService(StiService service)
        {
            // The GDI+ image is disposed when this block exits. GetPixelBitmapFromImage has
            // already built a BitmapSource from an HBITMAP of it by then.
            using (var image = StiServiceBitmapAttribute.GetImage(service.GetType(), false))
            {
                return GetPixelBitmapFromImage(image);
            }
        }

        /// <summary>
        /// Rasterizes a metafile at rect size times scale onto a white bitmap that the caller then
        /// owns. Scale is passed by ref and reduced by the same factor as the size when the memory
        /// budget is exceeded, so the caller learns the scale actually used. For rect 2000x1500 at
        /// scale 3, the size is 6000x4500 (108,000,000 bytes), factor sqrt(2.4)≈1.549, giving
        /// 3873x2904 and scale ≈1.94. Null or non-metafile input gives null.
        /// </summary>
        public static Bitmap GetBitmapFromMetafile(System.Drawing.Image image, Rect rect, ref float scale)
        {
            if (image == null) return null;
            if (image is Metafile)
            {
                var metafile = image as Metafile;

                int width = (int)(rect.Width * scale);
                int height = (int)(rect.Height * scale);

                if (width * height * 4 > maxImageMemorySize)
                {
                    double factor = Math.Sqrt(width * height * 4 / (double)maxImageMemorySize);
                    width = (int)(width / factor);
                    height = (int)(height / factor);
                    scale = (float)(scale / factor);
                }

                var bitmap = new Bitmap(width, height);

                using (var graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(System.Drawing.Color.White);
                    graphics.DrawImage(metafile, new System.Drawing.Rectangle(0, 0, width, height));
                }

                return bitmap;
            }

            return null;
        }

        [System.Security.SecuritySafeCritical]
        public static Image GetPixelBitmapFromImage(System.Drawing.Image image)
        {
            var handle = IntPtr.Zero;
            try
            {
                // The cast requires a raster Bitmap. Stretch None shows the result at its pixel
                // size, and the HBITMAP is deleted in finally once the BitmapSource has been made.
                handle = ((Bitmap)image).GetHbitmap();
                return new Image
                {
                    Stretch = System.Windows.Media.Stretch.None,
                    Source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                        handle,
                        IntPtr.Zero,
                        Int32Rect.Empty,
                        BitmapSizeOptions.FromEmptyOptions())
                };
            }
            finally
            {
                Win32.DeleteObject(handle);
            }
        }
        #endregion
    }
}
