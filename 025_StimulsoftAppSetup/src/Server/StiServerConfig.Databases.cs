/*
 * Obsolete per-engine connection string aliases nested under Storage.Databases, each forwarding
 * both get and set to a flat Storage field. They hold no state, so a value set through either path
 * shows through the other. Every use gives a compiler warning.
 */
using System;

namespace Stimulsoft.App.Setup.Server
{
    public static partial class StiServerConfig
    {
        /// <summary>
        /// Contains options for storage databases.
        /// </summary>
        public static partial class Storage
        {
            public static partial class Databases
            {
                public static partial class MySql
                {
                    /// <summary>
                    /// Inside this nesting, Storage resolves to the enclosing
                    /// StiServerConfig.Storage, so this reads and writes
                    /// Storage.MySqlConnectionString directly.
                    /// </summary>
                    [Obsolete("Please use StiServerConfig.Storage.MySqlConnectionString instead StiServerConfig.Storage.Databases.MySql.ConnectionString!")]
                    public static string ConnectionString { get => Storage.MySqlConnectionString; set => Storage.MySqlConnectionString = value; }
                }

                public static partial class MsSql
                {
                    [Obsolete("Please use StiServerConfig.Storage.MsSqlConnectionString instead StiServerConfig.Storage.Databases.MsSql.ConnectionString!")]
                    public static string ConnectionString { get => Storage.MsSqlConnectionString; set => Storage.MsSqlConnectionString = value; }
                }

                public static partial class SqlCe
                {
                    /// <summary>
                    /// There is no validation: an empty or null string assigned here replaces the
                    /// SqlCe connection string as it is.
                    /// </summary>
                    [Obsolete("Please use StiServerConfig.Storage.SqlCeConnectionString instead StiServerConfig.Storage.Databases.SqlCe.ConnectionString!")]
                    public static string ConnectionString { get => Storage.SqlCeConnectionString; set => Storage.SqlCeConnectionString = value; }
                }
            }
        }
    }
}
