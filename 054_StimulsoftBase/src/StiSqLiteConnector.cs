using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Connector for a SQLite file through the Microsoft.Data.Sqlite driver.
    /// </summary>
    public class StiSqLiteConnector : StiSqlDataConnector
    {
        #region Properties
        public override StiConnectionIdent ConnectionIdent => StiConnectionIdent.SQLiteDataSource;

        public override StiConnectionOrder ConnectionOrder => StiConnectionOrder.SQLiteDataSource;

        public override string Name => "SQLite";

        public override Type SqlType => typeof(StiDbType.SQLite);

        public override int DefaultSqlType => (int)StiDbType.SQLite.Text;

        public override string[] NuGetPackages => new[] { "Microsoft.Data.Sqlite" };

        public override string NuGetVersion => "8.0.8";
        #endregion

        #region Methods
        public override string GetSampleConnectionString()
        {
            return StiDataOptions.SampleConnectionString.SQLite;
        }

        /// <summary>
        /// The driver has no data adapter, so a plain one runs the driver's select command.
        /// </summary>
        public override DbDataAdapter CreateAdapter(string query, DbConnection connection, CommandType commandType = CommandType.Text)
        {
            var adapter = new StiGenericDataAdapter
            {
                SelectCommand = CreateCommand(query, connection, commandType)
            };

            StiDataMonitor.Create(adapter);
            return adapter;
        }

        public override int GetSqlType(Type type)
        {
            if (type == typeof(long) || type == typeof(int) || type == typeof(short) || type == typeof(byte) ||
                type == typeof(sbyte) || type == typeof(ulong) || type == typeof(uint) || type == typeof(ushort) || type == typeof(bool))
                return (int)StiDbType.SQLite.Integer;

            if (type == typeof(double) || type == typeof(float))
                return (int)StiDbType.SQLite.Real;

            if (type == typeof(byte[]))
                return (int)StiDbType.SQLite.Blob;

            return (int)StiDbType.SQLite.Text;
        }

        public override Type GetNetType(int dbType)
        {
            switch ((StiDbType.SQLite)dbType)
            {
                case StiDbType.SQLite.Integer:
                    return typeof(long);

                case StiDbType.SQLite.Real:
                    return typeof(double);

                case StiDbType.SQLite.Blob:
                    return typeof(byte[]);

                default:
                    return typeof(string);
            }
        }

        /// <summary>
        /// Follows SQLite's rules of type affinity for a declared column type.
        /// </summary>
        public override Type GetNetType(string dbType)
        {
            var name = dbType.ToLowerInvariant();

            if (name.Contains("int"))
                return typeof(long);

            if (name.Contains("char") || name.Contains("clob") || name.Contains("text"))
                return typeof(string);

            if (name.Contains("blob") || name.Length == 0)
                return typeof(byte[]);

            if (name.Contains("real") || name.Contains("floa") || name.Contains("doub"))
                return typeof(double);

            if (name.Contains("date") || name.Contains("time"))
                return typeof(DateTime);

            if (name.Contains("bool"))
                return typeof(bool);

            if (name.Contains("dec") || name.Contains("num"))
                return typeof(decimal);

            return typeof(string);
        }

        /// <summary>
        /// SQLite has no information_schema views: the tables and views come from sqlite_master, their
        /// columns and keys from the table_info and foreign_key_list pragmas.
        /// </summary>
        public override StiDataSchema RetrieveSchema(bool allowException = false)
        {
            if (string.IsNullOrEmpty(ConnectionString))
                return null;

            var data = new StiDataSchema(ConnectionIdent);

            try
            {
                using (var connection = CreateConnection())
                {
                    OpenConnection(connection);

                    var tables = new List<StiDataTableSchema>();
                    var sql = "SELECT name, type FROM sqlite_master WHERE type IN ('table', 'view') AND name NOT LIKE 'sqlite%'";
                    using (var command = CreateCommand(sql, connection))
                    using (var reader = ExecuteReader(command, CommandBehavior.Default))
                    {
                        while (reader.Read())
                        {
                            var name = reader.GetString(0);
                            var table = new StiDataTableSchema(name, "select * from " + GetDatabaseSpecificName(name));

                            if (reader.GetString(1) == "view")
                                data.Views.Add(table);
                            else
                                data.Tables.Add(table);

                            tables.Add(table);
                        }
                    }

                    foreach (var table in tables)
                    {
                        using (var command = CreateCommand("SELECT name, type, pk FROM pragma_table_info(@table)", connection))
                        {
                            command.Parameters.Add(CreateParameter("@table", table.Name));
                            using (var reader = ExecuteReader(command, CommandBehavior.Default))
                            {
                                while (reader.Read())
                                {
                                    var column = new StiDataColumnSchema(reader.GetString(0), GetNetType(reader.IsDBNull(1) ? string.Empty : reader.GetString(1)));
                                    column.PrimaryKey = reader.GetInt64(2) > 0;
                                    table.Columns.Add(column);
                                }
                            }
                        }

                        using (var command = CreateCommand("SELECT id, \"table\", \"from\", \"to\" FROM pragma_foreign_key_list(@table) ORDER BY id, seq", connection))
                        {
                            command.Parameters.Add(CreateParameter("@table", table.Name));
                            using (var reader = ExecuteReader(command, CommandBehavior.Default))
                            {
                                while (reader.Read())
                                {
                                    var parentName = reader.GetString(1);
                                    var parentColumn = reader.IsDBNull(3) ? null : reader.GetString(3);
                                    var parent = tables.Find(t => string.Equals(t.Name, parentName, StringComparison.OrdinalIgnoreCase));

                                    // A key that names no parent column refers to the parent's primary key.
                                    if (parentColumn == null)
                                        parentColumn = parent?.Columns.Find(c => c.PrimaryKey)?.Name;

                                    if (parent != null && parentColumn != null)
                                        data.AddRelationColumns($"FK_{table.Name}_{reader.GetInt64(0)}", parent.Name, parentColumn, table.Name, reader.GetString(2));
                                }
                            }
                        }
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
        #endregion

        #region Methods.static
        public static StiSqLiteConnector Get(string connectionString = null)
        {
            return new StiSqLiteConnector(connectionString);
        }
        #endregion

        #region Constructors
        public StiSqLiteConnector(string connectionString = null) : base(connectionString)
        {
            NameAssembly = "Microsoft.Data.Sqlite.dll";
            TypeConnection = "Microsoft.Data.Sqlite.SqliteConnection";
            TypeCommand = "Microsoft.Data.Sqlite.SqliteCommand";
            TypeParameter = "Microsoft.Data.Sqlite.SqliteParameter";
            TypeDbType = "Microsoft.Data.Sqlite.SqliteType";
            TypeConnectionStringBuilder = "Microsoft.Data.Sqlite.SqliteConnectionStringBuilder";
        }
        #endregion
    }
}
