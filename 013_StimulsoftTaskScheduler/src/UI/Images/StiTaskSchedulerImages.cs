/*
 * Loads embedded PNG icons for the scheduler UI, picks the variant that matches the display scale
 * and the UI theme, and wraps the bytes in a StiScaleImage. GetScaledResources is the single entry
 * point used by the nested Actions, Adorners, Export, Root and Types classes. It looks in a shared
 * cache first. On a miss it tries the exact scaled resource, then a padded lower-scale image
 * (GetImageX25 and IncreaseImage), and then the largest smaller resource, stretched
 * (FindMaxAvailableIcon). Results go into the static cache, which is emptied whenever the UI theme
 * changes.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Theme;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;

namespace Stimulsoft.TaskScheduler.UI.Images
{
    #region StiTaskSchedulerImages
    /// <summary>
    /// Every public accessor in the nested classes calls GetScaledResources, so the static fields
    /// below are shared by all icon lookups in the process.
    /// </summary>
    public static class StiTaskSchedulerImages
    {
        #region Fields
        /// <summary>
        /// Resource-name prefix used when no theme-specific variant is chosen; embedded resource
        /// names are this prefix, a dot, the image name, a scale suffix and ".png".
        /// </summary>
        private const string RootDefaultPath = "Stimulsoft.TaskScheduler.UI.Images";
        /// <summary>
        /// Prefix for icons chosen by the theme switch when a non-color icon set and a non-default
        /// appearance are active.
        /// </summary>
        private const string RootDarkPath = "Stimulsoft.TaskScheduler.UI.ImagesDark";
        /// <summary>
        /// Prefix for the alternate icon set; the Dark image theme maps to this root under the same
        /// conditions that map Auto to the dark root.
        /// </summary>
        private const string RootLightPath = "Stimulsoft.TaskScheduler.UI.ImagesLight";
        /// <summary>
        /// Cache keyed by image name plus "_" plus the size enum, so "Actions.Run_Default" and
        /// "Actions.Run_Large" are separate entries. Theme and dimensions are not part of the key.
        /// </summary>
        private static Dictionary<string, StiScaleImage> cacheResources = new Dictionary<string, StiScaleImage>();
        private static string currentExtension;
        /// <summary>
        /// Display scale factor captured once in the static constructor; the last-resort path in
        /// GetScaledResources multiplies logical sizes by it.
        /// </summary>
        private static double currentFactor;
        /// <summary>
        /// System scale step captured once at type initialization; GetScaleID and GetExtension read
        /// it to choose the resource suffix.
        /// </summary>
        private static SystemScaleIconID currentScaleID;
        private static Assembly assembly;
        #endregion

        #region Methods
        /// <summary>
        /// Runs once, before first use, so every lookup sees the scale as it was at that moment.
        /// The theme subscription lets a theme switch clear the cache, so later requests reload
        /// icons from the new theme root.
        /// </summary>
        static StiTaskSchedulerImages()
        {
            currentScaleID = StiScale.IconId;
            currentExtension = GetExtension(currentScaleID, StiWpfImageSize.Default);
            currentFactor = StiScale.Factor;
            assembly = typeof(StiTaskSchedulerImages).Assembly;

            StiUXTheme.ThemeChanged += StiUXTheme_ThemeChanged;
        }

        /// <summary>
        /// Maps the captured system scale to an image scale id. A Large request doubles the step:
        /// at Scale150 it yields Scale300, and Default yields Scale150. Unknown steps fall back to
        /// Scale100.
        /// </summary>
        private static StiWpfScaleIconID GetScaleID(StiWpfImageSize size)
        {
            switch (currentScaleID)
            {
                case SystemScaleIconID.Scale100: return size == StiWpfImageSize.Large ? StiWpfScaleIconID.Scale200 : StiWpfScaleIconID.Scale100;
                case SystemScaleIconID.Scale125: return size == StiWpfImageSize.Large ? StiWpfScaleIconID.Scale250 : StiWpfScaleIconID.Scale125;
                case SystemScaleIconID.Scale150: return size == StiWpfImageSize.Large ? StiWpfScaleIconID.Scale300 : StiWpfScaleIconID.Scale150;
                case SystemScaleIconID.Scale175: return size == StiWpfImageSize.Large ? StiWpfScaleIconID.Scale350 : StiWpfScaleIconID.Scale175;
                case SystemScaleIconID.Scale200: return size == StiWpfImageSize.Large ? StiWpfScaleIconID.Scale400 : StiWpfScaleIconID.Scale200;
                case SystemScaleIconID.Scale225: return size == StiWpfImageSize.Large ? StiWpfScaleIconID.Scale450 : StiWpfScaleIconID.Scale225;
                case SystemScaleIconID.Scale250: return size == StiWpfImageSize.Large ? StiWpfScaleIconID.Scale500 : StiWpfScaleIconID.Scale250;
                case SystemScaleIconID.Scale275: return size == StiWpfImageSize.Large ? StiWpfScaleIconID.Scale550 : StiWpfScaleIconID.Scale275;
                case SystemScaleIconID.Scale300: return size == StiWpfImageSize.Large ? StiWpfScaleIconID.Scale600 : StiWpfScaleIconID.Scale300;
                case SystemScaleIconID.Scale325: return size == StiWpfImageSize.Large ? StiWpfScaleIconID.Scale650 : StiWpfScaleIconID.Scale325;
                case SystemScaleIconID.Scale350: return size == StiWpfImageSize.Large ? StiWpfScaleIconID.Scale700 : StiWpfScaleIconID.Scale350;
                case SystemScaleIconID.Scale375: return size == StiWpfImageSize.Large ? StiWpfScaleIconID.Scale750 : StiWpfScaleIconID.Scale375;
                case SystemScaleIconID.Scale400: return size == StiWpfImageSize.Large ? StiWpfScaleIconID.Scale800 : StiWpfScaleIconID.Scale400;

                default: return StiWpfScaleIconID.Scale100;
            }
        }

        /// <summary>
        /// Builds the resource-name suffix for a scale step. A Large image asks for twice the
        /// factor, so Scale125 gives "_x2_5" for Large and "_x1_25" for Default. At Scale100
        /// Default, and for unknown steps, no suffix is appended, which selects the unsuffixed base
        /// resource.
        /// </summary>
        private static string GetExtension(SystemScaleIconID id, StiWpfImageSize size)
        {
            switch (id)
            {
                case SystemScaleIconID.Scale100: return size == StiWpfImageSize.Large ? "_x2" : "";
                case SystemScaleIconID.Scale125: return size == StiWpfImageSize.Large ? "_x2_5" : "_x1_25";
                case SystemScaleIconID.Scale150: return size == StiWpfImageSize.Large ? "_x3" : "_x1_5";
                case SystemScaleIconID.Scale175: return size == StiWpfImageSize.Large ? "_x3_5" : "_x1_75";
                case SystemScaleIconID.Scale200: return size == StiWpfImageSize.Large ? "_x4" : "_x2";
                case SystemScaleIconID.Scale225: return size == StiWpfImageSize.Large ? "_x4_5" : "_x2_25";
                case SystemScaleIconID.Scale250: return size == StiWpfImageSize.Large ? "_x5" : "_x2_5";
                case SystemScaleIconID.Scale275: return size == StiWpfImageSize.Large ? "_x5_5" : "_x2_75";
                case SystemScaleIconID.Scale300: return size == StiWpfImageSize.Large ? "_x6" : "_x3";
                case SystemScaleIconID.Scale325: return size == StiWpfImageSize.Large ? "_x6_5" : "_x3_25";
                case SystemScaleIconID.Scale350: return size == StiWpfImageSize.Large ? "_x7" : "_x3_5";
                case SystemScaleIconID.Scale375: return size == StiWpfImageSize.Large ? "_x7_5" : "_x3_75";
                case SystemScaleIconID.Scale400: return size == StiWpfImageSize.Large ? "_x8" : "_x4";
                default: return "";
            }
        }

        /// <summary>
        /// Suffix table for image scale ids, used by IncreaseImage to name the source resource. Ids
        /// not listed here, including those above Scale400, get no suffix.
        /// </summary>
        private static string GetScaleName(StiWpfScaleIconID id)
        {
            switch (id)
            {
                case StiWpfScaleIconID.Scale100: return "";
                case StiWpfScaleIconID.Scale125: return "_x1_25";
                case StiWpfScaleIconID.Scale150: return "_x1_5";
                case StiWpfScaleIconID.Scale175: return "_x1_75";
                case StiWpfScaleIconID.Scale200: return "_x2";
                case StiWpfScaleIconID.Scale225: return "_x2_25";
                case StiWpfScaleIconID.Scale250: return "_x2_5";
                case StiWpfScaleIconID.Scale275: return "_x2_75";
                case StiWpfScaleIconID.Scale300: return "_x3";
                case StiWpfScaleIconID.Scale325: return "_x3_25";
                case StiWpfScaleIconID.Scale350: return "_x3_5";
                case StiWpfScaleIconID.Scale375: return "_x3_75";
                case StiWpfScaleIconID.Scale400: return "_x4";
                default: return "";
            }
        }

        /// <summary>
        /// Increasing the size of the images by 1.25x. The destination image has a higher resolution and high-level antialiasing.
        /// </summary>
        private static StiScaleImage GetImageX25(string imageName, StiWpfImageSize size, int defaultWidth, int defaultHeight, StiWpfImageTheme theme)
        {
            // A quarter of the logical size, with integer division: 16 gives 4, and 18 also gives
            // 4. Each quarter-step canvas adds one or three of these units to a whole multiple of
            // the logical size.
            int wWidth  = defaultWidth / 4;
            int wHeight = defaultHeight / 4;
            // Only ids that have a case below produce an image. Any other id returns null, and
            // GetScaledResources then moves on to FindMaxAvailableIcon.
            var id = GetScaleID(size);
            switch (id)
            {
                // For a 16 px icon at 125%: the canvas is 20x20, and the Scale100 image is
                // centered as a 16x16 area, so it is offset by 2 px on each side.
                case StiWpfScaleIconID.Scale125:
                    return IncreaseImage(StiWpfScaleIconID.Scale100, imageName, defaultWidth + wWidth, defaultHeight + wHeight, defaultWidth, defaultHeight, defaultWidth, defaultHeight, theme);

                // For 16 px at 175%: the canvas is 16+12=28, and the Scale150 image area is
                // 16+8=24, giving a 2 px offset. The icon is padded, not enlarged.
                case StiWpfScaleIconID.Scale175:
                    return IncreaseImage(StiWpfScaleIconID.Scale150, imageName, defaultWidth + wWidth * 3, defaultHeight + wHeight * 3, defaultWidth + wWidth * 2, defaultHeight + wHeight * 2, defaultWidth, defaultHeight, theme);

                // For 16 px at 225%: a 36 px canvas around the 32 px Scale200 image.
                case StiWpfScaleIconID.Scale225:
                    return IncreaseImage(StiWpfScaleIconID.Scale200, imageName, defaultWidth * 2 + wWidth, defaultHeight * 2 + wHeight, defaultWidth * 2, defaultHeight * 2, defaultWidth, defaultHeight, theme);

                case StiWpfScaleIconID.Scale275:
                    return IncreaseImage(StiWpfScaleIconID.Scale250, imageName, defaultWidth * 2 + wWidth * 3, defaultHeight * 2 + wHeight * 3, defaultWidth * 2 + wWidth * 2, defaultHeight * 2 + wHeight * 2, defaultWidth, defaultHeight, theme);

                case StiWpfScaleIconID.Scale325:
                    return IncreaseImage(StiWpfScaleIconID.Scale300, imageName, defaultWidth * 3 + wWidth, defaultHeight * 3 + wHeight, defaultWidth * 3, defaultHeight * 3, defaultWidth, defaultHeight, theme);

                case StiWpfScaleIconID.Scale375:
                    return IncreaseImage(StiWpfScaleIconID.Scale350, imageName, defaultWidth * 3 + wWidth * 3, defaultHeight * 3 + wHeight * 3, defaultWidth * 3 + wWidth * 2, defaultHeight * 3 + wHeight * 2, defaultWidth, defaultHeight, theme);

                case StiWpfScaleIconID.Scale425:
                    return IncreaseImage(StiWpfScaleIconID.Scale400, imageName, defaultWidth * 4 + wWidth, defaultHeight * 4 + wHeight, defaultWidth * 4, defaultHeight * 4, defaultWidth, defaultHeight, theme);

                case StiWpfScaleIconID.Scale475:
                    return IncreaseImage(StiWpfScaleIconID.Scale450, imageName, defaultWidth * 4 + wWidth * 3, defaultHeight * 4 + wHeight * 3, defaultWidth * 4 + wWidth * 2, defaultHeight * 4 + wHeight * 2, defaultWidth, defaultHeight, theme);

                case StiWpfScaleIconID.Scale525:
                    return IncreaseImage(StiWpfScaleIconID.Scale500, imageName, defaultWidth * 5 + wWidth, defaultHeight * 5 + wHeight, defaultWidth * 5, defaultHeight * 5, defaultWidth, defaultHeight, theme);

                case StiWpfScaleIconID.Scale575:
                    return IncreaseImage(StiWpfScaleIconID.Scale550, imageName, defaultWidth * 5 + wWidth * 3, defaultHeight * 5 + wHeight * 3, defaultWidth * 5 + wWidth * 2, defaultHeight * 5 + wHeight * 2, defaultWidth, defaultHeight, theme);

                case StiWpfScaleIconID.Scale625:
                    return IncreaseImage(StiWpfScaleIconID.Scale600, imageName, defaultWidth * 6 + wWidth, defaultHeight * 6 + wHeight, defaultWidth * 6, defaultHeight * 6, defaultWidth, defaultHeight, theme);

                case StiWpfScaleIconID.Scale675:
                    return IncreaseImage(StiWpfScaleIconID.Scale650, imageName, defaultWidth * 6 + wWidth * 3, defaultHeight * 6 + wHeight * 3, defaultWidth * 6 + wWidth * 2, defaultHeight * 6 + wHeight * 2, defaultWidth, defaultHeight, theme);

                case StiWpfScaleIconID.Scale725:
                    return IncreaseImage(StiWpfScaleIconID.Scale700, imageName, defaultWidth * 7 + wWidth, defaultHeight * 7 + wHeight, defaultWidth * 7, defaultHeight * 7, defaultWidth, defaultHeight, theme);

                case StiWpfScaleIconID.Scale775:
                    return IncreaseImage(StiWpfScaleIconID.Scale750, imageName, defaultWidth * 7 + wWidth * 3, defaultHeight * 7 + wHeight * 3, defaultWidth * 7 + wWidth * 2, defaultHeight * 7 + wHeight * 2, defaultWidth, defaultHeight, theme);

                default:
                    return null;
            }
        }

        /// <summary>
        /// Loads the resource at baseScale, draws it unscaled onto a larger transparent canvas, and
        /// returns the result as a new PNG. imageWidth and imageHeight only set the centering
        /// offset; the drawn rectangle uses the loaded image's real pixel size. The returned
        /// StiScaleImage keeps the logical defaultWidth and defaultHeight, not the canvas size.
        /// Returns null when the resource does not exist.
        /// </summary>
        private static StiScaleImage IncreaseImage(StiWpfScaleIconID baseScale, string imageName, int canvasWidth, int canvasHeight, int imageWidth, int imageHeight, int defaultWidth, int defaultHeight, StiWpfImageTheme theme)
        {
            // Theme resolution, repeated in GetScaledResources and FindMaxAvailableIcon.
            // StiWpfImageTheme.Theme and any other value not listed keep the default root.
            string thm = RootDefaultPath;
            switch (theme)
            {
                case StiWpfImageTheme.Auto:
                    if (StiUXTheme.IconSet != StiUIIconSet.Color && StiUXTheme.Appearance != StiThemeAppearance.Default)
                        thm = RootDarkPath;
                    break;

                case StiWpfImageTheme.Dark:
                    if (StiUXTheme.IconSet != StiUIIconSet.Color && StiUXTheme.Appearance != StiThemeAppearance.Default)
                        thm = RootLightPath;
                    break;

                // For Light, the root follows the appearance whenever the icon set is not Color:
                // the dark root on a non-default appearance, otherwise the light root.
                case StiWpfImageTheme.Light:
                    if (StiUXTheme.IconSet != StiUIIconSet.Color)
                        thm = (StiUXTheme.Appearance != StiThemeAppearance.Default) ? RootDarkPath : RootLightPath;
                    break;
            }

            // For example, Actions.Run at baseScale Scale150 resolves to
            // "<root>.Actions.Run_x1_5.png".
            string path = thm + "." + imageName + GetScaleName(baseScale) + ".png";

            Stream stream = assembly.GetManifestResourceStream(path);

            // A missing variant is not an error; returning null lets the caller try its next
            // fallback.
            if (stream == null) return null;

            using (Image im = Image.FromStream(stream))
            {
                using (Bitmap bm = new Bitmap(canvasWidth, canvasHeight))
                {
                    // Copying the source DPI keeps GDI+ from rescaling the bitmap on draw because
                    // of a resolution mismatch.
                    bm.SetResolution(im.HorizontalResolution, im.VerticalResolution);

                    using (Graphics g = Graphics.FromImage(bm))
                    {
                        // SourceCopy writes the source's alpha directly instead of blending it
                        // over the canvas, so transparent pixels stay transparent.
                        // Nearest-neighbor sampling keeps pixel edges sharp.
                        g.CompositingMode = CompositingMode.SourceCopy;
                        g.CompositingQuality = CompositingQuality.HighQuality;
                        g.InterpolationMode = InterpolationMode.NearestNeighbor;
                        g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                        using (ImageAttributes attributes = new ImageAttributes())
                        {
                            // TileFlipXY keeps GDI+ from sampling outside the source bounds, which
                            // otherwise leaves a faint border along the edges of the drawn image.
                            attributes.SetWrapMode(WrapMode.TileFlipXY);

                            // Half of the extra canvas space on each side centers the image. Odd
                            // differences truncate, so a leftover pixel ends up on the right or
                            // bottom.
                            int left = (canvasWidth - imageWidth) / 2;
                            int top = (canvasHeight - imageHeight) / 2;

                            Rectangle rect = new Rectangle(left, top, im.Width, im.Height);
                            g.DrawImage(im, rect, 0, 0, im.Width, im.Height, GraphicsUnit.Pixel, attributes);
                        }
                    }

                    // The stream is not disposed here; it is handed to the returned StiScaleImage,
                    // which outlives this method.
                    MemoryStream stm = new MemoryStream();
                    bm.Save(stm, ImageFormat.Png);

                    return new StiScaleImage(imageName, defaultWidth, defaultHeight, stm);
                }
            }
        }

        /// <summary>
        /// Convenience overload for square icons; it passes the single size as both width and
        /// height.
        /// </summary>
        private static StiScaleImage GetScaledResources(string path, int defaultSize, bool addToCache = true, StiWpfImageSize size = StiWpfImageSize.Default, StiWpfImageTheme theme = StiWpfImageTheme.Theme) => GetScaledResources(path, defaultSize, defaultSize, addToCache, size, theme);

        /// <summary>
        /// Resolves one icon through three steps in order: the exact scaled resource, then a padded
        /// lower-scale image, then the largest smaller resource stretched to size. The first step
        /// that succeeds is cached, unless addToCache is false. Returns null if all three steps
        /// fail; null results are not cached, so the lookup is repeated on the next call.
        /// </summary>
        private static StiScaleImage GetScaledResources(string imageName, int defaultWidth, int defaultHeight, bool addToCache = true, StiWpfImageSize size = StiWpfImageSize.Default, StiWpfImageTheme theme = StiWpfImageTheme.Theme)
        {
            string keyCacheName = imageName + "_" + size.ToString();
            // A cache hit returns the earlier instance regardless of the theme or sizes passed
            // now. The same name and size therefore always yield the first result until
            // ThemeChanged clears the cache.
            if (cacheResources.TryGetValue(keyCacheName, out StiScaleImage scaleImage))
                return scaleImage;

            // The suffix is computed from the original size enum before the dimensions are
            // doubled. Large at Scale100 uses "_x2", the double-resolution file for the base icon.
            string ext = GetExtension(currentScaleID, size);
            if (size == StiWpfImageSize.Large)
            {
                // A Large icon has twice the logical size: a 16 request becomes 32x32, and every
                // fallback and the StiScaleImage use these doubled values.
                defaultWidth *= 2;
                defaultHeight *= 2;
            }

            string thm = RootDefaultPath;
            switch (theme)
            {
                case StiWpfImageTheme.Auto:
                    if (StiUXTheme.IconSet != StiUIIconSet.Color && StiUXTheme.Appearance != StiThemeAppearance.Default)
                        thm = RootDarkPath;

                    break;

                case StiWpfImageTheme.Dark:
                    if (StiUXTheme.IconSet != StiUIIconSet.Color && StiUXTheme.Appearance != StiThemeAppearance.Default)
                        thm = RootLightPath;

                    break;

                case StiWpfImageTheme.Light:
                    if (StiUXTheme.IconSet != StiUIIconSet.Color)
                        thm = (StiUXTheme.Appearance != StiThemeAppearance.Default) ? RootDarkPath : RootLightPath;

                    break;
            }

            // For example, Actions.Run, Default size, Scale150, default root gives
            // "Stimulsoft.TaskScheduler.UI.Images.Actions.Run_x1_5.png".
            string path = thm + "." + imageName + ext + ".png";
            Stream stream = assembly.GetManifestResourceStream(path);

            if (stream != null)
            {
                // The resource stream is passed as is; the image records the logical size, not the
                // pixel size of the file.
                scaleImage = new StiScaleImage(imageName, defaultWidth, defaultHeight, stream);
                if (addToCache)
                    cacheResources.Add(keyCacheName, scaleImage);

                return scaleImage;
            }

            // Second step: for quarter scale steps, pad the next lower half-step image.
            scaleImage = GetImageX25(imageName, size, defaultWidth, defaultHeight, theme);
            if (scaleImage != null)
            {
                if (addToCache)
                    cacheResources.Add(keyCacheName, scaleImage);

                return scaleImage;
            }

            // Last step: stretch the largest smaller resource. For 16 px Default at factor 2.5,
            // neither "_x2_5" nor the Scale250 padding case exists. FindMaxAvailableIcon then
            // returns "_x2" (32 px), which is drawn into 40x40.
            stream = FindMaxAvailableIcon(imageName, size, theme);
            if (stream != null)
            {
                // The cast truncates: 16 at factor 1.75 gives 28, and 18 at factor 1.25 gives 22
                // rather than 22.5.
                int neededWidth  = (int)(defaultWidth * currentFactor);
                int neededHeight = (int)(defaultHeight * currentFactor);

                Rectangle rect = new Rectangle(0, 0, neededWidth, neededHeight);

                using (Image im = Image.FromStream(stream))
                {
                    using (Bitmap bm = new Bitmap(neededWidth, neededHeight))
                    {
                        bm.SetResolution(im.HorizontalResolution, im.VerticalResolution);

                        using (Graphics g = Graphics.FromImage(bm))
                        {
                            g.CompositingMode = CompositingMode.SourceCopy;
                            g.CompositingQuality = CompositingQuality.HighQuality;
                            // Nearest-neighbor stretching duplicates pixels instead of smoothing
                            // them, so non-integer ratios such as 32 to 40 repeat some rows and
                            // columns unevenly.
                            g.InterpolationMode = InterpolationMode.NearestNeighbor;
                            g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                            using (ImageAttributes attributes = new ImageAttributes())
                            {
                                attributes.SetWrapMode(WrapMode.TileFlipXY);
                                // Unlike IncreaseImage, the destination is the full canvas, so the
                                // source is stretched to the needed size instead of being
                                // centered.
                                g.DrawImage(im, rect, 0, 0, im.Width, im.Height, GraphicsUnit.Pixel, attributes);
                            }
                        }

                        MemoryStream stm = new MemoryStream();
                        bm.Save(stm, ImageFormat.Png);

                        // The in-memory PNG stream passes to the StiScaleImage, labeled with the
                        // logical size.
                        scaleImage = new StiScaleImage(imageName, defaultWidth, defaultHeight, stm);
                        if (addToCache)
                            cacheResources.Add(keyCacheName, scaleImage);

                        return scaleImage;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the one with the higher resolution
        /// </summary>
        private static Stream FindMaxAvailableIcon(string imageName, StiWpfImageSize size, StiWpfImageTheme theme)
        {
            // The live StiScale.Factor is read here, not the snapshot in currentFactor. A Large
            // request doubles it, so Large at 2.5 becomes 5.
            var curFactor = (size == StiWpfImageSize.Default)
                ? StiScale.Factor
                : StiScale.Factor * 2;

            // Same theme-root choice as IncreaseImage and GetScaledResources, so the fallback
            // reads from the same folder as the exact lookup.
            string thm = RootDefaultPath;
            switch (theme)
            {
                case StiWpfImageTheme.Auto:
                    if (StiUXTheme.IconSet != StiUIIconSet.Color && StiUXTheme.Appearance != StiThemeAppearance.Default)
                        thm = RootDarkPath;

                    break;

                case StiWpfImageTheme.Dark:
                    if (StiUXTheme.IconSet != StiUIIconSet.Color && StiUXTheme.Appearance != StiThemeAppearance.Default)
                        thm = RootLightPath;

                    break;

                case StiWpfImageTheme.Light:
                    if (StiUXTheme.IconSet != StiUIIconSet.Color)
                        thm = (StiUXTheme.Appearance != StiThemeAppearance.Default) ? RootDarkPath : RootLightPath;

                    break;
            }

            // The comparisons are strict, so a file is tried only when the factor is above its
            // multiplier. At factor 5, "_x4" is tried first and "_x5" never is.
            if (curFactor > 8)
            {
                var path = thm + "." + imageName + "_x8.png";
                var stm  = assembly.GetManifestResourceStream(path);
                if (stm != null)
                    return stm;
            }

            if (curFactor > 7)
            {
                var path = thm + "." + imageName + "_x7.png";
                var stm  = assembly.GetManifestResourceStream(path);
                if (stm != null)
                    return stm;
            }

            if (curFactor > 6)
            {
                var path = thm + "." + imageName + "_x6.png";
                var stm  = assembly.GetManifestResourceStream(path);
                if (stm != null)
                    return stm;
            }

            if (curFactor > 5)
            {
                var path = thm + "." + imageName + "_x5.png";
                var stm  = assembly.GetManifestResourceStream(path);
                if (stm != null)
                    return stm;
            }

            if (curFactor > 4)
            {
                var path = thm + "." + imageName + "_x4.png";
                var stm  = assembly.GetManifestResourceStream(path);
                if (stm != null)
                    return stm;
            }

            if (curFactor > 3)
            {
                var path = thm + "." + imageName + "_x3.png";
                var stm  = assembly.GetManifestResourceStream(path);
                if (stm != null)
                    return stm;
            }

            // For a factor above 2, the search stops after "_x2" and the base file is not tried;
            // if none of the suffixed files exist, the result is null.
            if (curFactor > 2)
            {
                var path = thm + "." + imageName + "_x2.png";
                var stm  = assembly.GetManifestResourceStream(path);
                if (stm != null)
                    return stm;
            }
            else
            {
                // Reached only for factors up to 2, including exactly 2; only the unsuffixed base
                // file is tried here.
                var path = thm + "." + imageName + ".png";
                var stm  = assembly.GetManifestResourceStream(path);
                if (stm != null)
                    return stm;
            }

            return null;
        }

        #endregion

        #region Methods.Events
        /// <summary>
        /// Clearing the cache makes the next request of each icon re-run the theme switch and load
        /// from the newly matching root. Snapshots of the scale are not refreshed here.
        /// </summary>
        private static void StiUXTheme_ThemeChanged(object sender, EventArgs e)
        {
            cacheResources.Clear();
        }
        #endregion

        #region Classes

        #region Actions
        /// <summary>
        /// Toolbar and action icons. Most are 16 px logical squares; BigOpen and Folder are 32 px.
        /// All use the default theme root and size.
        /// </summary>
        public static class Actions
        {
            #region Methods
            public static StiScaleImage ActionReport() => GetScaledResources("Actions.ActionReport", 16);
            public static StiScaleImage ActionSendMail() => GetScaledResources("Actions.ActionSendMail", 16);
            public static StiScaleImage BigOpen() => GetScaledResources("Actions.BigOpen", 32);
            public static StiScaleImage EditData() => GetScaledResources("Actions.EditData", 16);
            public static StiScaleImage Edit() => GetScaledResources("Actions.Edit", 16);
            public static StiScaleImage Expression() => GetScaledResources("Actions.Expression", 16);
            public static StiScaleImage Folder() => GetScaledResources("Actions.Folder", 32);
            public static StiScaleImage Logs() => GetScaledResources("Actions.Logs", 16);
            public static StiScaleImage New() => GetScaledResources("Actions.New", 16);
            public static StiScaleImage Run() => GetScaledResources("Actions.Run", 16);
            public static StiScaleImage OpenWndScheduler() => GetScaledResources("Actions.OpenWndScheduler", 16);
            #endregion
        }
        #endregion

        #region Adorners
        public static class Adorners
        {
            #region Methods
            /// <summary>
            /// The only non-square icon: 16 wide, 8 high.
            /// </summary>
            public static StiScaleImage MoveLeft() => GetScaledResources("Adorners.MoveLeft", 16, 8);
            #endregion
        }
        #endregion

        #region Export
        [StiScaleFolderDetails(16)]
        public static class Export
        {
            #region Methods
            /// <summary>
            /// The name is supplied by the caller, so any embedded "Export.*" icon can be loaded.
            /// An unknown name yields null after all fallbacks fail.
            /// </summary>
            public static StiScaleImage GetByName(string name) => GetScaledResources("Export." + name, 16);
            #endregion
        }
        #endregion

        #region Root
        public static class Root
        {
            #region Methods
            /// <summary>
            /// Both branches end at a 32 px logical size. With a non-color icon set on a
            /// non-default appearance, the 16 px Large variant is taken from the light root,
            /// because Dark maps to RootLightPath. Otherwise the 32 px Default file comes from the
            /// default root. The two branches use different cache keys, so both can be cached at
            /// once.
            /// </summary>
            public static StiScaleImage New() => (StiUXTheme.IconSet != StiUIIconSet.Color && StiUXTheme.Appearance != StiThemeAppearance.Default)
                ? GetScaledResources("Root.New", 16, size: StiWpfImageSize.Large, theme: StiWpfImageTheme.Dark)
                : GetScaledResources("Root.New", 32, theme: StiWpfImageTheme.Dark);

            /// <summary>
            /// Tab icons at 32 px, using the default root.
            /// </summary>
            public static StiScaleImage TabActions() => GetScaledResources("Root.TabActions", 32);
            public static StiScaleImage TabSettings() => GetScaledResources("Root.TabSettings", 32);
            #endregion
        }
        #endregion

        #region Types
        public static class Types
        {
            #region Methods
            /// <summary>
            /// Same branch pattern as Root.New: doubled 16 px art from the light root for non-color
            /// sets on a non-default appearance, otherwise native 32 px art from the default root.
            /// </summary>
            public static StiScaleImage Daily() => (StiUXTheme.IconSet != StiUIIconSet.Color && StiUXTheme.Appearance != StiThemeAppearance.Default)
                ? GetScaledResources("Types.Daily", 16, size: StiWpfImageSize.Large, theme: StiWpfImageTheme.Dark)
                : GetScaledResources("Types.Daily", 32, theme: StiWpfImageTheme.Dark);

            public static StiScaleImage Hourly() => (StiUXTheme.IconSet != StiUIIconSet.Color && StiUXTheme.Appearance != StiThemeAppearance.Default)
                ? GetScaledResources("Types.Hourly", 16, size: StiWpfImageSize.Large, theme: StiWpfImageTheme.Dark)
                : GetScaledResources("Types.Hourly", 32, theme: StiWpfImageTheme.Dark);

            public static StiScaleImage Monthly() => (StiUXTheme.IconSet != StiUIIconSet.Color && StiUXTheme.Appearance != StiThemeAppearance.Default)
                ? GetScaledResources("Types.Monthly", 16, size: StiWpfImageSize.Large, theme: StiWpfImageTheme.Dark)
                : GetScaledResources("Types.Monthly", 32, theme: StiWpfImageTheme.Dark);

            public static StiScaleImage Once() => (StiUXTheme.IconSet != StiUIIconSet.Color && StiUXTheme.Appearance != StiThemeAppearance.Default)
                ? GetScaledResources("Types.Once", 16, size: StiWpfImageSize.Large, theme: StiWpfImageTheme.Dark)
                : GetScaledResources("Types.Once", 32, theme: StiWpfImageTheme.Dark);

            public static StiScaleImage Weekly() => (StiUXTheme.IconSet != StiUIIconSet.Color && StiUXTheme.Appearance != StiThemeAppearance.Default)
                ? GetScaledResources("Types.Weekly", 16, size: StiWpfImageSize.Large, theme: StiWpfImageTheme.Dark)
                : GetScaledResources("Types.Weekly", 32, theme: StiWpfImageTheme.Dark);
            #endregion
        }
        #endregion

        #endregion
    }
    #endregion
}
