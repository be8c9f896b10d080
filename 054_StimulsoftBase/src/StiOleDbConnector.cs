using System;
using System.Data;
using System.Globalization;
using System.Data.OleDb;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Connector for any OLE DB data source through the OleDb provider of the framework.
    /// </summary>
    public class StiOleDbConnector : StiSqlDataConnector
    {
        #region Properties
        public override StiConnectionIdent ConnectionIdent => StiConnectionIdent.OleDbDataSource;

        public override StiConnectionOrder ConnectionOrder => StiConnectionOrder.OleDbDataSource;

        public override string Name => "OLE DB";

        public override Type SqlType => typeof(OleDbType);

        public override int DefaultSqlType => (int)OleDbType.VarChar;
        #endregion

        #region Methods
        public override string GetSampleConnectionString()
        {
            return StiDataOptions.SampleConnectionString.OleDb;
        }

        /// <summary>
        /// Types not listed are sent as text.
        /// </summary>
        public override int GetSqlType(Type type)
        {
            if (type == typeof(DateTime)) return (int)OleDbType.DBTimeStamp;
            if (type == typeof(TimeSpan)) return (int)OleDbType.DBTime;
            if (type == typeof(long)) return (int)OleDbType.BigInt;
            if (type == typeof(int)) return (int)OleDbType.Integer;
            if (type == typeof(short)) return (int)OleDbType.SmallInt;
            if (type == typeof(byte)) return (int)OleDbType.TinyInt;
            if (type == typeof(float)) return (int)OleDbType.Single;
            if (type == typeof(double)) return (int)OleDbType.Double;
            if (type == typeof(decimal)) return (int)OleDbType.Decimal;
            if (type == typeof(bool)) return (int)OleDbType.Boolean;
            if (type == typeof(byte[])) return (int)OleDbType.VarBinary;
            if (type == typeof(Guid)) return (int)OleDbType.Guid;
            if (type == typeof(char)) return (int)OleDbType.Char;

            return (int)OleDbType.VarChar;
        }

        public override Type GetNetType(int dbType)
        {
            switch ((OleDbType)dbType)
            {
                case OleDbType.BigInt:
                    return typeof(long);

                case OleDbType.Integer:
                    return typeof(int);

                case OleDbType.SmallInt:
                    return typeof(short);

                case OleDbType.TinyInt:
                    return typeof(byte);

                case OleDbType.Single:
                    return typeof(float);

                case OleDbType.Double:
                    return typeof(double);

                case OleDbType.Decimal:
                case OleDbType.Numeric:
                    return typeof(decimal);

                case OleDbType.Boolean:
                    return typeof(bool);

                case OleDbType.Binary:
                case OleDbType.VarBinary:
                    return typeof(byte[]);

                case OleDbType.Guid:
                    return typeof(Guid);

                case OleDbType.DBTimeStamp:
                case OleDbType.DBDate:
                    return typeof(DateTime);

                case OleDbType.DBTime:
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
        /// An OLE DB source need have no information_schema views, so the schema comes from the provider's metadata
        /// collections; where those cannot be read (Mono has none), from the information_schema views.
        /// </summary>
        public override StiDataSchema RetrieveSchema(bool allowException = false)
        {
            return RetrieveSchemaFromMetaData(false) ?? base.RetrieveSchema(allowException);
        }

        /// <summary>
        /// OLE DB gives the column type as an OleDbType code.
        /// </summary>
        protected override Type GetMetaDataColumnType(DataRow row)
        {
            var code = GetMetaDataString(row, "DATA_TYPE");
            return code == null ? typeof(string) : GetNetType(int.Parse(code, CultureInfo.InvariantCulture));
        }
        #endregion

        #region Methods.static
        public static StiOleDbConnector Get(string connectionString = null)
        {
            return new StiOleDbConnector(connectionString);
        }
        #endregion

        #region Constructors
        public StiOleDbConnector(string connectionString = null) : base(connectionString)
        {
            NameAssembly = "System.Data.dll";
            TypeConnection = "System.Data.OleDb.OleDbConnection";
            TypeDataAdapter = "System.Data.OleDb.OleDbDataAdapter";
            TypeCommand = "System.Data.OleDb.OleDbCommand";
            TypeParameter = "System.Data.OleDb.OleDbParameter";
            TypeDbType = "System.Data.OleDb.OleDbType";
            TypeCommandBuilder = "System.Data.OleDb.OleDbCommandBuilder";
            TypeConnectionStringBuilder = "System.Data.OleDb.OleDbConnectionStringBuilder";
        }
        #endregion
    }
}
