/*
 * Writes a scheduler run's log as an indented JSON file whose path is fixed at construction from a
 * key and the current time. GetSettingsPath places it under the local application data folder when
 * full trust is on, creating directories as needed. If that fails, it degrades to a relative path
 * or a bare file name. Save swallows write errors, and Load returns null for a missing file.
 */
using System;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Report;
using System.IO;

namespace Stimulsoft.TaskScheduler
{
    public sealed class StiSchedulerLog
    {
        private string resultPath;

        public StiSchedulerLog(string key)
        {
            this.resultPath = GetSettingsPath(key);
        }

        private static string GetSettingsPath(string key)
        {
            var dateTime = DateTime.Now;
            // Day, month, year, hour and millisecond are unpadded while minute and second get two
            // digits, so hour 9, minute 5, second 7 and millisecond 42 end in "-9_05_07_42".
            var fileName = $"{dateTime.Day}_{dateTime.Month}_{dateTime.Year}-{dateTime.Hour}_{dateTime.Minute:00}_{dateTime.Second:00}_{dateTime.Millisecond}";
            var path = $"Stimulsoft{Path.DirectorySeparatorChar}Scheduler{Path.DirectorySeparatorChar}Logs{Path.DirectorySeparatorChar}" +
                             $"{key}{Path.DirectorySeparatorChar}{fileName}.schedulerlog";
            try
            {
                // Without full trust the path stays relative to the working directory and no
                // directory is created.
                if (StiOptions.Engine.FullTrust)
                {
                    var baseDirectory = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    if (baseDirectory.Length != 0)
                        path = Path.Combine(baseDirectory, path);
                }

                var directory = Path.GetDirectoryName(path);
                if (StiOptions.Engine.FullTrust &&
                    !string.IsNullOrWhiteSpace(directory) &&
                    !Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }
            }
            catch
            {
                // This fallback only tries to create the relative Logs folder; if that also
                // throws, the log becomes a bare file name in the working directory.
                try
                {
                    var directory = $"Stimulsoft{Path.DirectorySeparatorChar}Scheduler{Path.DirectorySeparatorChar}Logs";
                    if (StiOptions.Engine.FullTrust && !Directory.Exists(directory))
                    {
                        Directory.CreateDirectory(directory);
                    }
                }
                catch
                {
                    path = $"{fileName}.schedulerlog";
                }
            }

            return path;
        }

        public Stimulsoft.TaskScheduler.Logs.StiStartLogItem StartItem { get; set; }

        public void Save()
        {
            try
            {
                var jsonObject = Newtonsoft.Json.JsonConvert.SerializeObject(this, Formatting.Indented, StiJsonHelper.DefaultSerializerSettings);
                File.WriteAllText(resultPath, jsonObject);
            }
            catch
            {
                //ignore
            }
        }

        public static StiSchedulerLog Load(string path)
        {
            if (File.Exists(path))
            {
                var schedulerLog = Newtonsoft.Json.JsonConvert.DeserializeObject<StiSchedulerLog>(File.ReadAllText(path));
                return schedulerLog;
            }
            return null;
        }
    }
}
