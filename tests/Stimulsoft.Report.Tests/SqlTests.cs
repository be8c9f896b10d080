using System;
using Npgsql;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Xunit;

namespace Stimulsoft.Report.Tests
{
    /// <summary>
    /// Needs the PostgreSQL server that .ci/run starts on this machine (role and database "sti"),
    /// or another one named by STI_TEST_POSTGRES.
    /// </summary>
    public class SqlTests
    {
        private static readonly string ConnectionString = Environment.GetEnvironmentVariable("STI_TEST_POSTGRES")
            ?? "Host=127.0.0.1;Port=5432;Username=sti;Password=sti;Database=sti";

        [Fact]
        public void SqlSourceReadsRowsWithAParameter()
        {
            using (var connection = new NpgsqlConnection(ConnectionString))
            {
                connection.Open();
                using (var command = new NpgsqlCommand(
                    "drop table if exists sti_orders; create table sti_orders (id int, amount numeric); " +
                    "insert into sti_orders values (1, 10), (2, 20), (3, 30);", connection))
                    command.ExecuteNonQuery();
            }

            var report = new StiReport();
            report.Dictionary.Databases.Add(new StiPostgreSQLDatabase("Shop", ConnectionString));

            var source = new StiSqlSource("Shop", "Orders", "Orders", "select id, amount from sti_orders where amount > @min order by id");
            source.Parameters.Add(new StiDataParameter("min", "", 0, 0) { ParameterValue = 15 });
            report.Dictionary.DataSources.Add(source);

            report.Dictionary.Connect();

            Assert.Equal(2, source.Count);
            source.First();
            Assert.Equal(2, Convert.ToInt32(source["id"]));
        }

        [Fact]
        public void ConnectionThatCannotOpenIsReported()
        {
            var report = new StiReport();
            report.Dictionary.Databases.Add(new StiPostgreSQLDatabase("Closed", "Host=127.0.0.1;Port=1;Username=sti;Password=sti;Database=sti;Timeout=3"));

            Assert.ThrowsAny<Exception>(() => report.Dictionary.Connect());
        }
    }
}
