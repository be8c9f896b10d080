using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Stimulsoft.Base.Data.Connectors;

namespace Stimulsoft.Base
{
    /// <summary>
    /// The base of the SQL connectors. The driver is found by assembly and type names (NameAssembly,
    /// TypeConnection, TypeCommand, ...), so no driver is referenced at compile time; the schema is
    /// read from the standard information_schema views unless a connector reads it its own way.
    /// </summary>
    public abstract class StiSqlDataConnector : StiDataConnector, IStiWritableConnector
    {
        #region Fields
        private StiDataConnectorAssemblyHelper assemblyHelper;
        #endregion

        #region Properties
        /// <summary>
        /// File name of the driver assembly, for example "MySqlConnector.dll".
        /// </summary>
        public string NameAssembly { get; protected set; }

        /// <summary>
        /// Sub-folder of the data adapters repository that holds the driver, or null.
        /// </summary>
        public string FolderAssembly { get; protected set; }

        public string TypeConnection { get; protected set; }

        public string TypeDataAdapter { get; protected set; }

        public string TypeCommand { get; protected set; }

        public string TypeParameter { get; protected set; }

        /// <summary>
        /// Full name of the driver's enum of column types; CreateParameter sets it from the type code.
        /// </summary>
        public string TypeDbType { get; protected set; }

        public string TypeCommandBuilder { get; protected set; }

        public string TypeConnectionStringBuilder { get; protected set; }

        /// <summary>
        /// The enum of this connector's column type codes (a nested enum of StiDbType).
        /// </summary>
        public abstract Type SqlType { get; }

        public abstract int DefaultSqlType { get; }

        /// <summary>
        /// True when rows can be inserted, updated and deleted through this connector.
        /// </summary>
        public virtual bool AllowWrite => true;

        public override bool IsAvailable => AssemblyHelper.FindType(TypeConnection) != null;

        protected StiDataConnectorAssemblyHelper AssemblyHelper => assemblyHelper ?? (assemblyHelper = new StiDataConnectorAssemblyHelper(this));

        /// <summary>
        /// The condition on table_schema that picks the user's objects in the information_schema views.
        /// </summary>
        protected virtual string SchemaCondition => "table_schema NOT IN ('information_schema', 'pg_catalog', 'pg_internal')";

        /// <summary>
        /// Objects of this schema keep their bare name in the retrieved schema; others get a
        /// "schema.name" prefix. Null prefixes none.
        /// </summary>
        protected virtual string DefaultSchemaName => null;
        #endregion

        #region Methods.Types
        public abstract int GetSqlType(Type type);

        public abstract Type GetNetType(int dbType);

        /// <summary>
        /// Maps a column type name, as the information_schema views report it, to a .NET type.
        /// </summary>
        public abstract Type GetNetType(string dbType);

