namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Defines interface for a report manifest.
    /// </summary>
    public interface IStiReportManifest
    {
        /// <summary>
        /// Gets or sets the key of the manifest group.
        /// </summary>
        string GroupKey { get; set; }
    }
}
