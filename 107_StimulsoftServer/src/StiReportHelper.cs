/*
 * Chooses compilation or interpretation as a report's calculation mode, based on the server's
 * AllowReportCompilation setting.
 */
using Stimulsoft.Report;

namespace Stimulsoft.Server
{
    internal static class StiReportHelper
    {
        #region Methods

        internal static void SetDefaultCalculationMode(StiReport report)
        {
            report.CalculationMode = StiServerConfig.Reports.AllowReportCompilation
                ? StiCalculationMode.Compilation
                : StiCalculationMode.Interpretation;
        }

        #endregion
    }
}
