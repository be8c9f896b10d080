using System;
using System.Linq;
using System.Windows.Forms;
using Npgsql;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Dictionary.Design;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    /// <summary>
    /// Needs the PostgreSQL server that .ci/run starts on this machine (user, password and database "sti"), or another
    /// named by STI_TEST_POSTGRES.
    /// </summary>
    public class SelectDataTests
    {
        private static readonly string ConnectionString = Environment.GetEnvironmentVariable("STI_TEST_POSTGRES")
            ?? "Host=127.0.0.1;Port=5432;Username=sti;Password=sti;Database=sti";

        /// <summary>
        /// The tables of a new connection: the form lists the server's tables with their columns; OK makes a data
        /// source of a checked table with its checked columns. A wrong password shows the server's message.
        /// </summary>
        [Fact]
        public void TheTablesOfANewConnectionAreListedAndACheckedOneBecomesADataSource()
        {
            using (var connection = new NpgsqlConnection(ConnectionString))
            {
                connection.Open();
                using (var command = new NpgsqlCommand(
                    "drop table if exists sti_select_items; create table sti_select_items (id int, title text, price numeric);", connection))
                    command.ExecuteNonQuery();
            }

            var report = new StiReport();
            var database = new StiPostgreSQLDatabase("Shop", ConnectionString);
            report.Dictionary.Databases.Add(database);

            using (var form = new StiSelectDataForm(report, database))
            {
                form.Show();
                var tables = form.treeViewObjects.Nodes[0];
                foreach (TreeNode node in tables.Nodes)
                    node.Checked = node.Text == "sti_select_items";

                var items = tables.Nodes.Cast<TreeNode>().Single(n => n.Text == "sti_select_items");
                Assert.Equal(new[] { "id", "title", "price" }, items.Nodes.Cast<TreeNode>().Select(n => n.Text));
                items.Nodes[2].Checked = false;

                form.Controls.OfType<Control>().SelectMany(c => c.Controls.OfType<Button>()).Single(b => b.Text == "Ok").PerformClick();

                Assert.Equal(DialogResult.OK, form.DialogResult);
                var source = (StiSqlSource)report.Dictionary.DataSources.ToList().Single();
                Assert.Equal("sti_select_items", source.Name);
                Assert.Equal(new[] { "id", "title" }, source.Columns.ToList().Select(c => c.Name));
            }

            var wrong = new StiPostgreSQLDatabase("Wrong", new NpgsqlConnectionStringBuilder(ConnectionString) { Password = "wrong" }.ConnectionString);
            using (var form = new StiSelectDataForm(report, wrong))
            {
                form.Show();
                var error = form.Controls.OfType<Label>().Single(l => l.Visible);
                Assert.Contains("password authentication failed", error.Text);
                Assert.Empty(form.treeViewObjects.Nodes);
            }
        }

        /// <summary>
        /// The tables of a new JSON file connection: OK makes a data source of a ticked table, read from the file's data.
        /// </summary>
        [Fact]
        public void ATickedTableOfAJsonFileBecomesADataSource()
        {
            var path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "SelectDataTests.json");
            System.IO.File.WriteAllText(path, "{\"items\":[{\"id\":1,\"title\":\"Apple\"}]}");
            var report = new StiReport();
            var database = new StiJsonDatabase("Shop", path);
            report.Dictionary.Databases.Add(database);

            using (var form = new StiSelectDataForm(report, database))
            {
                form.Show();
                form.Controls.OfType<Control>().SelectMany(c => c.Controls.OfType<Button>()).Single(b => b.Text == "Ok").PerformClick();
            }

            var source = Assert.IsType<StiDataTableSource>(report.Dictionary.DataSources.ToList().Single());
            Assert.Equal("Shop.items", source.NameInSource);
            Assert.Equal(new[] { "id", "title" }, source.Columns.ToList().Select(c => c.Name));
        }

        /// <summary>
        /// The tables of a new XML connection (a schema and its data) with a relation between them: OK makes a data
        /// source of each and the relation between the two.
        /// </summary>
        [Fact]
        public void TheRelationOfTwoTickedTablesOfAnXmlFileBecomesTheDictionarysRelation()
        {
            var shop = new System.Data.DataSet("Shop");
            shop.Tables.Add("Customers").Columns.Add("Id", typeof(int));
            shop.Tables.Add("Orders").Columns.Add("CustomerId", typeof(int));
            shop.Relations.Add("CustomerOrders", shop.Tables["Customers"].Columns["Id"], shop.Tables["Orders"].Columns["CustomerId"]);
            var path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "SelectDataTests");
            shop.WriteXmlSchema(path + ".xsd");
            shop.WriteXml(path + ".xml");
            var report = new StiReport();
            var database = new StiXmlDatabase("Shop", path + ".xsd", path + ".xml");
            report.Dictionary.Databases.Add(database);

            using (var form = new StiSelectDataForm(report, database))
            {
                form.Show();
                form.Controls.OfType<Control>().SelectMany(c => c.Controls.OfType<Button>()).Single(b => b.Text == "Ok").PerformClick();
            }

            var relation = report.Dictionary.Relations["CustomerOrders"];
            Assert.Same(report.Dictionary.DataSources["Customers"], relation.ParentSource);
            Assert.Same(report.Dictionary.DataSources["Orders"], relation.ChildSource);
            Assert.Equal(new[] { "CustomerId" }, relation.ChildColumns);
        }
    }
}
