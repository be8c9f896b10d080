using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Chart.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Design.Chart.Editor;
using Stimulsoft.Report.Dictionary;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    /// <summary>
    /// The advanced chart form as the chart designer opens it for a chart that the simple editor does not take.
    /// </summary>
    public class AdvancedChartFormTests
    {
        private static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);

        [Fact]
        public void TheMasterComponentOfTheChartTabsGridIsChosenForTheChartInTheBandForm()
        {
            StiExceptionProvider.HideMessages = true;
            var report = new StiReport();
            var band = new StiDataBand { Name = "DataBand1" };
            var chart = new StiChart { Name = "Chart1" };
            report.Pages[0].Components.Add(band);
            report.Pages[0].Components.Add(chart);

            using (var window = new StiRibbonDesigner(report))
            {
                window.Show();
                Application.DoEvents();

                // The chart tab's grid shows the chart through StiChartCommon, whose MasterComponent names its editor.
                var common = new StiChartCommon(chart);
                var property = TypeDescriptor.GetProperties(common)["MasterComponent"];
                var editor = Assert.IsType<StiMasterComponentEditor>(property.GetEditor(typeof(UITypeEditor)));

                var result = ModalDialog.Run<StiBandForm, object>(
                    () => editor.EditValue(new EditorContext(common, property), null, null), form =>
                    {
                        var tree = Field<TreeView>(Field<StiDataSelectionControl>(form, "DataSelection"), "tvMasterComponent");
                        tree.SelectedNode = tree.Nodes.Cast<TreeNode>().First(node => node.Tag == band);
                        Field<Button>(form, "btOk").PerformClick();
                    });

                Assert.Same(band, result);
                Assert.Same(band, chart.MasterComponent);
            }
        }

        [Fact]
        public void TheDataSourceOfTheChartTabsGridIsChosenForTheChartInTheBandForm()
        {
            StiExceptionProvider.HideMessages = true;
            var report = new StiReport();
            var products = new StiDataTableSource("Products", "Products");
            report.Dictionary.DataSources.Add(products);
            var chart = new StiChart { Name = "Chart1" };
            report.Pages[0].Components.Add(chart);

            using (var window = new StiRibbonDesigner(report))
            {
                window.Show();
                Application.DoEvents();

                // The chart tab's grid names the data source editor on StiChartCommon's DataSource.
                var common = new StiChartCommon(chart);
                var property = TypeDescriptor.GetProperties(common)["DataSource"];
                var editor = Assert.IsType<StiDataSourceEditor>(property.GetEditor(typeof(UITypeEditor)));

                ModalDialog.Run<StiBandForm, object>(
                    () => editor.EditValue(new EditorContext(common, property), null, null), form =>
                    {
                        var tree = Field<TreeView>(Field<StiDataSelectionControl>(form, "DataSelection"), "tvDataSources");
                        Func<TreeNodeCollection, TreeNode> find = null;
                        find = nodes => nodes.Cast<TreeNode>().Select(n => n.Tag == products ? n : find(n.Nodes)).FirstOrDefault(n => n != null);
                        tree.SelectedNode = find(tree.Nodes);
                        Field<Button>(form, "btOk").PerformClick();
                    });

                Assert.Equal("Products", chart.DataSourceName);
            }
        }

        [Fact]
        public void TheDataRelationOfTheChartTabsGridIsChosenForTheChartInTheBandForm()
        {
            StiExceptionProvider.HideMessages = true;
            var report = new StiReport();
            var orders = new StiDataTableSource("Orders", "Orders");
            orders.Columns.Add(new StiDataColumn("CustomerID", typeof(int)));
            var customers = new StiDataTableSource("Customers", "Customers");
            customers.Columns.Add(new StiDataColumn("ID", typeof(int)));
            report.Dictionary.DataSources.Add(orders);
            report.Dictionary.DataSources.Add(customers);
            var relation = new StiDataRelation("CustomerOrders", "CustomerOrders", "CustomerOrders", customers, orders,
                new[] { "ID" }, new[] { "CustomerID" });
            report.Dictionary.Relations.Add(relation);
            var chart = new StiChart { Name = "Chart1", DataSourceName = "Orders" };
            report.Pages[0].Components.Add(chart);

            using (var window = new StiRibbonDesigner(report))
            {
                window.Show();
                Application.DoEvents();

                // The chart tab's grid names the data relation editor on StiChartCommon's DataRelation.
                var common = new StiChartCommon(chart);
                var property = TypeDescriptor.GetProperties(common)["DataRelation"];
                var editor = Assert.IsType<StiDataRelationEditor>(property.GetEditor(typeof(UITypeEditor)));

                ModalDialog.Run<StiBandForm, object>(
                    () => editor.EditValue(new EditorContext(common, property), null, null), form =>
                    {
                        var tree = Field<TreeView>(Field<StiDataSelectionControl>(form, "DataSelection"), "tvRelations");
                        tree.SelectedNode = tree.Nodes.Cast<TreeNode>().SelectMany(node => node.Nodes.Cast<TreeNode>())
                            .First(node => node.Tag == relation);
                        Field<Button>(form, "btOk").PerformClick();
                    });

                Assert.Equal("CustomerOrders", chart.DataRelationName);
                Assert.Same(relation, common.DataRelation);
            }
        }

        [Fact]
        public void TheChartDesignerShowsTheFormsTabsAndOkKeepsASeriesAddedOnTheSeriesTab()
        {
            // A fault is thrown to the test instead of waiting in a message box.
            StiExceptionProvider.HideMessages = true;
            var report = new StiReport();
            var chart = new StiChart { EditorType = StiChartEditorType.Advanced };
            chart.Series.Add(new StiClusteredColumnSeries());
            report.Pages[0].Components.Add(chart);

            using (var window = new StiRibbonDesigner(report))
            {
                window.Show();
                Application.DoEvents();
                var designer = (StiDesignerControl)window.DesignerControl;

                var tabContents = new[] { "pageChartContent", "pageSeriesContent", "pageAreaContent", "pageLabelsContent", "pageStylesContent" };
                var shown = new bool[tabContents.Length];
                var result = ModalDialog.Run<StiCloudChartForm, DialogResult>(() => new StiChartDesigner(designer).Design(chart), form =>
                {
                    // Each tab, opened in turn, shows its control on its page.
                    var tabs = Field<Stimulsoft.Controls.StiTabulator>(form, "tabControl");
                    for (var index = 0; index < tabContents.Length; index++)
                    {
                        var content = Field<Panel>(form, tabContents[index]);
                        tabs.SelectedTab = (Stimulsoft.Controls.StiTabulatorPage)content.Parent;
                        Application.DoEvents();
                        shown[index] = content.Controls.Count == 1;
                    }

                    // The series tab adds a clustered column series from its menu of the area's series types.
                    tabs.SelectedTab = (Stimulsoft.Controls.StiTabulatorPage)Field<Panel>(form, "pageSeriesContent").Parent;
                    var seriesTab = Field<StiCloudSeriesControl>(form, "seriesControl");
                    Field<ContextMenuStrip>(seriesTab, "menuSeriesTypes").Items.OfType<ToolStripMenuItem>()
                        .First(item => (Type)item.Tag == typeof(StiClusteredColumnSeries)).PerformClick();

                    Field<Button>(form, "btOk").PerformClick();
                });

                Assert.Equal(DialogResult.OK, result);
                Assert.All(shown, Assert.True);

                // OK puts the edited copy in the chart's place; the chart it was opened on is left as it was.
                var edited = Assert.IsType<StiChart>(Assert.Single(report.Pages[0].Components.Cast<StiComponent>()));
                Assert.NotSame(chart, edited);
                Assert.Equal(2, edited.Series.Count);
                Assert.All(edited.Series.Cast<StiSeries>(), series => Assert.IsType<StiClusteredColumnSeries>(series));
                Assert.Single(chart.Series.Cast<StiSeries>());
            }
        }
    }
}
