/*
 * Reads and changes Microsoft SQL Server storage for a server table, and creates the database, the
 * table, missing columns and indexes when they are absent. OpenConnection connects with the
 * configured connection string; if the first attempt fails, it calls CheckDatabase once and then
 * tries again. CheckDatabase uses a connection string with the catalog removed, because the target
 * database may not exist yet. CheckTable either alters an existing table or creates a new one, and
 * then CheckIndexes runs. Both parsers of the connection string keep their last result in static
 * fields, keyed by the string's hash code, so repeated reads skip the parsing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using Stimulsoft.Base;
using Stimulsoft.Base.Databases;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal class StiMsSqlDatabase : PriviVel
    {
        #region Methods.Connection
        /// <summary>
        /// Makes at most two attempts. The first failure raises reconnect to 1 and runs
        /// CheckDatabase, which may create a missing database. The second failure rethrows to the
        /// caller. The caller owns the returned open connection.
        /// </summary>
        protected internal override DbConnection OpenConnection()
        {
            int reconnect = 0;
            while (true)
            {
                try
                {
                    var connection = new SqlConnection(StiServerConfig.Storage.MsSqlConnectionString);
                    connection.Open();
                    return connection;
                }
                catch (Exception)
                {
                    if (reconnect == 1) throw;
                    reconnect++;
                    CheckDatabase();
                    //try again
                    continue;
                }
            }
        }
        #endregion

        #region Methods.Query
        protected internal override DbDataAdapter CreateAdapter(DbConnection connection)
        {
            // Binds each query parameter once, and the first one with a given name wins. A null
            // value is sent as DBNull. Byte arrays are bound explicitly as SqlDbType.Image; every
            // other value gets a type inferred by AddWithValue.
            var adapter = new SqlDataAdapter(Query.GenSql(), connection as SqlConnection);
            foreach (var p in Query.Parameters)
            {
                var name = p.Name;
                if (!adapter.SelectCommand.Parameters.Contains(name))
                {
                    if (p.Type == typeof(byte[]))
                    {
                        var parameter = new SqlParameter(p.Name, SqlDbType.Image);
                        parameter.Value = p.Value ?? DBNull.Value;
                        adapter.SelectCommand.Parameters.Add(parameter);
                    }
                    else
                    {
                        adapter.SelectCommand.Parameters.AddWithValue(name, p.Value ?? DBNull.Value);
                    }
                }
            }
            return adapter;
        }

        protected internal override DbCommand CreateCommand(DbConnection connection)
        {
            // Binds parameters with the same rules as CreateAdapter, but returns a command for
            // non-select statements.
            var query = new SqlCommand(Query.GenSql(), connection as SqlConnection);
            foreach (var p in Query.Parameters)
            {
                if (!query.Parameters.Contains(p.Name))
                {
                    if (p.Type == typeof(byte[]))
                    {
                        var parameter = new SqlParameter(p.Name, SqlDbType.Image);
                        parameter.Value = p.Value ?? DBNull.Value;
                        query.Parameters.Add(parameter);
                    }
                    else
                    {
                        query.Parameters.AddWithValue(p.Name, p.Value ?? DBNull.Value);
                    }
                }
            }

            return query;
        }
        #endregion

        #region Methods.CheckStructure
        protected internal override void CheckDatabase()
        {
            // Nothing happens when the connection string names no catalog. DatabaseExist also
            // answers true when its check throws, so a server that cannot be reached never leads
            // to a CREATE DATABASE attempt.
            if (DatabaseName == null || DatabaseExist()) return;

            // The mutex keeps concurrent callers from creating the same database at once.
            using (new StiMutex(DatabaseMutex))
            {
                try
                {
                    using (var connection = new SqlConnection(GetConnectionStringWODatabase()))
                    {
                        connection.Open();
                        // The name is bracket-quoted and any ']' is doubled, so a name like a]b
                        // becomes [a]]b].
                        using (var query = new SqlCommand($"CREATE DATABASE [{DatabaseName.Replace("]", "]]")}]", connection))
                        {
                            query.ExecuteNonQuery();
                        }

                        connection.Close();
                    }
                }
                catch (Exception ex)
                {
                    // Failures are logged and not thrown, so OpenConnection still makes its second
                    // connection attempt.
                    StiLog.WriteException(ex);
                }
            }
        }

        static int prevGetConnectionStringWODatabaseHash = 0;
        static string prevGetConnectionStringWODatabaseValue = null;
        /// <summary>
        /// Example: "Data Source=srv;Initial Catalog=Reports;User ID=u" becomes "Data Source =
        /// srv;User ID = u". Keys are matched after trimming and lowercasing. A segment without '='
        /// or a repeated key throws, and the catch then returns the full connection string.
        /// </summary>
        private string GetConnectionStringWODatabase()
        {
            // for increase speed
            try
            {
                var str = StiServerConfig.Storage.MsSqlConnectionString;
                if (str == null) return null;

                var strHashCode = str.GetHashCode();
                if (prevGetConnectionStringWODatabaseValue != null && prevGetConnectionStringWODatabaseHash == strHashCode)
                    return prevGetConnectionStringWODatabaseValue;

                prevGetConnectionStringWODatabaseHash = strHashCode;

                var items = str
                    .Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(x => x.Split(new[] { '=' }))
                    .ToDictionary(y => y[0], y => y[1])
                    .Where(e => e.Key.ToLowerInvariant().Trim() != "initial catalog" && e.Key.ToLowerInvariant().Trim() != "database");

                prevGetConnectionStringWODatabaseValue = string.Join(";", items.Select(e => e.Key + " = " + e.Value).ToArray());
                return prevGetConnectionStringWODatabaseValue;
            }
            catch
            {
                // we do not change previous values if exception
                return StiServerConfig.Storage.MsSqlConnectionString;
            }
        }

        static int prevDatabaseNameHash = 0;
        static string prevDatabaseNameValue = string.Empty;
        /// <summary>
        /// For the string in the example above, this returns "Reports" from either an "Initial
        /// Catalog" key or a "Database" key. A null result is never served from the cache, so a
        /// string without a catalog is parsed again on every read.
        /// </summary>
        protected internal override string DatabaseName
        {
            get
            {
                // for increase speed
                try
                {
                    var str = StiServerConfig.Storage.MsSqlConnectionString;
                    if (str == null) return null;

                    var strHashCode = str.GetHashCode();
                    if (prevDatabaseNameValue != null && prevDatabaseNameHash == strHashCode)
                        return prevDatabaseNameValue;


                    prevDatabaseNameHash = strHashCode;

                    prevDatabaseNameValue = str
                        .Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                        .Select(x => x.Split(new[] { '=' }))
                        .ToDictionary(y => y[0], y => y[1])
                        .Where(e => e.Key.ToLowerInvariant().Trim() == "initial catalog" || e.Key.ToLowerInvariant().Trim() == "database")
                        .Select(e => e.Value)
                        .FirstOrDefault();

                    return prevDatabaseNameValue;
                }
                catch
                {
                    // we do not change previous values if exception
                    return null;
                }
            }
        }

        internal override void CheckTable(DbConnection connection)
        {
            // The mutex keeps concurrent callers from altering or creating the same table at once.
            using (new StiMutex(TableMutex))
            {
                if (TableExist(connection))
                {
                    //check for missing columns
                    var dt = new DataTable();
                    // Loads the existing column names, which ColumnExist then compares without
                    // regard to case.
                    using (var adapter = new SqlDataAdapter("SELECT name FROM sys.columns WHERE object_id = OBJECT_ID(@name) ", connection as SqlConnection))
                    {
                        // OBJECT_ID parses its argument as a multipart name, so the table name is
                        // bracket-quoted before the lookup.
                        adapter.SelectCommand.Parameters.AddWithValue("@name", "[" + Table.Name.Replace("]", "]]") + "]");
                        adapter.Fill(dt);
                    }

                    var add = new List<string>();
                    foreach (var pair in GetProperties())
                    {
                        if (!ColumnExist(dt, pair.Name))
                        {
                            // Each missing property column becomes a separate ADD clause, run in
                            // its own ALTER TABLE statement.
                            add.Add($"ADD [{pair.Name}] {GetColumnType(pair.PropertyInfo, pair.Name, pair.Type)}");
                        }
                    }
                    if (Table is IStiAutoIncField && !ColumnExist(dt, AutoIncColumnName))
                    {
                        add.Add($"ADD [{AutoIncColumnName}] INT IDENTITY(1,1) ");
                    }
                    if (add.Count > 0)
                    {
                        // The try wraps the whole loop. A failing ALTER is logged, and the ADD
                        // clauses after it are not run in this call.
                        try
                        {
                            foreach (var item in add)
                            {
                                using (var query = new SqlCommand($"ALTER TABLE {GetQueryTableName()} {item}", connection as SqlConnection))
                                {
                                    query.ExecuteNonQuery();
                                    StiLog.Connections.WriteInformation("Database.{0}.{1} is added.", Table.Name, item);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            StiLog.Connections.WriteError(ex);
                        }
                    }
                    // Runs even when adding columns failed. Existing indexes are checked first, so
                    // only missing ones are created.
                    CheckIndexes(connection, true);
                }
                else
                {
                    StringBuilder sb = new StringBuilder();
                    // Every new table gets a Key column of 32 characters as its primary key. The
                    // property loop skips a property named Key, so the column is not declared
                    // twice.
                    sb = sb.Append(@"[Key] NVARCHAR(32) NOT NULL PRIMARY KEY");


                    foreach (var pair in GetProperties())
                    {
                        if (pair.Name != "Key")
                        {
                            sb = sb.AppendFormat(@", [{0}] {1}", pair.Name, GetColumnType(pair.PropertyInfo, pair.Name, pair.Type));
                        }
                    }
                    if (Table is IStiAutoIncField)
                    {
                        if (sb.Length > 0) sb = sb.Append(", ");
                        // The identity column starts at 1 and grows by 1 for each inserted row.
                        sb = sb.AppendFormat("[{0}] INT IDENTITY(1,1) ", AutoIncColumnName);
                    }
                    try
                    {
                        using (var query = new SqlCommand($"CREATE TABLE {GetQueryTableName()} ({sb})", connection as SqlConnection))
                        {
                            query.ExecuteNonQuery();

                            StiLog.Connections.WriteInformation("Database.{0} is created.", Table.Name);
                        }
                        // Runs only after CREATE TABLE succeeds, with no lookup of existing
                        // indexes, since a new table has none.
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
        /// Each indexed column gets a single-column index named after it plus "Index", so a column
        /// UserKey gets UserKeyIndex.
        /// </summary>
        private void CheckIndexes(DbConnection connection, bool checkExisting)
        {
            var names = GetIndexes();
            if (names.Count > 0)
            {
                var dt = new DataTable();
                // When checkExisting is false, dt stays empty and every listed index is created.
                if (checkExisting)
                {
                    using (var adapter = new SqlDataAdapter("SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(@name) ", connection as SqlConnection))
                    {
                        adapter.SelectCommand.Parameters.AddWithValue("@name", "[" + Table.Name.Replace("]", "]]") + "]");
                        adapter.Fill(dt);
                    }
                }
                foreach (var name in names)
                {
                    if (!IndexExist(dt, name + "Index") || !checkExisting)
                    {
                        // Each index has its own try, so one failed index does not stop the others
                        // from being created.
                        try
                        {
                            using (var query = new SqlCommand($"CREATE INDEX {name}Index ON [{Table.Name}] ([{name}])", connection as SqlConnection))
                            {
                                query.ExecuteNonQuery();
                                StiLog.Connections.WriteInformation("Database.{0}.{1}Index is added.", Table.Name, name);
                            }
                        }
                        catch (Exception ex)
                        {
                            StiLog.Connections.WriteError(ex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The order of checks matters. Strings are tested first, so a string property whose name
        /// ends in "Key" always gets 32 characters, the same width as the Key primary key, even
        /// when it has a length attribute. Any type not listed yields null.
        /// </summary>
        protected override string GetColumnType(System.Reflection.PropertyInfo prop, string name, Type type)
        {
            if (type == typeof(string))
            {
                if (name.EndsWith("Key"))
                {
                    return "NVARCHAR(32)";
                }
                if (prop != null)
                {
                    // A length attribute sets a fixed width, so Length 100 gives NVARCHAR(100).
                    // Without one the column is NVARCHAR(MAX).
                    var attr = prop.GetCustomAttributes(typeof(StiTableFieldLengthAttribute), true).FirstOrDefault() as StiTableFieldLengthAttribute;
                    if (attr != null)
                        return $"NVARCHAR({attr.Length})";
                }
                return "NVARCHAR(MAX)";
            }
            else if (type == typeof(Guid))
            {
                return "NVARCHAR(32)";
            }
            else if (type == typeof(bool) || type == typeof(bool?))
            {
                return "BIT";
            }
            else if (type == typeof(float) || type == typeof(float?))
            {
                return "REAL";
            }
            else if (type == typeof(double) || type == typeof(double?))
            {
                return "FLOAT";
            }
            else if (type == typeof(decimal) || type == typeof(decimal?))
            {
                // Decimals are stored as MONEY, so SQL Server fixes them at four decimal places.
                return "MONEY";
            }
            else if (type == typeof(byte) || type == typeof(byte?))
            {
                return "TINYINT";
            }
            else if (type == typeof(int) || type == typeof(int?))
            {
                return "INT";
            }
            else if (type == typeof(long) || type == typeof(long?))
            {
                return "BIGINT";
            }
            else if (type == typeof(TimeSpan) || type == typeof(TimeSpan?))
            {
                return "TIME";
            }
            else if (type == typeof(DateTime) || type == typeof(DateTime?))
            {
                return "DATETIME2";
            }
            else if (type == typeof(byte[]))
            {
                return "VARBINARY(MAX)";
            }
            else if (type.IsSubclassOf(typeof(StiObject)))
            {
                return "NVARCHAR(MAX)";
            }
            else if (IsObjectCollection(type))
            {
                return "NVARCHAR(MAX)";
            }
            else if (type.IsEnum || type.IsNullableEnum())
            {
                // Enums, nullable ones included, are stored in a text column of up to 1000
                // characters.
                return "NVARCHAR(1000)";
            }
            return null;
        }
        #endregion

        public override StiQuery GetQuery(StiDataQueryType type)
        {
            // The query is bound to this database instance, so CreateAdapter and CreateCommand can
            // later read its SQL and parameters through Query.
            return new StiMsSqlQuery(this, type);
        }

        #region Methods.Check
        /// <summary>
        /// Compares the "name" column of the sys.indexes rows without regard to case.
        /// </summary>
        internal bool IndexExist(DataTable table, string indexName)
        {
            indexName = indexName.ToLowerInvariant();
            return table.Rows.Cast<DataRow>().Select(row => row["name"].ToString().ToLowerInvariant()).Any(e => e == indexName);
        }

        /// <summary>
        /// Compares the "name" column of the sys.columns rows without regard to case.
        /// </summary>
        internal bool ColumnExist(DataTable table, string columnName)
        {
            columnName = columnName.ToLowerInvariant();
            return table.Rows.Cast<DataRow>().Select(row => row["name"].ToString().ToLowerInvariant()).Any(e => e == columnName);
        }

        /// <summary>
        /// Connects without a catalog, because the database being checked may not exist. It returns
        /// true on any error, including a failed connection.
        /// </summary>
        internal bool DatabaseExist()
        {
            using (var connection = new SqlConnection(GetConnectionStringWODatabase()))
            {
                try
                {
                    connection.Open();

                    using (var query = new SqlCommand("SELECT name FROM sys.databases WHERE name = @name", connection))
                    {
                        query.Parameters.AddWithValue("@name", (object)DatabaseName ?? DBNull.Value);
                        using (var reader = query.ExecuteReader())
                        {
                            return reader.HasRows;
                        }
                    }
                }
                catch
                {
                    return true;
                }
                finally
                {
                    connection.Close();
                }
            }
        }

        protected override bool TableExist(DbConnection connection)
        {
            // Matches the table by name only, with no schema in the lookup, and reports whether
            // any row came back.
            using (var query = new SqlCommand("SELECT * FROM sys.tables where name = @name", connection as SqlConnection))
            {
                query.Parameters.AddWithValue("@name", (object)Table.Name ?? DBNull.Value);
                using (var reader = query.ExecuteReader())
                {
                    return reader.HasRows;
                }
            }
        }
        #endregion

        #region Ctor
        protected internal StiMsSqlDatabase(IStiTable table)
            : base(table)
        {
        }

        protected internal StiMsSqlDatabase(IStiTable table1, IStiTable table2)
            : base(table1, table2)
        {
        }
        #endregion
    }
}
