using Stimulsoft.Dashboard.Export.Settings;

namespace Stimulsoft.Dashboard.Export.Helpers
{
    public static class StiExportSettingsHelper
    {
        #region Methods
        /// <summary>
        /// Whether the export writes the data alone: the data formats, and Excel with its data only.
        /// </summary>
        public static bool IsDataExport(StiDashboardExportSettings settings)
        {
            return settings is StiDataDashboardExportSettings
                || settings is StiExcelDashboardExportSettings excel && excel.ExportDataOnly;
        }
        #endregion
    }
}
