namespace Stimulsoft.Base
{
    /// <summary>
    /// Provider-specific column types of the SQL drivers. The values equal the values of the
    /// drivers' own enums, so a value can be passed to a driver parameter as it is.
    /// </summary>
    public static class StiDbType
    {
        #region enum MySqlConnector
        /// <summary>
        /// MySqlConnector.MySqlDbType.
        /// </summary>
        public enum MySqlConnector
        {
            Bool = -1,
            Decimal = 0,
            Byte = 1,
            Int16 = 2,
            Int32 = 3,
            Float = 4,
            Double = 5,
            Null = 6,
            Timestamp = 7,
            Int64 = 8,
            Int24 = 9,
            Date = 10,
            Time = 11,
            DateTime = 12,
            Year = 13,
            Newdate = 14,
            VarString = 15,
            Bit = 16,
            JSON = 245,
            NewDecimal = 246,
            Enum = 247,
            Set = 248,
            TinyBlob = 249,
            MediumBlob = 250,
            LongBlob = 251,
            Blob = 252,
            VarChar = 253,
            String = 254,
            Geometry = 255,
            UByte = 501,
            UInt16 = 502,
            UInt32 = 503,
            UInt64 = 508,
            UInt24 = 509,
            Binary = 600,
            VarBinary = 601,
            TinyText = 749,
            MediumText = 750,
            LongText = 751,
            Text = 752,
            Guid = 800
        }
        #endregion

        #region enum MySql
        /// <summary>
        /// MySql.Data.MySqlClient.MySqlDbType.
        /// </summary>
        public enum MySql
        {
            Decimal = 0,
            Byte = 1,
            Int16 = 2,
            Int32 = 3,
            Float = 4,
            Double = 5,
            Timestamp = 7,
            Int64 = 8,
            Int24 = 9,
            Date = 10,
            Time = 11,
            DateTime = 12,
            Year = 13,
            Newdate = 14,
            VarString = 15,
            Bit = 16,
            JSON = 245,
            NewDecimal = 246,
            Enum = 247,
            Set = 248,
            TinyBlob = 249,
            MediumBlob = 250,
            LongBlob = 251,
            Blob = 252,
            VarChar = 253,
            String = 254,
            Geometry = 255,
            UByte = 501,
            UInt16 = 502,
            UInt32 = 503,
            UInt64 = 508,
            UInt24 = 509,
            TinyText = 749,
            MediumText = 750,
            LongText = 751,
            Text = 752,
            VarBinary = 753,
            Binary = 754,
            Guid = 854
        }
        #endregion

        #region enum PostgreSql
        /// <summary>
        /// NpgsqlTypes.NpgsqlDbType (the plain types).
        /// </summary>
        public enum PostgreSql
        {
            Bigint = 1,
            Boolean = 2,
            Bytea = 4,
            Char = 6,
            Date = 7,
            Double = 8,
            Integer = 9,
            Money = 12,
            Numeric = 13,
            Real = 17,
            Smallint = 18,
            Text = 19,
            Time = 20,
            Timestamp = 21,
            Varchar = 22,
            Bit = 25,
            TimestampTz = 26,
            Uuid = 27,
            Xml = 28,
            Interval = 30,
            TimeTz = 31,
            Name = 32,
            Json = 35,
            Jsonb = 36,
            InternalChar = 38
        }
        #endregion

        #region enum DuckDb
        /// <summary>
        /// DuckDB column types. The DuckDB driver infers a parameter's type from its value, so
        /// these values are only used to describe columns.
        /// </summary>
        public enum DuckDb
        {
            Boolean = 1,
            TinyInt,
            SmallInt,
            Integer,
            BigInt,
            UTinyInt,
            USmallInt,
            UInteger,
            UBigInt,
            Float,
            Double,
            Timestamp,
            Date,
            Time,
            Interval,
            HugeInt,
            Varchar,
            Blob,
            Decimal,
            Uuid
        }
        #endregion

        #region enum SQLite
        /// <summary>
        /// SQLite storage classes, as the values of Microsoft.Data.Sqlite.SqliteType.
        /// </summary>
        public enum SQLite
        {
            Integer = 1,
            Real = 2,
            Text = 3,
            Blob = 4
        }
        #endregion
    }
}
