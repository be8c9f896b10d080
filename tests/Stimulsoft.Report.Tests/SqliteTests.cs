using System;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Xunit;

namespace Stimulsoft.Report.Tests
{
    /// <summary>
    /// Reads a SQLite file that the test writes through Microsoft.Data.Sqlite.
    /// </summary>
    public class SqliteTests
    {
        [Fact]
        public void SqlSourceReadsRowsFromASqliteFile()
        {
            var path = Path.Combine(Path.GetTempPath(), "sti-" + Guid.NewGuid().ToString("N") + ".sqlite");
            var connectionString = "Data Source=" + path + ";Pooling=False";
            try
            {
                using (var connection = new SqliteConnection(connectionString))
                {
                    connection.Open();
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = "create table orders (id integer, amount real); " +
                            "insert into orders values (1, 10), (2, 20), (3, 30);";
                        command.ExecuteNonQuery();
                    }
                }

                var report = new StiReport();
                report.Dictionary.Databases.Add(new StiSQLiteDatabase("Shop", connectionString));

                var source = new StiSqlSource("Shop", "Orders", "Orders", "select id, amount from orders where amount > @min order by id");
                source.Parameters.Add(new StiDataParameter("min", "", (int)StiDbType.SQLite.Real, 0) { ParameterValue = 15 });
                report.Dictionary.DataSources.Add(source);

                report.Dictionary.Connect();

                Assert.Equal(2, source.Count);
                source.First();
                Assert.Equal(2, Convert.ToInt32(source["id"]));
                Assert.Equal(20d, Convert.ToDouble(source["amount"]));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void SchemaListsTablesViewsAndRelationsOfASqliteFile()
        {
            var path = Path.Combine(Path.GetTempPath(), "sti-" + Guid.NewGuid().ToString("N") + ".sqlite");
            var connectionString = "Data Source=" + path + ";Pooling=False";
            try
            {
                using (var connection = new SqliteConnection(connectionString))
                {
                    connection.Open();
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = "create table customers (id integer primary key, name text); " +
                            "create table orders (id integer, customer integer references customers, amount real); " +
                            "create view big_orders as select id, amount from orders where amount > 100;";
                        command.ExecuteNonQuery();
                    }
                }

                var schema = new StiSqLiteConnector(connectionString).RetrieveSchema(true);

                var orders = schema.Tables.Single(t => t.Name == "orders");
                Assert.Equal(new[] { "id", "customer", "amount" }, orders.Columns.Select(c => c.Name));
                Assert.Equal(typeof(double), orders.Columns[2].Type);
                Assert.True(schema.Tables.Single(t => t.Name == "customers").Columns[0].PrimaryKey);
                Assert.Equal("big_orders", schema.Views.Single().Name);

                var relation = schema.Relations.Single();
                Assert.Equal(("customers", "id", "orders", "customer"),
                    (relation.ParentSourceName, relation.ParentColumns.Single(), relation.ChildSourceName, relation.ChildColumns.Single()));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
