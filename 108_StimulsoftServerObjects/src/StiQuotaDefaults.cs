namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// The class provides storage of default values, that should be used by automated quota checking.
    /// </summary>
    public class StiQuotaDefaults
    {
        /// <summary>
        /// Fixed sizes used by automated quota checking; the unit of each is not stated here.
        /// </summary>
        public const int FileChunkSize = 500000;
        public const int RowsChunkSize = 5000;
        public const int WorkspacePackageSize = 100;
        public const int LicenseKeyBlacklistContainerPackageSize = 100;
    }
}
