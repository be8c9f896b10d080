/*
 * Declares a single read-write group key property for report manifests.
 */
namespace Stimulsoft.Server.Reports.Objects
{
    public interface IStiReportManifest
    {
        #region Properties

        string GroupKey { get; set; }

        #endregion
    }
}
