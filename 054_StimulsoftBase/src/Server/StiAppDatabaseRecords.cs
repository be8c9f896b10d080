/*
 * Holds a list of apps-database records with a total count and an optional column list.
 */
using Stimulsoft.Base.AppsDatabase;
using System.Collections.Generic;

namespace Stimulsoft.Base.Server
{
    public sealed class StiAppDatabaseRecords
    {
        #region Properties
        public List<StiAppsColumn> Columns { get; set; }

        /// <summary>
        /// Records and TotalCount have private setters, so they are fixed by the constructor, while
        /// Columns stays freely settable and is null unless assigned.
        /// </summary>
        public List<StiAppsRecord> Records { get; private set; }
        public long TotalCount { get; private set; }
        #endregion

        #region Methods
        private void ValidateRecords()
        {
        }
        #endregion

        public StiAppDatabaseRecords(List<StiAppsRecord> records, long totalCount)
        {
            // TotalCount is stored exactly as passed and is not taken from records.Count, so the
            // two values can differ.
            this.TotalCount = totalCount;
            this.Records = records;

            ValidateRecords();
        }
    }
}
