/*
 * Loads images embedded in this assembly, trying a dark or light theme folder first and a
 * theme-neutral folder second. Results are kept in a static cache keyed by themed path and size. A
 * cached image that has since been disposed is reloaded. The nested classes are shortcuts that
 * name single images and pass on the size and caching options.
 */
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    public static class StiControlImages
    {
        private const string RootPath = "Stimulsoft.Controls.SystemImages";

        /// <summary>
        /// Keys are the themed path plus the size name, so each theme caches its own entry even
        /// when both resolve to the same neutral image. A null result is stored but reads back as a
        /// miss, so a missing image is searched for again on each call.
        /// </summary>
        private static Hashtable mainCache = new Hashtable();

        public static Image GetImage(string path, StiImageSize size = StiImageSize.Size16, bool allowCache = true, StiErrorProcessing throwError = default(StiErrorProcessing), StiControlTheme? controlTheme = null)
        {
            // A null theme follows StiUX.IsDark at the time of the call.
            if (controlTheme == null)
                controlTheme = StiUX.IsDark ? StiControlTheme.Dark : StiControlTheme.Light;

            var coreImagePath = $"Stimulsoft.Controls.SystemImages.{path}";
            // For path Warning on the dark theme this gives
            // Stimulsoft.Controls.SystemImagesDark.Warning, and the cache key appends Size16.
            var imagePath = controlTheme == StiControlTheme.Dark ?
                $"Stimulsoft.Controls.SystemImagesDark.{path}" :
                $"Stimulsoft.Controls.SystemImagesLight.{path}";

            var image =
                allowCache ?
                mainCache[$"{imagePath}{size}"] as Bitmap :
                null;

            // Every caller gets the same cached instance, so if one caller disposes it, the cache
            // would otherwise hold a dead image. IsDisposedImage detects that case and forces a
            // reload.
            if (image != null && !IsDisposedImage(image))
                return image;

            Assembly thisAssembly = typeof(StiControlImages).Assembly;
            // The themed lookup returns null instead of failing; only the neutral fallback uses
            // the caller's throwError setting.
            Image im = StiScaledImagesHelper.GetImage(thisAssembly, imagePath, size, StiErrorProcessing.ReturnsNull);
            if (im == null)
                im = StiScaledImagesHelper.GetImage(thisAssembly, coreImagePath, size, throwError);

            // When allowCache is false, the existing cache entry is neither read nor replaced.
            if (allowCache)
                mainCache[$"{imagePath}{size}"] = im;

            return im;
        }

        private static bool IsDisposedImage(Image image)
        {
            try
            {
                // An exception while reading these properties, a DontCare pixel format, or a zero
                // width all count as a disposed image.
                if (image.PixelFormat == PixelFormat.DontCare)
                    return true;

                return image.Width == 0;
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// Each shortcut forwards its image name to GetImage with the caller's size and caching
        /// choice, plus the default error handling and theme.
        /// </summary>
        public static class NotificationsBig
        {
            public static Image Expired(StiImageSize size = StiImageSize.Size16, bool allowCache = true)
            {
                return StiControlImages.GetImage("Expired", size, allowCache);
            }

            public static Image Locked(StiImageSize size = StiImageSize.Size16, bool allowCache = true)
            {
                return StiControlImages.GetImage("Locked", size, allowCache);
            }
        }

        public static class SystemParts
        {
            public static Image ColorPickerCustomColors(StiImageSize size = StiImageSize.Size16, bool allowCache = true)
            {
                return StiControlImages.GetImage("ColorPickerCustomColors", size, allowCache);
            }

            public static Image Error(StiImageSize size = StiImageSize.Size16, bool allowCache = true)
            {
                return StiControlImages.GetImage("Error", size, allowCache);
            }

            public static Image Information(StiImageSize size = StiImageSize.Size16, bool allowCache = true)
            {
                return StiControlImages.GetImage("Information", size, allowCache);
            }

            public static Image Question(StiImageSize size = StiImageSize.Size16, bool allowCache = true)
            {
                return StiControlImages.GetImage("Question", size, allowCache);
            }

            public static Image Warning(StiImageSize size = StiImageSize.Size16, bool allowCache = true)
            {
                return StiControlImages.GetImage("Warning", size, allowCache);
            }

            public static Image Refresh(StiImageSize size = StiImageSize.Size16, bool allowCache = true)
            {
                return StiControlImages.GetImage("Refresh", size, allowCache);
            }

            public static Image NewRecord(StiImageSize size = StiImageSize.Size16, bool allowCache = true)
            {
                return StiControlImages.GetImage("NewRecord", size, allowCache);
            }

            public static Image Remove(StiImageSize size = StiImageSize.Size16, bool allowCache = true)
            {
                return StiControlImages.GetImage("Remove", size, allowCache);
            }

            public static Image InsertRowAbove(StiImageSize size = StiImageSize.Size16, bool allowCache = true)
            {
                return StiControlImages.GetImage("InsertRowAbove", size, allowCache);
            }

            public static Image InsertRowBelow(StiImageSize size = StiImageSize.Size16, bool allowCache = true)
            {
                return StiControlImages.GetImage("InsertRowBelow", size, allowCache);
            }

            public static Image MoveUp(StiImageSize size = StiImageSize.Size16, bool allowCache = true)
            {
                return StiControlImages.GetImage("MoveUp", size, allowCache);
            }

            public static Image MoveDown(StiImageSize size = StiImageSize.Size16, bool allowCache = true)
            {
                return StiControlImages.GetImage("MoveDown", size, allowCache);
            }

            public static Image DeleteRow(StiImageSize size = StiImageSize.Size16, bool allowCache = true)
            {
                return StiControlImages.GetImage("DeleteRow", size, allowCache);
            }
        }
    }
}
