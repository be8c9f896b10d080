using System;
using System.IO;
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
    }
}
