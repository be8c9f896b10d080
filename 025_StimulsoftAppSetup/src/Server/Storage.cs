/*
 * Storage backend selection and connection strings, all in writable static fields. By default
 * SqlCe is the database, the file system stores binaries, and the service bus and signals both use
 * database emulation. Every connection string and the file path start empty, not null. The four
 * internal TimeSpans are visible only within this assembly.
 */
using System;
using System.ComponentModel;

namespace Stimulsoft.App.Setup.Server
{
    public static partial class StiServerConfig
    {
        /// <summary>
        /// Contains options for storage.
        /// </summary>
        public static partial class Storage
        {
            /// <summary>
            /// Empty, not null, is the unset value here; the obsolete Storage.Databases aliases
            /// read and write the MySql, MsSql and SqlCe strings.
            /// </summary>
            [DefaultValue("")]
            public static string MySqlConnectionString = "";

            [DefaultValue("")]
            public static string MsSqlConnectionString = "";

            [DefaultValue("")]
            public static string SqlCeConnectionString = "";

            [DefaultValue("")]
            public static string AzureServiceBusConnectionString = "";

            [DefaultValue("")]
            public static string AzureRedisConnectionString = "";

            [DefaultValue("")]
            public static string AzureBlobStorageConnectionString = "";

            [DefaultValue("")]
            public static string AzureFileStorageConnectionString = "";

            [DefaultValue("")]
            public static string ModificationsConnectionString = "";

            [DefaultValue("")]
            public static string BinaryFileStoragePath = "";

            [DefaultValue(false)]
            public static bool GenericMySql = false;

            [DefaultValue(PriviVelType.SqlCe)]
            public static PriviVelType DatabaseType = PriviVelType.SqlCe;

            /// <summary>
            /// DatabaseEmulation and its alias Database are both 2, so either name sets the same
            /// value.
            /// </summary>
            [DefaultValue(StiServiceBusType.DatabaseEmulation)]
            public static StiServiceBusType ServiceBusType = StiServiceBusType.DatabaseEmulation;

            [DefaultValue(StiBinaryStorageType.FileSystem)]
            public static StiBinaryStorageType BinaryStorageType = StiBinaryStorageType.FileSystem;

            [DefaultValue(StiSignalsType.DatabaseEmulation)]
            public static StiSignalsType SignalsType = StiSignalsType.DatabaseEmulation;

            internal static TimeSpan QueueMessageLifeTime = TimeSpan.FromDays(10);
            internal static TimeSpan AzureRedisSignalLifeTime = TimeSpan.FromMinutes(1);
            /// <summary>
            /// 0.5 minutes is 30 seconds, shorter than the 2-minute lock duration below.
            /// </summary>
            internal static TimeSpan QueueMessageRenewalTime = TimeSpan.FromMinutes(0.5);
            internal static TimeSpan QueueMessageLockDuration = TimeSpan.FromMinutes(2);
        }
    }
}
