using Stimulsoft.Report.Export;

namespace Stimulsoft.Dashboard.Export.Settings
{
    /// <summary>
    /// Defines settings for exported dashboard.
    /// </summary>
    public class StiHtml5DashboardExportSettings : StiDashboardExportSettings, IStiHtmlExportSettings
    {
        #region Properties

        /// <summary>
        /// Export format.
        /// </summary>
        public override StiDashboardExportFormat Format => StiDashboardExportFormat.Html5;

        #endregion

        #region ctor
        /// <summary>
        /// Html5 has no case in StiExportFormatHelper.Convert, so GetExportFormat and Ident throw
        /// StiTypeNotRecognizedException for this class.
        /// </summary>
        public StiHtml5DashboardExportSettings()
        {

        }
        #endregion
    }
}