        /// <summary>
        /// Quotes a name for use in a query: double quotes, an inner quote doubled.
        /// </summary>
        public virtual string GetDatabaseSpecificName(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Quotes each part of a dotted table name.
        /// </summary>
        protected string GetDatabaseSpecificTableName(string tableName)
        {
            return string.Join(".", StiTableQuery.SplitName(tableName).Select(GetDatabaseSpecificName));
        }
        #endregion

        #region Methods.Connection
        public override void ResetSettings()
        {
            AssemblyHelper.Reset();
        }

        public virtual DbConnection CreateConnection()
        {
            if (string.IsNullOrEmpty(ConnectionString))
                return (DbConnection)AssemblyHelper.CreateObject(TypeConnection);

            return (DbConnection)AssemblyHelper.CreateObject(TypeConnection, ConnectionString);
        }

        public virtual void OpenConnection(DbConnection connection)
        {
            StiDataMonitor.Open(connection);
            connection.Open();
        }

        public virtual void CloseConnection(DbConnection connection)
        {
            StiDataMonitor.Close(connection);
            connection.Close();
        }

        /// <summary>
        /// Opens and closes a connection; a failure comes back as a wrong result with its message.
        /// </summary>
        public virtual StiTestConnectionResult TestConnection()
        {
            try
            {
                using (var connection = CreateConnection())
                {
                    OpenConnection(connection);
                    CloseConnection(connection);
                }

                return StiTestConnectionResult.MakeFine();
            }
            catch (Exception exception)
            {
                return StiTestConnectionResult.MakeWrong(exception.Message);
            }
        }
        #endregion

        #region Methods.Commands
        public virtual DbCommand CreateCommand(string query, DbConnection connection, CommandType commandType = CommandType.Text)
        {
            var command = (DbCommand)AssemblyHelper.CreateObject(TypeCommand);
            command.CommandText = query;
            command.Connection = connection;
            command.CommandType = commandType;

            return command;
        }

        /// <summary>
        /// Without a driver adapter type a StiGenericDataAdapter is used.
        /// </summary>
        public virtual DbDataAdapter CreateAdapter(string query, DbConnection connection, CommandType commandType = CommandType.Text)
        {
            var adapter = string.IsNullOrEmpty(TypeDataAdapter)
                ? new StiGenericDataAdapter()
                : (DbDataAdapter)AssemblyHelper.CreateObject(TypeDataAdapter);

            adapter.SelectCommand = CreateCommand(query, connection, commandType);

            StiDataMonitor.Create(adapter);
            return adapter;
        }

        /// <summary>
        /// The type code is a value of the driver's column type enum (see SqlType).
        /// </summary>
        public virtual DbParameter CreateParameter(string parameterName, int type, int size = 0)
        {
            var parameter = (DbParameter)AssemblyHelper.CreateObject(TypeParameter);
            parameter.ParameterName = parameterName;

            // A size of 0 leaves the driver's own: Microsoft.Data.Sqlite would cut a text value to nothing.
            if (size > 0)
                parameter.Size = size;

            var dbTypeEnum = AssemblyHelper.FindType(TypeDbType);
            var property = dbTypeEnum == null ? null : parameter.GetType()
                .GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(p => p.PropertyType == dbTypeEnum && p.CanWrite);

            if (property != null)
                property.SetValue(parameter, Enum.ToObject(dbTypeEnum, type), null);

            return parameter;
        }

        public virtual DbParameter CreateParameter(string parameterName, object value, int size = 0)
        {
            var parameter = (DbParameter)AssemblyHelper.CreateObject(TypeParameter);
            parameter.ParameterName = parameterName;
            parameter.Value = value ?? DBNull.Value;

            if (size > 0)
                parameter.Size = size;

            return parameter;
        }

        /// <summary>
        /// Fills the parameters of a stored procedure command through the driver's command builder.
        /// </summary>
        public virtual void DeriveParameters(DbCommand command)
        {
            var builderType = AssemblyHelper.GetType(TypeCommandBuilder);
            var method = builderType.GetMethods(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(m => m.Name == "DeriveParameters" && m.GetParameters().Length == 1 &&
                    m.GetParameters()[0].ParameterType.IsInstanceOfType(command));

            if (method == null)
                throw new NotSupportedException($"{Name} cannot derive the parameters of a stored procedure.");

            try
            {
                method.Invoke(null, new object[] { command });
            }
            catch (TargetInvocationException exception) when (exception.InnerException != null)
            {
                throw exception.InnerException;
            }
        }

        public virtual DbDataReader ExecuteReader(DbCommand command, CommandBehavior behavior)
        {
            StiDataMonitor.Create(command, behavior);
            return command.ExecuteReader(behavior);
        }

        public virtual int FillAdapter(DbDataAdapter adapter, DataSet dataSet, string tableName)
        {
            StiDataMonitor.Create(adapter);
            return adapter.Fill(dataSet, tableName);
        }
        #endregion

        #region Methods.Tables
        /// <summary>
        /// Adds a column for each field of the reader; a repeated field name gets a number.
        /// </summary>
        private static void CreateColumns(DbDataReader reader, DataTable table)
        {
            for (var index = 0; index < reader.FieldCount; index++)
            {
                var name = reader.GetName(index);
                if (string.IsNullOrEmpty(name))
                    name = "Column" + index;

                var uniqueName = name;
                var number = 1;
                while (table.Columns.Contains(uniqueName))
                {
                    uniqueName = name + number++;
                }

                table.Columns.Add(uniqueName, reader.GetFieldType(index) ?? typeof(object));
            }
        }

        /// <summary>
        /// A value of another type than its column (a driver may report one type and give another)
        /// is converted to the column type when it can be.
        /// </summary>
        private static void AddRow(DbDataReader reader, DataTable table, object[] values)
        {
            reader.GetValues(values);

            for (var index = 0; index < values.Length; index++)
            {
                var value = values[index];
                var columnType = table.Columns[index].DataType;

                if (value != null && value != DBNull.Value && columnType != typeof(object) && !columnType.IsInstanceOfType(value) && value is IConvertible)
                {
                    try
                    {
                        values[index] = Convert.ChangeType(value, columnType, CultureInfo.InvariantCulture);
                    }
                    catch
                    {
                    }
                }
            }

            table.Rows.Add(values);
        }

        /// <summary>
        /// Reads all rows of the reader into the table; the columns are made from the reader when
        /// the table has none.
        /// </summary>
        public virtual void LoadRows(DbDataReader reader, DataTable table)
        {
            if (table.Columns.Count == 0)
                CreateColumns(reader, table);

            var values = new object[reader.FieldCount];

            table.BeginLoadData();
            while (reader.Read())
            {
                AddRow(reader, table, values);
            }
            table.EndLoadData();
        }

        /// <summary>
        /// Reads count rows after skipping index rows; a count of zero or less reads all the rest.
        /// </summary>
        public virtual DataTable GetDataTable(DbCommand command, int index, int count)
        {
            var table = new DataTable();

            using (var reader = ExecuteReader(command, CommandBehavior.Default))
            {
                CreateColumns(reader, table);

                var values = new object[reader.FieldCount];
                var position = 0;

                table.BeginLoadData();
                while (reader.Read())
                {
                    if (position++ < index)
                        continue;

                    AddRow(reader, table, values);

                    if (count > 0 && table.Rows.Count >= count)
                        break;
                }
                table.EndLoadData();
            }

            return table;
        }

        /// <summary>
        /// A table with the result columns of the command and no rows. A stored procedure is run
        /// normally, since many drivers give no columns for a schema-only call of a procedure.
        /// </summary>
        public virtual DataTable GetSchemaTable(DbCommand command, bool isStoredProcedure)
        {
            var table = new DataTable();

            using (var reader = ExecuteReader(command, isStoredProcedure ? CommandBehavior.Default : CommandBehavior.SchemaOnly))
            {
                CreateColumns(reader, table);
            }

            return table;
        }

        /// <summary>
        /// One row for each parameter of the command: name, type, direction and value.
        /// </summary>
        public virtual DataTable GetParametersTable(DbCommand command)
        {
            var table = new DataTable("Parameters");
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Type", typeof(string));
            table.Columns.Add("Direction", typeof(string));
            table.Columns.Add("Value", typeof(object));

            foreach (DbParameter parameter in command.Parameters)
            {
                table.Rows.Add(parameter.ParameterName, parameter.DbType.ToString(), parameter.Direction.ToString(), parameter.Value);
            }

            return table;
        }
        #endregion

        #region Methods.Schema
        private string GetSchemaObjectName(string schemaName, string tableName)
        {
            if (string.IsNullOrEmpty(schemaName) || DefaultSchemaName == null || string.Equals(schemaName, DefaultSchemaName, StringComparison.OrdinalIgnoreCase))
                return tableName;

            return schemaName + "." + tableName;
        }

        private string GetSchemaObjectQueryName(string schemaName, string tableName)
        {
            if (string.IsNullOrEmpty(schemaName) || DefaultSchemaName == null)
                return GetDatabaseSpecificName(tableName);

            return GetDatabaseSpecificName(schemaName) + "." + GetDatabaseSpecificName(tableName);
        }

        /// <summary>
        /// The foreign keys, one row per column pair, with the columns constraint_name, table_schema,
        /// table_name, column_name, ref_schema, ref_table and ref_column.
        /// </summary>
        protected virtual string GetForeignKeysQuery()
        {
            return
                "SELECT kcu.constraint_name, kcu.table_schema, kcu.table_name, kcu.column_name, " +
                "pk.table_schema AS ref_schema, pk.table_name AS ref_table, pk.column_name AS ref_column " +
                "FROM information_schema.referential_constraints rc " +
                "JOIN information_schema.key_column_usage kcu ON kcu.constraint_schema = rc.constraint_schema AND kcu.constraint_name = rc.constraint_name " +
                "JOIN information_schema.key_column_usage pk ON pk.constraint_schema = rc.unique_constraint_schema AND pk.constraint_name = rc.unique_constraint_name " +
                "AND pk.ordinal_position = kcu.position_in_unique_constraint " +
                "ORDER BY kcu.table_schema, kcu.table_name, kcu.constraint_name, kcu.ordinal_position";
        }

        /// <summary>
        /// Returns null when there is no connection string, or on any failure unless allowException is
        /// set; primary and foreign keys that cannot be read are left out quietly.
        /// </summary>
        public virtual StiDataSchema RetrieveSchema(bool allowException = false)
        {
            if (string.IsNullOrEmpty(ConnectionString))
                return null;

            var data = new StiDataSchema(ConnectionIdent);

            try
            {
                using (var connection = CreateConnection())
                {
                    OpenConnection(connection);

                    var tables = new Dictionary<string, StiDataTableSchema>();

                    var tablesSql = $"SELECT table_schema, table_name, table_type FROM information_schema.tables WHERE {SchemaCondition}";
                    using (var command = CreateCommand(tablesSql, connection, CommandType.Text))
                    using (var reader = ExecuteReader(command, CommandBehavior.Default))
                    {
                        while (reader.Read())
                        {
                            var schemaName = reader["table_schema"] as string;
                            var tableName = reader["table_name"] as string;
                            var tableType = reader["table_type"] as string;

                            var table = new StiDataTableSchema(GetSchemaObjectName(schemaName, tableName),
                                "select * from " + GetSchemaObjectQueryName(schemaName, tableName));

                            if (tableType != null && tableType.IndexOf("VIEW", StringComparison.OrdinalIgnoreCase) >= 0)
                                data.Views.Add(table);
                            else
                                data.Tables.Add(table);

                            tables[schemaName + "." + tableName] = table;
                        }
                    }

                    var columnsSql = $"SELECT table_schema, table_name, column_name, data_type FROM information_schema.columns WHERE {SchemaCondition} ORDER BY table_schema, table_name, ordinal_position";
                    using (var command = CreateCommand(columnsSql, connection, CommandType.Text))
                    using (var reader = ExecuteReader(command, CommandBehavior.Default))
                    {
                        while (reader.Read())
                        {
                            var key = (reader["table_schema"] as string) + "." + (reader["table_name"] as string);
                            if (tables.TryGetValue(key, out var table))
                            {
                                table.Columns.Add(new StiDataColumnSchema(reader["column_name"] as string, GetNetType(reader["data_type"] as string ?? string.Empty)));
                            }
                        }
                    }

                    try
                    {
                        var primarySql =
                            "SELECT kcu.table_schema, kcu.table_name, kcu.column_name FROM information_schema.table_constraints tc " +
                            "JOIN information_schema.key_column_usage kcu ON kcu.constraint_schema = tc.constraint_schema AND kcu.constraint_name = tc.constraint_name " +
                            "AND kcu.table_name = tc.table_name WHERE tc.constraint_type = 'PRIMARY KEY'";

                        using (var command = CreateCommand(primarySql, connection, CommandType.Text))
                        using (var reader = ExecuteReader(command, CommandBehavior.Default))
                        {
                            while (reader.Read())
                            {
                                var key = (reader["table_schema"] as string) + "." + (reader["table_name"] as string);
                                var columnName = reader["column_name"] as string;

                                var column = tables.TryGetValue(key, out var table) ? table.Columns.Find(c => c.Name == columnName) : null;
                                if (column != null)
                                    column.PrimaryKey = true;
                            }
                        }
                    }
                    catch
                    {
                    }

                    try
                    {
                        using (var command = CreateCommand(GetForeignKeysQuery(), connection, CommandType.Text))
                        using (var reader = ExecuteReader(command, CommandBehavior.Default))
                        {
                            while (reader.Read())
                            {
                                var childKey = (reader["table_schema"] as string) + "." + (reader["table_name"] as string);
                                var parentKey = (reader["ref_schema"] as string) + "." + (reader["ref_table"] as string);

                                if (tables.TryGetValue(childKey, out var childTable) && tables.TryGetValue(parentKey, out var parentTable))
                                {
                                    data.AddRelationColumns(
                                        reader["constraint_name"] as string,
                                        parentTable.Name,
                                        reader["ref_column"] as string,
                                        childTable.Name,
                                        reader["column_name"] as string);
                                }
                            }
                        }
                    }
                    catch
                    {
                    }

                    try
                    {
                        var proceduresSql = "SELECT routine_schema, routine_name FROM information_schema.routines " +
                            $"WHERE routine_type = 'PROCEDURE' AND {SchemaCondition.Replace("table_schema", "routine_schema")}";

                        using (var command = CreateCommand(proceduresSql, connection, CommandType.Text))
                        using (var reader = ExecuteReader(command, CommandBehavior.Default))
                        {
                            while (reader.Read())
                            {
                                var schemaName = reader["routine_schema"] as string;
                                var procedureName = reader["routine_name"] as string;
                                var name = GetSchemaObjectName(schemaName, procedureName);
                                data.StoredProcedures.Add(new StiDataTableSchema(name, name));
                            }
                        }
                    }
                    catch
                    {
                    }

                    CloseConnection(connection);
                }

                return data.Sort();
            }
            catch (Exception)
            {
                if (allowException)
                    throw;

                return null;
            }
        }

        /// <summary>
        /// Reads the tables, views and their columns from the driver's metadata collections ("Tables",
        /// "Views", "Columns"), for drivers whose databases need have no information_schema views. The
        /// collections name their columns as ODBC (TABLE_SCHEM, TYPE_NAME) or OLE DB (TABLE_SCHEMA,
        /// DATA_TYPE) do; system tables are left out.
        /// </summary>
        protected StiDataSchema RetrieveSchemaFromMetaData(bool allowException)
        {
            if (string.IsNullOrEmpty(ConnectionString))
                return null;

            var data = new StiDataSchema(ConnectionIdent);

            try
            {
                using (var connection = CreateConnection())
                {
                    OpenConnection(connection);

                    var tables = new Dictionary<string, StiDataTableSchema>();
                    foreach (var collectionName in new[] { "Tables", "Views" })
                    {
                        DataTable collection;
                        try
                        {
                            collection = connection.GetSchema(collectionName);
                        }
                        catch when (collectionName == "Views")
                        {
                            continue;
                        }

                        foreach (DataRow row in collection.Rows)
                        {
                            var schemaName = GetMetaDataString(row, "TABLE_SCHEM", "TABLE_SCHEMA");
                            var tableName = GetMetaDataString(row, "TABLE_NAME");
                            var tableType = collectionName == "Views" ? "VIEW" : GetMetaDataString(row, "TABLE_TYPE") ?? "TABLE";
                            var key = schemaName + "." + tableName;

                            if (tableName == null || tables.ContainsKey(key) || (tableType != "TABLE" && tableType != "VIEW"))
                                continue;

                            var table = new StiDataTableSchema(tableName, "select * from " + GetSchemaObjectQueryName(schemaName, tableName));
                            if (tableType == "VIEW")
                                data.Views.Add(table);
                            else
                                data.Tables.Add(table);

                            tables[key] = table;
                        }
                    }

                    foreach (DataRow row in connection.GetSchema("Columns").Rows)
                    {
                        var key = GetMetaDataString(row, "TABLE_SCHEM", "TABLE_SCHEMA") + "." + GetMetaDataString(row, "TABLE_NAME");
                        if (tables.TryGetValue(key, out var table))
                            table.Columns.Add(new StiDataColumnSchema(GetMetaDataString(row, "COLUMN_NAME"), GetMetaDataColumnType(row)));
                    }

                    CloseConnection(connection);
                }

                return data.Sort();
            }
            catch (Exception)
            {
                if (allowException)
                    throw;

                return null;
            }
        }

        /// <summary>
        /// The type of a row of the "Columns" metadata collection, by its type name.
        /// </summary>
        protected virtual Type GetMetaDataColumnType(DataRow row)
        {
            return GetNetType(GetMetaDataString(row, "TYPE_NAME") ?? string.Empty);
        }

        /// <summary>
        /// The value of the first of the named columns that the metadata row has, or null.
        /// </summary>
        protected static string GetMetaDataString(DataRow row, params string[] columnNames)
        {
            var column = columnNames.FirstOrDefault(row.Table.Columns.Contains);
            return column == null || row.IsNull(column) ? null : Convert.ToString(row[column], CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The primary key columns of a table, in key order. A name without a schema is looked up in
        /// every schema of the condition.
        /// </summary>
        public virtual string[] GetPrimaryKeyColumns(DbConnection connection, string tableName)
        {
            var parts = StiTableQuery.SplitName(tableName);
            var objectName = parts[parts.Length - 1].Replace("'", "''");
            var schemaCondition = parts.Length > 1
                ? $"tc.table_schema = '{parts[parts.Length - 2].Replace("'", "''")}'"
                : SchemaCondition.Replace("table_schema", "tc.table_schema");

            var sql =
                "SELECT kcu.column_name FROM information_schema.table_constraints tc " +
                "JOIN information_schema.key_column_usage kcu ON kcu.constraint_schema = tc.constraint_schema AND kcu.constraint_name = tc.constraint_name " +
                "AND kcu.table_name = tc.table_name " +
                $"WHERE tc.constraint_type = 'PRIMARY KEY' AND tc.table_name = '{objectName}' AND {schemaCondition} ORDER BY kcu.ordinal_position";

            using (var command = CreateCommand(sql, connection, CommandType.Text))
            using (var reader = ExecuteReader(command, CommandBehavior.Default))
            using (var table = new DataTable())
            {
                LoadRows(reader, table);

                return table.Rows.Cast<DataRow>().Select(row => Convert.ToString(row[0])).ToArray();
            }
        }
        #endregion

        #region Methods.Insert/Update
        /// <summary>
        /// A query that returns the key generated by the last insert, or null when the driver has none.
        /// </summary>
        protected virtual string GetIdentityQuery()
        {
            return null;
        }

        /// <summary>
        /// A clause added to an insert so that it returns the generated key, or null.
        /// </summary>
        protected virtual string GetReturningClause(string keyColumn, string parameterName)
        {
            return null;
        }

        private DbCommand CreateRowCommand(DbConnection connection, DbTransaction transaction, string sql, List<KeyValuePair<string, object>> parameters)
        {
            var command = CreateCommand(sql, connection, CommandType.Text);
            command.Transaction = transaction;

            foreach (var parameter in parameters)
            {
                command.Parameters.Add(CreateParameter(parameter.Key, parameter.Value));
            }

            return command;
        }

        private string GetCondition(Dictionary<string, object> keys, List<KeyValuePair<string, object>> parameters)
        {
            if (keys == null || keys.Count == 0)
                throw new ArgumentException("No key columns are given.", nameof(keys));

            return string.Join(" AND ", keys.Select(key =>
            {
                var parameterName = "@k" + parameters.Count;
                parameters.Add(new KeyValuePair<string, object>(parameterName, key.Value));
                return GetDatabaseSpecificName(key.Key) + " = " + parameterName;
            }));
        }

        internal DataTable SelectRows(DbConnection connection, DbTransaction transaction, string tableName, Dictionary<string, object> keys)
        {
            var parameters = new List<KeyValuePair<string, object>>();
            var sql = $"SELECT * FROM {GetDatabaseSpecificTableName(tableName)} WHERE {GetCondition(keys, parameters)}";

            using (var command = CreateRowCommand(connection, transaction, sql, parameters))
            using (var reader = ExecuteReader(command, CommandBehavior.Default))
            {
                var table = new DataTable(tableName);
                LoadRows(reader, table);
                return table;
            }
        }

        /// <summary>
        /// Returns the generated key when the driver reports one, otherwise the value given for the
        /// first key column, or null.
        /// </summary>
        internal object InsertRow(DbConnection connection, DbTransaction transaction, string tableName, string[] keyColumns, Dictionary<string, object> values)
        {
            var parameters = new List<KeyValuePair<string, object>>();
            var names = new List<string>();

            foreach (var value in values)
            {
                var parameterName = "@v" + parameters.Count;
                parameters.Add(new KeyValuePair<string, object>(parameterName, value.Value));
                names.Add(GetDatabaseSpecificName(value.Key));
            }

            var sql = $"INSERT INTO {GetDatabaseSpecificTableName(tableName)} ({string.Join(", ", names)}) VALUES ({string.Join(", ", parameters.Select(p => p.Key))})";

            var keyColumn = keyColumns?.FirstOrDefault();
            var returning = keyColumn != null ? GetReturningClause(keyColumn, "@key") : null;

            if (returning != null)
            {
                using (var command = CreateRowCommand(connection, transaction, sql + returning, parameters))
                {
                    StiDataMonitor.Create(command);
                    return command.ExecuteScalar();
                }
            }

            using (var command = CreateRowCommand(connection, transaction, sql, parameters))
            {
                StiDataMonitor.Create(command);
                command.ExecuteNonQuery();
            }

            var identityQuery = keyColumn != null ? GetIdentityQuery() : null;
            if (identityQuery != null)
            {
                using (var command = CreateRowCommand(connection, transaction, identityQuery, new List<KeyValuePair<string, object>>()))
                {
                    StiDataMonitor.Create(command);
                    return command.ExecuteScalar();
                }
            }

            return keyColumn != null && values.TryGetValue(keyColumn, out var keyValue) ? keyValue : null;
        }

        internal int UpdateRows(DbConnection connection, DbTransaction transaction, string tableName, Dictionary<string, object> keys, Dictionary<string, object> values)
        {
            if (values == null || values.Count == 0)
                return 0;

            var parameters = new List<KeyValuePair<string, object>>();
            var sets = string.Join(", ", values.Select(value =>
            {
                var parameterName = "@v" + parameters.Count;
                parameters.Add(new KeyValuePair<string, object>(parameterName, value.Value));
                return GetDatabaseSpecificName(value.Key) + " = " + parameterName;
            }));

            var sql = $"UPDATE {GetDatabaseSpecificTableName(tableName)} SET {sets} WHERE {GetCondition(keys, parameters)}";

            using (var command = CreateRowCommand(connection, transaction, sql, parameters))
            {
                StiDataMonitor.Create(command);
                return command.ExecuteNonQuery();
            }
        }

        internal int DeleteRows(DbConnection connection, DbTransaction transaction, string tableName, Dictionary<string, object> keys)
        {
            var parameters = new List<KeyValuePair<string, object>>();
            var sql = $"DELETE FROM {GetDatabaseSpecificTableName(tableName)} WHERE {GetCondition(keys, parameters)}";

            using (var command = CreateRowCommand(connection, transaction, sql, parameters))
            {
                StiDataMonitor.Create(command);
                return command.ExecuteNonQuery();
            }
        }
        #endregion

        #region IStiWritableConnector
        public IStiConnectorSession CreateSession()
        {
            return new StiConnectorSession(this, true);
        }

        /// <summary>
        /// Each row command runs on its own connection, without a transaction.
        /// </summary>
        public DataTable Select(string tableName, Dictionary<string, object> keys)
        {
            using (var session = new StiConnectorSession(this, false))
            {
                return session.Select(tableName, keys);
            }
        }

        public object Insert(string tableName, string[] keyColumns, Dictionary<string, object> values)
        {
            using (var session = new StiConnectorSession(this, false))
            {
                return session.Insert(tableName, keyColumns, values);
            }
        }

        public int Update(string tableName, Dictionary<string, object> keys, Dictionary<string, object> values)
        {
            using (var session = new StiConnectorSession(this, false))
            {
                return session.Update(tableName, keys, values);
            }
        }

        public int Delete(string tableName, Dictionary<string, object> keys)
        {
            using (var session = new StiConnectorSession(this, false))
            {
                return session.Delete(tableName, keys);
            }
        }
        #endregion

        #region Methods.static
        /// <summary>
        /// The connector for a kind of SQL connection, or null when there is none for it yet.
        /// </summary>
        public static StiSqlDataConnector Get(StiConnectionIdent connectionIdent, string connectionString = null)
        {
            switch (connectionIdent)
            {
                case StiConnectionIdent.MsSqlDataSource:
                    return StiMsSqlConnector.Get(connectionString);

                case StiConnectionIdent.PostgreSqlDataSource:
                    return StiPostgreSqlConnector.Get(connectionString);

                case StiConnectionIdent.AmazonRedshiftDataSource:
                    return StiAmazonRedshiftConnector.Get(connectionString);

                case StiConnectionIdent.MySqlDataSource:
                    return StiMySqlConnector.Get(connectionString);

                case StiConnectionIdent.MariaDbDataSource:
                    return StiMariaDbConnector.Get(connectionString);

                case StiConnectionIdent.DuckDbDataSource:
                    return StiDuckDbConnector.Get(connectionString);

                case StiConnectionIdent.SQLiteDataSource:
                    return StiSqLiteConnector.Get(connectionString);

                case StiConnectionIdent.OdbcDataSource:
                    return StiOdbcConnector.Get(connectionString);

                case StiConnectionIdent.OleDbDataSource:
                    return StiOleDbConnector.Get(connectionString);

                default:
                    return null;
            }
        }
        #endregion

        #region Constructors
        protected StiSqlDataConnector(string connectionString = null) : base(connectionString)
        {
        }
        #endregion
    }
}
