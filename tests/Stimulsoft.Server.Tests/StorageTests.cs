using System;
using System.Linq;
using MySqlConnector;
using Stimulsoft.Base;
using Stimulsoft.Server;
using Stimulsoft.Server.Objects;
using Xunit;

namespace Stimulsoft.Server.Tests
{
    /// <summary>
    /// The server's storage: its tables kept in MariaDB on this machine (database and user "sti"), or in
    /// the server that STI_TEST_MARIADB names (a MySqlConnector connection string).
    /// </summary>
    public class StorageTests
    {
        private static readonly string ConnectionString = Environment.GetEnvironmentVariable("STI_TEST_MARIADB")
            ?? "Server=127.0.0.1;Database=sti;User ID=sti;Password=sti";

        [Fact]
        public void SessionsAreKeptInTheDatabase()
        {
            StiServerConfig.Storage.DatabaseType = PriviVelType.MySql;
            StiServerConfig.Storage.MySqlConnectionString = ConnectionString;

            // The table is made on first use, with a column for each property of the session.
            using (var connection = new MySqlConnection(ConnectionString))
            {
                connection.Open();
                using (var command = new MySqlCommand("DROP TABLE IF EXISTS `User-Sessions`", connection))
                    command.ExecuteNonQuery();
            }

            var workspaceKey = StiKeyHelper.GenerateKey();
            var session = new StiSession { UserKey = StiKeyHelper.GenerateKey(), WorkspaceKey = workspaceKey, MachineName = "test" };
            StiSessions.Table.Save(session);
            StiSessions.Table.Save(new StiSession { UserKey = session.UserKey, WorkspaceKey = StiKeyHelper.GenerateKey() });

            var read = StiSessions.Table.Get(session.Key);
            Assert.Equal(session.UserKey, read.UserKey);
            Assert.Equal("test", read.MachineName);
            Assert.False(read.Sleeping);
            Assert.Equal(DateTimeKind.Utc, read.Created.Kind);
            Assert.True(Math.Abs((read.Created - session.Created).TotalSeconds) < 1);

            // A second save of a stored session updates its row.
            read.Sleeping = true;
            StiSessions.Table.Save(read);
            Assert.True(StiSessions.Table.Get(session.Key).Sleeping);
            Assert.Empty(StiSessions.Table.FetchAllActiveForWorkspace(workspaceKey));

            Assert.Equal(1, StiSessions.Table.Count(workspaceKey));
            Assert.Equal(2, StiSessions.Table.FetchAll(session.UserKey).Count);
            Assert.Equal(session.Key, StiSessions.Table.FetchAllByWorkspaceKey(workspaceKey).Single().Key);

            StiSessions.Table.DeleteAll(session.UserKey);
            Assert.False(StiSessions.Table.Exists(session.Key));
            Assert.Equal(0, StiSessions.Table.Count());
        }

        /// <summary>
        /// A queue message names the types of its objects; the formatter makes only the program's own.
        /// </summary>
        [Fact]
        public void AQueueMessageIsReadOnlyAsTheProgramsTypes()
        {
            var formatter = new JsonMessageFormatter();
            var message = new System.Messaging.Message();
            formatter.Write(message, new StiSession { MachineName = "test" });
            Assert.Equal("test", Assert.IsType<StiSession>(formatter.Read(message)).MachineName);

            formatter.Write(message, new System.Text.StringBuilder("Orders"));
            Assert.Throws<Newtonsoft.Json.JsonSerializationException>(() => formatter.Read(message));
        }
    }
}
