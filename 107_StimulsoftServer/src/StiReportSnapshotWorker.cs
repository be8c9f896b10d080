using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    /// <summary>
    /// Reads the rendered document of a report snapshot item: the stored content of its version (the latest one
    /// where no version is named).
    /// </summary>
    internal class StiReportSnapshotWorker
    {
        public byte[] GetArray(StiItem item, string versionKey = null)
        {
            return item == null ? null : item.Key.GetContent(versionKey);
        }
    }
}
