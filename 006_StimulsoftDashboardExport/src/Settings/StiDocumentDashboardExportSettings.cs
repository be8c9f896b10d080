namespace Stimulsoft.Dashboard.Export.Settings
{
    /// <summary>
    /// Defines settings for exported dashboard.
    /// </summary>
    public class StiDocumentDashboardExportSettings : StiDashboardExportSettings
    {

        #region Properties

        /// <summary>
        /// Export format.
        /// </summary>
        public override StiDashboardExportFormat Format => StiDashboardExportFormat.Document;

        #endregion

        #region ctor
        /// <summary>
        /// Adds no options of its own. Format Document maps to StiExportFormat.Document.
        /// </summary>
        public StiDocumentDashboardExportSettings()
        {

        }
        #endregion
    }
}
