using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Stimulsoft.Report.Dashboard.Helpers
{
    /// <summary>
    /// Remembers which recent files (file names or cloud keys) hold dashboards, so the recent lists
    /// show them with the dashboard icon. Kept between sessions in one JSON file in the user's
    /// local application data folder.
    /// </summary>
    public static class StiDashboardRecentHelper
    {
        #region Fields
        private static readonly object lockObject = new object();
        private static HashSet<string> keys;
        #endregion

        #region Properties
        private static string FilePath =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Stimulsoft", "DashboardRecentFiles.json");
        #endregion

        #region Methods
        private static HashSet<string> GetKeys()
        {
            if (keys != null)
                return keys;

            keys = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            try
            {
                if (File.Exists(FilePath))
                    keys.UnionWith(JsonConvert.DeserializeObject<List<string>>(File.ReadAllText(FilePath)) ?? new List<string>());
            }
            catch
            {
            }

            return keys;
        }

        /// <summary>
        /// Records whether the file of the key holds a dashboard; with save the list is stored.
        /// </summary>
        public static void Add(bool isDashboard, string key, bool save = false)
        {
            if (string.IsNullOrEmpty(key))
                return;

            lock (lockObject)
            {
                var changed = isDashboard ? GetKeys().Add(key) : GetKeys().Remove(key);
                if (!changed || !save)
                    return;

                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                    File.WriteAllText(FilePath, JsonConvert.SerializeObject(keys));
                }
                catch
                {
                }
            }
        }

        public static bool ContainsDbs(string key)
        {
            if (string.IsNullOrEmpty(key))
                return false;

            lock (lockObject)
            {
                return GetKeys().Contains(key);
            }
        }
        #endregion
    }
}
