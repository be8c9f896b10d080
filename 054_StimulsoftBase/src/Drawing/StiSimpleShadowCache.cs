using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Process-wide store of the GDI shadow bitmaps of the dashboard elements, keyed by the app key
    /// and the shadow's parameters; all access goes through lockObject.
    /// </summary>
    public static class StiSimpleShadowCache
    {
        private static object lockObject = new object();

        private static Dictionary<string, Bitmap> cache = new Dictionary<string, Bitmap>();

        #region Methods
        private static string GetCacheKey(IStiApp app, StiSimpleShadow shadow, StiCornerRadius cornerRadius,
            StiBorderSides borderSide, bool isCircle, Size size, float scale)
        {
            if (app != null)
                app.SetKey(StiKeyHelper.GetOrGeneratedKey(app.GetKey()));

            var appKey = app?.GetKey() ?? string.Empty;

            var elementKey = 0;
            if (shadow != null)
            {
                elementKey = elementKey * 397 ^ shadow.Color.ToArgb();
                elementKey = elementKey * 397 ^ shadow.Location.GetHashCode();
                elementKey = elementKey * 397 ^ shadow.Size;
            }
            if (cornerRadius != null)
            {
                elementKey = elementKey * 397 ^ cornerRadius.TopLeft.GetHashCode();
                elementKey = elementKey * 397 ^ cornerRadius.TopRight.GetHashCode();
                elementKey = elementKey * 397 ^ cornerRadius.BottomRight.GetHashCode();
                elementKey = elementKey * 397 ^ cornerRadius.BottomLeft.GetHashCode();
            }
            elementKey = elementKey * 397 ^ borderSide.GetHashCode();
            elementKey = elementKey * 397 ^ isCircle.GetHashCode();
            elementKey = elementKey * 397 ^ size.Width;
            elementKey = elementKey * 397 ^ size.Height;
            elementKey = elementKey * 397 ^ scale.GetHashCode();

            return $"{appKey}.{elementKey}";
        }

        /// <summary>
        /// The stored bitmap, or null, when none is stored, so that the caller draws and adds it.
        /// </summary>
        public static Bitmap GetFromCache(IStiApp app, StiSimpleShadow shadow, StiCornerRadius cornerRadius,
            StiBorderSides borderSide, bool isCircle, Size size, float scale)
        {
            lock (lockObject)
            {
                var key = GetCacheKey(app, shadow, cornerRadius, borderSide, isCircle, size, scale);
                return cache.TryGetValue(key, out var bitmap) ? bitmap : null;
            }
        }

        public static void AddToCache(IStiApp app, StiSimpleShadow shadow, Bitmap shadowBitmap, StiCornerRadius cornerRadius,
            StiBorderSides borderSide, bool isCircle, Size size, float scale)
        {
            if (shadow == null || shadowBitmap == null)
                return;

            lock (lockObject)
            {
                var key = GetCacheKey(app, shadow, cornerRadius, borderSide, isCircle, size, scale);
                cache[key] = shadowBitmap;
            }
        }
        #endregion
    }
}
