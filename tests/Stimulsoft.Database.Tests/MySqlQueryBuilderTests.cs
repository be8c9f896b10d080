using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MySqlConnector;
using Xunit;

namespace Stimulsoft.Database.Tests
{
    /// <summary>
    /// Needs the MariaDB server that .ci/run starts on this machine (user and database "sti"), or
    /// another named by STI_TEST_MARIADB.
    /// </summary>
    public class MySqlQueryBuilderTests
    {
        private static readonly string ConnectionString = Environment.GetEnvironmentVariable("STI_TEST_MARIADB")
            ?? "Server=127.0.0.1;Port=3306;User ID=sti;Password=sti;Database=sti";

        private static void CreateTables()
        {
            using (var connection = new MySqlConnection(ConnectionString))
            {
                connection.Open();
                using (var command = new MySqlCommand(
                    "drop table if exists qb_orders; drop table if exists qb_customers; " +
                    "create table qb_customers (id int primary key, name varchar(20)) engine=InnoDB; " +
                    "create table qb_orders (id int primary key, customer_id int, amount decimal(10,2), " +
                    "foreign key (customer_id) references qb_customers(id)) engine=InnoDB; " +
                    "insert into qb_customers values (1, 'Ann'), (2, 'Bob'), (3, 'Cid'); " +
                    "insert into qb_orders values (10, 1, 5), (11, 1, 7), (12, 2, 9);", connection))
                    command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The query builder as the designer's SQL source editor opens it on a connection whose data
        /// adapter gives no providers.
        /// </summary>
        private static QueryBuilder CreateQueryBuilder(IDbConnection connection)
        {
            StiQueryBuilderActivator.GetProviders(connection, out var syntaxProvider, out var metadataProvider);
            var queryBuilder = new QueryBuilder { SyntaxProvider = syntaxProvider, MetadataProvider = metadataProvider };
            queryBuilder.RefreshMetadata();
            return queryBuilder;
        }

        private static List<string> ReadRows(IDbConnection connection, string sql)
        {
            var rows = new List<string>();
            if (connection.State != ConnectionState.Open) connection.Open();
            using (var command = connection.CreateCommand())
            {
                command.CommandText = sql;
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        rows.Add(string.Join(":", Enumerable.Range(0, reader.FieldCount).Select(i => Convert.ToString(reader.GetValue(i), System.Globalization.CultureInfo.InvariantCulture))));
                }
            }
            return rows;
        }

        private static string OneLine(string sql)
        {
            return string.Join(" ", sql.Split(new[] { ' ', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
        }

        [Fact]
        public void MetadataAndAQueryBuiltWithAJoinReturnRows()
        {
            CreateTables();
            using (var connection = new MySqlConnection(ConnectionString))
            using (var queryBuilder = CreateQueryBuilder(connection))
            {
                Assert.IsType<MySQLSyntaxProvider>(queryBuilder.SyntaxProvider);
                var table = queryBuilder.MetadataContainer.FindTableByName("qb_orders", null, null);
                Assert.NotNull(table);
                table.LoadFields();
                Assert.Equal(new[] { "id", "customer_id", "amount" },
                    Enumerable.Range(0, table.Fields.Count).Select(i => table.Fields[i].NameStrNotQuoted));
                // The foreign key leads from the customers to the orders only (every primary key is named PRIMARY).
                Assert.Equal(1, queryBuilder.MetadataContainer.FindTableByName("qb_customers", null, null).Relations.Count);
                Assert.Equal(0, table.Relations.Count);

                var query = queryBuilder.ActiveSubQuery.ActiveUnionSubquery;
                // Added as the metadata tree adds them: joined along the foreign key that the server lists.
                var customers = query.AddObjectWithFK("qb_customers", "c");
                var orders = query.AddObjectWithFK("qb_orders", "o");
                query.SelectList.AddField(customers, "name");
                query.SelectList.AddField(orders, "amount");

                var sql = queryBuilder.SQL;
                Assert.Equal("Select c.name, o.amount From qb_customers c Inner Join qb_orders o On c.id = o.customer_id", OneLine(sql));
                Assert.Equal(new[] { "Ann:5.00", "Ann:7.00", "Bob:9.00" }, ReadRows(connection, sql).OrderBy(r => r));
            }
        }

        [Fact]
        public void SqlTextIsReadBackIntoTablesColumnsAndJoinsAndRunsAsWritten()
        {
            CreateTables();
            using (var connection = new MySqlConnection(ConnectionString))
            using (var queryBuilder = CreateQueryBuilder(connection))
            {
                queryBuilder.SyncSQL = "select c.name, count(*) as n, sum(o.amount * 2) - 1 as total from `qb_customers` c " +
                    "left outer join qb_orders o on c.id = o.customer_id " +
                    "where c.name like 'A%' or c.id not in (3, 4) and o.amount between 1 and 10 " +
                    "group by c.name having count(*) >= 1 order by c.name";

                var query = queryBuilder.ActiveSubQuery.ActiveUnionSubquery;
                var sources = new System.Collections.ArrayList();
                query.FromClause.GetDatasources(sources);
                Assert.Equal(new[] { "c", "o" }, sources.Cast<DataSource>().Select(s => s.Alias));
                Assert.NotNull(query.FromClause.FindLink((DataSource)sources[0], new SQLQualifiedName(queryBuilder.SyntaxProvider) { QualifiedName = "id" },
                    (DataSource)sources[1], new SQLQualifiedName(queryBuilder.SyntaxProvider) { QualifiedName = "customer_id" }));
                Assert.Equal(new[] { "c.name ", "* n", "Sum(o.amount * 2) - 1 total" }, Enumerable.Range(0, query.SelectList.Count)
                    .Select(i => query.SelectList[i]).Where(i => i.Select).Select(i => i.Expression + " " + i.Alias));

                var sql = queryBuilder.SQL;
                Assert.Contains("From qb_customers c Left Outer Join qb_orders o On c.id = o.customer_id", OneLine(sql));
                Assert.Equal(new[] { "Ann:2:23.00", "Bob:1:17.00" }, ReadRows(connection, sql));
            }
        }

        [Fact]
        public void WrongPasswordShowsTheServersError()
        {
            var builder = new MySqlConnectionStringBuilder(ConnectionString) { Password = "wrong-password" };
            using (var connection = new MySqlConnection(builder.ConnectionString))
            {
                StiQueryBuilderActivator.GetProviders(connection, out _, out var metadataProvider);
                var error = Assert.ThrowsAny<Exception>(() => metadataProvider.Connect());
                Assert.Contains("Access denied", error.Message);
            }
        }
    }
}
