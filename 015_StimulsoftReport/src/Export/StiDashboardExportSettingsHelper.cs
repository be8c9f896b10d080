#region Using directives
using Stimulsoft.Report.Dashboard;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Makes new export settings of the dashboards' formats, whose classes stand in the assembly of the export of
    /// dashboards (Stimulsoft.Dashboard.Export), which the engine loads by its name; null where it is not found.
    /// </summary>
    public static class StiDashboardExportSettingsHelper
    {
        #region Methods
        public static StiExportSettings CreatePdfSettings()
        {
            return Create("StiPdfDashboardExportSettings");
        }

        public static StiExportSettings CreateExcelSettings()
        {
            return Create("StiExcelDashboardExportSettings");
        }

        public static StiExportSettings CreateHtmlSettings()
        {
            return Create("StiHtmlDashboardExportSettings");
        }

        public static StiExportSettings CreateDataSettings()
        {
            return Create("StiDataDashboardExportSettings");
        }

        public static StiExportSettings CreateImageSettings()
        {
            return Create("StiImageDashboardExportSettings");
        }

        private static StiExportSettings Create(string className)
        {
            return StiDashboardExportAssembly.Assembly?.CreateInstance($"Stimulsoft.Dashboard.Export.Settings.{className}") as StiExportSettings;
        }
        #endregion
    }
}
