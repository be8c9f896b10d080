using System;
using System.Data.Odbc;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Connector for any ODBC data source through the Odbc provider of the framework.
    /// </summary>
    public class StiOdbcConnector : StiSqlDataConnector
    {
        #region Properties
        public override StiConnectionIdent ConnectionIdent => StiConnectionIdent.OdbcDataSource;

        public override StiConnectionOrder ConnectionOrder => StiConnectionOrder.OdbcDataSource;

        public override string Name => "ODBC";

        public override Type SqlType => typeof(OdbcType);

        public override int DefaultSqlType => (int)OdbcType.VarChar;
        #endregion

        #region Methods
        public override string GetSampleConnectionString()
        {
            return StiDataOptions.SampleConnectionString.Odbc;
        }

        /// <summary>
        /// Types not listed are sent as text.
        /// </summary>
        public override int GetSqlType(Type type)
        {
            if (type == typeof(DateTime)) return (int)OdbcType.DateTime;
            if (type == typeof(TimeSpan)) return (int)OdbcType.Time;
            if (type == typeof(long)) return (int)OdbcType.BigInt;
            if (type == typeof(int)) return (int)OdbcType.Int;
            if (type == typeof(short)) return (int)OdbcType.SmallInt;
            if (type == typeof(byte)) return (int)OdbcType.TinyInt;
            if (type == typeof(float)) return (int)OdbcType.Real;
            if (type == typeof(double)) return (int)OdbcType.Double;
            if (type == typeof(decimal)) return (int)OdbcType.Decimal;
            if (type == typeof(bool)) return (int)OdbcType.Bit;
            if (type == typeof(byte[])) return (int)OdbcType.VarBinary;
            if (type == typeof(Guid)) return (int)OdbcType.UniqueIdentifier;
            if (type == typeof(char)) return (int)OdbcType.Char;

            return (int)OdbcType.VarChar;
        }

        public override Type GetNetType(int dbType)
        {
            switch ((OdbcType)dbType)
            {
                case OdbcType.BigInt:
                    return typeof(long);

                case OdbcType.Int:
                    return typeof(int);

                case OdbcType.SmallInt:
                    return typeof(short);

                case OdbcType.TinyInt:
                    return typeof(byte);

                case OdbcType.Real:
                    return typeof(float);

                case OdbcType.Double:
                    return typeof(double);

                case OdbcType.Decimal:
                case OdbcType.Numeric:
                    return typeof(decimal);

                case OdbcType.Bit:
                    return typeof(bool);

                case OdbcType.Binary:
                case OdbcType.VarBinary:
                    return typeof(byte[]);

                case OdbcType.UniqueIdentifier:
                    return typeof(Guid);

                case OdbcType.DateTime:
                case OdbcType.Date:
                    return typeof(DateTime);

                case OdbcType.Time:
                    return typeof(TimeSpan);

                default:
                    return typeof(string);
            }
        }

        /// <summary>
        /// Matches the usual SQL type names, ignoring case and any size.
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
                    return typeof(long);

                case "int":
                case "integer":
                    return typeof(int);

                case "smallint":
                    return typeof(short);

                case "tinyint":
                    return typeof(byte);

                case "real":
                    return typeof(float);

                case "float":
                case "double":
                case "double precision":
                    return typeof(double);

                case "decimal":
                case "numeric":
                case "money":
                    return typeof(decimal);

                case "bit":
                case "boolean":
                    return typeof(bool);

                case "binary":
                case "varbinary":
                case "image":
                case "blob":
                    return typeof(byte[]);

                case "uniqueidentifier":
                case "guid":
                    return typeof(Guid);

                case "date":
                case "datetime":
                case "timestamp":
                    return typeof(DateTime);

                case "time":
                    return typeof(TimeSpan);

                default:
                    return typeof(string);
            }
        }

        /// <summary>
        /// An ODBC source need have no information_schema views, so the schema comes from the driver's metadata
        /// collections; where those cannot be read (Mono has none), from the information_schema views.
        /// </summary>
        public override StiDataSchema RetrieveSchema(bool allowException = false)
        {
            return RetrieveSchemaFromMetaData(false) ?? base.RetrieveSchema(allowException);
        }
        #endregion

        #region Methods.static
        public static StiOdbcConnector Get(string connectionString = null)
        {
            return new StiOdbcConnector(connectionString);
        }
        #endregion

        #region Constructors
        public StiOdbcConnector(string connectionString = null) : base(connectionString)
        {
            NameAssembly = "System.Data.dll";
            TypeConnection = "System.Data.Odbc.OdbcConnection";
            TypeDataAdapter = "System.Data.Odbc.OdbcDataAdapter";
            TypeCommand = "System.Data.Odbc.OdbcCommand";
            TypeParameter = "System.Data.Odbc.OdbcParameter";
            TypeDbType = "System.Data.Odbc.OdbcType";
            TypeCommandBuilder = "System.Data.Odbc.OdbcCommandBuilder";
            TypeConnectionStringBuilder = "System.Data.Odbc.OdbcConnectionStringBuilder";
        }
        #endregion
    }
}
