/*
 * Caches image bytes fetched from hyperlinks under a key made of the app key and the hyperlink, so
 * Get downloads a link only while no entry exists for it. A failed fetch is stored as an empty
 * array, and Get turns that marker back into null. Every method locks the one lockObject; the
 * nested locks in Get's helpers re-enter the monitor the thread already holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Dashboard.Helpers
{
    internal static class StiDashboardImageHyperlinkCache
    {
        #region Variables
        private static object lockObject = new object();
        private static Dictionary<string, byte[]> cache = new Dictionary<string, byte[]>();
        #endregion

        #region Methods
        internal static byte[] Get(string hyperlink, IStiApp app)
        {
            // This locks on lockObject, the same object the helpers below lock on.
            lock (lockObject)
            {
                var imageKey = GetCacheKey(hyperlink, app);
                var imageBytes = cache.ContainsKey(imageKey) ? GetFromCache(hyperlink, app) : null;

                if (imageBytes == null)
                {
                    // The app is passed as a StiReport, which is null when the app is not a
                    // report.
                    imageBytes = Stimulsoft.Report.Helpers.StiHyperlinkProcessor.TryGetBytes(app as StiReport, hyperlink, true, true);
                    if (imageBytes == null)
                        imageBytes = new byte[0];

                    AddToCache(hyperlink, imageBytes, app);

                    // On the first fetch a failure returns null, as on later calls.
                    return imageBytes.Length == 0 ? null : imageBytes;
                }
                else
                {
                    if (imageBytes.Length == 0) 
                        return null;
                    
                    return imageBytes;
                }
            }
        }

        private static string GetCacheKey(string hyperlink, IStiApp app)
        {
            // The key is stored back on the app before it is read, so later calls for the same app
            // read the same key.
            if (app != null)
                app.SetKey(app.GetKey().GetOrGeneratedKey());

            var key = app?.GetKey() ?? string.Empty;

            // Blank links share the suffix ".0"; app key "K" with link "a.png" gives "K.a.png".
            return string.IsNullOrWhiteSpace(hyperlink) ? key + ".0" : key + "." + hyperlink;
        }

        private static byte[] GetFromCache(string hyperlink, IStiApp app)
        {
            lock (lockObject)
            {
                string imageKey = GetCacheKey(hyperlink, app);
                return cache.ContainsKey(imageKey) ? cache[imageKey] : null;
            }
        }

        internal static void AddToCache(string hyperlink, byte[] bytes, IStiApp app)
        {
            lock (lockObject)
            {
                string imageKey = GetCacheKey(hyperlink, app);
                // Null bytes are stored as the empty failure marker.
                if (bytes == null) bytes = new byte[0];

                cache[imageKey] = bytes;
            }
        }

        internal static void DeleteFromCache(string hyperlink, IStiApp app)
        {
            lock (lockObject)
            {
                string imageKey = GetCacheKey(hyperlink, app);
                if (cache.ContainsKey(imageKey))
                {
                    cache.Remove(imageKey);
                }
            }
        }

        internal static void Clean(string appKey)
        {
            lock (lockObject)
            {
                // A null app key empties the whole cache.
                if (appKey == null)
                {
                    cache.Clear();
                    return;
                }

                // Removes every key that starts with appKey; the keys are copied first because the
                // dictionary cannot change while it is enumerated.
                cache.Keys.Where(k => k.StartsWith(appKey)).ToList().ForEach(k => cache.Remove(k));
            }
        }
        #endregion
    }
}
