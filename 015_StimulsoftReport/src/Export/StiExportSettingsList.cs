#region Using directives
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The export settings that a report names: the viewers offer only the exports of the settings
    /// of the list when the report asks them to.
    /// </summary>
    public class StiExportSettingsList : List<StiExportSettings>
    {
        #region Methods
        /// <summary>
        /// Returns whether the list holds settings of the export of the service.
        /// </summary>
        public bool ContainsService(StiExportService service)
        {
            return this.Any(settings => IsEqualExport(settings, service));
        }

        /// <summary>
        /// Returns whether the settings belong to the export of the service: the settings of a
        /// data, image or web format to the data, image or HTML export that writes all of them,
        /// else the settings of the format of the service.
        /// </summary>
        public static bool IsEqualExport(StiExportSettings settings, StiExportService service)
        {
            if (settings == null || service == null) return false;

            if (service is StiDataExportService) return settings is StiDataExportSettings;
            if (service is StiImageExportService && service.ExportFormat == StiExportFormat.Image) return settings is StiImageExportSettings;
            if (service is StiHtmlExportService) return settings is StiHtmlExportSettings;
            if (service is StiExcelExportService && service.ExportFormat == StiExportFormat.Excel) return settings is StiExcelExportSettings;

            return settings.GetExportFormat() == service.ExportFormat;
        }

        /// <summary>
        /// Returns whether the two settings are settings of one export.
        /// </summary>
        public static bool IsEqualExport(StiExportSettings settings1, StiExportSettings settings2)
        {
            return settings1 != null && settings2 != null && settings1.GetType() == settings2.GetType();
        }

        /// <summary>
        /// Writes the settings of the list to a JSON file (the form of ToJsonString).
        /// </summary>
        public void SaveToFile(string path)
        {
            File.WriteAllText(path, ToJsonString(), Encoding.UTF8);
        }

        /// <summary>
        /// Reads the settings of a JSON file into the list, in place of those it held.
        /// </summary>
        public void LoadFromFile(string path)
        {
            var settings = FromJsonString(File.ReadAllText(path, Encoding.UTF8));
            Clear();
            AddRange(settings);
        }

        /// <summary>
        /// Returns the settings as a JSON array: for each its class ("Type": the class and its assembly) and
        /// its values ("Settings").
        /// </summary>
        internal string ToJsonString()
        {
            var array = new JArray();
            foreach (var settings in this.Where(s => s != null))
            {
                var type = settings.GetType();
                array.Add(new JObject
                {
                    ["Type"] = $"{type.FullName}, {type.Assembly.GetName().Name}",
                    ["Settings"] = JObject.FromObject(settings)
                });
            }
            return array.ToString(Formatting.Indented);
        }

        /// <summary>
        /// Reads the settings of a JSON array written by ToJsonString; an entry whose class is not found (the
        /// dashboards' formats without their assembly) or is no export settings class is passed over.
        /// </summary>
        internal static List<StiExportSettings> FromJsonString(string json)
        {
            var list = new List<StiExportSettings>();
            foreach (var item in JArray.Parse(json).OfType<JObject>())
            {
                var type = Type.GetType((string)item["Type"] ?? string.Empty, false);
                if (type == null || type.IsAbstract || !typeof(StiExportSettings).IsAssignableFrom(type))
                    continue;

                var settings = (item["Settings"] as JObject)?.ToObject(type) as StiExportSettings;
                if (settings != null)
                    list.Add(settings);
            }
            return list;
        }
        #endregion
    }
}
