using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Npgsql;
using Stimulsoft.Base;
using Stimulsoft.Controls.Win.DotNetBar.Controls;
using Xunit;

// The query builder's parser and SQL writer share static caches: one test class after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Stimulsoft.Database.Tests
{
    /// <summary>
    /// Needs the PostgreSQL server that .ci/run starts on this machine (user and database "sti"),
    /// or another named by STI_TEST_POSTGRES.
    /// </summary>
    public class QueryBuilderTests
    {
        private static readonly string ConnectionString = Environment.GetEnvironmentVariable("STI_TEST_POSTGRES")
            ?? "Host=127.0.0.1;Port=5432;Username=sti;Password=sti;Database=sti";

        private static void CreateTables()
        {
            using (var connection = new NpgsqlConnection(ConnectionString))
            {
                connection.Open();
                using (var command = new NpgsqlCommand(
                    "drop table if exists qb_orders; drop table if exists qb_customers; " +
                    "create table qb_customers (id int primary key, name text); " +
                    "create table qb_orders (id int primary key, customer_id int references qb_customers(id), amount numeric); " +
                    "insert into qb_customers values (1, 'Ann'), (2, 'Bob'); " +
                    "insert into qb_orders values (10, 1, 5), (11, 1, 7), (12, 2, 9);", connection))
                    command.ExecuteNonQuery();
            }
        }

        private static QueryBuilder CreateQueryBuilder(IDbConnection connection)
        {
            var queryBuilder = new QueryBuilder
            {
                SyntaxProvider = new PostgreSQLSyntaxProvider(),
                MetadataProvider = new PostgreSQLMetadataProvider(connection)
            };
            queryBuilder.RefreshMetadata();
            return queryBuilder;
        }

        private static List<object[]> ReadRows(IDbConnection connection, string sql)
        {
            var rows = new List<object[]>();
            if (connection.State != ConnectionState.Open) connection.Open();
            using (var command = connection.CreateCommand())
            {
                command.CommandText = sql;
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        rows.Add(row);
                    }
                }
            }
            return rows;
        }

        [Fact]
        public void MetadataListsATableAndItsFields()
        {
            CreateTables();
            using (var connection = new NpgsqlConnection(ConnectionString))
            using (var queryBuilder = CreateQueryBuilder(connection))
            {
                var table = queryBuilder.MetadataContainer.FindTableByName("qb_orders", "public", null);
                Assert.NotNull(table);
                Assert.False(table.System);
                Assert.Null(queryBuilder.MetadataContainer.FindViewByName("qb_orders", "public", null));

                table.LoadFields();
                Assert.Equal(new[] { "id", "customer_id", "amount" },
                    Enumerable.Range(0, table.Fields.Count).Select(i => table.Fields[i].NameStrNotQuoted));
                Assert.Equal(DbType.Decimal, table.Fields[2].FieldType);
            }
        }

        private static IEnumerable<Control> Descendants(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (var descendant in Descendants(child)) yield return descendant;
            }
        }

        private static IEnumerable<TreeNode> AllNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (var child in AllNodes(node.Nodes)) yield return child;
            }
        }

        [Fact]
        public void BuilderWindowListsTheServersTablesInItsTreeInsideTheScrollHost()
        {
            CreateTables();
            using (var connection = new NpgsqlConnection(ConnectionString))
            using (var form = new StiQueryBuilderForm(null))
            {
                form.QueryBuilder.SyntaxProvider = new PostgreSQLSyntaxProvider();
                form.QueryBuilder.MetadataProvider = new PostgreSQLMetadataProvider(connection);
                form.QueryBuilder.RefreshMetadata();
                form.Show();
                Application.DoEvents();

                var tree = Descendants(form).OfType<TreeView>().Single(t => AllNodes(t.Nodes).Any(n => n.Text.Contains("qb_orders")));
                // The host draws the tree's one-pixel border and lays the tree inside it.
                var host = Assert.IsAssignableFrom<ScrollbarControl>(tree.Parent);
                Assert.Equal(new Rectangle(1, 1, host.Width - 2, host.Height - 2), tree.Bounds);
                form.Close();
            }
        }

        /// <summary>
        /// The builder's window opened on a query (the data source form's Run Query Builder): the box of the table read
        /// from it takes the mouse, as the box of a table added from the tree does.
        /// </summary>
        [Fact]
        public void TheTableOfTheQueryIsEnabledInTheBuilderWindow()
        {
            CreateTables();
            var enabled = new List<bool>();
            EventHandler idle = null;
            idle = (sender, e) =>
            {
                var form = Application.OpenForms.OfType<StiQueryBuilderForm>().FirstOrDefault(f => f.Visible);
                if (form == null) return;
                Application.Idle -= idle;
                enabled.AddRange(Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "DataSourceControl").Select(f => f.Enabled));
                form.Close();
            };
            Application.Idle += idle;
            using (var connection = new NpgsqlConnection(ConnectionString))
                StiQueryBuilderActivator.RunQueryBuilder(connection, "select * from qb_orders where amount < 50", null, null, null, null);
            Assert.Equal(new[] { true }, enabled);
        }

        [Fact]
        public void QueryBuiltWithAJoinGivesItsSqlAndReturnsRows()
        {
            CreateTables();
            using (var connection = new NpgsqlConnection(ConnectionString))
            using (var queryBuilder = CreateQueryBuilder(connection))
            {
                var query = queryBuilder.ActiveSubQuery.ActiveUnionSubquery;
                var customers = query.AddObject("public.qb_customers", "c");
                var orders = query.AddObject("public.qb_orders", "o");
                query.AddLink(customers, "id", orders, "customer_id");
                query.SelectList.AddField(customers, "name");
                query.SelectList.AddField(orders, "amount");

                var sql = queryBuilder.SQL;
                Assert.Equal("Select c.name, o.amount From public.qb_customers c Inner Join public.qb_orders o On c.id = o.customer_id",
                    string.Join(" ", sql.Split(new[] { ' ', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)));

                var rows = ReadRows(connection, sql).Select(r => r[0] + ":" + Convert.ToDecimal(r[1])).OrderBy(r => r);
                Assert.Equal(new[] { "Ann:5", "Ann:7", "Bob:9" }, rows);
            }
        }

        /// <summary>
        /// Viewing a query with a parameter: the value typed in the parameters dialog reaches the query.
        /// </summary>
        [Fact]
        public void ViewingAQueryWithAParameterUsesTheValueTypedInTheDialog()
        {
            CreateTables();
            EventHandler idle = null;
            idle = (sender, e) =>
            {
                var form = Application.OpenForms.OfType<QueryParametersForm>().FirstOrDefault(f => f.Visible);
                if (form == null) return;
                Application.Idle -= idle;
                form.Controls.OfType<DataGridView>().Single().Rows[0].Cells[1].Value = "Bob";
                form.AcceptButton.PerformClick();
            };
            StiExceptionProvider.HideMessages = true;
            try
            {
                using (var connection = new NpgsqlConnection(ConnectionString))
                using (var queryBuilder = CreateQueryBuilder(connection))
                {
                    queryBuilder.SyncSQL = "select id from qb_customers where name = :p";
                    Assert.Equal(1, queryBuilder.Parameters.Count);

                    Application.Idle += idle;
                    var dataSet = queryBuilder.MetadataProvider.ViewQuery(connection, queryBuilder, null);
                    Assert.Equal(new[] { 2 }, dataSet.Tables["QueryResult"].Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r[0])));
                }
            }
            finally
            {
                Application.Idle -= idle;
                StiExceptionProvider.HideMessages = false;
            }
        }

        /// <summary>
        /// A condition typed in the criteria grid without its left side is read against the row's expression.
        /// </summary>
        [Theory]
        [InlineData("> 6", "o.amount > 6", new[] { 11, 12 })]
        [InlineData("between 6 and 8", "o.amount Between 6 And 8", new[] { 11 })]
        [InlineData("in (5, 9)", "o.amount In (5, 9)", new[] { 10, 12 })]
        [InlineData("is null", "o.amount Is Null", new int[0])]
        public void AConditionWithoutItsLeftSideIsReadAgainstTheRowsExpression(string condition, string where, int[] ids)
        {
            CreateTables();
            using (var connection = new NpgsqlConnection(ConnectionString))
            using (var queryBuilder = CreateQueryBuilder(connection))
            {
                var query = queryBuilder.ActiveSubQuery.ActiveUnionSubquery;
                var orders = query.AddObject("public.qb_orders", "o");
                query.SelectList.AddField(orders, "id");
                query.SelectList.AddField(orders, "amount").SetCondition(0, condition);

                var sql = string.Join(" ", queryBuilder.SQL.Split(new[] { ' ', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
                Assert.EndsWith("Where " + where, sql, StringComparison.OrdinalIgnoreCase);
                Assert.Equal(ids, ReadRows(connection, sql).Select(r => Convert.ToInt32(r[0])).OrderBy(i => i));
            }
        }

        [Fact]
        public void SqlTextIsReadBackIntoTablesColumnsAndJoins()
        {
            CreateTables();
            using (var connection = new NpgsqlConnection(ConnectionString))
            using (var queryBuilder = CreateQueryBuilder(connection))
            {
                queryBuilder.SyncSQL = "select c.name, o.amount from qb_customers c left join qb_orders o on c.id = o.customer_id where o.amount > 5";

                var query = queryBuilder.ActiveSubQuery.ActiveUnionSubquery;
                var sources = new System.Collections.ArrayList();
                query.FromClause.GetDatasources(sources);
                Assert.Equal(new[] { "c", "o" }, sources.Cast<DataSource>().Select(s => s.Alias));
                Assert.Equal(new[] { "c (qb_customers)", "o (qb_orders)" }, sources.Cast<DataSource>().Select(s => s.DataSourceName));

                var link = query.FromClause.FindLink((DataSource)sources[0], new SQLQualifiedName(queryBuilder.SyntaxProvider) { QualifiedName = "id" },
                    (DataSource)sources[1], new SQLQualifiedName(queryBuilder.SyntaxProvider) { QualifiedName = "customer_id" });
                Assert.NotNull(link);

                Assert.Equal(new[] { "c.name", "o.amount" }, Enumerable.Range(0, query.SelectList.Count)
                    .Select(i => query.SelectList[i]).Where(i => i.Select).Select(i => i.Expression));
                Assert.Contains("From qb_customers c Left Join qb_orders o On c.id = o.customer_id Where o.amount > 5", queryBuilder.SQL.Replace("\r\n", " "));
            }
        }

        /// <summary>
        /// A bracketed NOT over an AND read back from the SQL into the criteria grid goes onto each term (the OR of the
        /// negated terms).
        /// </summary>
        [Fact]
        public void ABracketedNegatedGroupReadBackFromTheSqlSelectsTheSameRows()
        {
            CreateTables();
            using (var connection = new NpgsqlConnection(ConnectionString))
            using (var queryBuilder = CreateQueryBuilder(connection))
            {
                queryBuilder.SyncSQL = "select o.id from qb_orders o where (not (o.amount > 6 and o.id > 10))";
                Assert.Equal(new[] { 10 }, ReadRows(connection, queryBuilder.SQL).Select(r => Convert.ToInt32(r[0])).OrderBy(i => i));
            }
        }

        [Fact]
        public void SqlThatTheDialectCannotReadReportsWhereItStops()
        {
            var syntaxProvider = new PostgreSQLSyntaxProvider();
            var error = Assert.Throws<SQLError>(() => syntaxProvider.ParseSelect("select name from qb_orders where"));
            Assert.Equal(1, error.ErrorPos.line);
            Assert.Null(syntaxProvider.ParseObjectName("public..qb_orders"));
            Assert.Equal(2, syntaxProvider.ParseObjectName("public.qb_orders").Count);
            Assert.Null(new SQL92SyntaxProvider().ParseObjectName("public.qb_orders"));
        }

        [Fact]
        public void TheSubstringFormAndTheSystemUserAreReadBack()
        {
            var statement = new PostgreSQLSyntaxProvider().ParseSelect("select substring(name from 1 for 2), system_user from qb_customers");
            var sql = statement.SimpleSQL(IdentQuotation.IfNeed, ObjectPrefixSkippingEnum.SkipNothing);
            Assert.Contains("SUBSTRING(name FROM 1 FOR 2", sql);
            Assert.Contains("System_User", sql);
        }

        [Fact]
        public void AChangeOnACloneOfTheSqlServerSettingsLeavesTheOriginalsStringAsItWas()
        {
            var settings = new Connection.StiSqlConnectionString { DataSource = "one" };
            var clone = (Connection.StiSqlConnectionString)settings.Clone();
            clone.DataSource = "two";
            Assert.Equal("Data Source=one", settings.ToString());
            Assert.Equal("Data Source=two", clone.ToString());
        }

        private class SyntaxProviderWithDatabases : SQL92SyntaxProvider
        {
            public override bool IsSupportDatabases() { return true; }
        }

        /// <summary>
        /// SkipNothing writes every prefix, SkipDatabase leaves out the current database, SkipAll the default schema too.
        /// </summary>
        [Fact]
        public void AnObjectsNameLeavesOutThePrefixesThatTheSkippingSettingNames()
        {
            var container = new MetadataContainer(null) { SyntaxProvider = new SyntaxProviderWithDatabases() };
            container.DefaultDatabaseNameStr = "sales";
            container.DefaultSchemaNamesStr = "dbo";
            var table = container.AddTable("dbo", "orders", false, "sales");
            Assert.Equal(new[] { "sales.dbo.orders", "dbo.orders", "orders" },
                new[] { ObjectPrefixSkippingEnum.SkipNothing, ObjectPrefixSkippingEnum.SkipDatabase, ObjectPrefixSkippingEnum.SkipAll }
                    .Select(s => table.GetNameAsString(true, true, true, IdentQuotation.None, s)));
        }

        [Fact]
        public void ABinaryOperatorMadeWithOnlyItsLeftSideIsNotLogical()
        {
            var syntaxProvider = new SQL92SyntaxProvider();
            Assert.False(new SQLExpressionOperatorBinary(syntaxProvider, syntaxProvider.ParseExpression("amount")).IsLogical());
        }

        [Fact]
        public void WrongPasswordShowsTheServersError()
        {
            var builder = new NpgsqlConnectionStringBuilder(ConnectionString) { Password = "wrong-password" };
            using (var connection = new NpgsqlConnection(builder.ConnectionString))
            {
                var provider = new PostgreSQLMetadataProvider(connection);
                var error = Assert.ThrowsAny<Exception>(() => provider.Connect());
                Assert.Contains("password authentication failed", error.Message);
            }
        }
    }
}
