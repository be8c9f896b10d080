#region Using directives
using System;
using System.Drawing;
using System.Linq;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// What the export settings editors show of an export service: its menu name, its picture and new
    /// settings of its export.
    /// </summary>
    public static class StiExportServiceHelper
    {
        #region Methods
        /// <summary>
        /// Returns the name of the service's export (the name of its menu item).
        /// </summary>
        public static string GetServiceString(StiExportService service)
        {
            return service.ExportFormat.ToString();
        }

        /// <summary>
        /// Returns the small picture of the service's kind of export.
        /// </summary>
        public static Image GetImageExport(StiExportService service)
        {
            return StiImageExportHelper.GetImage(service.ExportFormat);
        }

        /// <summary>
        /// Returns new settings of the service's export: of the settings classes that belong to it,
        /// the one the others derive from (the data export's settings, not the CSV ones).
        /// </summary>
        public static StiExportSettings GetSettingsFromService(StiExportService service)
        {
            var matches = typeof(StiExportSettings).Assembly.GetTypes()
                .Where(t => typeof(StiExportSettings).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
                .Select(t => (StiExportSettings)Activator.CreateInstance(t))
                .Where(s => StiExportSettingsList.IsEqualExport(s, service))
                .ToList();

            return matches.FirstOrDefault(s => !matches.Any(o => o != s && s.GetType().IsSubclassOf(o.GetType())));
        }
        #endregion
    }
}
