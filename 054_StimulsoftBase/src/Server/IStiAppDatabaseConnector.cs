/*
 * A client contract for app databases. It lists, creates and deletes databases, and reads and
 * edits a table's columns and records by table key. It also hands out a records cache and a table
 * sync client. Column and record edits other than MoveRecordAsync take a connectionId, and most of
 * them return a string result.
 */
using Stimulsoft.Base.AppsDatabase;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Stimulsoft.Base.Server
{
    public interface IStiAppDatabaseConnector
    {
        StiAppsRecordsCache GetRecordsCache();

        IStiTableSyncSignalRClient CreateTableSyncSignalRClient();

        Task<dynamic> CreateDatabaseAsync(string name, string description);

        Task<StiAppsColumn[]> GetColumnsAsync(string tableKey);

        Task<dynamic> GetColumnAsync(string tableKey, string columnName);

        Task<string> MoveRecordAsync(string tableKey, int index, int newPosition);

        Task<string> CreateColumnAsync(string tableKey, string connectionId, StiAppsColumn column);

        Task<string> UpdateColumnAsync(string tableKey, string connectionId, string columnName, StiAppsColumn column);

        Task<string> DeleteColumnAsync(string tableKey, string connectionId, string columnName);

        Task<string> DeleteRecordsAsync(string tableKey, string connectionId, List<int> ids);

        Task<string> UpdateRecordAsync(string tableKey, string connectionId, int recordId, string columnName, dynamic value);

        /// <summary>
        /// A null position is allowed, since the parameter is nullable; the call returns the
        /// inserted StiAppsRecord rather than a string.
        /// </summary>
        Task<StiAppsRecord> InsertEmptyRecordAsync(string tableKey, string connectionId, int? position);

        Task<StiAppsDatabase[]> GetDatabasesAsync();

        Task<string> DeleteDatabaseAsync(string databaseKey);

        /// <summary>
        /// The synchronous and async forms take the same paging arguments: start index, count, and
        /// an array of sort rules.
        /// </summary>
        StiAppDatabaseRecords GetRecords(string tableKey, int index, int count, StiAppsColumnSortRule[] sortRoles);

        Task<StiAppDatabaseRecords> GetRecordsAsync(string tableKey, int index, int count, StiAppsColumnSortRule[] sortRoles);
    }
}
