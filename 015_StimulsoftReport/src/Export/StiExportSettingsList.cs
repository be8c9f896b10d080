#region Using directives
using System.Collections.Generic;
using System.Linq;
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
        #endregion
    }
}
