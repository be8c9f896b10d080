using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Stimulsoft.Wizard.Wpf.Wizards.ReportStore
{
    /// <summary>
    /// Keeps the keys of the store reports that the user pinned to the new-report page, between sessions,
    /// in one JSON file in the user's local application data folder.
    /// </summary>
    internal static class StiReportMetadataPinnedService
    {
        #region Properties
        public static List<string> ReportMetadataPinnnedIdList { get; private set; } = new List<string>();

        private static string FilePath =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Stimulsoft", "PinnedReports.json");
        #endregion

        #region Methods
        public static void Load()
        {
            try
            {
                ReportMetadataPinnnedIdList = File.Exists(FilePath)
                    ? JsonConvert.DeserializeObject<List<string>>(File.ReadAllText(FilePath)) ?? new List<string>()
                    : new List<string>();
            }
            catch
            {
                ReportMetadataPinnnedIdList = new List<string>();
            }
        }

        public static void Add(string key)
        {
            ReportMetadataPinnnedIdList.Add(key);
            Save();
        }

        public static void Remove(string key)
        {
            ReportMetadataPinnnedIdList.Remove(key);
            Save();
        }

        private static void Save()
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                File.WriteAllText(FilePath, JsonConvert.SerializeObject(ReportMetadataPinnnedIdList));
            }
            catch
            {
            }
        }
        #endregion
    }
}
