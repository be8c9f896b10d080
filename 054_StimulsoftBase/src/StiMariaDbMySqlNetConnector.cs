/*
 * Translates between .NET types and the integer codes of the MySqlConnector type enumeration, and
 * supplies the provider's assembly and class names, by overriding members of the base connector.
 * GetSqlType checks a type against a fixed list, while GetNetType switches on a code, and the two
 * are not exact inverses: for example char maps to VarChar, which comes back as string. The
 * constructor hands the connection string to the base and then records the provider's type names
 * as plain strings.
 */
using System;

namespace Stimulsoft.Base
{
    public class StiMariaDbMySqlNetConnector : StiMariaDbConnector
    {
        #region Properties
        public override Type SqlType =>
            typeof(StiDbType.MySqlConnector);

        public override int DefaultSqlType =>
            (int)StiDbType.MySqlConnector.Text;

        public override string[] NuGetPackages =>
            ["MySqlConnector"];

        public override string NuGetVersion =>
            "2.1.13";

        /// <summary>
        /// Reports that this connector does not allow writing.
        /// </summary>
        public override bool AllowWrite => false;
        #endregion

        #region Methods
        /// <summary>
        /// Compares the exact type in sequence, and the first match wins, so a type not listed,
        /// such as int? or DateTimeOffset, falls through to the Int32 code at the end.
        /// </summary>
        public override int GetSqlType(Type type)
        {
            if (type == typeof(DateTime))
                return (int)StiDbType.MySqlConnector.DateTime;

            if (type == typeof(TimeSpan))
                return (int)StiDbType.MySqlConnector.Time;

            if (type == typeof(Int64))
                return (int)StiDbType.MySqlConnector.Int64;

            if (type == typeof(Int32))
                return (int)StiDbType.MySqlConnector.Int32;

            if (type == typeof(Int16))
                return (int)StiDbType.MySqlConnector.Int16;

            // Signed sbyte maps to the member named Byte, while unsigned byte maps to UByte.
            if (type == typeof(sbyte))
                return (int)StiDbType.MySqlConnector.Byte;

            if (type == typeof(UInt64))
                return (int)StiDbType.MySqlConnector.UInt64;

            if (type == typeof(UInt32))
                return (int)StiDbType.MySqlConnector.UInt32;

            if (type == typeof(UInt16))
                return (int)StiDbType.MySqlConnector.UInt16;

            if (type == typeof(byte))
                return (int)StiDbType.MySqlConnector.UByte;

            if (type == typeof(Single))
                return (int)StiDbType.MySqlConnector.Float;

            if (type == typeof(Double))
                return (int)StiDbType.MySqlConnector.Double;

            if (type == typeof(Decimal))
                return (int)StiDbType.MySqlConnector.Decimal;

            if (type == typeof(string))
                return (int)StiDbType.MySqlConnector.VarChar;

            if (type == typeof(Boolean))
                return (int)StiDbType.MySqlConnector.Bool;

            // Char shares the VarChar code with string, so a char column reads back as string
            // through GetNetType.
            if (type == typeof(Char))
                return (int)StiDbType.MySqlConnector.VarChar;

            if (type == typeof(byte[]))
                return (int)StiDbType.MySqlConnector.Binary;

            if (type == typeof(Guid))
                return (int)StiDbType.MySqlConnector.Guid;

            // Fallback for every type not matched above, including a null argument, since each
            // equality check against null is false.
            return (int)StiDbType.MySqlConnector.Int32;
        }

        /// <summary>
        /// Casts the integer straight to the enum without a range check; any code with no case
        /// here, including ones named Bool, Guid or Binary unless they share a value with a listed
        /// member, reaches the default and yields string.
        /// </summary>
        public override Type GetNetType(int dbType)
        {
            switch ((StiDbType.MySqlConnector)dbType)
            {
                case StiDbType.MySqlConnector.Int64:
                // Year values are read as Int64 rather than as a date.
                case StiDbType.MySqlConnector.Year:
                    return typeof(Int64);

                case StiDbType.MySqlConnector.Int32:
                    return typeof(Int32);

                case StiDbType.MySqlConnector.Int16:
                    return typeof(Int16);

                case StiDbType.MySqlConnector.Byte:
                    return typeof(sbyte);

                case StiDbType.MySqlConnector.UInt64:
                    return typeof(UInt64);

                case StiDbType.MySqlConnector.UInt32:
                    return typeof(UInt32);

                case StiDbType.MySqlConnector.UInt16:
                    return typeof(UInt16);

                case StiDbType.MySqlConnector.UByte:
                    return typeof(byte);

                case StiDbType.MySqlConnector.Decimal:
                    return typeof(Decimal);

                case StiDbType.MySqlConnector.Float:
                    return typeof(Single);

                case StiDbType.MySqlConnector.Double:
                    return typeof(Double);

                case StiDbType.MySqlConnector.Bit:
                    return typeof(Boolean);

                // Timestamp, Date and DateTime all come back as DateTime, so the distinction
                // between them is lost on the .NET side.
                case StiDbType.MySqlConnector.Timestamp:
                case StiDbType.MySqlConnector.Date:
                case StiDbType.MySqlConnector.DateTime:
                    return typeof(DateTime);

                case StiDbType.MySqlConnector.Time:
                    return typeof(TimeSpan);

                default:
                    return typeof(string);
            }
        }

        /// <summary>
        /// Returns the sample string kept in the shared data options rather than building one here.
        /// </summary>
        public override string GetSampleConnectionString() =>
            StiDataOptions.SampleConnectionString.MySqlConnector;
        #endregion

        #region Constructor
        /// <summary>
        /// The connection string defaults to null and goes to the base unchanged; the type names
        /// set afterwards are fully qualified MySqlConnector class names inside the named assembly.
        /// </summary>
        public StiMariaDbMySqlNetConnector(
            string connectionString = null)
            : base(connectionString)
        {
            NameAssembly = "MySqlConnector.dll";
            TypeConnection = "MySqlConnector.MySqlConnection";
            TypeDataAdapter = "MySqlConnector.MySqlDataAdapter";
            TypeCommand = "MySqlConnector.MySqlCommand";
            TypeParameter = "MySqlConnector.MySqlParameter";
            TypeDbType = "MySqlConnector.MySqlDbType";
            TypeCommandBuilder = "MySqlConnector.MySqlCommandBuilder";
        }
        #endregion
    }
}
