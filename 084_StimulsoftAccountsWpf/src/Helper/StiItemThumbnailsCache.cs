/*
 * Stores thumbnails as byte files in a cache folder and reads them back. File names are built from
 * a key and a state key. The cache path is rebuilt on each call: it sits under the local
 * application data folder when full trust is on, and is relative to the working directory
 * otherwise.
 */
using System;
using System.IO;
using Stimulsoft.Report;

namespace Stimulsoft.Accounts.Wpf.Helper
{
    internal sealed class StiItemThumbnailsCache
    {
        /// <summary>
        /// Returns the cache folder path but only creates its parent folder; SaveThumbnail creates
        /// the cache folder itself.
        /// </summary>
        private static string GetThumbnailFolder()
        {
            var path = "Stimulsoft" + Path.DirectorySeparatorChar + "Cache";

            try
            {
                // Without full trust, the path stays relative and no folder is created.
                if (StiOptions.Engine.FullTrust)
                {
                    var localApplicationData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    // An empty result from GetFolderPath leaves the path relative instead of
                    // rooting it at the drive.
                    if (localApplicationData.Length > 0)
                        path = Path.Combine(localApplicationData, path);
                }

                // This is the parent of the cache folder, not the cache folder.
                var folderPath = Path.GetDirectoryName(path);
                if (StiOptions.Engine.FullTrust && !string.IsNullOrWhiteSpace(folderPath) && !Directory.Exists(folderPath))
                    Directory.CreateDirectory(folderPath);
            }
            catch
            {
                // Any failure above falls back to the relative path, so callers always get a path
                // back.
                try
                {
                    path = "Stimulsoft" + Path.DirectorySeparatorChar + "Cache";
                    var dir = "Stimulsoft";
                    if (StiOptions.Engine.FullTrust && !Directory.Exists(dir))
                        Directory.CreateDirectory(dir);
                }
                catch { }
            }

            return path;
        }

        /// <summary>
        /// Returns null when no file exists for this pair, so callers can tell a cache miss apart
        /// from stored data; for example, key "a1" and state "v2" read "a1-v2.thumb".
        /// </summary>
        internal static byte[] LoadThumbnail(string key, string stateKey)
        {
            var fileResourceStorage = key + "-" + stateKey + ".thumb";
            var folderStorage = GetThumbnailFolder();
            var path = Path.Combine(folderStorage, fileResourceStorage);

            if (!File.Exists(path))
                return null;

            var bytes = File.ReadAllBytes(path);

            return bytes;
        }

        internal static void SaveThumbnail(byte[] content, string key, string stateKey)
        {
            var fileResourceStorage = key + "-" + stateKey + ".thumb";
            var folderStorage = GetThumbnailFolder();
            var path = Path.Combine(folderStorage, fileResourceStorage);

            // The cache folder may not exist yet, because GetThumbnailFolder only prepares its
            // parent.
            if (!Directory.Exists(folderStorage))
                Directory.CreateDirectory(folderStorage);

            File.WriteAllBytes(path, content);
        }
    }
}
