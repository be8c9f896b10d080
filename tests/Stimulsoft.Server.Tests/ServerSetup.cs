using System;
using Stimulsoft.Base;
using Stimulsoft.Server;

namespace Stimulsoft.Server.Tests
{
    /// <summary>
    /// The server's settings for the tests: its storage in MariaDB on this machine (or the server that STI_TEST_MARIADB
    /// names), set as a host's web configuration sets them.
    /// </summary>
    internal static class ServerSetup
    {
        internal static readonly string ConnectionString = Environment.GetEnvironmentVariable("STI_TEST_MARIADB")
            ?? "Server=127.0.0.1;Database=sti;User ID=sti;Password=sti";

        internal static void Init()
        {
            StiServerConfig.Storage.DatabaseType = PriviVelType.MySql;
            StiServerConfig.Storage.MySqlConnectionString = ConnectionString;
            StiServerConfig.Storage.BinaryStorageType = Stimulsoft.Server.Objects.StiBinaryStorageType.Database;
            StiServerConfigFromWebLoader.IsInitializedByWebConfig = true;
        }
    }
}
