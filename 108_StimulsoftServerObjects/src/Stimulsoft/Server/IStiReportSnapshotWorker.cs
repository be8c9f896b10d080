using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    /// <summary>
    /// Implementations return the stored snapshot bytes for one version of a report item.
    /// </summary>
    public interface IStiReportSnapshotWorker
    {
        /// <summary>
        /// Gets the byte array of the report snapshot.
        /// </summary>
        /// <param name="item">The item of report.</param>
        /// <param name="versionKey">The versionKey of report.</param>
        byte[] GetArray(StiItem item, string versionKey);
    }
}
