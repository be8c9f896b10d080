using System;
using System.Data;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Connector for Microsoft SQL Server through System.Data.SqlClient, which comes with .NET
    /// Framework, so no package is needed.
    /// </summary>
    public class StiMsSqlConnector : StiSqlDataConnector
    {
        #region Properties
        public override StiConnectionIdent ConnectionIdent => StiConnectionIdent.MsSqlDataSource;

        public override StiConnectionOrder ConnectionOrder => StiConnectionOrder.MsSqlDataSource;

        public override string Name => "MS SQL";

        public override Type SqlType => typeof(SqlDbType);

        public override int DefaultSqlType => (int)SqlDbType.NVarChar;

        protected override string SchemaCondition => "table_schema NOT IN ('sys', 'INFORMATION_SCHEMA')";

        /// <summary>
        /// Objects of the "dbo" schema keep their bare names.
        /// </summary>
        protected override string DefaultSchemaName => "dbo";
        #endregion

        #region Methods.Insert/Update
        /// <summary>
        /// @@IDENTITY, because SCOPE_IDENTITY() is empty in a batch of its own.
        /// </summary>
        protected override string GetIdentityQuery()
        {
            return "SELECT @@IDENTITY";
        }
        #endregion

        #region Methods
        public override string GetSampleConnectionString()
        {
            return StiDataOptions.SampleConnectionString.MsSql;
        }

        /// <summary>
        /// Wraps in square brackets and doubles inner closing brackets.
        /// </summary>
        public override string GetDatabaseSpecificName(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// SQL Server's key_column_usage view does not tell the referenced column, so the foreign
        /// keys are read from the sys catalog views.
        /// </summary>
        protected override string GetForeignKeysQuery()
        {
            return
                "SELECT fk.name AS constraint_name, SCHEMA_NAME(ct.schema_id) AS table_schema, ct.name AS table_name, cc.name AS column_name, " +
                "SCHEMA_NAME(pt.schema_id) AS ref_schema, pt.name AS ref_table, pc.name AS ref_column " +
                "FROM sys.foreign_keys fk " +
                "JOIN sys.foreign_key_columns fkc ON fkc.constraint_object_id = fk.object_id " +
                "JOIN sys.tables ct ON ct.object_id = fkc.parent_object_id " +
                "JOIN sys.columns cc ON cc.object_id = fkc.parent_object_id AND cc.column_id = fkc.parent_column_id " +
                "JOIN sys.tables pt ON pt.object_id = fkc.referenced_object_id " +
                "JOIN sys.columns pc ON pc.object_id = fkc.referenced_object_id AND pc.column_id = fkc.referenced_column_id " +
                "ORDER BY table_schema, table_name, constraint_name, fkc.constraint_column_id";
        }

        /// <summary>
        /// Types not listed are sent as NVarChar.
        /// </summary>
        public override int GetSqlType(Type type)
        {
            if (type == typeof(DateTime)) return (int)SqlDbType.DateTime;
            if (type == typeof(DateTimeOffset)) return (int)SqlDbType.DateTimeOffset;
            if (type == typeof(TimeSpan)) return (int)SqlDbType.Time;
            if (type == typeof(long)) return (int)SqlDbType.BigInt;
            if (type == typeof(int)) return (int)SqlDbType.Int;
            if (type == typeof(short)) return (int)SqlDbType.SmallInt;
            if (type == typeof(byte)) return (int)SqlDbType.TinyInt;
            if (type == typeof(float)) return (int)SqlDbType.Real;
            if (type == typeof(double)) return (int)SqlDbType.Float;
            if (type == typeof(decimal)) return (int)SqlDbType.Decimal;
            if (type == typeof(bool)) return (int)SqlDbType.Bit;
            if (type == typeof(byte[])) return (int)SqlDbType.VarBinary;
            if (type == typeof(Guid)) return (int)SqlDbType.UniqueIdentifier;

            return (int)SqlDbType.NVarChar;
        }

        public override Type GetNetType(int dbType)
        {
            switch ((SqlDbType)dbType)
            {
                case SqlDbType.BigInt:
                    return typeof(long);

                case SqlDbType.Int:
                    return typeof(int);

                case SqlDbType.SmallInt:
                    return typeof(short);

                case SqlDbType.TinyInt:
                    return typeof(byte);

                case SqlDbType.Real:
                    return typeof(float);

                case SqlDbType.Float:
                    return typeof(double);

                case SqlDbType.Decimal:
                case SqlDbType.Money:
                case SqlDbType.SmallMoney:
                    return typeof(decimal);

                case SqlDbType.Bit:
                    return typeof(bool);

                case SqlDbType.Date:
                case SqlDbType.DateTime:
                case SqlDbType.DateTime2:
                case SqlDbType.SmallDateTime:
                    return typeof(DateTime);

                case SqlDbType.DateTimeOffset:
                    return typeof(DateTimeOffset);

                case SqlDbType.Time:
                    return typeof(TimeSpan);

                case SqlDbType.Binary:
                case SqlDbType.VarBinary:
                case SqlDbType.Image:
                case SqlDbType.Timestamp:
                    return typeof(byte[]);

                case SqlDbType.UniqueIdentifier:
                    return typeof(Guid);

                default:
                    return typeof(string);
            }
        }

        /// <summary>
        /// Matches the type names of information_schema.columns, ignoring case.
        /// </summary>
        public override Type GetNetType(string dbType)
        {
            switch (dbType.ToLowerInvariant())
            {
                case "bigint":
                    return typeof(long);

                case "int":
                    return typeof(int);

                case "smallint":
                    return typeof(short);

                case "tinyint":
                    return typeof(byte);

                case "real":
                    return typeof(float);

                case "float":
                    return typeof(double);

                case "decimal":
                case "numeric":
                case "money":
                case "smallmoney":
                    return typeof(decimal);

                case "bit":
                    return typeof(bool);

                case "date":
                case "datetime":
                case "datetime2":
                case "smalldatetime":
                    return typeof(DateTime);

                case "datetimeoffset":
                    return typeof(DateTimeOffset);

                case "time":
                    return typeof(TimeSpan);

                case "binary":
                case "varbinary":
                case "image":
                case "timestamp":
                case "rowversion":
                    return typeof(byte[]);

                case "uniqueidentifier":
                    return typeof(Guid);

                default:
                    return typeof(string);
            }
        }
        #endregion

        #region Methods.static
        public static StiMsSqlConnector Get(string connectionString = null)
        {
            return new StiMsSqlConnector(connectionString);
        }
        #endregion

        #region Constructors
        public StiMsSqlConnector(string connectionString = null) : base(connectionString)
        {
            NameAssembly = "System.Data.dll";
            TypeConnection = "System.Data.SqlClient.SqlConnection";
            TypeDataAdapter = "System.Data.SqlClient.SqlDataAdapter";
            TypeCommand = "System.Data.SqlClient.SqlCommand";
            TypeParameter = "System.Data.SqlClient.SqlParameter";
            TypeDbType = "System.Data.SqlDbType";
            TypeCommandBuilder = "System.Data.SqlClient.SqlCommandBuilder";
            TypeConnectionStringBuilder = "System.Data.SqlClient.SqlConnectionStringBuilder";
        }
        #endregion
    }
}
