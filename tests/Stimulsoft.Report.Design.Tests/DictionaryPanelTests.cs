using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Npgsql;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Design.Dictionary;
using Stimulsoft.Report.Design.Panels;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Dictionary.Design;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    /// <summary>
    /// The dictionary panel's jobs in the designer control: each runs the panel's menu item as a click does and
    /// handles the dialogs it opens as the user would. The new connection needs the PostgreSQL server that .ci/run
    /// starts on this machine (user, password and database "sti"), or another named by STI_TEST_POSTGRES.
    /// </summary>
    public class DictionaryPanelTests
    {
        private static readonly string ConnectionString = Environment.GetEnvironmentVariable("STI_TEST_POSTGRES")
            ?? "Host=127.0.0.1;Port=5432;Username=sti;Password=sti;Database=sti";

        /// <summary>
        /// Clicks the dictionary panel's item in the designer window and answers the dialogs it opens.
        /// </summary>
        private static void Run(StiReport report, string item, Dictionary<string, Action<Form>> answers,
            Action<StiDictionaryPanelService> after, Action<StiDictionaryPanelService> before = null)
        {
            DesignerDialogs.Run(report, designer =>
            {
                var panel = StiDictionaryPanelService.GetService(designer);
                before?.Invoke(panel);
                var menuItem = (BaseItem)typeof(StiDictionaryPanelService).GetField(item, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(panel);
                menuItem.RaiseClick();
            }, answers, designer => after(StiDictionaryPanelService.GetService(designer)));
        }

        private static IEnumerable<Control> Controls(Control control) => DesignerDialogs.Controls(control);

        private static void Accept(Form form) => form.AcceptButton.PerformClick();

        // A tool button takes no focus, so PerformClick passes it over: it is clicked as the mouse does.
        private static void Click(Control button) =>
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(button, new object[] { EventArgs.Empty });

        private static TreeNode Node(StiDictionaryPanelService panel, object tag)
        {
            panel.DictionaryControl.SelectNodeByTag(tag);
            return panel.DictionaryControl.tvData.SelectedNode?.Tag == tag ? panel.DictionaryControl.tvData.SelectedNode : null;
        }

        private static void CreateItemsTable()
        {
            using (var connection = new NpgsqlConnection(ConnectionString))
            {
                connection.Open();
                using (var command = new NpgsqlCommand(
                    "drop table if exists sti_dict_items; create table sti_dict_items (id int, title text);", connection))
                    command.ExecuteNonQuery();
            }
        }

        private static void PickPostgreSql(Form picker, bool skipSchemaWizard)
        {
            // The picker keeps its switch in the settings: each job sets it as it needs.
            var skip = DesignerDialogs.Field<Control>(picker, "checkBoxSkipSchemaWizard");
            skip.GetType().GetProperty("Checked").SetValue(skip, skipSchemaWizard);
            Controls(picker).OfType<Button>().First(b => b.Visible && b.Text == "StiPostgreSQLDatabase").PerformClick();
        }

        private static void TypeConnectionString(Form edit)
        {
            ((StiSqlDatabaseEditForm)edit).textBoxConnectionString.SourceCode = ConnectionString;
            Accept(edit);
        }

        /// <summary>
        /// A report with an empty dictionary: the panel's no-data view (its link to a new connection, Show More) stands in
        /// front of the dictionary's control, which fills the panel as the view does.
        /// </summary>
        [Fact]
        public void AnEmptyDictionaryShowsItsNoDataViewInFrontOfTheTree()
        {
            DesignerDialogs.Run(new StiReport(), designer => { }, new Dictionary<string, Action<Form>>(), designer =>
            {
                var view = DesignerDialogs.Field<Control>(StiDictionaryPanelService.GetService(designer), "controlNoData");
                Assert.Equal(0, view.Parent.Controls.GetChildIndex(view));
            });
        }

        /// <summary>
        /// New connection: the PostgreSQL kind picked in the connection picker, its connection string typed in its
        /// form, then a table checked among the server's: the connection and a data source of that table with its
        /// columns are in the dictionary and its tree.
        /// </summary>
        [Fact]
        public void ANewConnectionAndADataSourceOfItsTableComeFromThePanel()
        {
            CreateItemsTable();
            var report = new StiReport();
            Run(report, "itemConnectionNew", new Dictionary<string, Action<Form>>
            {
                ["PriviVelSelectForm"] = picker => PickPostgreSql(picker, false),
                ["StiSqlDatabaseEditForm"] = TypeConnectionString,
                ["StiSelectDataForm"] = select =>
                {
                    foreach (TreeNode node in ((StiSelectDataForm)select).treeViewObjects.Nodes[0].Nodes)
                        node.Checked = node.Text == "sti_dict_items";
                    Controls(select).OfType<Button>().Single(b => b.Text == "Ok").PerformClick();
                }
            }, panel =>
            {
                var database = Assert.IsType<StiPostgreSQLDatabase>(Assert.Single(report.Dictionary.Databases.ToList()));
                Assert.Equal(ConnectionString, database.ConnectionString);
                var source = (StiSqlSource)report.Dictionary.DataSources["sti_dict_items"];
                Assert.Equal(new[] { "id", "title" }, source.Columns.ToList().Select(c => c.Name));
                Assert.NotNull(Node(panel, source));
            });
        }

        /// <summary>
        /// New connection with the schema wizard skipped: the SQL source form opens on the connection, its Run Query
        /// Builder opens the query builder on it, the query built there lands in the source, whose columns Retrieve
        /// Columns reads from the server; Edit of that source opens the same form on its query.
        /// </summary>
        [Fact]
        public void TheSqlSourceOfANewConnectionTakesItsQueryFromTheQueryBuilder()
        {
            CreateItemsTable();
            var report = new StiReport();
            string built = null;
            Run(report, "itemConnectionNew", new Dictionary<string, Action<Form>>
            {
                ["PriviVelSelectForm"] = picker => PickPostgreSql(picker, true),
                ["StiSqlDatabaseEditForm"] = TypeConnectionString,
                ["StiDataStoreSourceEditForm"] = edit =>
                {
                    // The new source is named by the user.
                    ((StiDataStoreSourceEditForm)edit).tbName.Text = ((StiDataStoreSourceEditForm)edit).tbAlias.Text = "Items";
                    // The query builder's window opens modal from the click and is met by the next tick.
                    Click(DesignerDialogs.Field<Control>(edit, "tbRunQueryBuilder"));
                    Assert.Equal(built, DesignerDialogs.Field<Control>(edit, "tbSqlCommand").Text);
                    Click(DesignerDialogs.Field<Control>(edit, "tbRetrieveColumns"));
                    Accept(edit);
                },
                ["StiQueryBuilderForm"] = builder =>
                {
                    // The builder reads the tables of the new connection.
                    var queryBuilder = ((Stimulsoft.Database.StiQueryBuilderForm)builder).QueryBuilder;
                    Assert.NotNull(queryBuilder.MetadataContainer.FindTableByName("sti_dict_items", "public", null));
                    var query = queryBuilder.ActiveSubQuery.ActiveUnionSubquery;
                    var items = query.AddObject("public.sti_dict_items", "i");
                    query.SelectList.AddField(items, "id");
                    query.SelectList.AddField(items, "title");
                    built = queryBuilder.SQL;
                    Accept(builder);
                }
            }, panel =>
            {
                var source = (StiSqlSource)report.Dictionary.DataSources["Items"];
                Assert.Contains("From public.sti_dict_items i", built);
                Assert.Equal(built, source.SqlCommand);
                Assert.Equal(new[] { "id", "title" }, source.Columns.ToList().Select(c => c.Name));
                Assert.NotNull(Node(panel, source));
            });

            var edited = report.Dictionary.DataSources[0];
            Run(report, "buttonEdit", new Dictionary<string, Action<Form>>
            {
                ["StiDataStoreSourceEditForm"] = edit =>
                {
                    Assert.Equal(built, DesignerDialogs.Field<Control>(edit, "tbSqlCommand").Text);
                    edit.CancelButton.PerformClick();
                }
            }, panel => Assert.Same(edited, report.Dictionary.DataSources[0]), panel => Assert.NotNull(Node(panel, edited)));
        }

        private static StiSqlSource AddSource(StiReport report, string sql)
        {
            report.Dictionary.Databases.Add(new StiPostgreSQLDatabase("Items", ConnectionString));
            var source = new StiSqlSource("Items", "Items", "Items", sql);
            report.Dictionary.DataSources.Add(source);
            return source;
        }

        /// <summary>
        /// Edit of a SQL source: a query with a syntax error, Retrieve Columns (the server's error is shown), the query
        /// mended, Retrieve Columns again: the source takes the mended query and its columns.
        /// </summary>
        [Fact]
        public void RetrieveColumnsAfterAFailedOneReadsTheMendedQuery()
        {
            CreateItemsTable();
            var report = new StiReport();
            var source = AddSource(report, "select id from sti_dict_items");
            Run(report, "buttonEdit", new Dictionary<string, Action<Form>>
            {
                ["StiDataStoreSourceEditForm"] = edit =>
                {
                    var sql = DesignerDialogs.Field<Control>(edit, "tbSqlCommand");
                    sql.Text = "select id, title fro sti_dict_items";
                    Click(DesignerDialogs.Field<Control>(edit, "tbRetrieveColumns"));
                    sql.Text = "select id, title from sti_dict_items";
                    Click(DesignerDialogs.Field<Control>(edit, "tbRetrieveColumns"));
                    Accept(edit);
                },
                ["MessageBoxForm"] = error => error.Close()
            }, panel =>
            {
                Assert.Equal("select id, title from sti_dict_items", source.SqlCommand);
                Assert.Equal(new[] { "id", "title" }, source.Columns.ToList().Select(c => c.Name));
            }, panel => Assert.NotNull(Node(panel, source)));
        }

        /// <summary>
        /// View Data of the selected SQL source: its window shows the rows that the query reads.
        /// </summary>
        [Fact]
        public void ViewDataShowsTheRowsOfTheSelectedSource()
        {
            var report = new StiReport();
            var source = AddSource(report, "select 1 as id, 'Ann' as title");
            Run(report, "itemViewData", new Dictionary<string, Action<Form>>(), panel =>
            {
                using (var view = Application.OpenForms.OfType<StiViewDataForm>().Single())
                    Assert.Equal("Ann", ((DataSet)DesignerDialogs.Field<DataGrid>(view, "dataGrid").DataSource).Tables[0].Rows[0]["title"]);
            }, panel => Assert.NotNull(Node(panel, source)));
        }

        /// <summary>
        /// A click on the selected source, as the tree takes the mouse from the window system, keeps it selected (View
        /// Data, enabled by the selection, reads it).
        /// </summary>
        [Fact]
        public void AClickOnTheSelectedSourceKeepsItSelected()
        {
            var report = new StiReport();
            var source = AddSource(report, "select 1 as id");
            DesignerDialogs.Run(report, designer =>
            {
                var panel = StiDictionaryPanelService.GetService(designer);
                var node = Node(panel, source);
                foreach (var name in new[] { "OnMouseDown", "OnMouseUp" })
                    typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(node.TreeView,
                        new object[] { new MouseEventArgs(MouseButtons.Left, 1, node.Bounds.X + 4, node.Bounds.Y + 4, 0) });
                Assert.Same(source, panel.DictionaryControl.tvData.SelectedNode?.Tag);
            }, new Dictionary<string, Action<Form>>(), designer => { });
        }

        /// <summary>
        /// A key typed in the dictionary's search box clears the tree's selection but leaves View Data enabled: its click
        /// then opens nothing (it threw, and the designer ended).
        /// </summary>
        [Fact]
        public void ViewDataWithNothingSelectedOpensNothing()
        {
            var report = new StiReport();
            var source = AddSource(report, "select 1 as id");
            Run(report, "itemViewData", new Dictionary<string, Action<Form>>(),
                panel => Assert.Empty(Application.OpenForms.OfType<StiViewDataForm>()),
                panel =>
                {
                    Assert.NotNull(Node(panel, source));
                    typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(
                        panel.DictionaryControl.SearchBox, new object[] { new KeyEventArgs(Keys.Z) });
                    Assert.Null(panel.DictionaryControl.tvData.SelectedNode);
                });
        }

        /// <summary>
        /// New connection in a report that has one: the picker offers the report's connection among its kinds.
        /// </summary>
        [Fact]
        public void TheNewConnectionPickerOffersTheReportsConnection()
        {
            var report = new StiReport();
            report.Dictionary.Databases.Add(new StiPostgreSQLDatabase("Shop", ConnectionString));
            string offered = null;
            Run(report, "itemConnectionNew", new Dictionary<string, Action<Form>>
            {
                ["PriviVelSelectForm"] = picker =>
                {
                    offered = Controls(picker).OfType<PriviVelToggleButton>().FirstOrDefault()?.Text;
                    picker.DialogResult = DialogResult.Cancel;
                }
            }, panel => Assert.Equal("Shop", offered));
        }

        private static DataSet Shop()
        {
            var data = new DataSet("Shop");
            var customers = data.Tables.Add("Customers");
            customers.Columns.Add("Id", typeof(int));
            customers.Columns.Add("Name", typeof(string));
            customers.Rows.Add(1, "Ann");
            var orders = data.Tables.Add("Orders");
            orders.Columns.Add("Id", typeof(int));
            orders.Columns.Add("CustomerId", typeof(int));
            orders.Rows.Add(10, 1);
            return data;
        }

        /// <summary>
        /// New variable: the form of the form creator, named and given a value, makes the variable in the dictionary
        /// and its tree.
        /// </summary>
        [Fact]
        public void ANewVariableComesFromThePanel()
        {
            var report = new StiReport();
            Run(report, "itemVariableNew", new Dictionary<string, Action<Form>>
            {
                ["StiVariableEditForm"] = edit =>
                {
                    var form = (IStiVariableEditForm)edit;
                    form.VariableName = "Title";
                    form.VariableDefaultValue = "Sales";
                    Accept(edit);
                }
            }, panel =>
            {
                var variable = report.Dictionary.Variables["Title"];
                Assert.Equal(typeof(string), variable.Type);
                Assert.Equal("Sales", variable.Value);
                Assert.NotNull(Node(panel, variable));
            });
        }

        /// <summary>
        /// New data transformation: the editor opens beside the dictionary over a new transformation (the panel gave it
        /// none, and the designer ended); a source's column added and OK make the transformation, listed in the tree; it
        /// has the source's rows, though the designer holds the sources' structure alone (as after a preview: they had none).
        /// </summary>
        [Fact]
        public void ANewDataTransformationComesFromThePanel()
        {
            var report = new StiReport();
            report.RegData(Shop());
            report.Dictionary.Synchronize();
            report.Dictionary.Connect(false);
            Run(report, "itemDataTransformationNew", new Dictionary<string, Action<Form>>(), panel =>
            {
                var form = Application.OpenForms.OfType<Stimulsoft.Report.Design.DataTransformation.StiDataTransformationEditorForm>().Single();
                DesignerDialogs.Field<ListBox>(form, "listBoxColumns").Items.Add(Stimulsoft.Report.Design.DataTransformation.StiDataTransformationEditorForm
                    .CreateTransformationColumnFromDataColumn(report.Dictionary.DataSources["Customers"].Columns["Name"]));
                Click(DesignerDialogs.Field<Control>(form, "buttonOk"));
                var transformation = report.Dictionary.DataSources.OfType<StiDataTransformation>().Single();
                Assert.Equal("Name", transformation.Columns[0].Name);
                Assert.NotNull(Node(panel, transformation));
                transformation.Connect(true);
                Assert.Equal("Ann", transformation.DataTable.Rows[0]["Name"]);
            });
        }

        /// <summary>
        /// New relation on the selected data source: the parent source and the columns chosen in the form make the
        /// relation, listed under its child source.
        /// </summary>
        [Fact]
        public void ANewRelationOfTheSelectedSourceComesFromThePanel()
        {
            var report = new StiReport();
            report.RegData(Shop());
            report.Dictionary.Synchronize();
            var customers = report.Dictionary.DataSources["Customers"];
            var orders = report.Dictionary.DataSources["Orders"];

            Run(report, "itemRelationNew", new Dictionary<string, Action<Form>>
            {
                ["StiDataRelationEditForm"] = edit =>
                {
                    var form = (StiDataRelationEditForm)edit;
                    Assert.Same(orders, form.RelationChildDataSource);
                    form.RelationParentDataSource = customers;
                    form.RelationParentColumns = new[] { "Id" };
                    form.RelationChildColumns = new[] { "CustomerId" };
                    Accept(edit);
                }
            }, panel =>
            {
                var relation = Assert.Single(report.Dictionary.Relations.ToList());
                Assert.Same(customers, relation.ParentSource);
                Assert.Same(orders, relation.ChildSource);
                Assert.Equal(new[] { "CustomerId" }, relation.ChildColumns);
                Assert.Same(relation, panel.DictionaryControl.tvData.SelectedNode.Tag);
                Assert.Same(orders, panel.DictionaryControl.tvData.SelectedNode.Parent.Tag);
            }, panel => Assert.NotNull(Node(panel, orders)));
        }

        public class Customer
        {
            public string Name { get; set; }
            public List<Order> Orders { get; set; }
        }

        public class Order
        {
            public int Id { get; set; }
            public decimal Total { get; set; }
        }

        /// <summary>
        /// New business object under the selected one: the form offers the object properties of its registered
        /// object; the one checked becomes a child business object with the columns of its items.
        /// </summary>
        [Fact]
        public void ANewChildBusinessObjectOfTheSelectedOneComesFromThePanel()
        {
            var report = new StiReport();
            report.Dictionary.RegBusinessObject("Shop", "Customers", "Customers",
                new List<Customer> { new Customer { Name = "Ann", Orders = new List<Order> { new Order { Id = 10, Total = 5m } } } });
            var customers = report.Dictionary.BusinessObjects["Customers"];

            Run(report, "itemBusinessObjectNew", new Dictionary<string, Action<Form>>
            {
                ["StiSelectTypeOfBusinessObjectForm"] = select =>
                {
                    var offered = DesignerDialogs.Field<TreeView>(select, "treeViewBusinessObjects").Nodes[0].Nodes.Cast<TreeNode>().ToList();
                    Assert.Equal(new[] { "Orders" }, offered.Select(n => n.Text));
                    offered[0].Checked = true;
                    Accept(select);
                },
                ["StiBusinessObjectEditForm"] = Accept
            }, panel => Assert.Equal(new[] { "Id", "Total" }, customers.BusinessObjects["Orders"].Columns.ToList().Select(c => c.Name)),
            panel => Assert.NotNull(Node(panel, customers)));
        }

        /// <summary>
        /// A business object made in the dictionary, selected: New Column (enabled for it) adds a column to it, and
        /// Edit opens its form, whose name is kept.
        /// </summary>
        [Fact]
        public void ABusinessObjectMadeInTheDictionaryTakesAColumnAndItsEdit()
        {
            var report = new StiReport();
            var business = new StiBusinessObject(string.Empty, "Biz1", "Biz1", null);
            report.Dictionary.BusinessObjects.Add(business);
            Run(report, "itemColumnNew", new Dictionary<string, Action<Form>> { ["StiDataColumnEditForm"] = Accept },
                panel => Assert.Equal("Column", Assert.Single(business.Columns.ToList()).Name), panel =>
                {
                    Assert.NotNull(Node(panel, business));
                    Assert.True(DesignerDialogs.Field<BaseItem>(panel, "itemCalcColumnNew").Enabled);
                });
            Run(report, "buttonEdit", new Dictionary<string, Action<Form>>
            {
                ["StiBusinessObjectEditForm"] = edit =>
                {
                    DesignerDialogs.Field<Control>(edit, "textBoxName").Text = "Biz2";
                    Accept(edit);
                }
            }, panel => Assert.Equal("Biz2", business.Name), panel => Assert.NotNull(Node(panel, business)));
        }

        /// <summary>
        /// Synchronize, answered Yes: the registered data's tables become data sources with their columns, and the
        /// tree lists them.
        /// </summary>
        [Fact]
        public void SynchronizeMakesTheRegisteredTablesDataSources()
        {
            var report = new StiReport();
            report.RegData(Shop());

            Run(report, "itemSynchronize", new Dictionary<string, Action<Form>>
            {
                ["StiMessageBox"] = question => question.DialogResult = DialogResult.Yes
            }, panel =>
            {
                var orders = report.Dictionary.DataSources["Orders"];
                Assert.Equal(new[] { "Id", "CustomerId" }, orders.Columns.ToList().Select(c => c.Name));
                Assert.NotNull(report.Dictionary.DataSources["Customers"]);
                Assert.NotNull(Node(panel, orders));
            });
        }

        /// <summary>
        /// The data of a -data= folder, registered as the designer's start does it, is in the dictionary the panel
        /// shows; New Data Source lists it again for another source of the same table.
        /// </summary>
        [Fact]
        public void TheDataOfADataFolderIsInTheDictionaryAndOffersNewSources()
        {
            var folder = Path.Combine(Path.GetTempPath(), "DictionaryPanelTests");
            Directory.CreateDirectory(folder);
            Shop().WriteXml(Path.Combine(folder, "Shop.xml"), XmlWriteMode.WriteSchema);

            var report = new StiReport();
            StiFriendlyData.GetFromFolder(folder).ForEach(d => report.RegData(d));
            StiDictionary.DoAutoSynchronize(report);

            Run(report, "itemDataSourcesNew", new Dictionary<string, Action<Form>>
            {
                ["StiDataSourcesNewForm"] = select =>
                {
                    var nodes = ((StiDataSourcesNewForm)select).dataControl.tvData.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).ToList();
                    nodes.Single(n => n.Text == "Orders").Checked = true;
                    Accept(select);
                }
            }, panel =>
            {
                Assert.NotNull(Node(panel, report.Dictionary.DataSources["Customers"]));
                var sources = report.Dictionary.DataSources.ToList();
                Assert.Equal(3, sources.Count);
                Assert.Equal(new[] { "Id", "CustomerId" }, sources[2].Columns.ToList().Select(c => c.Name));
                Assert.NotNull(Node(panel, sources[2]));
            }, panel => Assert.NotNull(Node(panel, report.Dictionary.DataSources["Orders"])));
            Directory.Delete(folder, true);
        }

        private static StiDataSource AddCsvSource(StiReport report, string folder)
        {
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "fruit.csv"), "id,name\n1,apple\n2,pear\n");
            var database = new StiCsvDatabase("Csv", folder);
            report.Dictionary.Databases.Add(database);
            database.CreateDataSourcesAsync(report.Dictionary).Wait();
            return report.Dictionary.DataSources["fruit"];
        }

        /// <summary>
        /// A right click on a source in the tree, as the window system gives it, opens the panel's menu for the source;
        /// its View Data opens the source's view data window.
        /// </summary>
        [Fact]
        public void ARightClickOnASourceOpensItsMenu()
        {
            var folder = Path.Combine(Path.GetTempPath(), "DictionaryPanelMenu");
            var report = new StiReport();
            var source = AddCsvSource(report, folder);
            DesignerDialogs.Run(report, designer =>
            {
                var panel = StiDictionaryPanelService.GetService(designer);
                var tree = panel.DictionaryControl.tvData;
                var node = Node(panel, source);
                // The right click does not select: the menu is the node's under the mouse.
                tree.SelectedNode = tree.Nodes[0];
                var point = new System.Drawing.Point(node.Bounds.X + 4, node.Bounds.Y + 4);
                Cursor.Position = tree.PointToScreen(point);
                typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tree,
                    new object[] { new MouseEventArgs(MouseButtons.Right, 1, point.X, point.Y, 0) });
                var menu = Assert.IsAssignableFrom<ButtonItem>(designer.ContextMenuBar.GetContextMenuEx(tree));
                Assert.True(menu.Expanded);
                menu.SubItems.Cast<BaseItem>().Single(i => i.Text == "ViewData").RaiseClick();
                menu.ClosePopup();
            }, new Dictionary<string, Action<Form>>(), designer =>
            {
                Application.OpenForms.OfType<StiViewDataForm>().Single(f => f.Text.StartsWith("fruit")).Close();
            });
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// The view data window (View Data) of a CSV connection's source and of registered data, which the designer
        /// connects with their structure alone: it shows their rows.
        /// </summary>
        [Fact]
        public void ViewDataShowsTheRowsOfFileAndRegisteredSources()
        {
            var folder = Path.Combine(Path.GetTempPath(), "DictionaryPanelViewData");
            var report = new StiReport();
            report.RegData(Shop());
            StiDictionary.DoAutoSynchronize(report);
            var csv = AddCsvSource(report, folder);
            // A second source of the connection's table, as New Data Source makes it (fruit2).
            StiDataSource copy;
            using (var form = new StiDataSourcesNewForm(report.Dictionary))
            {
                var node = form.dataControl.tvData.Nodes.Cast<TreeNode>().SelectMany(c => c.Nodes.Cast<TreeNode>()).Single(n => n.Text == "fruit");
                var adapter = (StiDataAdapterService)node.Parent.Tag;
                copy = adapter.Create(report.Dictionary);
                adapter.SetDataSourceNames((StiData)node.Tag, copy);
            }
            report.Dictionary.Connect(false, null, true);
            foreach (var source in new[] { copy, csv, report.Dictionary.DataSources["Customers"] })
                using (var view = new StiViewDataForm(source))
                {
                    var grid = DesignerDialogs.Field<DataGrid>(view, "dataGrid");
                    Assert.Equal(source.Name.StartsWith("fruit") ? "apple" : "Ann", ((DataSet)grid.DataSource).Tables[grid.DataMember].Rows[0]["name"].ToString());
                }
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Show More Data Sources in the connection picker: its list of kinds, longer now, scrolls.
        /// </summary>
        [Fact]
        public void ThePickerScrollsAfterShowMore()
        {
            Run(new StiReport(), "itemConnectionNew", new Dictionary<string, Action<Form>>
            {
                ["PriviVelSelectForm"] = picker =>
                {
                    Click(DesignerDialogs.Field<Control>(picker, "buttonShowMoreDataSources"));
                    var items = DesignerDialogs.Field<ScrollableControl>(picker, "panelItems");
                    Assert.Equal(items.Controls.Cast<Control>().Sum(c => c.Height) > items.ClientSize.Height, items.VerticalScroll.Visible);
                    picker.DialogResult = DialogResult.Cancel;
                }
            }, panel => { });
        }
    }
}
