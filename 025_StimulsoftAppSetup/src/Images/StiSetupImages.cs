/*
 * Resolves PNG icons embedded as manifest resources into StiScaleImage objects sized for the
 * current display scale, and turns them into WPF bitmaps or Image controls. Each accessor in the
 * nested classes calls GetScaledResources with a resource name and a logical size. That method
 * checks a process-wide cache, then an asset made for the exact scale, then pads the next lower
 * asset onto a larger canvas for quarter steps, and finally resamples a lower-scale asset by the
 * factor. Scale and factor are read once at type initialization.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.IO;

namespace Stimulsoft.App.Setup.Images
{
    /// <summary>
    /// Class for working with scaled images.
    /// </summary>
    public static class StiSetupImages
    {
        /// <summary>
        /// Keyed by image name plus size, e.g. "Actions.Check_Normal". It holds only successful
        /// results, so a name that resolved to null is searched again on each call. Entries are
        /// never removed, so every cached StiScaleImage and its bitmap live for the rest of the
        /// process.
        /// </summary>
        private static Dictionary<string, StiScaleImage> cacheResources = new Dictionary<string, StiScaleImage>();

        private static string currentExtension;

        /// <summary>
        /// Display scale factor captured at type initialization; the last-resort resampling path in
        /// GetScaledResources multiplies logical sizes by it.
        /// </summary>
        private static double currentFactor;

        /// <summary>
        /// Scale step captured once at type initialization; GetScaleID and the suffix lookup in
        /// GetScaledResources read it, so later changes to StiScale.IconId do not reach this class.
        /// </summary>
        private static SystemScaleIconID currentScaleID;

        /// <summary>
        /// Assembly holding the embedded PNGs; every resource name is built as RootPath, a dot, the
        /// image name, a scale suffix and ".png".
        /// </summary>
        private static Assembly assembly;

        /// <summary>
        /// Root path to the resource images.
        /// </summary>
        private const string RootPath = "Stimulsoft.App.Setup.Images";

        /// <summary>
        /// Initializes the static state of class StiSetupImages.
        /// </summary>
        static StiSetupImages()
        {
            currentScaleID = StiScale.IconId;
            currentExtension = GetExtension(currentScaleID, StiWpfImageSize.Normal);
            currentFactor = StiScale.Factor;

            assembly = typeof(StiSetupImages).Assembly;
        }

        /// <summary>
        /// Returns a image (Control Image) from a scaled image (StiScaleImage).
        /// </summary>
        /// <param name="scaleImage">Scaled image (StiScaleImage).</param>
        /// <returns>Returns the image control for the scaled image.</returns>
        public static Image ToImage(this StiScaleImage scaleImage)
        {
            // A null input yields null rather than an exception, so callers can pass an accessor's
            // result straight through even when no resource was found.
            if (scaleImage == null)
            {
                return null;
            }

            // The decoded bitmap is stored on the StiScaleImage and shared with ToBitmapImage, so
            // the stream is decoded only on the first call of either method and every Image
            // control made from it shows the same BitmapImage.
            BitmapImage bitmap = scaleImage.Image;
            if (bitmap == null)
            {
                bitmap = new BitmapImage();
                bitmap.BeginInit();
                bitmap.StreamSource = scaleImage.Stream;
                bitmap.EndInit();

                scaleImage.Image = bitmap;
            }

            Image image = new Image();
            // Width and Height are logical units, not the bitmap's pixel size; with
            // Stretch.Uniform a 20-pixel bitmap on a 16-unit control is shown at 16 units, which
            // at a 1.25 display scale is 20 device pixels.
            image.Width = scaleImage.Width;
            image.Height = scaleImage.Height;
            image.Stretch = Stretch.Uniform;
            image.Source = bitmap;

            // The control takes no part in hit testing, so clicks and hover pass through to the
            // element behind it.
            image.IsHitTestVisible = false;

            return image;
        }

        /// <summary>
        /// Returns a image (BitmapSource) from scaled image (StiScaleImage).
        /// </summary>
        /// <param name="scaleImage">Scaled image (StiScaleImage).</param>
        /// <returns>Returns the bitmap of the scaled image.</returns>
        public static BitmapImage ToBitmapImage(this StiScaleImage scaleImage)
        {
            if (scaleImage == null)
            {
                return null;
            }

            // Same lazy decode as ToImage; it returns the shared bitmap itself, so callers get the
            // same instance on each call.
            BitmapImage bitmap = scaleImage.Image;
            if (bitmap == null)
            {
                bitmap = new BitmapImage();
                bitmap.BeginInit();
                bitmap.StreamSource = scaleImage.Stream;
                bitmap.EndInit();

                scaleImage.Image = bitmap;
            }
            return bitmap;
        }

        private static StiWpfScaleIconID GetScaleID(StiWpfImageSize size)
        {
            // Maps the system scale to the asset scale to load; Double size doubles the
            // percentage, e.g. x150 with Double gives x300. Unknown values fall back to x100
            // regardless of size.
            switch (currentScaleID)
            {
                case SystemScaleIconID.x100:
                    return size == StiWpfImageSize.Double ? StiWpfScaleIconID.x200 : StiWpfScaleIconID.x100;

                case SystemScaleIconID.x125:
                    return size == StiWpfImageSize.Double ? StiWpfScaleIconID.x250 : StiWpfScaleIconID.x125;

                case SystemScaleIconID.x150:
                    return size == StiWpfImageSize.Double ? StiWpfScaleIconID.x300 : StiWpfScaleIconID.x150;

                case SystemScaleIconID.x175:
                    return size == StiWpfImageSize.Double ? StiWpfScaleIconID.x350 : StiWpfScaleIconID.x175;

                case SystemScaleIconID.x200:
                    return size == StiWpfImageSize.Double ? StiWpfScaleIconID.x400 : StiWpfScaleIconID.x200;

                case SystemScaleIconID.x225:
                    return size == StiWpfImageSize.Double ? StiWpfScaleIconID.x450 : StiWpfScaleIconID.x225;

                case SystemScaleIconID.x250:
                    return size == StiWpfImageSize.Double ? StiWpfScaleIconID.x500 : StiWpfScaleIconID.x250;

                case SystemScaleIconID.x275:
                    return size == StiWpfImageSize.Double ? StiWpfScaleIconID.x550 : StiWpfScaleIconID.x275;

                case SystemScaleIconID.x300:
                    return size == StiWpfImageSize.Double ? StiWpfScaleIconID.x600 : StiWpfScaleIconID.x300;

                case SystemScaleIconID.x325:
                    return size == StiWpfImageSize.Double ? StiWpfScaleIconID.x650 : StiWpfScaleIconID.x325;

                case SystemScaleIconID.x350:
                    return size == StiWpfImageSize.Double ? StiWpfScaleIconID.x700 : StiWpfScaleIconID.x350;

                case SystemScaleIconID.x375:
                    return size == StiWpfImageSize.Double ? StiWpfScaleIconID.x750 : StiWpfScaleIconID.x375;

                case SystemScaleIconID.x400:
                    return size == StiWpfImageSize.Double ? StiWpfScaleIconID.x800 : StiWpfScaleIconID.x400;

                default:
                    return StiWpfScaleIconID.x100;
            }
        }

        private static string GetExtension(SystemScaleIconID id, StiWpfImageSize size)
        {
            // Builds the file-name suffix for a scale, writing the multiplier with an underscore
            // for the decimal point: x125 gives "_x1_25" and, with Double, "_x2_5". x100 at Normal
            // gives the empty suffix, meaning the unsuffixed base file.
            switch (id)
            {
                case SystemScaleIconID.x100:
                    return size == StiWpfImageSize.Double ? "_x2" : "";

                case SystemScaleIconID.x125:
                    return size == StiWpfImageSize.Double ? "_x2_5" : "_x1_25";

                case SystemScaleIconID.x150:
                    return size == StiWpfImageSize.Double ? "_x3" : "_x1_5";

                case SystemScaleIconID.x175:
                    return size == StiWpfImageSize.Double ? "_x3_5" : "_x1_75";

                case SystemScaleIconID.x200:
                    return size == StiWpfImageSize.Double ? "_x4" : "_x2";

                case SystemScaleIconID.x225:
                    return size == StiWpfImageSize.Double ? "_x4_5" : "_x2_25";

                case SystemScaleIconID.x250:
                    return size == StiWpfImageSize.Double ? "_x5" : "_x2_5";

                case SystemScaleIconID.x275:
                    return size == StiWpfImageSize.Double ? "_x5_5" : "_x2_75";

                case SystemScaleIconID.x300:
                    return size == StiWpfImageSize.Double ? "_x6" : "_x3";

                case SystemScaleIconID.x325:
                    return size == StiWpfImageSize.Double ? "_x6_5" : "_x3_25";

                case SystemScaleIconID.x350:
                    return size == StiWpfImageSize.Double ? "_x7" : "_x3_5";

                case SystemScaleIconID.x375:
                    return size == StiWpfImageSize.Double ? "_x7_5" : "_x3_75";

                case SystemScaleIconID.x400:
                    return size == StiWpfImageSize.Double ? "_x8" : "_x4";

                default:
                    return "";
            }
        }

        private static string GetScaleName(StiWpfScaleIconID id)
        {
            // Same suffix scheme as GetExtension but keyed by the asset scale; only x100 to x400
            // have entries, and every other ID yields the empty suffix.
            switch (id)
            {
                case StiWpfScaleIconID.x100:
                    return "";

                case StiWpfScaleIconID.x125:
                    return "_x1_25";

                case StiWpfScaleIconID.x150:
                    return "_x1_5";

                case StiWpfScaleIconID.x175:
                    return "_x1_75";

                case StiWpfScaleIconID.x200:
                    return "_x2";

                case StiWpfScaleIconID.x225:
                    return "_x2_25";

                case StiWpfScaleIconID.x250:
                    return "_x2_5";

                case StiWpfScaleIconID.x275:
                    return "_x2_75";

                case StiWpfScaleIconID.x300:
                    return "_x3";

                case StiWpfScaleIconID.x325:
                    return "_x3_25";

                case StiWpfScaleIconID.x350:
                    return "_x3_5";

                case StiWpfScaleIconID.x375:
                    return "_x3_75";

                case StiWpfScaleIconID.x400:
                    return "_x4";

                default:
                    return "";
            }
        }

        private static StiScaleImage GetImageX25(string imageName, StiWpfImageSize size, int defaultWidth, int defaultHeight)
        {
            // Quarter of the logical size, truncated by integer division; for a 16-unit icon this
            // is 4 pixels, for 32 it is 8.
            int imageDeltaX = defaultWidth / 4;
            int imageDeltaY = defaultHeight / 4;

            // Handles only quarter steps by taking the asset one step lower and padding it. For a
            // 16-unit icon at x125 the x100 asset (16 px) is centered on a 20 px canvas; at x175
            // the x150 asset (24 px) sits on a 28 px canvas, 2 px in from each edge. With Double,
            // GetScaleID only yields multiples of 50, none of which is a case here, so the method
            // returns null.
            switch (GetScaleID(size))
            {
                case StiWpfScaleIconID.x125:
                    return IncreaseImage(StiWpfScaleIconID.x100, imageName,
                        defaultWidth + imageDeltaX, defaultHeight + imageDeltaY,
                        defaultWidth, defaultHeight, defaultWidth, defaultHeight);

                case StiWpfScaleIconID.x175:
                    return IncreaseImage(StiWpfScaleIconID.x150, imageName,
                        defaultWidth + imageDeltaX * 3, defaultHeight + imageDeltaY * 3,
                        defaultWidth + imageDeltaX * 2, defaultHeight + imageDeltaY * 2, defaultWidth, defaultHeight);

                case StiWpfScaleIconID.x225:
                    return IncreaseImage(StiWpfScaleIconID.x200, imageName,
                        defaultWidth * 2 + imageDeltaX, defaultHeight * 2 + imageDeltaY,
                        defaultWidth * 2, defaultHeight * 2, defaultWidth, defaultHeight);

                case StiWpfScaleIconID.x275:
                    return IncreaseImage(StiWpfScaleIconID.x250, imageName,
                        defaultWidth * 2 + imageDeltaX * 3, defaultHeight * 2 + imageDeltaY * 3,
                        defaultWidth * 2 + imageDeltaX * 2, defaultHeight * 2 + imageDeltaY * 2, defaultWidth, defaultHeight);

                case StiWpfScaleIconID.x325:
                    return IncreaseImage(StiWpfScaleIconID.x300, imageName,
                        defaultWidth * 3 + imageDeltaX, defaultHeight * 3 + imageDeltaY,
                        defaultWidth * 3, defaultHeight * 3, defaultWidth, defaultHeight);

                case StiWpfScaleIconID.x375:
                    return IncreaseImage(StiWpfScaleIconID.x350, imageName,
                        defaultWidth * 3 + imageDeltaX * 3, defaultHeight * 3 + imageDeltaY * 3,
                        defaultWidth * 3 + imageDeltaX * 2, defaultHeight * 3 + imageDeltaY * 2, defaultWidth, defaultHeight);

                case StiWpfScaleIconID.x425:
                    return IncreaseImage(StiWpfScaleIconID.x400, imageName,
                        defaultWidth * 4 + imageDeltaX, defaultHeight * 4 + imageDeltaY,
                        defaultWidth * 4, defaultHeight * 4, defaultWidth, defaultHeight);

                case StiWpfScaleIconID.x475:
                    return IncreaseImage(StiWpfScaleIconID.x450, imageName,
                        defaultWidth * 4 + imageDeltaX * 3, defaultHeight * 4 + imageDeltaY * 3,
                        defaultWidth * 4 + imageDeltaX * 2, defaultHeight * 4 + imageDeltaY * 2, defaultWidth, defaultHeight);

                case StiWpfScaleIconID.x525:
                    return IncreaseImage(StiWpfScaleIconID.x500, imageName,
                        defaultWidth * 5 + imageDeltaX, defaultHeight * 5 + imageDeltaY,
                        defaultWidth * 5, defaultHeight * 5, defaultWidth, defaultHeight);

                case StiWpfScaleIconID.x575:
                    return IncreaseImage(StiWpfScaleIconID.x550, imageName,
                        defaultWidth * 5 + imageDeltaX * 3, defaultHeight * 5 + imageDeltaY * 3,
                        defaultWidth * 5 + imageDeltaX * 2, defaultHeight * 5 + imageDeltaY * 2, defaultWidth, defaultHeight);

                case StiWpfScaleIconID.x625:
                    return IncreaseImage(StiWpfScaleIconID.x600, imageName,
                        defaultWidth * 6 + imageDeltaX, defaultHeight * 6 + imageDeltaY,
                        defaultWidth * 6, defaultHeight * 6, defaultWidth, defaultHeight);

                case StiWpfScaleIconID.x675:
                    return IncreaseImage(StiWpfScaleIconID.x650, imageName,
                        defaultWidth * 6 + imageDeltaX * 3, defaultHeight * 6 + imageDeltaY * 3,
                        defaultWidth * 6 + imageDeltaX * 2, defaultHeight * 6 + imageDeltaY * 2, defaultWidth, defaultHeight);

                case StiWpfScaleIconID.x725:
                    return IncreaseImage(StiWpfScaleIconID.x700, imageName,
                        defaultWidth * 7 + imageDeltaX, defaultHeight * 7 + imageDeltaY,
                        defaultWidth * 7, defaultHeight * 7, defaultWidth, defaultHeight);

                case StiWpfScaleIconID.x775:
                    return IncreaseImage(StiWpfScaleIconID.x750, imageName,
                        defaultWidth * 7 + imageDeltaX * 3, defaultHeight * 7 + imageDeltaY * 3,
                        defaultWidth * 7 + imageDeltaX * 2, defaultHeight * 7 + imageDeltaY * 2, defaultWidth, defaultHeight);
            }
            // Null tells GetScaledResources that the scale is not a quarter step, so it moves on
            // to resampling.
            return null;
        }

        private static StiScaleImage IncreaseImage(StiWpfScaleIconID baseScale, string imageName,
            int canvasWidth, int canvasHeight, int imageWidth, int imageHeight, int defaultWidth, int defaultHeight)
        {
            // Loads the lower-scale asset, e.g. "Actions.Check_x1_5.png" under RootPath for base
            // x150; a missing resource makes the method return null.
            string name = RootPath + "." + imageName + GetScaleName(baseScale) + ".png";

            Stream stream = assembly.GetManifestResourceStream(name);
            if (stream != null)
            {
                using (System.Drawing.Image img = System.Drawing.Image.FromStream(stream))
                {
                    using (var newImg = new System.Drawing.Bitmap(canvasWidth, canvasHeight))
                    {
                        newImg.SetResolution(img.HorizontalResolution, img.VerticalResolution);

                        using (var g = System.Drawing.Graphics.FromImage(newImg))
                        {
                            // SourceCopy writes the asset's pixels, alpha included, over the
                            // transparent canvas instead of blending them; the other quality
                            // settings matter little here because the asset is drawn at its own
                            // pixel size.
                            g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
                            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                            using (var wrapMode = new System.Drawing.Imaging.ImageAttributes())
                            {
                                // TileFlipXY mirrors the source at its edges when sampling, which
                                // keeps edge pixels from blending with color from outside the
                                // image.
                                wrapMode.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);
                                // Offsets center the asset on the canvas; the drawn rectangle uses
                                // the asset's real pixel size, so imageWidth and imageHeight only
                                // set the offset. For 16 at x125: (20 - 16) / 2 = 2.
                                int deltaX = (canvasWidth - imageWidth) / 2;
                                int deltaY = (canvasHeight - imageHeight) / 2;
                                var rect = new System.Drawing.Rectangle(deltaX, deltaY, img.Width, img.Height);
                                g.DrawImage(img, rect, 0, 0, img.Width, img.Height, System.Drawing.GraphicsUnit.Pixel, wrapMode);
                            }

                            // The PNG is kept in memory and decoded later by ToImage or
                            // ToBitmapImage; the StiScaleImage carries the logical default size,
                            // not the larger canvas size.
                            var memStream = new System.IO.MemoryStream();
                            newImg.Save(memStream, System.Drawing.Imaging.ImageFormat.Png);

                            return new StiScaleImage(imageName, defaultWidth, defaultHeight, memStream);
                        }
                    }
                }
            }
            return null;
        }

        private static StiScaleImage GetScaledResources(string path, int defaultSize, bool addToCache = true, StiWpfImageSize size = StiWpfImageSize.Normal)
        {
            return GetScaledResources(path, defaultSize, defaultSize, addToCache, size);
        }

        private static StiScaleImage GetScaledResources(string imageName, int defaultWidth, int defaultHeight, bool addToCache = true, StiWpfImageSize size = StiWpfImageSize.Normal)
        {
            // The key separates Normal and Double requests for the same image, e.g.
            // "Actions.Check_Normal" and "Actions.Check_Double".
            string cacheName = $"{imageName}_{size.ToString()}";

            // First try to find an image in the cache
            StiScaleImage scaledImage;
            if (cacheResources.TryGetValue(cacheName, out scaledImage))
            {
                return scaledImage;
            }

            // The suffix comes from the scale captured at type initialization, so a 16-unit icon
            // at x150 looks for "Actions.Check_x1_5.png" under RootPath first.
            var ext = GetExtension(currentScaleID, size);
            if (size == StiWpfImageSize.Double)
            {
                // Double requests report twice the logical size; the doubling happens after the
                // cache check and before every fallback, so the quarter-step and resampling paths
                // below also work from the doubled size.
                defaultWidth *= 2;
                defaultHeight *= 2;
            }

            // Line XXX_x2, not XXX@2x, in order to be compatible with WPF projects on VisualStudio2010
            string name = $"{RootPath}.{imageName}{ext}.png";

            // Picture exists in the scale required
            var stream = assembly.GetManifestResourceStream(name);
            if (stream != null)
            {
                // The resource stream is handed over as is and decoded later; the reported size is
                // the logical size, not the asset's pixel size.
                scaledImage = new StiScaleImage(imageName, defaultWidth, defaultHeight, stream);
                if (addToCache)
                {
                    cacheResources.Add(cacheName, scaledImage);
                }
                return scaledImage;
            }

            // Try to increase by 25% without loss of quality
            scaledImage = GetImageX25(imageName, size, defaultWidth, defaultHeight);
            if (scaledImage != null)
            {
                if (addToCache)
                {
                    cacheResources.Add(cacheName, scaledImage);
                }
                return scaledImage;
            }

            // Find the maximum resolution
            Stream foundStream = FindMaxAvailableIcon(imageName, size);
            if (foundStream != null)
            {
                // Resample target in pixels is the logical size times the captured factor,
                // truncated: 16 units at factor 1.5 give 24 px, and a Double request at factor 2
                // gives 32 * 2 = 64 px.
                int newSizeX = (int)(defaultWidth * currentFactor);
                int newSizeY = (int)(defaultHeight * currentFactor);

                using (System.Drawing.Image img = System.Drawing.Image.FromStream(foundStream))
                {
                    using (System.Drawing.Bitmap newImg = new System.Drawing.Bitmap(newSizeX, newSizeY))
                    {
                        newImg.SetResolution(img.HorizontalResolution, img.VerticalResolution);

                        var rect = new System.Drawing.Rectangle(0, 0, newSizeX, newSizeY);

                        using (var g = System.Drawing.Graphics.FromImage(newImg))
                        {
                            g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
                            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                            using (var wrapMode = new System.Drawing.Imaging.ImageAttributes())
                            {
                                wrapMode.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);
                                // Unlike IncreaseImage, the whole asset is stretched into the
                                // target rectangle here, so its pixels are resampled with
                                // nearest-neighbor interpolation.
                                g.DrawImage(img, rect, 0, 0, img.Width, img.Height, System.Drawing.GraphicsUnit.Pixel, wrapMode);
                            }
                        }

                        var memStream = new System.IO.MemoryStream();
                        newImg.Save(memStream, System.Drawing.Imaging.ImageFormat.Png);

                        scaledImage = new StiScaleImage(imageName, defaultWidth, defaultHeight, memStream);
                        if (addToCache)
                        {
                            cacheResources.Add(cacheName, scaledImage);
                        }
                        return scaledImage;
                    }
                }
            }

            // Null when no asset at any tried scale exists; nothing is cached, so later calls
            // repeat the whole search.
            return null;
        }

        private static Stream FindMaxAvailableIcon(string imageName, StiWpfImageSize size)
        {
            // Target multiplier is the display factor, doubled for Double requests; e.g. factor
            // 1.75 with Double gives 3.5.
            var factor = size == StiWpfImageSize.Normal ? StiScale.Factor : StiScale.Factor * 2;

            // Scans from _x8 downward and returns the first asset found whose multiplier is
            // strictly below the target; with 3.5 that tries _x3, then _x2. Because the
            // comparisons are strict, an asset exactly at the target is never tried here.
            if (factor > 8)
            {
                var nameX8 = $"{RootPath}.{imageName}_x8.png";

                var stream = assembly.GetManifestResourceStream(nameX8);
                if (stream != null)
                {
                    return stream;
                }
            }

            if (factor > 7)
            {
                var nameX7 = $"{RootPath}.{imageName}_x7.png";

                var stream = assembly.GetManifestResourceStream(nameX7);
                if (stream != null)
                {
                    return stream;
                }
            }

            if (factor > 6)
            {
                var nameX6 = $"{RootPath}.{imageName}_x6.png";

                var stream = assembly.GetManifestResourceStream(nameX6);
                if (stream != null)
                {
                    return stream;
                }
            }

            if (factor > 5)
            {
                var nameX5 = $"{RootPath}.{imageName}_x5.png";

                var stream = assembly.GetManifestResourceStream(nameX5);
                if (stream != null)
                {
                    return stream;
                }
            }

            if (factor > 4)
            {
                var nameX4 = $"{RootPath}.{imageName}_x4.png";

                var stream = assembly.GetManifestResourceStream(nameX4);
                if (stream != null)
                {
                    return stream;
                }
            }

            if (factor > 3)
            {
                var nameX3 = $"{RootPath}.{imageName}_x3.png";

                var stream = assembly.GetManifestResourceStream(nameX3);
                if (stream != null)
                {
                    return stream;
                }
            }

            // The unsuffixed base file is tried only when the target is 2 or less; above that, a
            // missing _x2 ends the search with null.
            if (factor > 2)
            {
                var nameX2 = $"{RootPath}.{imageName}_x2.png";

                var stream = assembly.GetManifestResourceStream(nameX2);
                if (stream != null)
                {
                    return stream;
                }
            }
            else
            {
                var name = $"{RootPath}.{imageName}.png";

                var stream = assembly.GetManifestResourceStream(name);
                if (stream != null)
                {
                    return stream;
                }
            }

            return null;
        }

        /// <summary>
        /// Accessors for icons shown at 16 logical units; each call goes through the cache, so once
        /// loaded, repeated calls return the same StiScaleImage instance.
        /// </summary>
        public static class Actions
        {
            public static StiScaleImage Check()
            {
                return GetScaledResources("Actions.Check", 16);
            }

            public static StiScaleImage ClearContent()
            {
                return GetScaledResources("Actions.ClearContent", 16);
            }

            public static StiScaleImage Information()
            {
                return GetScaledResources("Actions.Information", 16);
            }
        }

        /// <summary>
        /// Accessors for 32-unit icons; a resource missing at every scale makes the accessor return
        /// null.
        /// </summary>
        public static class Database
        {
            public static StiScaleImage MySql()
            {
                return GetScaledResources("Database.MySql", 32);
            }

            public static StiScaleImage MsSql()
            {
                return GetScaledResources("Database.MsSql", 32);
            }

            public static StiScaleImage PostgreSql()
            {
                return GetScaledResources("Database.PostgreSql", 32);
            }

            public static StiScaleImage SqlCe()
            {
                return GetScaledResources("Database.SqlCe", 32);
            }
        }

        /// <summary>
        /// Accessor for a 16-unit icon, resolved and cached like the others.
        /// </summary>
        public static class Progress
        {
            public static StiScaleImage Blue()
            {
                return GetScaledResources("Progress.Blue", 16);
            }
        }
    }
}
