/*
 * Caches rendered shadow bitmaps under string keys that combine the application key with a hash of
 * the shadow parameters, so a shadow with identical inputs can be reused instead of rendered
 * again. Every read, write and removal runs under one lock object. Clean removes the entries whose
 * key starts with a given app key, or every entry when passed null.
 */
using System;
using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System.Linq;
using System.Windows.Media.Imaging;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Helpers
{
    internal static class StiWpfSimpleShadowCache
    {
        private static object lockObject = new object();

        private static Dictionary<string, BitmapSource> cache = new Dictionary<string, BitmapSource>();

        #region Methods (Static)

        /// <summary>
        /// The key has the form "appKey.hash". Each input is folded in as (hash * 397) ^ value, and
        /// int arithmetic wraps in the default unchecked context. A null shadow or null corner
        /// radius is skipped, not hashed, and a null app gives an empty prefix.
        /// </summary>
        private static string GetCacheKey(IStiApp app,
            StiSimpleShadow shadow,
            StiCornerRadius cornerRadius,
            StiBorderSides borderSide,
            bool isCircle,
            System.Drawing.Size size,
            float scale)
        {
            if (app != null)
            {
                // Side effect: the app's key is replaced by StiKeyHelper.GetOrGeneratedKey of its
                // current key before it is read below.
                app.SetKey(StiKeyHelper.GetOrGeneratedKey(app.GetKey()));
            }

            var appKey = app?.GetKey() ?? string.Empty;

            var elementKey = 0;
            if (shadow != null)
                elementKey = elementKey * 397 ^ shadow.GetUniqueCode();
            if (cornerRadius != null)
                elementKey = elementKey * 397 ^ cornerRadius.GetUniqueCode();
            elementKey = elementKey * 397 ^ borderSide.GetHashCode();
            elementKey = elementKey * 397 ^ isCircle.GetHashCode();
            elementKey = elementKey * 397 ^ size.Width.GetHashCode();
            elementKey = elementKey * 397 ^ size.Height.GetHashCode();
            elementKey = elementKey * 397 ^ scale.GetHashCode();

            return $"{appKey}.{elementKey}";
        }

        public static BitmapSource GetFromCache(IStiApp app,
            StiSimpleShadow shadow,
            StiCornerRadius cornerRadius,
            StiBorderSides borderSide,
            bool isCircle,
            System.Drawing.Size size,
            float scale)
        {
            lock (lockObject)
            {
                var key = GetCacheKey(app, shadow, cornerRadius, borderSide, isCircle, size, scale);

                // A miss returns null, so callers must render the shadow themselves.
                return cache.ContainsKey(key) ? cache[key] : null;
            }
        }

        public static void AddToCache(IStiApp app,
            StiSimpleShadow shadow,
            BitmapSource shadowBitmap,
            StiCornerRadius cornerRadius,
            StiBorderSides borderSide,
            bool isCircle,
            System.Drawing.Size size,
            float scale)
        {
            // A null shadow or bitmap is not stored. An existing key is overwritten, not
            // duplicated.
            if (shadow == null || shadowBitmap == null)
                return;

            lock (lockObject)
            {
                var key = GetCacheKey(app, shadow, cornerRadius, borderSide, isCircle, size, scale);
                cache[key] = shadowBitmap;
            }
        }

        public static void Clean(string appKey)
        {
            lock (lockObject)
            {
                // Matches by prefix, so an app key that is a prefix of another app's key removes
                // that app's entries too.
                var keys = appKey != null ? cache.Keys.Where(k => k.StartsWith(appKey)) : cache.Keys;

                // ToList takes a snapshot first, because removing entries while enumerating the
                // dictionary's Keys would throw InvalidOperationException.
                keys.ToList().ForEach(k =>
                {
                    cache.Remove(k);
                });
            }
        }

        #endregion
    }
}
