using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using System.Text;
using MySqlConnector;
using Stimulsoft.Base;
using Stimulsoft.Base.Databases;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    /// <summary>
    /// The server's storage in MySQL or MariaDB (StiServerConfig.Storage.MySqlConnectionString): a table
    /// for each table class, made or completed with the columns of its element's properties on first use.
    /// </summary>
    internal class StiMySqlDatabase : PriviVel
    {
        #region Methods.Connection
        /// <summary>
        /// A failed open runs CheckDatabase (which makes a missing database) and tries once more.
        /// </summary>
        protected internal override DbConnection OpenConnection()
        {
            var reconnect = 0;
            while (true)
            {
                try
                {
                    var connection = new MySqlConnection(StiServerConfig.Storage.MySqlConnectionString);
                    connection.Open();
                    return connection;
                }
                catch (Exception)
                {
                    if (reconnect == 1) throw;
                    reconnect++;
                    CheckDatabase();
                }
            }
        }
        #endregion

        #region Methods.Query
        private void AddParameters(MySqlParameterCollection parameters)
        {
            foreach (var p in Query.Parameters)
            {
                // A name that stands twice is bound once, with its first value.
                if (parameters.Contains("@" + p.Name)) continue;

                if (p.Type == typeof(byte[]))
                    parameters.Add(new MySqlParameter("@" + p.Name, MySqlDbType.LongBlob) { Value = p.Value ?? DBNull.Value });
                else
                    parameters.AddWithValue("@" + p.Name, p.Value ?? DBNull.Value);
            }
        }

        protected internal override DbDataAdapter CreateAdapter(DbConnection connection)
        {
            var adapter = new MySqlDataAdapter(Query.GenSql(), connection as MySqlConnection);
            AddParameters(adapter.SelectCommand.Parameters);
            return adapter;
        }

        protected internal override DbCommand CreateCommand(DbConnection connection)
        {
            var command = new MySqlCommand(Query.GenSql(), connection as MySqlConnection);
            AddParameters(command.Parameters);
            return command;
        }

        public override StiQuery GetQuery(StiDataQueryType type)
        {
            return new StiMySqlQuery(this, type);
        }
        #endregion

        #region Methods.CheckStructure
        private MySqlConnectionStringBuilder GetBuilder()
        {
            return new MySqlConnectionStringBuilder(StiServerConfig.Storage.MySqlConnectionString);
        }

        protected internal override string DatabaseName
        {
            get
            {
                try
                {
                    var name = GetBuilder().Database;
                    return string.IsNullOrEmpty(name) ? null : name;
                }
                catch
                {
                    return null;
                }
            }
        }

        protected internal override void CheckDatabase()
        {
            if (DatabaseName == null) return;

            using (new StiMutex(DatabaseMutex))
            {
                try
                {
                    var builder = GetBuilder();
                    builder.Database = string.Empty;
                    using (var connection = new MySqlConnection(builder.ConnectionString))
                    {
                        connection.Open();
                        using (var command = new MySqlCommand($"CREATE DATABASE IF NOT EXISTS `{DatabaseName.Replace("`", "``")}`", connection))
                        {
                            command.ExecuteNonQuery();
                        }
                    }
                }
                catch (Exception ex)
                {
                    StiLog.WriteException(ex);
                }
            }
        }

        private List<string> GetColumns(DbConnection connection, string sql)
        {
            var names = new List<string>();
            using (var command = new MySqlCommand(sql, connection as MySqlConnection))
            {
                command.Parameters.AddWithValue("@name", Table.Name);
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        names.Add(reader.GetString(0).ToLowerInvariant());
                }
            }
            return names;
        }

        private void Execute(DbConnection connection, string sql)
        {
            using (var command = new MySqlCommand(sql, connection as MySqlConnection))
            {
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Makes the table when it is missing, else adds the columns it lacks; then the indexes.
        /// </summary>
        internal override void CheckTable(DbConnection connection)
        {
            using (new StiMutex(TableMutex))
            {
                if (TableExist(connection))
                {
                    var columns = GetColumns(connection, "SELECT COLUMN_NAME FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = @name");

                    var add = GetProperties()
                        .Where(p => !columns.Contains(p.Name.ToLowerInvariant()))
                        .Select(p => $"ADD `{p.Name}` {GetColumnType(p.PropertyInfo, p.Name, p.Type)}")
                        .ToList();

                    if (Table is IStiAutoIncField && !columns.Contains(AutoIncColumnName.ToLowerInvariant()))
                        add.Add($"ADD `{AutoIncColumnName}` BIGINT NOT NULL AUTO_INCREMENT UNIQUE");

                    try
                    {
                        foreach (var item in add)
                        {
                            Execute(connection, $"ALTER TABLE {GetQueryTableName()} {item}");
                            StiLog.Connections.WriteInformation("Database.{0}.{1} is added.", Table.Name, item);
                        }
                    }
                    catch (Exception ex)
                    {
                        StiLog.Connections.WriteError(ex);
                    }
                    CheckIndexes(connection, true);
                }
                else
                {
                    var sb = new StringBuilder("`Key` VARCHAR(32) NOT NULL PRIMARY KEY");
                    foreach (var prop in GetProperties().Where(p => p.Name != "Key"))
                        sb.AppendFormat(", `{0}` {1}", prop.Name, GetColumnType(prop.PropertyInfo, prop.Name, prop.Type));

                    if (Table is IStiAutoIncField)
                        sb.AppendFormat(", `{0}` BIGINT NOT NULL AUTO_INCREMENT UNIQUE", AutoIncColumnName);

                    try
                    {
                        Execute(connection, $"CREATE TABLE {GetQueryTableName()} ({sb}) CHARACTER SET utf8mb4");
                        StiLog.Connections.WriteInformation("Database.{0} is created.", Table.Name);
                        CheckIndexes(connection, false);
                    }
                    catch (Exception ex)
                    {
                        StiLog.Connections.WriteError(ex);
                    }
                }
            }
        }

        private void CheckIndexes(DbConnection connection, bool checkExisting)
        {
            var names = GetIndexes().Where(n => n != AutoIncColumnName).ToList();
            if (names.Count == 0) return;

            var existing = checkExisting
                ? GetColumns(connection, "SELECT INDEX_NAME FROM information_schema.STATISTICS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = @name")
                : new List<string>();

            foreach (var name in names)
            {
                if (existing.Contains((name + "Index").ToLowerInvariant())) continue;

                try
                {
                    // Text columns are indexed on their first 255 characters.
                    var prop = GetProperties().FirstOrDefault(p => p.Name == name);
                    var length = prop != null && GetColumnType(prop.PropertyInfo, prop.Name, prop.Type).EndsWith("TEXT") ? "(255)" : "";
                    Execute(connection, $"CREATE INDEX `{name}Index` ON {GetQueryTableName()} (`{name}`{length})");
                    StiLog.Connections.WriteInformation("Database.{0}.{1}Index is added.", Table.Name, name);
                }
                catch (Exception ex)
                {
                    StiLog.Connections.WriteError(ex);
                }
            }
        }

        protected override string GetColumnType(PropertyInfo prop, string name, Type type)
        {
            if (type == typeof(string))
            {
                if (name.EndsWith("Key")) return "VARCHAR(32)";

                var attr = prop?.GetCustomAttributes(typeof(StiTableFieldLengthAttribute), true).FirstOrDefault() as StiTableFieldLengthAttribute;
                return attr != null ? $"VARCHAR({attr.Length})" : "LONGTEXT";
            }
            if (type == typeof(Guid)) return "VARCHAR(32)";
            if (type == typeof(bool) || type == typeof(bool?)) return "TINYINT(1)";
            if (type == typeof(float) || type == typeof(float?)) return "FLOAT";
            if (type == typeof(double) || type == typeof(double?)) return "DOUBLE";
            if (type == typeof(decimal) || type == typeof(decimal?)) return "DECIMAL(19,4)";
            if (type == typeof(byte) || type == typeof(byte?)) return "TINYINT UNSIGNED";
            if (type == typeof(int) || type == typeof(int?)) return "INT";
            if (type == typeof(long) || type == typeof(long?)) return "BIGINT";
            if (type == typeof(TimeSpan) || type == typeof(TimeSpan?)) return "TIME";
            if (type == typeof(DateTime) || type == typeof(DateTime?)) return "DATETIME(6)";
            if (type == typeof(byte[])) return "LONGBLOB";
            if (type.IsSubclassOf(typeof(StiObject)) || IsObjectCollection(type)) return "LONGTEXT";
            if (type.IsEnum || type.IsNullableEnum()) return "VARCHAR(1000)";

            return null;
        }

        protected override bool TableExist(DbConnection connection)
        {
            return GetColumns(connection, "SELECT TABLE_NAME FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = @name").Count > 0;
        }
        #endregion

        #region Ctor
        protected internal StiMySqlDatabase(IStiTable table)
            : base(table)
        {
        }

        protected internal StiMySqlDatabase(IStiTable table1, IStiTable table2)
            : base(table1, table2)
        {
        }
        #endregion
    }
}
