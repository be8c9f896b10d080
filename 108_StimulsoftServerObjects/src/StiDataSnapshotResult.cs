/*
 * Result wrapping a StiDataSnapshot and an optional version key, created only through static
 * factories. MakeFine builds the snapshot from a DataTable or DataSet through StiDataSnapshot,
 * with optional raw content, or takes a ready snapshot. MakeWrong records a notice given directly,
 * as a message or from an exception. Make copies another result under a new version key.
 */
using Stimulsoft.Base;
using System;
using System.Data;

namespace Stimulsoft.Server.Objects
{
    public class StiDataSnapshotResult : StiResult
    {
        #region Properties
        public StiDataSnapshot DataSnapshot { get; set; }

        public string VersionKey { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// The source's VersionKey is not carried over. Omitting versionKey gives null even if the
        /// source had a key. A failed source keeps only its notice.
        /// </summary>
        public static StiDataSnapshotResult Make(StiDataSnapshotResult snapshotResult, string versionKey = null)
        {
            if (!snapshotResult.ResultSuccess) return MakeWrong(snapshotResult.ResultNotice);
            return MakeFine(snapshotResult.DataSnapshot, versionKey);
        }

        public static StiDataSnapshotResult MakeFine(DataTable dataTable, byte[] content = null, string versionKey = null)
        {
            return new StiDataSnapshotResult
            {
                DataSnapshot = StiDataSnapshot.GetAsDataTable(dataTable, content),
                ResultSuccess = true,
                VersionKey = versionKey
            };
        }

        public static StiDataSnapshotResult MakeFine(DataSet dataSet, byte[] content = null, string versionKey = null)
        {
            return new StiDataSnapshotResult
            {
                DataSnapshot = StiDataSnapshot.GetAsDataSet(dataSet, content),
                ResultSuccess = true,
                VersionKey = versionKey
            };
        }

        public static StiDataSnapshotResult MakeFine(StiDataSnapshot dataSnapshot, string versionKey = null)
        {
            return new StiDataSnapshotResult { DataSnapshot = dataSnapshot, ResultSuccess = true, VersionKey = versionKey };
        }

        public static StiDataSnapshotResult MakeWrong(StiNotice notice) => new StiDataSnapshotResult {ResultSuccess = false, ResultNotice = notice};

        public static StiDataSnapshotResult MakeWrong(string message)
        {
            return new StiDataSnapshotResult { ResultSuccess = false, ResultNotice = StiNotice.Create(message) };
        }

        public static StiDataSnapshotResult MakeWrong(Exception e)
        {
            return new StiDataSnapshotResult { ResultSuccess = false, ResultNotice = StiNotice.Create(e) };
        }

        /// <summary>
        /// Private, so every instance comes from a factory that sets ResultSuccess.
        /// </summary>
        private StiDataSnapshotResult()
        {
        }
        #endregion
    }
}
