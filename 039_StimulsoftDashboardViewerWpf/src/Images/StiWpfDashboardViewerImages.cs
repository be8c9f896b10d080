/*
 * Supplies the WPF dashboard viewer's toolbar and meter icons, loaded from PNG files embedded in
 * this assembly and matched to the UI scale recorded when the class is first used. Action icons
 * pick a light or dark variant, and meter icons are built from a series type; both go through
 * GetResource. GetResource first tries the resource with the exact scale suffix. For quarter-step
 * scales it next centres the image of the half step below on a larger canvas, and last it resizes
 * the largest allowed integer-scale image to 16 times the cached factor. GetBitmapImage works
 * apart from this chain: it builds a pack URI from the live step name and tries no fallback.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Media.Imaging;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Dashboard;
using Image = System.Drawing.Image;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Images
{
    /// <summary>
    /// Static holder whose scale state is read once by the static constructor, so every resource
    /// name built from currentScaleID reflects the scale at first use of the class, not later
    /// changes to StiScaleUI.
    /// </summary>
    public static class StiWpfDashboardViewerImages
    {
        #region Classes

        #region Metters

        /// <summary>
        /// Chart-type icons for meter elements, handed back as ready WPF Image controls rather than
        /// as StiScaleImage values.
        /// </summary>
        public static class Meters
        {
            /// <summary>
            /// The resource name comes from the series type's enum name under Meters.Charts, and
            /// GetResource then adds the scale suffix. Returns null when state is null or when
            /// every fallback in GetResource fails, so callers must handle a missing icon.
            /// </summary>
            public static System.Windows.Controls.Image ViewState(StiUserViewState state, bool isDark)
            {
                if (state != null)
                {
                    var nameResource = state.SeriesType.ToString();
                    // Dark mode uses the variant whose name starts with White; light mode uses the
                    // bare series type name.
                    if (isDark) nameResource = "White" + nameResource;
                    var scaleImage = GetResource("Meters.Charts." + nameResource);
                    // Stops before conversion when GetResource has found nothing at any scale.
                    if (scaleImage == null) return null;
                    var img = StiControlsWpfImages.ToImage(scaleImage);
                    return img;
                }
                return null;
            }
        }
        #endregion

        #region Actions

        /// <summary>
        /// Each method picks the Light or Dark folder for one action icon. The name is relative to
        /// rootPath and has no scale suffix, which GetResource adds. Any result may be null when
        /// the exact, padded and resized lookups all fail.
        /// </summary>
        public static class Actions
        {
            public static StiScaleImage CloseFullScreen(bool isDark)
            {
                // isDark false selects Light. A lookup that fails in one theme folder is not
                // retried in the other, so a missing dark icon yields null rather than the light
                // one.
                if (!isDark) return GetResource("Actions.Light.CloseFullScreen");
                return GetResource("Actions.Dark.CloseFullScreen");
            }

            public static StiScaleImage ColumnSelection(bool isDark)
            {
                if (!isDark) return GetResource("Actions.Light.ColumnSelection");
                return GetResource("Actions.Dark.ColumnSelection");
            }

            public static StiScaleImage DrillDown(bool isDark)
            {
                if (!isDark) return GetResource("Actions.Light.DrillDown");
                return GetResource("Actions.Dark.DrillDown");
            }

            public static StiScaleImage DrillUp(bool isDark)
            {
                if (!isDark) return GetResource("Actions.Light.DrillUp");
                return GetResource("Actions.Dark.DrillUp");
            }

            public static StiScaleImage Edit(bool isDark)
            {
                if (!isDark) return GetResource("Actions.Light.Edit");
                return GetResource("Actions.Dark.Edit");
            }

            public static StiScaleImage Filter(bool isDark)
            {
                if (!isDark) return GetResource("Actions.Light.Filter");
                return GetResource("Actions.Dark.Filter");
            }

            public static StiScaleImage FilterMultiOptionOff(bool isDark)
            {
                if (!isDark) return GetResource("Actions.Light.FilterMultiOptionOff");
                return GetResource("Actions.Dark.FilterMultiOptionOff");
            }

            public static StiScaleImage FilterMultiOptionOn(bool isDark)
            {
                if (!isDark) return GetResource("Actions.Light.FilterMultiOptionOn");
                return GetResource("Actions.Dark.FilterMultiOptionOn");
            }

            public static StiScaleImage FullScreen(bool isDark)
            {
                if (!isDark) return GetResource("Actions.Light.FullScreen");
                return GetResource("Actions.Dark.FullScreen");
            }

            public static StiScaleImage Open(bool isDark)
            {
                if (!isDark) return GetResource("Actions.Light.Open");
                return GetResource("Actions.Dark.Open");
            }

            public static StiScaleImage Parameters(bool isDark)
            {
                if (!isDark) return GetResource("Actions.Light.Parameters");
                return GetResource("Actions.Dark.Parameters");
            }

            public static StiScaleImage Refresh(bool isDark)
            {
                if (!isDark) return GetResource("Actions.Light.Refresh");
                return GetResource("Actions.Dark.Refresh");
            }

            public static StiScaleImage RemoveFilter(bool isDark)
            {
                if (!isDark) return GetResource("Actions.Light.RemoveFilter");
                return GetResource("Actions.Dark.RemoveFilter");
            }

            public static StiScaleImage ResetZoom(bool isDark)
            {
                if (!isDark) return GetResource("Actions.Light.ResetZoom");
                return GetResource("Actions.Dark.ResetZoom");
            }

            public static StiScaleImage Save(bool isDark)
            {
                if (!isDark) return GetResource("Actions.Light.Save");
                return GetResource("Actions.Dark.Save");
            }

            public static StiScaleImage Sort(bool isDark)
            {
                if (!isDark) return GetResource("Actions.Light.Sort");
                return GetResource("Actions.Dark.Sort");
            }

            public static StiScaleImage ViewData(bool isDark)
            {
                if (!isDark) return GetResource("Actions.Light.ViewData");
                return GetResource("Actions.Dark.ViewData");
            }

            public static StiScaleImage ZoomMinus(bool isDark)
            {
                if (!isDark) return GetResource("Actions.Light.ZoomMinus");
                return GetResource("Actions.Dark.ZoomMinus");
            }

            public static StiScaleImage ZoomPlus(bool isDark)
            {
                if (!isDark) return GetResource("Actions.Light.ZoomPlus");
                return GetResource("Actions.Dark.ZoomPlus");
            }
        }
        #endregion

        #endregion

        #region Fields
        /// <summary>
        /// Prefix of the manifest resource names. It is joined to the image name and scale suffix
        /// with dots, e.g. Actions.Light.Sort at scale x2 becomes this prefix followed by
        /// .Actions.Light.Sort_x2.png.
        /// </summary>
        private const string rootPath = "Stimulsoft.Dashboard.Viewer.Wpf.Images";
        /// <summary>
        /// Format for WPF pack URIs: {0} is the image path and {1} the scale step name. Only
        /// GetBitmapImage uses it, and it reads WPF component resources rather than manifest
        /// resources.
        /// </summary>
        private const string PackRootPath = "pack://application:,,,/Stimulsoft.Dashboard.Viewer.Wpf;component/Images/{0}{1}.png";

        /// <summary>
        /// Assembly holding the embedded icons, set once in the static constructor before any
        /// lookup runs.
        /// </summary>
        private static Assembly assembly;

        /// <summary>
        /// Snapshot of the scale ID that GetExtension and GetScaleID use to choose resource
        /// suffixes.
        /// </summary>
        private static SystemScaleIconID currentScaleID;
        /// <summary>
        /// Snapshot of the scale factor that sets the pixel size of resized fallback icons;
        /// FindMaxAvailableIcon reads StiScaleUI.Factor live instead.
        /// </summary>
        private static double currentFactor;
        #endregion

        #region Methods
        #region ctor
        /// <summary>
        /// Runs before any member is used, so each lookup sees a set assembly and the scale values
        /// in effect at that moment.
        /// </summary>
        static StiWpfDashboardViewerImages()
        {
            assembly = typeof(StiWpfDashboardViewerImages).Assembly;

            currentScaleID = StiScaleUI.IconId;
            currentFactor = StiScaleUI.Factor;
        }
        #endregion

        /// <summary>
        /// Tries three steps, each only when the one before yields nothing: the resource with the
        /// exact Normal suffix, a padded lower-scale image for quarter-step scales, then the
        /// largest allowed integer-scale resource resized. Every result is tagged 16 x 16 whatever
        /// its pixel size. Returns null when all three fail.
        /// </summary>
        private static StiScaleImage GetResource(string imageName)
        {
            // Normal size maps the cached scale to its own suffix, e.g. x175 gives _x1_75. An
            // unlisted scale gives no suffix and so the unscaled name.
            var extension = GetExtension(StiImageSize.Normal);
            var resourcePath = $"{rootPath}.{imageName}{extension}.png";

            byte[] resource = null;
            // The stream is disposed as soon as its bytes are copied, so the StiScaleImage keeps
            // only its own byte array.
            using (var stream = assembly.GetManifestResourceStream(resourcePath))
            {
                if (stream != null)
                {
                    // A missing resource leaves resource null, which sends control to the padded
                    // and resized fallbacks below.
                    resource = stream.ReadAllBytes();
                }
            }

            if (resource != null)
            {
                return new StiScaleImage(imageName, 16, 16, 16, 16, false, resource);
            }

            // Only quarter-step scales such as 1.25 or 1.75 produce an image here; whole and half
            // steps come back null and fall through.
            var imageX25 = GetImageX25(imageName, 16, 16, 16, 16, false);
            if (imageX25 != null)
            {
                return imageX25;
            }

            // Reached e.g. at x1.5 when no _x1_5 file is embedded: GetImageX25 skips half steps,
            // so the icon is rebuilt from a base image.
            var findedResources = FindMaxAvailableIcon(imageName);
            if (findedResources != null)
            {
                // The cast truncates: factor 1.25 gives 20 pixels, 1.5 gives 24 and 1.75 gives 28.
                var w = (int)(16 * currentFactor);
                var h = (int)(16 * currentFactor);
                var destRect = new Rectangle(0, 0, w, h);
                using (Image srcImg = Image.FromStream(findedResources))
                {
                    using (var bitmap = new Bitmap(w, h))
                    {
                        bitmap.SetResolution(srcImg.HorizontalResolution, srcImg.VerticalResolution);
                        using (var graphics = Graphics.FromImage(bitmap))
                        {
                            // SourceCopy writes source pixels, alpha included, without blending
                            // over the empty bitmap. Nearest neighbour keeps hard pixel edges when
                            // a small icon is enlarged.
                            graphics.CompositingMode = CompositingMode.SourceCopy;
                            graphics.CompositingQuality = CompositingQuality.HighQuality;
                            graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
                            graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

                            using (var wrapMode = new ImageAttributes())
                            {
                                // TileFlipXY makes samples taken just outside the source mirror
                                // its edge pixels, so no faint border appears around the resized
                                // icon.
                                wrapMode.SetWrapMode(WrapMode.TileFlipXY);

                                // The whole source is stretched into the destination, e.g. a 16 x
                                // 16 base image drawn into 24 x 24 at factor 1.5.
                                graphics.DrawImage(srcImg, destRect, 0, 0, srcImg.Width, srcImg.Height, GraphicsUnit.Pixel, wrapMode);
                            }
                        }

                        using (var stream = new MemoryStream())
                        {
                            // Re-encoding as PNG gives the same byte-array form as directly loaded
                            // resources.
                            bitmap.ConvertAndSave(stream, ImageFormat.Png);
                            imageX25 = new StiScaleImage(imageName, 16, 16, 16, 16, false, stream.ToArray());
                        }

                        return imageX25;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Walks the integer suffixes from _x8 down to _x2, trying each only when the live factor
        /// is above that number, and returns the first embedded stream found. For example, factor
        /// 3.5 tries _x3 and then _x2. The unscaled resource is tried only when the factor is 2 or
        /// less. When the factor is above 2 and no tried suffix exists, the result is null. A
        /// returned stream is open and belongs to the caller.
        /// </summary>
        private static Stream FindMaxAvailableIcon(string imageName)
        {
            var factor = StiScaleUI.Factor;

            if (factor > 8)
            {
                var imageResourceX8 = $"{rootPath}.{imageName}_x8.png";
                var recourceX8 = assembly.GetManifestResourceStream(imageResourceX8);
                if (recourceX8 != null) return recourceX8;
            }
            if (factor > 7)
            {
                var imageResourceX7 = $"{rootPath}.{imageName}_x7.png";
                var recourceX7 = assembly.GetManifestResourceStream(imageResourceX7);
                if (recourceX7 != null) return recourceX7;
            }
            if (factor > 6)
            {
                var imageResourceX6 = $"{rootPath}.{imageName}_x6.png";
                var recourceX6 = assembly.GetManifestResourceStream(imageResourceX6);
                if (recourceX6 != null) return recourceX6;
            }
            if (factor > 5)
            {
                var imageResourceX5 = $"{rootPath}.{imageName}_x5.png";
                var recourceX5 = assembly.GetManifestResourceStream(imageResourceX5);
                if (recourceX5 != null) return recourceX5;
            }
            if (factor > 4)
            {
                var imageResourceX4 = $"{rootPath}.{imageName}_x4.png";
                var recourceX4 = assembly.GetManifestResourceStream(imageResourceX4);
                if (recourceX4 != null) return recourceX4;
            }
            if (factor > 3)
            {
                var imageResourceX3 = $"{rootPath}.{imageName}_x3.png";
                var recourceX3 = assembly.GetManifestResourceStream(imageResourceX3);
                if (recourceX3 != null) return recourceX3;
            }
            if (factor > 2)
            {
                var imageResourceX2 = $"{rootPath}.{imageName}_x2.png";
                var recourceX2 = assembly.GetManifestResourceStream(imageResourceX2);
                if (recourceX2 != null) return recourceX2;
            }
            else
            {
                var imageResource = $"{rootPath}.{imageName}.png";
                var recource = assembly.GetManifestResourceStream(imageResource);
                if (recource != null) return recource;
            }
            return null;
        }

        /// <summary>
        /// For quarter-step scales, takes the image of the half step just below and centres it
        /// unscaled on a canvas of the target size. The icon keeps crisp pixels and gains a
        /// transparent margin. All sizes derive from defaultWidth, defaultHeight and a quarter of
        /// each.
        /// </summary>
        private static StiScaleImage GetImageX25(string imageName, int imageWidth, int imageHeight, int defaultWidth, int defaultHeight, bool isThemeIcon)
        {
            // With the default of 16 the step is 4, so each quarter of scale adds 4 pixels.
            var stepWidth = defaultWidth / 4;
            var stepHeight = defaultHeight / 4;

            // Only Normal is requested, so the ID is the current scale's own, e.g. x125 gives
            // W125_H125.
            var baseIconId = GetScaleID(StiImageSize.Normal);
            switch (baseIconId)
            {
                case StiWpfScaleIconID.W125_H125:
                    // At 1.25 with 16 pixels: the canvas is 20 x 20 and the base W100 image 16 x
                    // 16, so the offset is (20 - 16) / 2 = 2 on each side.
                    return IncreaseImage(StiWpfScaleIconID.W100_H100, imageName, defaultWidth + stepWidth, defaultHeight + stepHeight, defaultWidth, defaultHeight, imageWidth, imageHeight, defaultWidth, defaultHeight, isThemeIcon);

                case StiWpfScaleIconID.W175_H175:
                    // At 1.75: the canvas is 16 + 12 = 28 and the base _x1_5 image 16 + 8 = 24, so
                    // the offset is again 2.
                    return IncreaseImage(StiWpfScaleIconID.W150_H150, imageName, defaultWidth + stepWidth * 3, defaultHeight + stepHeight * 3, defaultWidth + stepWidth * 2, defaultHeight + stepHeight * 2, imageWidth, imageHeight, defaultWidth, defaultHeight, isThemeIcon);

                case StiWpfScaleIconID.W225_H225:
                    // At 2.25: the canvas is 32 + 4 = 36 and the base _x2 image 32.
                    return IncreaseImage(StiWpfScaleIconID.W200_H200, imageName, defaultWidth * 2 + stepWidth, defaultHeight * 2 + stepHeight, defaultWidth * 2, defaultHeight * 2, imageWidth, imageHeight, defaultWidth, defaultHeight, isThemeIcon);

                case StiWpfScaleIconID.W275_H275:
                    return IncreaseImage(StiWpfScaleIconID.W250_H250, imageName, defaultWidth * 2 + stepWidth * 3, defaultHeight * 2 + stepHeight * 3, defaultWidth * 2 + stepWidth * 2, defaultHeight * 2 + stepHeight * 2, imageWidth, imageHeight, defaultWidth, defaultHeight, isThemeIcon);

                case StiWpfScaleIconID.W325_H325:
                    return IncreaseImage(StiWpfScaleIconID.W300_H300, imageName, defaultWidth * 3 + stepWidth, defaultHeight * 3 + stepHeight, defaultWidth * 3, defaultHeight * 3, imageWidth, imageHeight, defaultWidth, defaultHeight, isThemeIcon);

                case StiWpfScaleIconID.W375_H375:
                    return IncreaseImage(StiWpfScaleIconID.W350_H350, imageName, defaultWidth * 3 + stepWidth * 3, defaultHeight * 3 + stepHeight * 3, defaultWidth * 3 + stepWidth * 2, defaultHeight * 3 + stepHeight * 2, imageWidth, imageHeight, defaultWidth, defaultHeight, isThemeIcon);

                case StiWpfScaleIconID.W425_H425:
                    return IncreaseImage(StiWpfScaleIconID.W400_H400, imageName, defaultWidth * 4 + stepWidth, defaultHeight * 4 + stepHeight, defaultWidth * 4, imageHeight * 4, defaultWidth, imageHeight, defaultWidth, defaultHeight, isThemeIcon);

                case StiWpfScaleIconID.W475_H475:
                    return IncreaseImage(StiWpfScaleIconID.W450_H450, imageName, defaultWidth * 4 + stepWidth * 3, defaultHeight * 4 + stepHeight * 3, defaultWidth * 4 + stepWidth * 2, defaultHeight * 4 + stepHeight * 2, imageWidth, imageHeight, defaultWidth, defaultHeight, isThemeIcon);

                case StiWpfScaleIconID.W525_H525:
                    return IncreaseImage(StiWpfScaleIconID.W500_H500, imageName, defaultWidth * 5 + stepWidth, defaultHeight * 5 + stepHeight, defaultWidth * 5, imageHeight * 5, defaultWidth, imageHeight, defaultWidth, defaultHeight, isThemeIcon);

                case StiWpfScaleIconID.W575_H575:
                    return IncreaseImage(StiWpfScaleIconID.W550_H550, imageName, defaultWidth * 5 + stepWidth * 3, defaultHeight * 5 + stepHeight * 3, defaultWidth * 5 + stepWidth * 2, defaultHeight * 5 + stepHeight * 2, imageWidth, imageHeight, defaultWidth, defaultHeight, isThemeIcon);

                case StiWpfScaleIconID.W625_H625:
                    return IncreaseImage(StiWpfScaleIconID.W600_H600, imageName, defaultWidth * 6 + stepWidth, defaultHeight * 6 + stepHeight, defaultWidth * 6, imageHeight * 6, defaultWidth, imageHeight, defaultWidth, defaultHeight, isThemeIcon);

                case StiWpfScaleIconID.W675_H675:
                    return IncreaseImage(StiWpfScaleIconID.W650_H650, imageName, defaultWidth * 6 + stepWidth * 3, defaultHeight * 6 + stepHeight * 3, defaultWidth * 6 + stepWidth * 2, defaultHeight * 6 + stepHeight * 2, imageWidth, imageHeight, defaultWidth, defaultHeight, isThemeIcon);

                case StiWpfScaleIconID.W725_H725:
                    return IncreaseImage(StiWpfScaleIconID.W700_H700, imageName, defaultWidth * 7 + stepWidth, defaultHeight * 7 + stepHeight, defaultWidth * 7, imageHeight * 7, defaultWidth, imageHeight, defaultWidth, defaultHeight, isThemeIcon);

                case StiWpfScaleIconID.W775_H775:
                    return IncreaseImage(StiWpfScaleIconID.W750_H750, imageName, defaultWidth * 7 + stepWidth * 3, defaultHeight * 7 + stepHeight * 3, defaultWidth * 7 + stepWidth * 2, defaultHeight * 7 + stepHeight * 2, imageWidth, imageHeight, defaultWidth, defaultHeight, isThemeIcon);
            }
            // Whole and half steps have no case here and return null, so GetResource moves on to
            // its last fallback.
            return null;
        }

        /// <summary>
        /// Loads the base-scale resource and draws it at its own pixel size onto a transparent
        /// canvas. imageWidth and imageHeight only set the centring offset; the drawn rectangle
        /// uses the source's real size. Returns null when the base resource is missing.
        /// </summary>
        private static StiScaleImage IncreaseImage(StiWpfScaleIconID baseScale, string imageName, int canvasWidth, int canvasHeight, int imageWidth, int imageHeight, int originalWidth, int originalHeight, int defaultWidth, int defaultHeight, bool isThemeIcon)
        {
            // GetScaleName gives the same suffix style as GetExtension, e.g. W150_H150 becomes
            // _x1_5.
            var imageResource = $"{rootPath}.{imageName}{GetScaleName(baseScale)}.png";
            var recourceX25 = assembly.GetManifestResourceStream(imageResource);
            if (recourceX25 == null)
            {
                return null;
            }

            using (var srcImg = Image.FromStream(recourceX25))
            {
                using (var bitmap = new Bitmap(canvasWidth, canvasHeight))
                {
                    // Copies the source DPI so the canvas carries the same resolution as the
                    // loaded image.
                    bitmap.SetResolution(srcImg.HorizontalResolution, srcImg.VerticalResolution);
                    using (var graphics = Graphics.FromImage(bitmap))
                    {
                        graphics.CompositingMode = CompositingMode.SourceCopy;
                        graphics.CompositingQuality = CompositingQuality.HighQuality;
                        graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
                        graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

                        using (var wrapMode = new ImageAttributes())
                        {
                            wrapMode.SetWrapMode(WrapMode.TileFlipXY);

                            // Integer division floors an odd margin, so with a canvas 21 wide and
                            // an image 20 wide, x is 0 and the spare column lands on the right.
                            var x = (canvasWidth - imageWidth) / 2;
                            var y = (canvasHeight - imageHeight) / 2;
                            // The destination equals the source size, so pixels are copied without
                            // resampling.
                            var rectangle = new Rectangle(x, y, srcImg.Width, srcImg.Height);

                            graphics.DrawImage(srcImg, rectangle, 0, 0, srcImg.Width, srcImg.Height, GraphicsUnit.Pixel, wrapMode);
                        }

                        using (var stream = new MemoryStream())
                        {
                            // The PNG bytes become the StiScaleImage data, tagged with the
                            // original and default sizes passed in rather than the canvas size.
                            bitmap.ConvertAndSave(stream, ImageFormat.Png);
                            return new StiScaleImage(imageName, originalWidth, originalHeight, defaultWidth, defaultHeight, isThemeIcon, stream.ToArray());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps the cached scale and an icon size to an icon ID. Normal keeps the scale, Large
        /// doubles it, and Small multiplies it by 1.5 rounded down to a quarter step, e.g. x125
        /// Small gives 1.875, which becomes W175_H175.
        /// </summary>
        private static StiWpfScaleIconID GetScaleID(StiImageSize size)
        {
            switch (currentScaleID)
            {
                case SystemScaleIconID.x100:
                    if (size == StiImageSize.Small) return StiWpfScaleIconID.W150_H150;
                    if (size == StiImageSize.Large) return StiWpfScaleIconID.W200_H200;
                    return StiWpfScaleIconID.W100_H100;

                case SystemScaleIconID.x125:
                    if (size == StiImageSize.Small) return StiWpfScaleIconID.W175_H175;
                    if (size == StiImageSize.Large) return StiWpfScaleIconID.W250_H250;
                    return StiWpfScaleIconID.W125_H125;

                case SystemScaleIconID.x150:
                    if (size == StiImageSize.Small) return StiWpfScaleIconID.W225_H225;
                    if (size == StiImageSize.Large) return StiWpfScaleIconID.W300_H300;
                    return StiWpfScaleIconID.W150_H150;

                case SystemScaleIconID.x175:
                    if (size == StiImageSize.Small) return StiWpfScaleIconID.W250_H250;
                    if (size == StiImageSize.Large) return StiWpfScaleIconID.W350_H350;
                    return StiWpfScaleIconID.W175_H175;

                case SystemScaleIconID.x200:
                    if (size == StiImageSize.Small) return StiWpfScaleIconID.W300_H300;
                    if (size == StiImageSize.Large) return StiWpfScaleIconID.W400_H400;
                    return StiWpfScaleIconID.W200_H200;

                case SystemScaleIconID.x225:
                    if (size == StiImageSize.Small) return StiWpfScaleIconID.W325_H325;
                    if (size == StiImageSize.Large) return StiWpfScaleIconID.W450_H450;
                    return StiWpfScaleIconID.W225_H225;

                case SystemScaleIconID.x250:
                    if (size == StiImageSize.Small) return StiWpfScaleIconID.W375_H375;
                    if (size == StiImageSize.Large) return StiWpfScaleIconID.W500_H500;
                    return StiWpfScaleIconID.W250_H250;

                case SystemScaleIconID.x275:
                    if (size == StiImageSize.Small) return StiWpfScaleIconID.W400_H400;
                    if (size == StiImageSize.Large) return StiWpfScaleIconID.W550_H550;
                    return StiWpfScaleIconID.W275_H275;

                case SystemScaleIconID.x300:
                    if (size == StiImageSize.Small) return StiWpfScaleIconID.W450_H450;
                    if (size == StiImageSize.Large) return StiWpfScaleIconID.W600_H600;
                    return StiWpfScaleIconID.W300_H300;

                case SystemScaleIconID.x325:
                    if (size == StiImageSize.Small) return StiWpfScaleIconID.W475_H475;
                    if (size == StiImageSize.Large) return StiWpfScaleIconID.W650_H650;
                    return StiWpfScaleIconID.W325_H325;

                case SystemScaleIconID.x350:
                    if (size == StiImageSize.Small) return StiWpfScaleIconID.W525_H525;
                    if (size == StiImageSize.Large) return StiWpfScaleIconID.W700_H700;
                    return StiWpfScaleIconID.W350_H350;

                case SystemScaleIconID.x375:
                    if (size == StiImageSize.Small) return StiWpfScaleIconID.W550_H550;
                    if (size == StiImageSize.Large) return StiWpfScaleIconID.W750_H750;
                    return StiWpfScaleIconID.W375_H375;

                case SystemScaleIconID.x400:
                    if (size == StiImageSize.Small) return StiWpfScaleIconID.W600_H600;
                    if (size == StiImageSize.Large) return StiWpfScaleIconID.W800_H800;
                    return StiWpfScaleIconID.W400_H400;

            }
            // Any scale without a case above falls back to the unscaled ID.
            return StiWpfScaleIconID.W100_H100;
        }

        /// <summary>
        /// Builds the suffix from the integer part after _x plus an underscore and the fraction
        /// digits, e.g. W275_H275 gives _x2_75. W100_H100 and IDs without a case give no suffix,
        /// which names the unscaled file.
        /// </summary>
        private static string GetScaleName(StiWpfScaleIconID id)
        {
            switch (id)
            {
                case StiWpfScaleIconID.W100_H100:
                    return "";
                case StiWpfScaleIconID.W125_H125:
                    return "_x1_25";
                case StiWpfScaleIconID.W150_H150:
                    return "_x1_5";
                case StiWpfScaleIconID.W175_H175:
                    return "_x1_75";
                case StiWpfScaleIconID.W200_H200:
                    return "_x2";
                case StiWpfScaleIconID.W225_H225:
                    return "_x2_25";
                case StiWpfScaleIconID.W250_H250:
                    return "_x2_5";
                case StiWpfScaleIconID.W275_H275:
                    return "_x2_75";
                case StiWpfScaleIconID.W300_H300:
                    return "_x3";
                case StiWpfScaleIconID.W325_H325:
                    return "_x3_25";
                case StiWpfScaleIconID.W350_H350:
                    return "_x3_5";
                case StiWpfScaleIconID.W375_H375:
                    return "_x3_75";
                case StiWpfScaleIconID.W400_H400:
                    return "_x4";
            }
            return "";
        }

        /// <summary>
        /// Gives the resource suffix for a size at the cached scale by the same rules as
        /// GetScaleID, so suffixes and IDs agree. For example, x250 gives _x2_5 for Normal, _x3_75
        /// for Small and _x5 for Large.
        /// </summary>
        private static string GetExtension(StiImageSize size)
        {
            switch (size)
            {
                case StiImageSize.Normal:
                    switch (currentScaleID)
                    {
                        case SystemScaleIconID.x100:
                            return "";

                        case SystemScaleIconID.x125:
                            return "_x1_25";

                        case SystemScaleIconID.x150:
                            return "_x1_5";

                        case SystemScaleIconID.x175:
                            return "_x1_75";

                        case SystemScaleIconID.x200:
                            return "_x2";

                        case SystemScaleIconID.x225:
                            return "_x2_25";

                        case SystemScaleIconID.x250:
                            return "_x2_5";

                        case SystemScaleIconID.x275:
                            return "_x2_75";

                        case SystemScaleIconID.x300:
                            return "_x3";

                        case SystemScaleIconID.x325:
                            return "_x3_25";

                        case SystemScaleIconID.x350:
                            return "_x3_5";

                        case SystemScaleIconID.x375:
                            return "_x3_75";

                        case SystemScaleIconID.x400:
                            return "_x4";
                    }
                    // An unlisted scale breaks out and ends with no suffix, the same as x100 at
                    // Normal size.
                    break;

                case StiImageSize.Small:
                    switch (currentScaleID)
                    {
                        case SystemScaleIconID.x100:
                            return "_x1_5";

                        case SystemScaleIconID.x125:
                            return "_x1_75";

                        case SystemScaleIconID.x150:
                            return "_x2_25";

                        case SystemScaleIconID.x175:
                            return "_x2_5";

                        case SystemScaleIconID.x200:
                            return "_x3";

                        case SystemScaleIconID.x225:
                            return "_x3_25";

                        case SystemScaleIconID.x250:
                            return "_x3_75";

                        case SystemScaleIconID.x275:
                            return "_x4";

                        case SystemScaleIconID.x300:
                            return "_x4_5";

                        case SystemScaleIconID.x325:
                            return "_x4_75";

                        case SystemScaleIconID.x350:
                            return "_x5_25";

                        case SystemScaleIconID.x375:
                            return "_x5_5";

                        case SystemScaleIconID.x400:
                            return "_x6";
                    }
                    break;

                case StiImageSize.Large:
                    switch (currentScaleID)
                    {
                        case SystemScaleIconID.x100:
                            return "_x2";

                        case SystemScaleIconID.x125:
                            return "_x2_5";

                        case SystemScaleIconID.x150:
                            return "_x3";

                        case SystemScaleIconID.x175:
                            return "_x3_5";

                        case SystemScaleIconID.x200:
                            return "_x4";

                        case SystemScaleIconID.x225:
                            return "_x4_5";

                        case SystemScaleIconID.x250:
                            return "_x5";

                        case SystemScaleIconID.x275:
                            return "_x5_5";

                        case SystemScaleIconID.x300:
                            return "_x6";

                        case SystemScaleIconID.x325:
                            return "_x6_5";

                        case SystemScaleIconID.x350:
                            return "_x7";

                        case SystemScaleIconID.x375:
                            return "_x7_5";

                        case SystemScaleIconID.x400:
                            return "_x8";
                    }
                    break;
            }
            return "";
        }

        /// <summary>
        /// Builds a pack URI to a PNG compiled into this assembly as a WPF resource, appending
        /// StiScaleUI.StepName read at call time rather than the cached scale. Image path A with
        /// step name S gives Images/AS.png under the component root.
        /// </summary>
        internal static BitmapImage GetBitmapImage(string imagePath)
        {
            var path = string.Format(PackRootPath, imagePath, StiScaleUI.StepName);
            // The URI must match an existing resource name exactly, since no lower-scale or
            // resized fallback is tried on this path.
            return new BitmapImage(new Uri(path, UriKind.RelativeOrAbsolute));
        }
        #endregion
    }
}
