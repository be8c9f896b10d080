using System;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Connector for MySQL through the MySql.Data driver; StiMySqlNetConnector is the same with
    /// the MySqlConnector driver.
    /// </summary>
    public class StiMySqlConnector : StiSqlDataConnector
    {
        #region Properties
        public override StiConnectionIdent ConnectionIdent => StiConnectionIdent.MySqlDataSource;

        public override StiConnectionOrder ConnectionOrder => StiConnectionOrder.MySqlDataSource;

        public override string Name => "MySQL";

        public override Type SqlType => typeof(StiDbType.MySql);

        public override int DefaultSqlType => (int)StiDbType.MySql.Text;

        public override string[] NuGetPackages => new[] { "MySql.Data" };

        public override string NuGetVersion => "8.0.33";

        /// <summary>
        /// Only the objects of the connection's database.
        /// </summary>
        protected override string SchemaCondition => "table_schema = DATABASE()";
        #endregion

        #region Methods.Insert/Update
        protected override string GetIdentityQuery()
        {
            return "SELECT LAST_INSERT_ID()";
        }
        #endregion

        #region Methods
        public override string GetSampleConnectionString()
        {
            return StiDataOptions.SampleConnectionString.MySql;
        }

        /// <summary>
        /// The MySql.Data and MySqlConnector drivers.
        /// </summary>
        public override StiDataConnector[] GetFamilyConnectors()
        {
            return new StiDataConnector[]
            {
                new StiMySqlConnector(ConnectionString),
                new StiMySqlNetConnector(ConnectionString)
            };
        }

        /// <summary>
        /// Wraps in back quotes and doubles inner back quotes.
        /// </summary>
        public override string GetDatabaseSpecificName(string name)
        {
            return "`" + name.Replace("`", "``") + "`";
        }

        /// <summary>
        /// MySQL keeps the referenced columns in key_column_usage itself.
        /// </summary>
        protected override string GetForeignKeysQuery()
        {
            return
                "SELECT constraint_name, table_schema, table_name, column_name, referenced_table_schema AS ref_schema, " +
                "referenced_table_name AS ref_table, referenced_column_name AS ref_column " +
                "FROM information_schema.key_column_usage WHERE referenced_table_name IS NOT NULL AND table_schema = DATABASE() " +
                "ORDER BY table_name, constraint_name, ordinal_position";
        }

        /// <summary>
        /// Types not listed are sent as VarChar.
        /// </summary>
        public override int GetSqlType(Type type)
        {
            if (type == typeof(DateTime)) return (int)StiDbType.MySql.DateTime;
            if (type == typeof(TimeSpan)) return (int)StiDbType.MySql.Time;
            if (type == typeof(long)) return (int)StiDbType.MySql.Int64;
            if (type == typeof(int)) return (int)StiDbType.MySql.Int32;
            if (type == typeof(short)) return (int)StiDbType.MySql.Int16;
            if (type == typeof(sbyte)) return (int)StiDbType.MySql.Byte;
            if (type == typeof(ulong)) return (int)StiDbType.MySql.UInt64;
            if (type == typeof(uint)) return (int)StiDbType.MySql.UInt32;
            if (type == typeof(ushort)) return (int)StiDbType.MySql.UInt16;
            if (type == typeof(byte)) return (int)StiDbType.MySql.UByte;
            if (type == typeof(float)) return (int)StiDbType.MySql.Float;
            if (type == typeof(double)) return (int)StiDbType.MySql.Double;
            if (type == typeof(decimal)) return (int)StiDbType.MySql.Decimal;
            if (type == typeof(bool)) return (int)StiDbType.MySql.Bit;
            if (type == typeof(byte[])) return (int)StiDbType.MySql.Binary;
            if (type == typeof(Guid)) return (int)StiDbType.MySql.Guid;

            return (int)StiDbType.MySql.VarChar;
        }

        public override Type GetNetType(int dbType)
        {
            switch ((StiDbType.MySql)dbType)
            {
                case StiDbType.MySql.Int64:
                case StiDbType.MySql.Year:
                    return typeof(long);

                case StiDbType.MySql.Int32:
                case StiDbType.MySql.Int24:
                    return typeof(int);

                case StiDbType.MySql.Int16:
                    return typeof(short);

                case StiDbType.MySql.Byte:
                    return typeof(sbyte);

                case StiDbType.MySql.UInt64:
                    return typeof(ulong);

                case StiDbType.MySql.UInt32:
                case StiDbType.MySql.UInt24:
                    return typeof(uint);

                case StiDbType.MySql.UInt16:
                    return typeof(ushort);

                case StiDbType.MySql.UByte:
                    return typeof(byte);

                case StiDbType.MySql.Decimal:
                case StiDbType.MySql.NewDecimal:
                    return typeof(decimal);

                case StiDbType.MySql.Float:
                    return typeof(float);

                case StiDbType.MySql.Double:
                    return typeof(double);

                case StiDbType.MySql.Bit:
                    return typeof(bool);

                case StiDbType.MySql.Timestamp:
                case StiDbType.MySql.Date:
                case StiDbType.MySql.DateTime:
                case StiDbType.MySql.Newdate:
                    return typeof(DateTime);

                case StiDbType.MySql.Time:
                    return typeof(TimeSpan);

                case StiDbType.MySql.Binary:
                case StiDbType.MySql.VarBinary:
                case StiDbType.MySql.Blob:
                case StiDbType.MySql.TinyBlob:
                case StiDbType.MySql.MediumBlob:
                case StiDbType.MySql.LongBlob:
                    return typeof(byte[]);

                case StiDbType.MySql.Guid:
                    return typeof(Guid);

                default:
                    return typeof(string);
            }
        }

        /// <summary>
        /// Matches the type names of information_schema.columns, ignoring case and any size.
        /// </summary>
        public override Type GetNetType(string dbType)
        {
            var name = dbType.ToLowerInvariant();
            var parenthesisIndex = name.IndexOf('(');
            if (parenthesisIndex >= 0)
                name = name.Substring(0, parenthesisIndex).Trim();

            switch (name)
            {
                case "bigint":
                case "year":
                    return typeof(long);

                case "int":
                case "integer":
                case "mediumint":
                    return typeof(int);

                case "smallint":
                    return typeof(short);

                case "tinyint":
                    return typeof(sbyte);

                case "float":
                    return typeof(float);

                case "double":
                case "real":
                    return typeof(double);

                case "decimal":
                case "numeric":
                    return typeof(decimal);

                case "bit":
                case "bool":
                case "boolean":
                    return typeof(bool);

                case "date":
                case "datetime":
                case "timestamp":
                    return typeof(DateTime);

                case "time":
                    return typeof(TimeSpan);

                case "binary":
                case "varbinary":
                case "blob":
                case "tinyblob":
                case "mediumblob":
                case "longblob":
                    return typeof(byte[]);

                default:
                    return typeof(string);
            }
        }
        #endregion

        #region Methods.static
        public static StiMySqlConnector Get(string connectionString = null)
        {
            return new StiMySqlConnector(connectionString);
        }
        #endregion

        #region Constructors
        public StiMySqlConnector(string connectionString = null) : base(connectionString)
        {
            NameAssembly = "MySql.Data.dll";
            TypeConnection = "MySql.Data.MySqlClient.MySqlConnection";
            TypeDataAdapter = "MySql.Data.MySqlClient.MySqlDataAdapter";
            TypeCommand = "MySql.Data.MySqlClient.MySqlCommand";
            TypeParameter = "MySql.Data.MySqlClient.MySqlParameter";
            TypeDbType = "MySql.Data.MySqlClient.MySqlDbType";
            TypeCommandBuilder = "MySql.Data.MySqlClient.MySqlCommandBuilder";
            TypeConnectionStringBuilder = "MySql.Data.MySqlClient.MySqlConnectionStringBuilder";
        }
        #endregion
    }
}
