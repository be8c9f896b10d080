// Stand-in: a data source of the apps cloud database (one table of it, named by its CloudTableKey). The apps database
// service is not reached: its connector (Base's StiAppDatabaseConnectorHelper.Connector, of Stimulsoft.Accounts.Wpf)
// is asked where one is loaded; without it every call answers that the service is not reached.
using System.Collections.Generic;
using System.Threading.Tasks;
using Stimulsoft.Base.AppsDatabase;
using Stimulsoft.Base.Server;

namespace Stimulsoft.Report.Dictionary
{
    public class StiAppsDbSource : StiNoSqlSource, IStiAppDatabaseConnector
    {
        private const string NotReached = "The apps database service is not reached.";

        #region Properties
        /// <summary>The key of the source's table in the apps database.</summary>
        public string CloudTableKey { get; set; }

        private static IStiAppDatabaseConnector Connector => StiAppDatabaseConnectorHelper.Connector;
        #endregion

        #region Methods
        public StiAppsRecordsCache GetRecordsCache()
        {
            return new StiAppsRecordsCache(this, CloudTableKey);
        }

        public async Task<(StiAppsColumn[] Columns, string Error)> GetTableSchemaAsync(string tableKey, string connectionId)
        {
            if (Connector == null) return (null, NotReached);
            return (await Connector.GetColumnsAsync(tableKey), null);
        }

        public IStiTableSyncSignalRClient CreateTableSyncSignalRClient() => Connector?.CreateTableSyncSignalRClient();

        public Task<dynamic> CreateDatabaseAsync(string name, string description) =>
            Connector != null ? Connector.CreateDatabaseAsync(name, description) : Task.FromResult<dynamic>(null);

        public Task<StiAppsColumn[]> GetColumnsAsync(string tableKey) =>
            Connector != null ? Connector.GetColumnsAsync(tableKey) : Task.FromResult<StiAppsColumn[]>(null);

        public Task<dynamic> GetColumnAsync(string tableKey, string columnName) =>
            Connector != null ? Connector.GetColumnAsync(tableKey, columnName) : Task.FromResult<dynamic>(null);

        public Task<string> MoveRecordAsync(string tableKey, int index, int newPosition) =>
            Connector != null ? Connector.MoveRecordAsync(tableKey, index, newPosition) : Task.FromResult(NotReached);

        public Task<string> CreateColumnAsync(string tableKey, string connectionId, StiAppsColumn column) =>
            Connector != null ? Connector.CreateColumnAsync(tableKey, connectionId, column) : Task.FromResult(NotReached);

        public Task<string> UpdateColumnAsync(string tableKey, string connectionId, string columnName, StiAppsColumn column) =>
            Connector != null ? Connector.UpdateColumnAsync(tableKey, connectionId, columnName, column) : Task.FromResult(NotReached);

        public Task<string> DeleteColumnAsync(string tableKey, string connectionId, string columnName) =>
            Connector != null ? Connector.DeleteColumnAsync(tableKey, connectionId, columnName) : Task.FromResult(NotReached);

        public Task<string> DeleteRecordsAsync(string tableKey, string connectionId, List<int> ids) =>
            Connector != null ? Connector.DeleteRecordsAsync(tableKey, connectionId, ids) : Task.FromResult(NotReached);

        public Task<string> UpdateRecordAsync(string tableKey, string connectionId, int recordId, string columnName, dynamic value) =>
            Connector != null ? Connector.UpdateRecordAsync(tableKey, connectionId, recordId, columnName, value) : Task.FromResult(NotReached);

        public Task<StiAppsRecord> InsertEmptyRecordAsync(string tableKey, string connectionId, int? position = null) =>
            Connector != null ? Connector.InsertEmptyRecordAsync(tableKey, connectionId, position) : Task.FromResult<StiAppsRecord>(null);

        public Task<StiAppsDatabase[]> GetDatabasesAsync() =>
            Connector != null ? Connector.GetDatabasesAsync() : Task.FromResult<StiAppsDatabase[]>(null);

        public Task<string> DeleteDatabaseAsync(string databaseKey) =>
            Connector != null ? Connector.DeleteDatabaseAsync(databaseKey) : Task.FromResult(NotReached);

        public StiAppDatabaseRecords GetRecords(string tableKey, int index, int count, StiAppsColumnSortRule[] sortRoles) =>
            Connector?.GetRecords(tableKey, index, count, sortRoles);

        public Task<StiAppDatabaseRecords> GetRecordsAsync(string tableKey, int index, int count, StiAppsColumnSortRule[] sortRoles) =>
            Connector != null ? Connector.GetRecordsAsync(tableKey, index, count, sortRoles) : Task.FromResult<StiAppDatabaseRecords>(null);
        #endregion

        public StiAppsDbSource()
        {
        }

        public StiAppsDbSource(string nameInSource, string name) : base(nameInSource, name)
        {
        }
    }
}
