using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.PropertyGrid;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    public class PropertyGridTests
    {
        private static IEnumerable<GridItem> Items(GridItem item) =>
            new[] { item }.Concat(item.GridItems.Cast<GridItem>().SelectMany(Items));

        [Fact]
        public void TheDesignersPropertyGridListsThePropertiesOfTheComponentItShows()
        {
            using (var form = new Form())
            using (var propertyGrid = new StiReportPropertyGrid { Dock = DockStyle.Fill })
            {
                form.Controls.Add(propertyGrid);
                form.Show();
                var text = new StiText { Name = "Text1" };

                propertyGrid.SelectedObject = text;

                var grid = propertyGrid.Controls.OfType<System.Windows.Forms.PropertyGrid>().Single();
                var root = grid.SelectedGridItem;
                while (root.Parent != null) root = root.Parent;
                Assert.Contains(Items(root), i => i.PropertyDescriptor?.Name == "Name" && Equals(i.Value, "Text1"));
            }
        }

        /// <summary>
        /// The data band's data source row of the grid opens the band form, whose pick becomes the band's source;
        /// its filters and sort rows name the editors that open the same form.
        /// </summary>
        [Fact]
        public void TheDataSourceOfADataBandIsChosenInTheBandFormFromTheGrid()
        {
            StiExceptionProvider.HideMessages = true;
            var report = new StiReport();
            var suppliers = new StiDataTableSource("Suppliers", "Suppliers");
            report.Dictionary.DataSources.Add(new StiDataTableSource("Customers", "Customers"));
            report.Dictionary.DataSources.Add(suppliers);
            var band = new StiDataBand { Name = "DataBand1", DataSourceName = "Customers" };
            report.Pages[0].Components.Add(band);

            using (var form = new Form())
            using (var propertyGrid = new StiReportPropertyGrid { Dock = DockStyle.Fill })
            {
                form.Controls.Add(propertyGrid);
                form.Show();
                propertyGrid.SelectedObject = band;

                var root = propertyGrid.Controls.OfType<System.Windows.Forms.PropertyGrid>().Single().SelectedGridItem;
                while (root.Parent != null) root = root.Parent;
                Func<string, GridItem> row = name => Items(root).Single(i => i.PropertyDescriptor?.Name == name);
                Func<string, object> editor = name => row(name).PropertyDescriptor.GetEditor(typeof(UITypeEditor));
                Assert.IsType<StiFiltersCollectionEditor>(editor("Filters"));
                Assert.IsType<StiSortEditor>(editor("Sort"));

                var item = row("DataSource");
                ModalDialog.Run<StiBandForm, object>(
                    () => ((UITypeEditor)editor("DataSource")).EditValue((ITypeDescriptorContext)item, (IServiceProvider)item, item.Value), bandForm =>
                    {
                        var tree = Field<TreeView>(Field<StiDataSelectionControl>(bandForm, "DataSelection"), "tvDataSources");
                        Func<TreeNodeCollection, TreeNode> find = null;
                        find = nodes => nodes.Cast<TreeNode>().Select(n => n.Tag == suppliers ? n : find(n.Nodes)).FirstOrDefault(n => n != null);
                        tree.SelectedNode = find(tree.Nodes);
                        Field<Button>(bandForm, "btOk").PerformClick();
                    });

                Assert.Equal("Suppliers", band.DataSourceName);
            }
        }

        /// <summary>
        /// A series' Value and Argument rows stand in the grid (Mono's grid hid their categories, named as the
        /// properties); set there, they bind the chart, whose rendered copy takes the sums of the rows of each argument.
        /// </summary>
        [Fact]
        public void TheValueAndArgumentOfASeriesSetInTheGridBindTheRenderedChart()
        {
            var sales = new System.Data.DataTable("Sales");
            sales.Columns.Add("Fruit", typeof(string));
            sales.Columns.Add("Amount", typeof(decimal));
            sales.Rows.Add("Apple", 10m);
            sales.Rows.Add("Pear", 20m);
            sales.Rows.Add("Apple", 5m);
            var report = new StiReport();
            report.RegData("Sales", sales);
            report.Dictionary.Synchronize();
            var series = new Stimulsoft.Report.Chart.StiClusteredColumnSeries();
            var chart = new Stimulsoft.Report.Chart.StiChart(new Stimulsoft.Base.Drawing.RectangleD(0, 0, 10, 5)) { Name = "Chart1", DataSourceName = "Sales" };
            chart.Series.Add(series);
            report.Pages[0].Components.Add(chart);

            using (var form = new Form())
            using (var propertyGrid = new StiReportPropertyGrid { Dock = DockStyle.Fill })
            {
                form.Controls.Add(propertyGrid);
                form.Show();
                propertyGrid.SelectedObject = series;

                var root = propertyGrid.Controls.OfType<System.Windows.Forms.PropertyGrid>().Single().SelectedGridItem;
                while (root.Parent != null) root = root.Parent;
                foreach (var (name, text) in new[] { ("Value", "{Sales.Amount}"), ("Argument", "{Sales.Fruit}") })
                {
                    var property = Items(root).Single(i => i.PropertyDescriptor?.Name == name).PropertyDescriptor;
                    property.SetValue(series, property.Converter.ConvertFrom(text));
                }
            }

            report.Render();
            var rendered = report.RenderedPages[0].Components.OfType<Stimulsoft.Report.Chart.StiChart>().Single().Series[0];
            Assert.Equal(new double?[] { 15, 20 }, rendered.Values);
            Assert.Equal(new object[] { "Apple", "Pear" }, rendered.Arguments);
        }

        private static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);

        /// <summary>
        /// A level picked by mouse from the settings button, which a narrow grid shows in its toolbar's overflow popup,
        /// leaves that popup closed (under Mono it stayed on screen, deaf to clicks and Escape).
        /// </summary>
        [Fact]
        public void ALevelPickedFromTheToolbarsOverflowLeavesNoPopupOpen()
        {
            var level = StiOptions.Designer.PropertyGrid.PropertyLevel;
            using (var form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(50, 50), Size = new Size(200, 400) })
            using (var propertyGrid = new StiReportPropertyGrid { Dock = DockStyle.Fill })
            {
                try
                {
                    form.Controls.Add(propertyGrid);
                    form.Show();
                    for (var i = 0; i < 10; i++) Application.DoEvents();
                    var toolBar = propertyGrid.ToolBar;
                    var settings = toolBar.Controls.OfType<StiToolButtonX>().Single();

                    DesignerDialogs.Click(toolBar, new Point(toolBar.Width - 3, toolBar.Height / 2));
                    Assert.NotSame(toolBar, settings.Parent);
                    DesignerDialogs.Click(settings, new Point(settings.Width / 2, settings.Height / 2));
                    var basic = propertyGrid.ContextMenuBar.Items[0].SubItems.Cast<BaseItem>().Single(i => i.Text == "Basic");
                    DesignerDialogs.Click(basic.ContainerControl, new Point(basic.Bounds.X + 5, basic.Bounds.Y + basic.Bounds.Height / 2));

                    Assert.Equal(StiLevel.Basic, StiOptions.Designer.PropertyGrid.PropertyLevel);
                    Assert.Same(toolBar, settings.Parent);
                }
                finally
                {
                    StiOptions.Designer.PropertyGrid.PropertyLevel = level;
                }
            }
        }
    }
}
