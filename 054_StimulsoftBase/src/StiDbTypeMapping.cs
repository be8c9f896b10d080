using System;
using System.Data;

namespace Stimulsoft.Base
{
    /// <summary>
    /// The column types of the connectors whose drivers take the framework's DbType (ClickHouse, Snowflake, Sybase,
    /// Teradata, Devart's universal provider, VistaDB): a .NET type to a DbType and back, and a type named by a server.
    /// </summary>
    internal static class StiDbTypeMapping
    {
        public static int GetSqlType(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(bool)) return (int)DbType.Boolean;
            if (type == typeof(byte)) return (int)DbType.Byte;
            if (type == typeof(sbyte)) return (int)DbType.SByte;
            if (type == typeof(short)) return (int)DbType.Int16;
            if (type == typeof(ushort)) return (int)DbType.UInt16;
            if (type == typeof(int)) return (int)DbType.Int32;
            if (type == typeof(uint)) return (int)DbType.UInt32;
            if (type == typeof(long)) return (int)DbType.Int64;
            if (type == typeof(ulong)) return (int)DbType.UInt64;
            if (type == typeof(float)) return (int)DbType.Single;
            if (type == typeof(double)) return (int)DbType.Double;
            if (type == typeof(decimal)) return (int)DbType.Decimal;
            if (type == typeof(DateTime)) return (int)DbType.DateTime;
            if (type == typeof(DateTimeOffset)) return (int)DbType.DateTimeOffset;
            if (type == typeof(TimeSpan)) return (int)DbType.Time;
            if (type == typeof(Guid)) return (int)DbType.Guid;
            if (type == typeof(byte[])) return (int)DbType.Binary;
            return (int)DbType.String;
        }

        public static Type GetNetType(int dbType)
        {
            switch ((DbType)dbType)
            {
                case DbType.Boolean: return typeof(bool);
                case DbType.Byte: return typeof(byte);
                case DbType.SByte: return typeof(sbyte);
                case DbType.Int16: return typeof(short);
                case DbType.UInt16: return typeof(ushort);
                case DbType.Int32: return typeof(int);
                case DbType.UInt32: return typeof(uint);
                case DbType.Int64: return typeof(long);
                case DbType.UInt64: return typeof(ulong);
                case DbType.Single: return typeof(float);
                case DbType.Double: return typeof(double);
                case DbType.Decimal:
                case DbType.Currency:
                case DbType.VarNumeric: return typeof(decimal);
                case DbType.Date:
                case DbType.DateTime:
                case DbType.DateTime2: return typeof(DateTime);
                case DbType.DateTimeOffset: return typeof(DateTimeOffset);
                case DbType.Time: return typeof(TimeSpan);
                case DbType.Guid: return typeof(Guid);
                case DbType.Binary: return typeof(byte[]);
                default: return typeof(string);
            }
        }

        /// <summary>
        /// A type named by the server ("Int32", "VARCHAR(20)", "Nullable(Float64)", "NUMBER(38,0)"...) read by its kind.
        /// </summary>
        public static Type GetNetType(string dbType)
        {
            var name = (dbType ?? string.Empty).ToUpperInvariant();
            if (name.StartsWith("NULLABLE(")) name = name.Substring(9).TrimEnd(')');
            var index = name.IndexOf('(');
            if (index >= 0) name = name.Substring(0, index);
            name = name.Trim();

            if (name == "BOOL" || name == "BOOLEAN" || name == "BIT" || name == "LOGICAL") return typeof(bool);
            if (name == "UINT8" || name == "TINYINT" || name == "BYTE" || name == "BYTEINT") return typeof(byte);
            if (name == "INT8") return typeof(sbyte);
            if (name == "INT16" || name == "SMALLINT") return typeof(short);
            if (name == "UINT16") return typeof(ushort);
            if (name == "INT32" || name == "INT" || name == "INTEGER") return typeof(int);
            if (name == "UINT32") return typeof(uint);
            if (name == "INT64" || name == "BIGINT") return typeof(long);
            if (name == "UINT64") return typeof(ulong);
            if (name == "FLOAT32" || name == "REAL") return typeof(float);
            if (name == "FLOAT64" || name == "FLOAT" || name == "DOUBLE" || name == "DOUBLE PRECISION") return typeof(double);
            if (name.StartsWith("DECIMAL") || name == "NUMERIC" || name == "NUMBER" || name == "MONEY" || name == "SMALLMONEY") return typeof(decimal);
            if (name.StartsWith("DATE") || name.StartsWith("TIMESTAMP") || name == "SMALLDATETIME") return typeof(DateTime);
            if (name == "TIME") return typeof(TimeSpan);
            if (name == "UUID" || name == "UNIQUEIDENTIFIER" || name == "GUID") return typeof(Guid);
            if (name == "BINARY" || name == "VARBINARY" || name == "BLOB" || name == "IMAGE" || name == "BYTE VARYING") return typeof(byte[]);
            return typeof(string);
        }
    }
}
