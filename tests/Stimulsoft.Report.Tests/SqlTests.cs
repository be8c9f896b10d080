using System;
using System.Data;
using System.Linq;
using MySqlConnector;
using Npgsql;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Xunit;

namespace Stimulsoft.Report.Tests
{
    /// <summary>
    /// Needs the PostgreSQL and MariaDB servers that .ci/run starts on this machine (user and database "sti"),
    /// or others named by STI_TEST_POSTGRES and STI_TEST_MARIADB.
    /// </summary>
    public class SqlTests
    {
        private static readonly string ConnectionString = Environment.GetEnvironmentVariable("STI_TEST_POSTGRES")
            ?? "Host=127.0.0.1;Port=5432;Username=sti;Password=sti;Database=sti";

        private static readonly string MariaDbConnectionString = Environment.GetEnvironmentVariable("STI_TEST_MARIADB")
            ?? "Server=127.0.0.1;Port=3306;User ID=sti;Password=sti;Database=sti";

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
        public void SchemaListsATableThatBecomesADataSourceAndAnSqlSourceRetrievesItsColumns()
        {
            using (var connection = new NpgsqlConnection(ConnectionString))
            {
                connection.Open();
                using (var command = new NpgsqlCommand(
                    "drop view if exists sti_schema_view; drop table if exists sti_schema_items; " +
                    "create table sti_schema_items (id int primary key, title text, price numeric); " +
                    "create view sti_schema_view as select id, title from sti_schema_items;", connection))
                    command.ExecuteNonQuery();
            }

            var report = new StiReport();
            var database = new StiPostgreSQLDatabase("Shop", ConnectionString);
            report.Dictionary.Databases.Add(database);

            var info = database.GetDatabaseInformation(report);
            var table = info.Tables.Single(t => t.TableName == "sti_schema_items");
            Assert.Equal(new[] { "id", "title", "price" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(typeof(decimal), table.Columns["price"].DataType);
            Assert.Contains(info.Views, v => v.TableName == "sti_schema_view");

            database.ApplyDatabaseInformation(new PriviVelInformation { Tables = { table } }, report);
            var tableSource = (StiSqlSource)report.Dictionary.DataSources["sti_schema_items"];
            Assert.Equal("select * from \"public\".\"sti_schema_items\"", tableSource.SqlCommand);
            Assert.Equal(3, tableSource.Columns.Count);

            var source = new StiSqlSource("Shop", "Items", "Items", "select title, price * @rate as total from sti_schema_items where id > @min");
            source.Parameters.Add(new StiDataParameter("rate", "", 0, 0) { ParameterValue = 2m });
            source.Parameters.Add(new StiDataParameter("min", "", 0, 0) { ParameterValue = 0 });
            report.Dictionary.DataSources.Add(source);

            report.Dictionary.Connect();
            var columns = database.GetDataAdapter().GetColumnsFromData(report.Dictionary.DataStore["Shop"], source);
            report.Dictionary.Disconnect();

            Assert.Equal(new[] { "title", "total" }, columns.Cast<StiDataColumn>().Select(c => c.Name));
            Assert.Equal(typeof(decimal), columns["total"].Type);
        }

        [Fact]
        public void MariaDbSqlSourceReadsRowsWithAParameterAndTheSchemaListsTheTable()
        {
            using (var connection = new MySqlConnection(MariaDbConnectionString))
            {
                connection.Open();
                using (var command = new MySqlCommand(
                    "drop table if exists sti_maria_orders; create table sti_maria_orders (id int primary key, amount decimal(10,2)); " +
                    "insert into sti_maria_orders values (1, 10), (2, 20), (3, 30);", connection))
                    command.ExecuteNonQuery();
            }

            var report = new StiReport();
            var database = new StiMySqlDatabase("Shop", MariaDbConnectionString);
            report.Dictionary.Databases.Add(database);

            var table = database.GetDatabaseInformation(report).Tables.Single(t => t.TableName == "sti_maria_orders");
            Assert.Equal(new[] { "id", "amount" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));

            var source = new StiSqlSource("Shop", "Orders", "Orders", "select id, amount from sti_maria_orders where amount > @min order by id");
            source.Parameters.Add(new StiDataParameter("min", "", 0, 0) { ParameterValue = 15 });
            report.Dictionary.DataSources.Add(source);

            report.Dictionary.Connect();

            Assert.Equal(2, source.Count);
            source.First();
            Assert.Equal(2, Convert.ToInt32(source["id"]));
            Assert.Equal(20m, source["amount"]);
        }

        [Fact]
        public void TestConnectionTellsWhyAConnectionFails()
        {
            var adapter = new StiPostgreSQLDatabase("Shop", ConnectionString).GetDataAdapter();

            Assert.Equal("ConnectionSuccessfull", adapter.TestConnection(ConnectionString));
            Assert.Contains("password authentication failed", adapter.TestConnection(new NpgsqlConnectionStringBuilder(ConnectionString) { Password = "wrong" }.ConnectionString));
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
