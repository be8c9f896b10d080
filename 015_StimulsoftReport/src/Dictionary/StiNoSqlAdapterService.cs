#region Using

using System;
using System.Linq;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Data;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes the base class of the adapters of NoSQL data sources: the database is the one named by the name in
    /// source of the data source, the collection the one named by its command (by its name when it has none).
    /// </summary>
    public abstract class StiNoSqlAdapterService : StiDataAdapterService
    {
        #region Properties
        /// <summary>
        /// Gets a value indicating whether the data sources of the adapter are made without a connection: they read
        /// through one.
        /// </summary>
        public override bool IsObjectAdapter => false;
        #endregion

        #region Methods
        /// <summary>
        /// Returns the connector of the adapter's kind for the specified connection string.
        /// </summary>
        public abstract StiNoSqlDataConnector CreateConnector(string connectionString = null);

        /// <summary>
        /// Lists the collections with the specified connection string; returns the localized success text, or the reason
        /// of the failure.
        /// </summary>
        public string TestConnection(string connectionString)
        {
            var result = CreateConnector(connectionString).TestConnection();

            return result.Success
                ? StiLocalization.Get("DesignerFx", "ConnectionSuccessfull")
                : result.Notice?.ToString();
        }

        /// <summary>
        /// Returns the name of the database of the data source.
        /// </summary>
        public override string GetDataCategoryName(StiDataSource dataSource)
        {
            return (dataSource as StiDataStoreSource)?.NameInSource ?? string.Empty;
        }

        public override StiDataColumnsCollection GetColumnsFromData(StiData data, StiDataSource dataSource)
        {
            var columns = new StiDataColumnsCollection();
            var source = dataSource as StiNoSqlSource;
            var database = source?.Dictionary != null ? source.GetDatabase() as StiNoSqlDatabase : null;
            if (database == null) return columns;

            CreateConnector(database.ConnectionString).GetColumns(GetCollectionName(source))
                .ForEach(column => columns.Add(new StiDataColumn(column.Name, column.Type)));

            return columns;
        }

        /// <summary>
        /// Reads the whole collection; without loadData the data source gets an empty table of its columns.
        /// </summary>
        public override void ConnectDataSourceToData(StiDictionary dictionary, StiDataSource dataSource, bool loadData)
        {
            StiDataLeader.Disconnect(dataSource);

            var source = dataSource as StiNoSqlSource;
            var database = source?.Dictionary != null ? source.GetDatabase() as StiNoSqlDatabase : null;
            if (database == null) return;

            dataSource.DataTable = loadData
                ? CreateConnector(database.ConnectionString).GetDataTable(GetCollectionName(source))
                : CreateEmptyTable(dataSource);
        }

        private static string GetCollectionName(StiNoSqlSource source)
        {
            return string.IsNullOrEmpty(source.SqlCommand) ? source.Name : source.SqlCommand;
        }
        #endregion
    }
}
