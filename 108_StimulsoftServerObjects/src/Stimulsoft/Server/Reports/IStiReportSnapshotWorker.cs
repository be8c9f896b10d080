/*
 * Declares getting a report item's snapshot as a byte array for a version key.
 */
using Stimulsoft.Server.Objects;


namespace Stimulsoft.Server.Reports {
    public interface IStiReportSnapshotWorker {

        #region Methods

        byte[] GetArray(StiItem item, string versionKey);

        #endregion
    }
}
