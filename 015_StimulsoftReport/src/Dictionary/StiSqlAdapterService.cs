#region Using

using System;
using System.Data;
using System.Data.Common;
using System.Linq;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Data;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Connects StiSqlSource data sources: runs the SQL command of the data source over the connection
    /// of its database (NameInSource) and gives the values of its parameters as command parameters.
    /// </summary>
    public class StiSqlAdapterService : StiDataAdapterService
    {
        #region Properties
        /// <summary>
        /// Gets a value indicating whether the data sources of the adapter are made without a connection: they read
        /// through one.
        /// </summary>
        public override bool IsObjectAdapter => false;
        #endregion

        #region Properties
        /// <summary>
        /// The database which gave this adapter (see StiSqlDatabase.GetDataAdapter); its connector tests connections.
        /// </summary>
        internal StiSqlDatabase Database { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Opens and closes a connection with the specified connection string through the connector of the adapter's
        /// database (MS SQL Server without one); returns the localized success text, or the reason of the failure.
        /// </summary>
        public string TestConnection(string connectionString)
        {
            var connector = (Database ?? new StiSqlDatabase()).CreateSqlConnector(connectionString);
            var result = connector.TestConnection();

            return result.Success
                ? StiLocalization.Get("DesignerFx", "ConnectionSuccessfull")
                : result.Notice?.ToString();
        }

        public override Type GetDataSourceType()
        {
            return typeof(StiSqlSource);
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
            return GetColumnsFromData(data, dataSource, CommandBehavior.SchemaOnly);
        }

        public override StiDataColumnsCollection GetColumnsFromData(StiData data, StiDataSource dataSource, CommandBehavior retrieveMode)
        {
            var columns = new StiDataColumnsCollection();
            var source = dataSource as StiSqlSource;
            var database = source?.Dictionary != null ? source.GetDatabase() as StiSqlDatabase : null;
            if (database == null) return columns;

            var table = RunCommand(database, data?.Data as DbConnection, source, retrieveMode != CommandBehavior.SchemaOnly);
            if (table == null) return columns;

            foreach (DataColumn column in table.Columns)
                columns.Add(new StiDataColumn(column.ColumnName, column.ColumnName, column.ColumnName, column.DataType));

            return columns;
        }

        public override void ConnectDataSourceToData(StiDictionary dictionary, StiDataSource dataSource, bool loadData)
        {
            StiDataLeader.Disconnect(dataSource);

            var source = dataSource as StiSqlSource;
            var database = source?.Dictionary != null ? source.GetDatabase() as StiSqlDatabase : null;
            if (database == null) return;

            var connection = dictionary.DataStore[source.NameInSource]?.Data as DbConnection;
            var table = RunCommand(database, connection, source, loadData);
            if (table == null) return;

            table.TableName = source.Name;

            if (database.ColumnTypeProcessing == StiColumnTypeProcessing.CastToColumnType)
                table = CastToColumnTypes(table, source);

            dataSource.DataTable = table;
        }

        /// <summary>
        /// Runs the command of the data source over the connection (a new one, closed afterwards, when none is given).
        /// Without loadData only the columns are read.
        /// </summary>
        protected virtual DataTable RunCommand(StiSqlDatabase database, DbConnection connection, StiSqlSource source, bool loadData)
        {
            var connector = database.CreateSqlConnector();
            if (connector == null || string.IsNullOrWhiteSpace(source.SqlCommand)) return null;

            var ownConnection = connection == null;
            if (ownConnection)
            {
                connection = connector.CreateConnection();
                connector.OpenConnection(connection);
            }

            try
            {
                var isStoredProcedure = source.Type == StiSqlSourceType.StoredProcedure;
                using (var command = connector.CreateCommand(source.SqlCommand, connection, isStoredProcedure ? CommandType.StoredProcedure : CommandType.Text))
                {
                    if (source.CommandTimeout > 0)
                        command.CommandTimeout = source.CommandTimeout;

                    foreach (StiDataParameter parameter in source.Parameters)
                    {
                        var dbParameter = connector.CreateParameter(parameter.Name, parameter.ParameterValue, parameter.Size);
                        command.Parameters.Add(dbParameter);
                    }

                    return loadData
                        ? connector.GetDataTable(command, 0, 0)
                        : connector.GetSchemaTable(command, isStoredProcedure);
                }
            }
            finally
            {
                if (ownConnection)
                    connector.CloseConnection(connection);
            }
        }

        /// <summary>
        /// Returns a copy of the table whose columns have the types of the data source's columns (values which don't convert become empty).
        /// </summary>
        private static DataTable CastToColumnTypes(DataTable table, StiDataSource dataSource)
        {
            var result = table.Clone();
            foreach (DataColumn column in result.Columns)
            {
                var dataColumn = dataSource.Columns.ToList()
                    .FirstOrDefault(c => !(c is StiCalcDataColumn) && string.Equals(c.NameInSource, column.ColumnName, StringComparison.InvariantCultureIgnoreCase));

                var type = dataColumn == null ? null : Nullable.GetUnderlyingType(dataColumn.Type) ?? dataColumn.Type;
                if (type != null && type != typeof(object))
                    column.DataType = type;
            }

            result.BeginLoadData();
            foreach (DataRow row in table.Rows)
            {
                var values = new object[result.Columns.Count];
                for (var index = 0; index < values.Length; index++)
                {
                    var value = row[index];
                    var type = result.Columns[index].DataType;
                    try
                    {
                        values[index] = value is DBNull || type.IsInstanceOfType(value) ? value : StiConvert.ChangeType(value, type);
                    }
                    catch
                    {
                        values[index] = DBNull.Value;
                    }
                }
                result.Rows.Add(values);
            }
            result.EndLoadData();

            return result;
        }
        #endregion
    }
}
