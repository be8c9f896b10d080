/*
 * Implements storage on a SQL Server Compact database file. Opening a connection retries once
 * after CheckDatabase has created the folder and the database file. CheckTable, run under a named
 * mutex, either creates the table from the reflected column list or adds whatever columns and
 * indexes are missing. Commands and adapters take their SQL and parameters from the current Query,
 * so Query must be set first. Column types come from GetColumnType, which the base class also uses
 * to decide which properties become columns.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Databases;
using Stimulsoft.Server.Objects;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Stimulsoft.Server
{
    #region Class StiSqlCeDatabase
    internal class StiSqlCeDatabase : PriviVel
    {
        /// <summary>
        /// Creates the folder that will hold the database file. Failures are logged rather than
        /// thrown, so a later open or create surfaces the actual error.
        /// </summary>
        internal void CheckDatabaseLocation()
        {
            var filePath = StiServerFile.Databases.GetSqlCeDatabaseFile();

            try
            {
                var dir = Path.GetDirectoryName(filePath);
                if (!string.IsNullOrWhiteSpace(dir) && !Directory.Exists(dir)) Directory.CreateDirectory(dir);
            }
            catch (Exception ex)
            {
                StiLog.WriteException(ex);
            }
        }

        /// <summary>
        /// Makes at most two attempts. The first failure runs CheckDatabase to create a missing
        /// folder or file and then retries; the second failure rethrows. The caller owns the
        /// returned connection and must close it.
        /// </summary>
        protected internal override DbConnection OpenConnection()
        {
            var count = 0;

            while (true)
            {
                try
                {
                    var connection = new SqlCeConnection(StiServerConfig.Storage.Databases.SqlCe.GetConnectionString());
                    connection.Open();

                    return connection;
                }
                catch (Exception)
                {
                    if (count == 1) throw;
                    count++;

                    CheckDatabase();
                    continue;
                }
            }
        }

        /// <summary>
        /// Cache for DatabaseName, keyed by the hash of the last connection string; it is static,
        /// so every instance in the process shares it.
        /// </summary>
        private static int prevDatabaseNameHash;

        private static string prevDatabaseNameValue;

        /// <summary>
        /// Parameters are added in order, and a name already present is skipped, so the first of
        /// duplicate names wins. Byte arrays are typed as Image explicitly, other values get a type
        /// inferred from the value, and null becomes DBNull.Value so it is sent as SQL NULL.
        /// </summary>
        protected internal override DbDataAdapter CreateAdapter(DbConnection connection)
        {
            var adapter = new SqlCeDataAdapter(Query.GenSql(), connection as SqlCeConnection);

            foreach (var param in Query.Parameters)
            {
                var name = param.Name;
                if (adapter.SelectCommand.Parameters.Contains(name)) continue;

                if (param.Type == typeof(byte[]))
                {
                    var par = new SqlCeParameter(param.Name, SqlDbType.Image);
                    par.Value = param.Value ?? DBNull.Value;
                    adapter.SelectCommand.Parameters.Add(par);
                }
                else
                    adapter.SelectCommand.Parameters.AddWithValue(name, param.Value ?? DBNull.Value);
            }

            return adapter;
        }

        /// <summary>
        /// Applies the same parameter rules as CreateAdapter to a plain command.
        /// </summary>
        protected internal override DbCommand CreateCommand(DbConnection connection)
        {
            var command = new SqlCeCommand(Query.GenSql(), connection as SqlCeConnection);

            foreach (var param in Query.Parameters)
            {
                if (command.Parameters.Contains(param.Name)) continue;

                if (param.Type == typeof(byte[]))
                {
                    var par = new SqlCeParameter(param.Name, SqlDbType.Image);
                    par.Value = param.Value ?? DBNull.Value;
                    command.Parameters.Add(par);
                }
                else
                    command.Parameters.AddWithValue(param.Name, param.Value ?? DBNull.Value);
            }

            return command;
        }

        /// <summary>
        /// Does nothing when the connection string yields no file path or the file already exists.
        /// The existence check runs before the mutex is taken, so if another caller creates the
        /// file in between, CreateDatabase fails and the error is only logged.
        /// </summary>
        protected internal override void CheckDatabase()
        {
            CheckDatabaseLocation();

            if (DatabaseName == null || DatabaseExist())
                return;

            using (new StiMutex(DatabaseMutex))
            {
                try
                {
                    new SqlCeEngine(StiServerConfig.Storage.Databases.SqlCe.GetConnectionString()).CreateDatabase();
                }
                catch (Exception ex)
                {
                    StiLog.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Runs entirely under the table mutex, so concurrent callers do not both alter or create
        /// the same table.
        /// </summary>
        internal override void CheckTable(DbConnection connection)
        {
            using (new StiMutex(TableMutex))
            {
                if (TableExist(connection))
                {
                    var dt = new DataTable();
                    // Reads the existing column names so that ColumnExist can find missing ones
                    // case-insensitively.
                    using (var sda = new SqlCeDataAdapter("SELECT column_name FROM Information_SCHEMA.columns WHERE Table_name = @tableName ", connection as SqlCeConnection))
                    {
                        sda.SelectCommand.Parameters.AddWithValue("@tableName", Table.Name ?? string.Empty);
                        sda.Fill(dt);
                    }

                    var sql = new List<string>();
                    foreach (var prop in GetProperties())
                    {
                        if (!ColumnExist(dt, prop.Name))
                            sql.Add($"ADD COLUMN [{prop.Name}] {GetColumnType(prop.PropertyInfo, prop.Name, prop.Type)}");
                    }

                    if (Table is IStiAutoIncField && !ColumnExist(dt, AutoIncColumnName))
                    {
                        sql.Add($"ADD COLUMN [{AutoIncColumnName}] INT IDENTITY(1,1) ");
                    }

                    // All ALTER statements share one try: the first failing statement is logged
                    // and the remaining ones are skipped, but index checking still runs
                    // afterwards.
                    if (sql.Count > 0)
                    {
                        try
                        {
                            foreach (var command in sql)
                            {
                                using (var com = new SqlCeCommand($"ALTER TABLE {GetQueryTableName()} {command}", connection as SqlCeConnection))
                                {
                                    com.ExecuteNonQuery();
                                    StiLog.Connections.WriteInformation("Database.{0}.{1} is added.", Table.Name, command);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            StiLog.Connections.WriteError(ex);
                        }
                    }

                    CheckIndexes(connection, true);
                }
                else
                {
                    // New tables always start with an NVARCHAR(32) Key primary key, and a property
                    // called Key is skipped to avoid a duplicate column. For example, properties
                    // Key, OwnerKey (string) and Created (DateTime) give "[Key] NVARCHAR(32) NOT
                    // NULL PRIMARY KEY, [OwnerKey] NVARCHAR(32), [Created] DATETIME".
                    var sql = new StringBuilder();
                    sql = sql.Append("[Key] NVARCHAR(32) NOT NULL PRIMARY KEY");

                    foreach (var prop in GetProperties())
                    {
                        if (prop.Name == "Key")
                            continue;

                        sql = sql.AppendFormat(", [{0}] {1}", prop.Name, GetColumnType(prop.PropertyInfo, prop.Name, prop.Type));
                    }

                    if (Table is IStiAutoIncField)
                    {
                        if (sql.Length > 0) sql = sql.Append(", ");
                        sql = sql.AppendFormat("[{0}] INT IDENTITY(1,1) ", AutoIncColumnName);
                    }

                    try
                    {
                        using (var command = new SqlCeCommand($"CREATE TABLE {GetQueryTableName()} ({sql})", connection as SqlCeConnection))
                        {
                            command.ExecuteNonQuery();
                            StiLog.Connections.WriteInformation("Database.{0} is created.", Table.Name);
                        }

                        // Indexes are built only if CREATE TABLE succeeded, and existing ones are
                        // not read because the table is new.
                        CheckIndexes(connection, false);
                    }
                    catch (Exception ex)
                    {
                        StiLog.Connections.WriteError(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Index names are the column name plus "Index", so column Name gives NameIndex. With
        /// checkExisting false the schema is not read, dt stays empty and every index is attempted.
        /// Each CREATE INDEX has its own try, so one failure does not stop the rest.
        /// </summary>
        private void CheckIndexes(DbConnection connection, bool checkExisting)
        {
            var indexes = GetIndexes();
            if (indexes.Count > 0)
            {
                DataTable dt = new DataTable();

                if (checkExisting)
                {
                    using (var sda = new SqlCeDataAdapter("SELECT * FROM INFORMATION_SCHEMA.indexes WHERE table_name = @tableName ", connection as SqlCeConnection))
                    {
                        sda.SelectCommand.Parameters.AddWithValue("@tableName", Table.Name ?? string.Empty);
                        sda.Fill(dt);
                    }
                }

                foreach (var index in indexes)
                {
                    if (IndexExist(dt, index + "Index") && checkExisting)
                        continue;

                    try
                    {
                        using (var command = new SqlCeCommand($"CREATE INDEX {index}Index ON [{Table.Name}] ([{index}])", connection as SqlCeConnection))
                        {
                            command.ExecuteNonQuery();
                            StiLog.Connections.WriteInformation("Database.{0}.{1}Index is added.", Table.Name, index);
                        }
                    }
                    catch (Exception ex)
                    {
                        StiLog.Connections.WriteError(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Order matters. For strings, a name ending in "Key" wins over
        /// StiTableFieldLengthAttribute, so ReportKey is NVARCHAR(32) even with a length of 200;
        /// other strings use the attribute length or fall back to NTEXT, as a column with no
        /// PropertyInfo does. StiObject values and lists map to NTEXT and enums to NVARCHAR(1000),
        /// because SetValue stores them as JSON and as strings. Null marks a type as unsupported.
        /// </summary>
        protected override string GetColumnType(PropertyInfo prop, string name, Type type)
        {
            if (type == typeof(string))
            {
                if (name.EndsWith("Key"))
                    return "NVARCHAR(32)";

                if (prop != null)
                {
                    var attrs = prop.GetCustomAttributes(typeof(StiTableFieldLengthAttribute), true).FirstOrDefault() as StiTableFieldLengthAttribute;
                    if (attrs != null) return $"NVARCHAR({attrs.Length})";
                }

                return "NTEXT";
            }
            if (type == typeof(Guid))
                return "NVARCHAR(32)";

            if (type == typeof(bool) || type == typeof(bool?))
                return "BIT";

            if (type == typeof(float) || type == typeof(float?))
                return "REAL";

            if (type == typeof(double) || type == typeof(double?))
                return "FLOAT";

            if (type == typeof(decimal) || type == typeof(decimal?))
                return "MONEY";

            if (type == typeof(Byte) || type == typeof(Byte?))
                return "TINYINT";

            if (type == typeof(int) || type == typeof(int?))
                return "INT";

            if (type == typeof(long) || type == typeof(long?))
                return "BIGINT";

            if (type == typeof(TimeSpan) || type == typeof(TimeSpan?))
                return "TIME";

            if (type == typeof(DateTime) || type == typeof(DateTime?))
                return "DATETIME";

            if (type == typeof(Byte[]))
                return "IMAGE";

            if (type.IsSubclassOf(typeof(StiObject)))
                return "NTEXT";

            if (IsObjectCollection(type))
                return "NTEXT";

            if (type.IsEnum || type.IsNullableEnum())
                return "NVARCHAR(1000)";

            return null;
        }

        /// <summary>
        /// Every query type gets a StiSqlCeQuery bound to this instance.
        /// </summary>
        public override StiQuery GetQuery(StiDataQueryType type)
        {
            return new StiSqlCeQuery(this, type);
        }

        /// <summary>
        /// Takes the file path from the "Data Source" or "Database" entry of the connection string,
        /// matching keys after trimming and case-insensitively. For example, "Data
        /// Source=server.sdf;Max Database Size=256" gives "server.sdf". An entry without '=' or a
        /// repeated key throws inside the parse, which yields null, and a value containing '=' is
        /// cut at that character.
        /// </summary>
        protected internal override string DatabaseName
        {
            get
            {
                try
                {
                    var value = StiServerConfig.Storage.Databases.SqlCe.GetConnectionString();
                    if (value == null) return null;

                    // The cached value is reused only when the hash matches and a non-null result
                    // was cached; a null result is recomputed on each call.
                    var hash = value.GetHashCode();
                    if (prevDatabaseNameValue != null && prevDatabaseNameHash == hash)
                        return prevDatabaseNameValue;

                    prevDatabaseNameHash = hash;
                    prevDatabaseNameValue = value
                        .Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                        .Select(x => x.Split('='))
                        .ToDictionary(x => x[0], y => y[1])
                        .Where(e => e.Key.ToLowerInvariant().Trim() == "data source" ||
                                    e.Key.ToLowerInvariant().Trim() == "database")
                        .Select(e => e.Value)
                        .FirstOrDefault();

                    return prevDatabaseNameValue;
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Matches index names case-insensitively against the index_name column of an
        /// INFORMATION_SCHEMA.indexes result.
        /// </summary>
        internal bool IndexExist(DataTable table, string indexName)
        {
            indexName = indexName.ToLowerInvariant();
            return table.Rows.Cast<DataRow>().Select(row => row["index_name"].ToString().ToLowerInvariant()).Any(e => e == indexName);
        }

        /// <summary>
        /// Matches column names case-insensitively against the column_name column of an
        /// INFORMATION_SCHEMA.columns result.
        /// </summary>
        internal bool ColumnExist(DataTable table, string columnName)
        {
            columnName = columnName.ToLowerInvariant();
            return table.Rows.Cast<DataRow>().Select(row => row["column_name"].ToString().ToLowerInvariant()).Any(e => e == columnName);
        }

        /// <summary>
        /// Treats DatabaseName as a file path. Any exception while reading it reports the database
        /// as missing, which CheckDatabase then tries to create.
        /// </summary>
        internal bool DatabaseExist()
        {
            try
            {
                return File.Exists(DatabaseName);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// A null table name is sent as an empty string, which matches no table, so the result is
        /// false.
        /// </summary>
        protected override bool TableExist(DbConnection connection)
        {
            using (var sda = new SqlCeDataAdapter("select * from information_schema.tables where table_name = @tableName", connection as SqlCeConnection))
            {
                sda.SelectCommand.Parameters.AddWithValue("@tableName", Table.Name ?? string.Empty);

                var dt = new DataTable();
                sda.Fill(dt);

                return dt.Rows.Count > 0;
            }
        }

        protected internal StiSqlCeDatabase(IStiTable table) : base(table)
        {
        }

        protected internal StiSqlCeDatabase(IStiTable table1, IStiTable table2) : base(table1, table2)
        {
        }
    }
    #endregion
}
