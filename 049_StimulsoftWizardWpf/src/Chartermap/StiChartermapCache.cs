/*
 * Keeps a list of distinct strings for each key and persists the whole map as indented JSON. Load
 * replaces the map with the file's contents, Save writes the map back, and Add appends a value and
 * can save at once. Every load and save resolves the file path again through GetSettingsPath. Read
 * and write errors are swallowed, so a failed load leaves an empty map and a failed save leaves
 * the file as it was.
 */
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Report;
using System;
using System.Collections.Generic;
using System.IO;

namespace Stimulsoft.Wizard.Wpf.Chartermap
{
    internal sealed class StiChartermapCache
    {
        #region Properties
        public Dictionary<string, List<string>> Cache { get; set; } = new Dictionary<string, List<string>>();
        #endregion

        #region Methods
        /// <summary>
        /// Under full trust, the relative path is rooted in the local application data folder and
        /// its directory is created. Otherwise the relative path is kept and resolves against the
        /// current directory. If anything throws, the relative Stimulsoft folder is tried, and
        /// after a second failure a bare file name is used.
        /// </summary>
        private static string GetSettingsPath()
        {
            string path = $"Stimulsoft{Path.DirectorySeparatorChar}ChartermapCache.json";

            try
            {
                if (StiOptions.Engine.FullTrust)
                {
                    string localAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    if (localAppDataPath.Length > 0)
                        path = Path.Combine(localAppDataPath, path);
                }

                string directory = Path.GetDirectoryName(path);
                if (StiOptions.Engine.FullTrust && !string.IsNullOrWhiteSpace(directory) && !Directory.Exists(directory))
                    Directory.CreateDirectory(directory);
            }
            catch
            {
                try
                {
                    path = $"Stimulsoft{Path.DirectorySeparatorChar}ChartermapCache.json";
                    string directoryPath = @"Stimulsoft";
                    if (StiOptions.Engine.FullTrust && !Directory.Exists(directoryPath)) Directory.CreateDirectory(directoryPath);
                }
                catch
                {
                    path = @"ChartermapCache.json";
                }
            }

            return path;
        }

        public void Load()
        {
            // Clearing first means a missing or unreadable file yields an empty map instead of
            // stale entries.
            Cache.Clear();
            try
            {
                string path = GetSettingsPath();
                if (File.Exists(path))
                {
                    string json = File.ReadAllText(path);
                    Cache = JsonConvert.DeserializeObject<Dictionary<string, List<string>>>(json);
                }
            }
            catch
            {
            }
            // Deserializing a JSON null literal returns null, and this guard keeps Cache non-null
            // so Add can use it.
            if (Cache == null)
                Cache = new Dictionary<string, List<string>>();
        }

        public void Save()
        {
            try
            {
                string path = GetSettingsPath();
                string directory = Path.GetDirectoryName(path);
                // The folder is created here as well, because GetSettingsPath creates it only
                // under full trust.
                if (!Directory.Exists(directory))
                    Directory.CreateDirectory(directory);

                string json = JsonConvert.SerializeObject(Cache, Formatting.Indented);
                StiFileUtils.ProcessReadOnly(path);
                File.WriteAllText(path, json);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Null or empty values are ignored, and a value already listed under the key is not added
        /// again. A save runs only when the list grew: calling Add("Arial", "x", true) twice writes
        /// the file once.
        /// </summary>
        public void Add(string key, string value, bool autoSave = false)
        {
            if (string.IsNullOrEmpty(value))
                return;

            if (!Cache.TryGetValue(key, out var list))
            {
                list = new List<string>();
                Cache.Add(key, list);
            }

            if (!list.Contains(value))
            {
                list.Add(value);
                if (autoSave)
                    Save();
            }
        }
        #endregion
    }
}
