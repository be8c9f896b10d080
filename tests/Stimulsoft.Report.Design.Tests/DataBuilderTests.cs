using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Wizards;
using Stimulsoft.Report.Dictionary;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    public class DataBuilderTests
    {
        private static StiReport CreateReport()
        {
            var report = new StiReport();
            var orders = new StiDataTableSource("Orders", "Orders");
            orders.Columns.Add(new StiDataColumn("CustomerID", typeof(int)));
            var customers = new StiDataTableSource("Customers", "Customers");
            customers.Columns.Add(new StiDataColumn("ID", typeof(int)));
            customers.Columns.Add(new StiDataColumn("Company Name", typeof(string)));
            report.Dictionary.DataSources.Add(orders);
            report.Dictionary.DataSources.Add(customers);
            report.Dictionary.Relations.Add(new StiDataRelation("Customers", "Customers", "Customers", customers, orders,
                new[] { "ID" }, new[] { "CustomerID" }));
            // A relation back from customers to orders makes a cycle of parents.
            report.Dictionary.Relations.Add(new StiDataRelation("LastOrder", "LastOrder", "LastOrder", orders, customers,
                new[] { "CustomerID" }, new[] { "ID" }));
            return report;
        }

        private static TreeNode Child(TreeNode node, string text)
        {
            return node.Nodes.Cast<TreeNode>().Single(n => n.Text == text);
        }

        /// <summary>
        /// The dictionary's tree builds a data source as it is expanded; a column reached through a relation gives
        /// the path of the expression ("Orders.Customers.Company_Name"), and that path finds the column again.
        /// </summary>
        [Fact]
        public void AColumnThroughARelationGivesItsPathAndThePathItsColumn()
        {
            var report = CreateReport();
            var builder = new StiDataBuilder();
            var node = new TreeNodeEx();
            builder.BuildDataSource(report.Dictionary.DataSources["Orders"], ref node, true, false);

            builder.ExpandedNode(node, true);
            var relationNode = (TreeNodeEx)Child(node, "Customers");
            builder.ExpandedNode(relationNode, true);
            var columnNode = Child(relationNode, "Company Name");

            var path = StiDataBuilder.GetColumnPathFromNode(columnNode);

            Assert.Equal("Orders.Customers.Company_Name", path);
            Assert.Same(report.Dictionary.DataSources["Customers"].Columns["Company Name"],
                StiDataBuilder.GetColumnFromPath(path, report.Dictionary));
        }

        /// <summary>
        /// A cycle of relations ends: a data source met again on its own branch lists its columns but no relations.
        /// </summary>
        [Fact]
        public void ACycleOfRelationsEndsOnTheBranch()
        {
            var report = CreateReport();
            var builder = new StiDataBuilder();
            var node = new TreeNodeEx();
            builder.BuildDataSource(report.Dictionary.DataSources["Orders"], ref node, true, false);

            builder.ExpandedNode(node, true);
            var customersNode = (TreeNodeEx)Child(node, "Customers");
            builder.ExpandedNode(customersNode, true);
            var ordersAgain = (TreeNodeEx)Child(customersNode, "LastOrder");
            builder.ExpandedNode(ordersAgain, true);

            Assert.Equal(new[] { "CustomerID" }, ordersAgain.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
        }

        /// <summary>
        /// Columns and relations that the dictionary's restrictions hide are not listed.
        /// </summary>
        [Fact]
        public void HiddenColumnsAndRelationsAreNotListed()
        {
            var report = CreateReport();
            report.Dictionary.Restrictions.Add("Orders.CustomerID", StiDataType.DataColumn, StiRestrictionTypes.DenyShow);
            report.Dictionary.Restrictions.Add("Customers", StiDataType.DataRelation, StiRestrictionTypes.DenyShow);
            var builder = new StiDataBuilder();
            var node = new TreeNodeEx();
            builder.BuildDataSource(report.Dictionary.DataSources["Orders"], ref node, true, false);

            builder.ExpandedNode(node, true);

            Assert.Empty(node.Nodes);
        }

        /// <summary>
        /// The band form's sort page drops down its data source with the columns of the source and of its relations'
        /// sources; a column picked through a relation is the sort.
        /// </summary>
        [Fact]
        public void TheSortPageSortsByAColumnPickedThroughARelation()
        {
            var report = CreateReport();
            using (var page = new StiColumnsSort { DataSource = report.Dictionary.DataSources["Orders"] })
            {
                var box = ((StiSortZoneControl)DesignerDialogs.Field<Control>(page, "zcSorts").Controls[0]).cbColumn;
                box.ShowDropDown();
                var column = Child(Child(DesignerDialogs.Field<TreeView>(box, "treeView").Nodes[1], "Customers"), "ID");
                typeof(StiTreeViewBox).GetMethod("PickNode", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { column });

                Assert.Equal(new[] { "ASC", "Customers", "ID" }, page.Sort);
            }
        }

        [Fact]
        public void TheFilterPageFiltersOnAColumnPickedThroughARelation()
        {
            var report = CreateReport();
            using (var page = new StiColumnsFilters { DataSource = report.Dictionary.DataSources["Orders"] })
            {
                DesignerDialogs.Field<Button>(page, "btAddFilter").PerformClick();
                var box = ((StiFilterZoneControl)DesignerDialogs.Field<Control>(page, "zcFilters").Controls[0]).cbColumn;
                box.ShowDropDown();
                var column = Child(Child(DesignerDialogs.Field<TreeView>(box, "treeView").Nodes[0], "Customers"), "ID");
                typeof(StiTreeViewBox).GetMethod("PickNode", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { column });

                var filters = new Stimulsoft.Report.Components.StiFiltersCollection();
                page.FillFilters(filters);
                Assert.Equal("Customers.ID", filters[0].Column);
            }
        }

        /// <summary>
        /// Remove Filter removes the row clicked last: a click on it leaves that row focused.
        /// </summary>
        [Fact]
        public void RemoveFilterRemovesTheFocusedRow()
        {
            using (var form = new Form())
            {
                var page = new StiColumnsFilters { Dock = DockStyle.Fill };
                form.Controls.Add(page);
                form.Show();
                var add = DesignerDialogs.Field<Button>(page, "btAddFilter");
                var rows = DesignerDialogs.Field<Control>(page, "zcFilters").Controls;
                add.PerformClick();
                var first = rows[0];
                add.PerformClick();
                rows[0].Focus();

                // The left button pressed and released on Remove Filter, through the button's own messages.
                var remove = DesignerDialogs.Field<Button>(page, "btRemoveFilter");
                var wndProc = typeof(Button).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);
                foreach (var msg in new[] { 0x201, 0x202 })
                    wndProc.Invoke(remove, new object[] { Message.Create(remove.Handle, msg, (System.IntPtr)(msg == 0x201 ? 1 : 0), (System.IntPtr)0x00050005) });

                Assert.Equal(new[] { first }, rows.Cast<Control>());
            }
        }

        /// <summary>
        /// The band form builds its filter pages once for the data source and once for the business object: a band's
        /// filter is shown in one row, and OK keeps one filter.
        /// </summary>
        [Fact]
        public void TheBandFormShowsABandsFilterOnceAndOkKeepsIt()
        {
            var report = CreateReport();
            var band = new Stimulsoft.Report.Components.StiDataBand { DataSourceName = "Orders" };
            band.Filters.Add(new Stimulsoft.Report.Components.StiFilter(Stimulsoft.Report.Components.StiFilterItem.Value, "CustomerID",
                Stimulsoft.Report.Components.StiFilterCondition.EqualTo, "1", "", Stimulsoft.Report.Components.StiFilterDataType.Numeric, ""));
            report.Pages[0].Components.Add(band);

            using (var form = new Stimulsoft.Report.Components.Design.StiBandForm(band, Stimulsoft.Report.Components.Design.StiDataSelectionControl.StartTab.Filters))
            {
                form.Show();
                DesignerDialogs.Field<Button>(form, "btOk").PerformClick();
            }
            Assert.Single(band.Filters);
        }

        public class Item
        {
            public string Name { get; set; }
            public decimal Price { get; set; }
        }

        /// <summary>
        /// The band form's filter and sort pages list the columns of a business object (its tree built whole, no
        /// "Loading" node); the sort by Price picked on the sort page orders the band's rows.
        /// </summary>
        [Fact]
        public void TheSortAndFilterPagesListABusinessObjectsColumnsAndItsSortByPriceOrdersTheRows()
        {
            var report = new StiReport();
            report.Dictionary.RegBusinessObject("Cat", "Items", "Items",
                new[] { new Item { Name = "a", Price = 5 }, new Item { Name = "b", Price = 30 }, new Item { Name = "c", Price = 12 } });
            var items = report.Dictionary.BusinessObjects["Items"];
            items.Columns.Add(new StiDataColumn("Name", typeof(string)));
            items.Columns.Add(new StiDataColumn("Price", typeof(decimal)));

            using (var filters = new StiColumnsFilters { BusinessObject = items })
            {
                DesignerDialogs.Field<Button>(filters, "btAddFilter").PerformClick();
                var box = ((StiFilterZoneControl)DesignerDialogs.Field<Control>(filters, "zcFilters").Controls[0]).cbColumn;
                box.ShowDropDown();
                Assert.Equal(new[] { "Name", "Price" }, DesignerDialogs.Field<TreeView>(box, "treeView").Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
            }

            using (var page = new StiColumnsSort { BusinessObject = items })
            {
                var box = ((StiSortZoneControl)DesignerDialogs.Field<Control>(page, "zcSorts").Controls[0]).cbColumn;
                box.ShowDropDown();
                var column = Child(DesignerDialogs.Field<TreeView>(box, "treeView").Nodes[1], "Price");
                typeof(StiTreeViewBox).GetMethod("PickNode", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { column });

                var band = new Stimulsoft.Report.Components.StiDataBand(new Stimulsoft.Base.Drawing.RectangleD(0, 0, 10, 1)) { BusinessObjectGuid = items.Guid, Sort = page.Sort };
                band.Components.Add(new Stimulsoft.Report.Components.StiText(new Stimulsoft.Base.Drawing.RectangleD(0, 0, 5, 1), "{Items.Name}"));
                report.Pages[0].Components.Add(band);
                report.Render(false);
            }

            Assert.Equal(new[] { "a", "c", "b" }, report.RenderedPages[0].GetComponents().OfType<Stimulsoft.Report.Components.StiText>().Select(t => t.Text.Value));
        }

        /// <summary>
        /// The band form opened on Sort or Filters for a business object's band shows that object's page, not the
        /// hidden data-source one: its SortBy lists the object's columns.
        /// </summary>
        [Fact]
        public void TheBandFormOpenedOnSortOrFiltersShowsTheBusinessObjectsPage()
        {
            var report = new StiReport();
            report.Dictionary.RegBusinessObject("Cat", "Items", "Items", new[] { new Item { Name = "a", Price = 5 } });
            var items = report.Dictionary.BusinessObjects["Items"];
            items.Columns.Add(new StiDataColumn("Price", typeof(decimal)));
            var band = new Stimulsoft.Report.Components.StiDataBand { BusinessObjectGuid = items.Guid };
            report.Pages[0].Components.Add(band);

            foreach (var tab in new[] { Stimulsoft.Report.Components.Design.StiDataSelectionControl.StartTab.Sort, Stimulsoft.Report.Components.Design.StiDataSelectionControl.StartTab.Filters })
                using (var form = new Stimulsoft.Report.Components.Design.StiBandForm(band, tab))
                {
                    form.Show();
                    var page = DesignerDialogs.Field<StiTabControl>(DesignerDialogs.Field<Control>(form, "DataSelection"), "TabControl").SelectedTab;
                    Assert.False(page.Invisible);
                    if (page.Controls[0] is StiColumnsSort sort)
                    {
                        var box = ((StiSortZoneControl)DesignerDialogs.Field<Control>(sort, "zcSorts").Controls[0]).cbColumn;
                        box.ShowDropDown();
                        Assert.NotNull(Child(DesignerDialogs.Field<TreeView>(box, "treeView").Nodes[1], "Price"));
                    }
                }
        }

        /// <summary>
        /// A row added on the shown filter or sort page has its column box inside the row, where its drop-down button
        /// is reached (under Mono a row made one pixel wide kept its children's anchors from that width).
        /// </summary>
        [Fact]
        public void ARowAddedOnTheShownPageHasItsColumnBoxInsideTheRow()
        {
            using (var form = new Form { Width = 1200, Height = 400 })
            {
                var filters = new StiColumnsFilters { Dock = DockStyle.Left, Width = 560 };
                var sort = new StiColumnsSort { Dock = DockStyle.Fill };
                form.Controls.AddRange(new Control[] { sort, filters });
                form.Show();

                DesignerDialogs.Field<Button>(filters, "btAddFilter").PerformClick();
                DesignerDialogs.Field<StiToolButton>(sort, "tbAddLevel").PerformClick();

                var filterRow = (StiFilterZoneControl)DesignerDialogs.Field<Control>(filters, "zcFilters").Controls[0];
                Assert.InRange(filterRow.cbColumn.Right, 1, filterRow.ClientSize.Width);
                var sortRow = (StiSortZoneControl)DesignerDialogs.Field<Control>(sort, "zcSorts").Controls[0];
                Assert.InRange(sortRow.cbColumn.Right, 1, sortRow.cbOrder.Left);
            }
        }

        /// <summary>
        /// The data binding panel's tree lists a variable and its category even when the dictionary holds no
        /// category variable for it yet (the tree adds one while it lists the variables).
        /// </summary>
        [Fact]
        public void TheBindingTreeListsAVariableOfACategoryWithoutCategoryVariable()
        {
            var report = new StiReport();
            var tax = new StiVariable("Rates", "Tax", "Tax", typeof(decimal), "0.2", false);
            report.Dictionary.Variables.Add(tax);
            var text = new Stimulsoft.Report.Components.StiText { Name = "Text1" };
            report.Pages[0].Components.Add(text);

            var variables = new Stimulsoft.Base.Drawing.Design.StiDataTreeViewBuilder(null, text, "Text").BuildVariables();

            Assert.True(((StiVariable)Child(variables, "Rates").Tag).IsCategory);
            Assert.Contains(variables.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>().Prepend(n)), n => n.Tag == tax);
        }

        /// <summary>
        /// The data binding panel with a search that finds nothing: its tree is empty, and OK leaves the binding as it is.
        /// </summary>
        [Fact]
        public void OkOnABindingSearchThatFindsNothingDoesNothing()
        {
            var report = new StiReport();
            for (var index = 0; index < 11; index++)
                report.Dictionary.Variables.Add(new StiVariable("", "Value" + index, "Value" + index, typeof(string), "", false));
            var text = new Stimulsoft.Report.Components.StiText { Name = "Text1" };
            report.Pages[0].Components.Add(text);

            using (var form = new Form())
            {
                var panel = new Stimulsoft.Base.Drawing.Design.StiDataTreeViewBuilder(null, text, "Text").CreateDataBindingPanel();
                form.Controls.Add(panel);
                form.Show();
                var controls = DesignerDialogs.Controls(panel).ToList();
                controls.OfType<Stimulsoft.Report.Design.Controls.StiSearchBox>().Single().Text = "zzzz";
                Assert.Null(controls.OfType<TreeView>().Single().SelectedNode);

                var ok = controls.OfType<Button>().Single(b => b.Text == "Ok");
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(ok, new object[] { System.EventArgs.Empty });

                Assert.False(Stimulsoft.Base.StiAppBindingHelper.IsBindingSpecified(text, "Text"));
            }
        }
    }
}
