/*
 * Adapts the MySQL connector to the MySqlConnector library. It converts between .NET types and
 * MySqlConnector type codes in both directions, names the package, the assembly and the full type
 * names that this class stores, and reports that writing is not allowed. The type-code methods use
 * only the codes and the type they are given; nothing is shared between them.
 */
using System;

namespace Stimulsoft.Base
{
    public class StiMySqlNetConnector : StiMySqlConnector
    {
        #region IStiDataConnection.override
        /// <summary>
        /// The integer codes returned and accepted below are values of this enum, cast to int.
        /// </summary>
        public override Type SqlType => typeof(StiDbType.MySqlConnector);

        public override int DefaultSqlType => (int)StiDbType.MySqlConnector.Text;

        /// <summary>
        /// The package name and the pinned version below describe the MySqlConnector dependency
        /// together.
        /// </summary>
        public override string[] NuGetPackages => ["MySqlConnector"];

        public override string NuGetVersion => "2.1.13";

        public override bool AllowWrite => false;

        /// <summary>
        /// Compares the given type for exact equality in a fixed order, so typeof(int?) or an enum
        /// type matches no line and reaches the Int32 fallback.
        /// </summary>
        public override int GetSqlType(Type type)
        {
            if (type == typeof(DateTime)) return (int)StiDbType.MySqlConnector.DateTime;
            if (type == typeof(TimeSpan)) return (int)StiDbType.MySqlConnector.Time;
            if (type == typeof(long)) return (int)StiDbType.MySqlConnector.Int64;
            if (type == typeof(int)) return (int)StiDbType.MySqlConnector.Int32;
            if (type == typeof(short)) return (int)StiDbType.MySqlConnector.Int16;
            if (type == typeof(sbyte)) return (int)StiDbType.MySqlConnector.Byte;
            if (type == typeof(ulong)) return (int)StiDbType.MySqlConnector.UInt64;
            if (type == typeof(uint)) return (int)StiDbType.MySqlConnector.UInt32;
            if (type == typeof(ushort)) return (int)StiDbType.MySqlConnector.UInt16;
            if (type == typeof(byte)) return (int)StiDbType.MySqlConnector.UByte;
            if (type == typeof(float)) return (int)StiDbType.MySqlConnector.Float;
            if (type == typeof(double)) return (int)StiDbType.MySqlConnector.Double;
            if (type == typeof(decimal)) return (int)StiDbType.MySqlConnector.Decimal;
            // Both string and char give VarChar, so GetNetType cannot recover char from the code.
            if (type == typeof(string)) return (int)StiDbType.MySqlConnector.VarChar;
            if (type == typeof(bool)) return (int)StiDbType.MySqlConnector.Bool;
            if (type == typeof(char)) return (int)StiDbType.MySqlConnector.VarChar;
            if (type == typeof(byte[])) return (int)StiDbType.MySqlConnector.Binary;
            if (type == typeof(Guid)) return (int)StiDbType.MySqlConnector.Guid;

            // Any type not listed falls back to Int32. For example, GetSqlType(typeof(object))
            // returns the Int32 code.
            return (int)StiDbType.MySqlConnector.Int32;
        }

        /// <summary>
        /// Not an exact inverse of GetSqlType. Year gives long, Bit gives bool, and Timestamp, Date
        /// and DateTime all give DateTime.
        /// </summary>
        public override Type GetNetType(int dbType)
        {
            // Casting an int that is not a defined enum value does not throw; such a value matches
            // no case and returns string.
            switch ((StiDbType.MySqlConnector)dbType)
            {
                case StiDbType.MySqlConnector.Int64:
                case StiDbType.MySqlConnector.Year:
                    return typeof(long);

                case StiDbType.MySqlConnector.Int32:
                    return typeof(int);

                case StiDbType.MySqlConnector.Int16:
                    return typeof(short);

                case StiDbType.MySqlConnector.Byte:
                    return typeof(sbyte);

                case StiDbType.MySqlConnector.UInt64:
                    return typeof(ulong);

                case StiDbType.MySqlConnector.UInt32:
                    return typeof(uint);

                case StiDbType.MySqlConnector.UInt16:
                    return typeof(ushort);

                case StiDbType.MySqlConnector.UByte:
                    return typeof(byte);

                case StiDbType.MySqlConnector.Decimal:
                    return typeof(decimal);

                case StiDbType.MySqlConnector.Float:
                    return typeof(float);

                case StiDbType.MySqlConnector.Double:
                    return typeof(double);

                case StiDbType.MySqlConnector.Bit:
                    return typeof(bool);

                case StiDbType.MySqlConnector.Timestamp:
                case StiDbType.MySqlConnector.Date:
                case StiDbType.MySqlConnector.DateTime:
                    return typeof(DateTime);

                case StiDbType.MySqlConnector.Time:
                    return typeof(TimeSpan);
            }

            // Any code without a case above, including VarChar, returns string.
            return typeof(string);
        }

        public override string GetSampleConnectionString()
        {
            // The sample string comes from the shared options, not from this class.
            return StiDataOptions.SampleConnectionString.MySqlConnector;
        }
        #endregion IStiDataConnection.override

        /// <summary>
        /// The connection string, null by default, goes to the base constructor before the names
        /// below are set.
        /// </summary>
        public StiMySqlNetConnector(string connectionString = null)
            : base(connectionString)
        {
            // The assembly and type names are plain strings. Each must match the MySqlConnector
            // namespace and class name exactly.
            NameAssembly = "MySqlConnector.dll";

            TypeConnection = "MySqlConnector.MySqlConnection";
            TypeDataAdapter = "MySqlConnector.MySqlDataAdapter";
            TypeCommand = "MySqlConnector.MySqlCommand";
            TypeParameter = "MySqlConnector.MySqlParameter";
            TypeDbType = "MySqlConnector.MySqlDbType";
            TypeCommandBuilder = "MySqlConnector.MySqlCommandBuilder";
        }
    }
}
