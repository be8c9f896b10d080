using System;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Connector for PostgreSQL through the Npgsql driver.
    /// </summary>
    public class StiPostgreSqlConnector : StiSqlDataConnector
    {
        #region Properties
        public override StiConnectionIdent ConnectionIdent => StiConnectionIdent.PostgreSqlDataSource;

        public override StiConnectionOrder ConnectionOrder => StiConnectionOrder.PostgreSqlDataSource;

        public override string Name => "PostgreSQL";

        public override Type SqlType => typeof(StiDbType.PostgreSql);

        public override int DefaultSqlType => (int)StiDbType.PostgreSql.Text;

        public override string[] NuGetPackages => new[] { "Npgsql" };

        public override string NuGetVersion => "8.0.5";

        /// <summary>
        /// Objects of the "public" schema keep their bare names.
        /// </summary>
        protected override string DefaultSchemaName => "public";
        #endregion

        #region Methods.Insert/Update
        protected override string GetReturningClause(string keyColumn, string parameterName)
        {
            return " RETURNING " + GetDatabaseSpecificName(keyColumn);
        }
        #endregion

        #region Methods
        public override string GetSampleConnectionString()
        {
            return StiDataOptions.SampleConnectionString.PostgreSql;
        }

        /// <summary>
        /// Types not listed are sent as text.
        /// </summary>
        public override int GetSqlType(Type type)
        {
            if (type == typeof(DateTime)) return (int)StiDbType.PostgreSql.Timestamp;
            if (type == typeof(DateTimeOffset)) return (int)StiDbType.PostgreSql.TimestampTz;
            if (type == typeof(TimeSpan)) return (int)StiDbType.PostgreSql.Interval;
            if (type == typeof(long)) return (int)StiDbType.PostgreSql.Bigint;
            if (type == typeof(int)) return (int)StiDbType.PostgreSql.Integer;
            if (type == typeof(short)) return (int)StiDbType.PostgreSql.Smallint;
            if (type == typeof(byte) || type == typeof(sbyte)) return (int)StiDbType.PostgreSql.Smallint;
            if (type == typeof(float)) return (int)StiDbType.PostgreSql.Real;
            if (type == typeof(double)) return (int)StiDbType.PostgreSql.Double;
            if (type == typeof(decimal)) return (int)StiDbType.PostgreSql.Numeric;
            if (type == typeof(bool)) return (int)StiDbType.PostgreSql.Boolean;
            if (type == typeof(byte[])) return (int)StiDbType.PostgreSql.Bytea;
            if (type == typeof(Guid)) return (int)StiDbType.PostgreSql.Uuid;
            if (type == typeof(char)) return (int)StiDbType.PostgreSql.Char;

            return (int)StiDbType.PostgreSql.Text;
        }

        public override Type GetNetType(int dbType)
        {
            switch ((StiDbType.PostgreSql)dbType)
            {
                case StiDbType.PostgreSql.Bigint:
                    return typeof(long);

                case StiDbType.PostgreSql.Integer:
                    return typeof(int);

                case StiDbType.PostgreSql.Smallint:
                    return typeof(short);

                case StiDbType.PostgreSql.Real:
                    return typeof(float);

                case StiDbType.PostgreSql.Double:
                    return typeof(double);

                case StiDbType.PostgreSql.Numeric:
                case StiDbType.PostgreSql.Money:
                    return typeof(decimal);

                case StiDbType.PostgreSql.Boolean:
                case StiDbType.PostgreSql.Bit:
                    return typeof(bool);

                case StiDbType.PostgreSql.Bytea:
                    return typeof(byte[]);

                case StiDbType.PostgreSql.Uuid:
                    return typeof(Guid);

                case StiDbType.PostgreSql.Date:
                case StiDbType.PostgreSql.Timestamp:
                    return typeof(DateTime);

                case StiDbType.PostgreSql.TimestampTz:
                    return typeof(DateTimeOffset);

                case StiDbType.PostgreSql.Time:
                case StiDbType.PostgreSql.Interval:
                    return typeof(TimeSpan);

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
                case "int8":
                case "bigserial":
                    return typeof(long);

                case "integer":
                case "int":
                case "int4":
                case "serial":
                    return typeof(int);

                case "smallint":
                case "int2":
                case "smallserial":
                    return typeof(short);

                case "real":
                case "float4":
                    return typeof(float);

                case "double precision":
                case "float8":
                    return typeof(double);

                case "numeric":
                case "decimal":
                case "money":
                    return typeof(decimal);

                case "boolean":
                case "bool":
                    return typeof(bool);

                case "bytea":
                    return typeof(byte[]);

                case "uuid":
                    return typeof(Guid);

                case "date":
                case "timestamp":
                case "timestamp without time zone":
                    return typeof(DateTime);

                case "timestamp with time zone":
                case "timestamptz":
                    return typeof(DateTimeOffset);

                case "time":
                case "time without time zone":
                case "interval":
                    return typeof(TimeSpan);

                default:
                    return typeof(string);
            }
        }
        #endregion

        #region Methods.static
        public static StiPostgreSqlConnector Get(string connectionString = null)
        {
            return new StiPostgreSqlConnector(connectionString);
        }
        #endregion

        #region Constructors
        public StiPostgreSqlConnector(string connectionString = null) : base(connectionString)
        {
            NameAssembly = "Npgsql.dll";
            TypeConnection = "Npgsql.NpgsqlConnection";
            TypeDataAdapter = "Npgsql.NpgsqlDataAdapter";
            TypeCommand = "Npgsql.NpgsqlCommand";
            TypeParameter = "Npgsql.NpgsqlParameter";
            TypeDbType = "NpgsqlTypes.NpgsqlDbType";
            TypeCommandBuilder = "Npgsql.NpgsqlCommandBuilder";
            TypeConnectionStringBuilder = "Npgsql.NpgsqlConnectionStringBuilder";
        }
        #endregion
    }
}
