using System;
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
