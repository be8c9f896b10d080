using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Wizards;
using Xunit;
using static Stimulsoft.Report.Design.Tests.DesignerDialogs;

namespace Stimulsoft.Report.Design.Tests
{
    /// <summary>
    /// The report wizards the designer's new report dialog offers, run in the designer window: the report each makes
    /// becomes the designer's report.
    /// </summary>
    public class DesignerWizardsTests
    {
        private static StiReport ReportOverCustomers()
        {
            var table = new DataTable("Customers");
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("City", typeof(string));
            table.Rows.Add("Ann", "Oslo");
            var report = new StiReport();
            report.RegData(table);
            report.Dictionary.Synchronize();
            return report;
        }

        /// <summary>
        /// The new report dialog with the wizard of this name chosen among its wizards (the item "using report wizard",
        /// found by its text: with the dashboards' assembly beside the designer a blank dashboard item stands before it).
        /// </summary>
        private static Action<Form> ChooseWizard(string name) => form =>
        {
            var items = Field<ListView>(form, "lvReportItems");
            items.Items.Cast<ListViewItem>().Single(i => i.Text == Stimulsoft.Base.Localization.StiLocalization.Get("Wizards", "UsingReportWizard")).Selected = true;
            var elements = Field<ListView>(form, "lvElements");
            foreach (ListViewItem item in elements.Items)
                item.Selected = item.Text == name;
            Field<Button>(form, "btOk").PerformClick();
            // A wizard that gives no report (one whose answer failed) leaves the dialog open: it is closed so the test ends.
            if (((StiNewForm)form).CreatedReport == null)
                form.DialogResult = DialogResult.Cancel;
        };

        private static void Finish(Form form, int page)
        {
            var wizard = Field<StiWizard>(form, "Wizard");
            wizard.SelectedIndex = page;
            Field<Button>(wizard, "buttonFinish").PerformClick();
        }

        /// <summary>
        /// Standard report: a registered table chosen with its columns gives the designer a report whose data band
        /// prints a text of each column, its bands one under another.
        /// </summary>
        [Fact]
        public void TheStandardWizardMakesADataBandWithTheChosenColumns()
        {
            Run(ReportOverCustomers(), designer => StiReportNewDialog.CreateNewReport(designer), new Dictionary<string, Action<Form>>
            {
                ["StiNewForm"] = ChooseWizard("StandardReport"),
                ["StiStandardReportWizardForm"] = form =>
                {
                    var sources = Field<StiDataSourcePanel>(form, "pnAvailableDataSources").tvDataSources;
                    sources.SelectedNode = sources.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Single(n => n.Text == "Customers");
                    Field<StiWizard>(form, "Wizard").SelectedIndex = 1;
                    foreach (TreeNode column in Field<StiColumnsSelection>(form, "columnsSelection").tvColumns.Nodes)
                        column.Checked = true;
                    Finish(form, 2);
                }
            }, designer =>
            {
                var band = designer.Report.GetComponents().OfType<StiDataBand>().Single();
                Assert.Equal("Customers", band.DataSourceName);
                Assert.Equal(new[] { "{Customers.Name}", "{Customers.City}" }, band.Components.OfType<StiText>().Select(t => t.Text.Value));
                var header = designer.Report.GetComponents().OfType<StiHeaderBand>().Single();
                Assert.True(header.Top > 0 && band.Top >= header.Bottom, "the title, header and data bands stand one under another");
            });
        }

        /// <summary>
        /// Standard report with totals: Count and Sum picked in the totals page's combos for the two columns, then Finish
        /// on that page, give a footer whose texts render the count of the rows and the sum of the amounts.
        /// </summary>
        [Fact]
        public void TheStandardWizardTotalsTheChosenColumns()
        {
            var table = new DataTable("Orders");
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Amount", typeof(decimal));
            table.Rows.Add("Ann", 10.5m);
            table.Rows.Add("Bob", 20m);
            var report = new StiReport();
            report.RegData(table);
            report.Dictionary.Synchronize();

            Run(report, designer => StiReportNewDialog.CreateNewReport(designer), new Dictionary<string, Action<Form>>
            {
                ["StiNewForm"] = ChooseWizard("StandardReport"),
                ["StiStandardReportWizardForm"] = form =>
                {
                    var sources = Field<StiDataSourcePanel>(form, "pnAvailableDataSources").tvDataSources;
                    sources.SelectedNode = sources.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Single(n => n.Text == "Orders");
                    var wizard = Field<StiWizard>(form, "Wizard");
                    wizard.SelectedIndex = 1;
                    foreach (TreeNode column in Field<StiColumnsSelection>(form, "columnsSelection").tvColumns.Nodes)
                        column.Checked = true;
                    wizard.SelectedIndex = 6;
                    var grid = Field<DataGridView>(Field<Control>(form, "wpTotals").Controls[0], "dgTotals");
                    foreach (var (row, function) in new[] { (0, "Count"), (1, "Sum") })
                    {
                        grid.CurrentCell = grid[1, row];
                        grid.BeginEdit(false);
                        ((ComboBox)grid.EditingControl).SelectedItem = function;
                    }
                    Field<Button>(wizard, "buttonFinish").PerformClick();
                }
            }, designer =>
            {
                var footer = designer.Report.GetComponents().OfType<StiFooterBand>().Single();
                Assert.Equal(new[] { "{Count()}", "{Sum(Orders.Amount)}" }, footer.Components.OfType<StiText>().Select(t => t.Text.Value));
                designer.Report.Render(false);
                var texts = designer.Report.RenderedPages[0].GetComponents().OfType<StiText>().Select(t => t.Text.Value).ToList();
                Assert.Contains("2", texts);
                Assert.Contains("30.5", texts);
            });
        }

        /// <summary>
        /// Standard report walked with Next through each page (order, sort, filters, groups, totals, layout), each
        /// painted as it shows, to Finish.
        /// </summary>
        [Fact]
        public void TheStandardWizardShowsEachOfItsPagesInTurn()
        {
            // A fault in a page's painting is kept here instead of stopping the run in the error dialog.
            var errors = new List<Exception>();
            System.Threading.ThreadExceptionEventHandler failed = (s, e) => errors.Add(e.Exception);
            Application.ThreadException += failed;
            try
            {
                Run(ReportOverCustomers(), designer => StiReportNewDialog.CreateNewReport(designer), new Dictionary<string, Action<Form>>
                {
                    ["StiNewForm"] = ChooseWizard("StandardReport"),
                    ["StiStandardReportWizardForm"] = form =>
                    {
                        var sources = Field<StiDataSourcePanel>(form, "pnAvailableDataSources").tvDataSources;
                        sources.SelectedNode = sources.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Single(n => n.Text == "Customers");
                        var wizard = Field<StiWizard>(form, "Wizard");
                        wizard.SelectedIndex = 1;
                        foreach (TreeNode column in Field<StiColumnsSelection>(form, "columnsSelection").tvColumns.Nodes)
                            column.Checked = true;
                        var pages = wizard.Controls.OfType<StiWizardPage>().Count();
                        for (var page = 2; page < pages; page++)
                        {
                            Field<Button>(wizard, "buttonNext").PerformClick();
                            for (var i = 0; i < 20; i++) Application.DoEvents();
                        }
                        Assert.Equal(pages - 1, wizard.SelectedIndex);
                        Field<Button>(wizard, "buttonFinish").PerformClick();
                    }
                }, designer =>
                {
                    var band = designer.Report.GetComponents().OfType<StiDataBand>().Single();
                    Assert.Equal(new[] { "{Customers.Name}", "{Customers.City}" }, band.Components.OfType<StiText>().Select(t => t.Text.Value));
                });
            }
            finally
            {
                Application.ThreadException -= failed;
            }
            Assert.Empty(errors);
        }

        /// <summary>
        /// Master-detail report: the customers and their orders checked in that order, with the relation between them
        /// chosen, give a master band and a detail band over the relation.
        /// </summary>
        [Fact]
        public void TheMasterDetailWizardMakesADetailBandOverTheRelation()
        {
            var data = new DataSet("Shop");
            var customers = data.Tables.Add("Customers");
            customers.Columns.Add("Id", typeof(int));
            customers.Columns.Add("Name", typeof(string));
            var orders = data.Tables.Add("Orders");
            orders.Columns.Add("CustomerId", typeof(int));
            orders.Columns.Add("Amount", typeof(decimal));
            data.Relations.Add("CustomerOrders", customers.Columns["Id"], orders.Columns["CustomerId"]);
            var report = new StiReport();
            report.RegData(data);
            report.Dictionary.Synchronize();

            Run(report, designer => StiReportNewDialog.CreateNewReport(designer), new Dictionary<string, Action<Form>>
            {
                ["StiNewForm"] = ChooseWizard("MasterDetailReport"),
                ["StiStandardReportWizardForm"] = form =>
                {
                    var sources = Field<StiDataSourcePanel>(form, "pnAvailableDataSources").tvDataSources;
                    var nodes = sources.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).ToList();
                    nodes.Single(n => n.Text == "Customers").Checked = true;
                    nodes.Single(n => n.Text == "Orders").Checked = true;
                    var wizard = Field<StiWizard>(form, "Wizard");
                    wizard.SelectedIndex = 1;
                    CheckAll(Field<StiColumnsSelection>(form, "columnsSelection").tvColumns.Nodes);
                    wizard.SelectedIndex = 6;
                    var relation = Field<System.Collections.ArrayList>(form, "relations").Cast<StiColumnsRelation>().Single().tvRelations;
                    relation.SelectedNode = relation.Nodes.Cast<TreeNode>().Single(n => n.Text == "CustomerOrders");
                    Finish(form, 6);
                }
            }, designer =>
            {
                var bands = designer.Report.GetComponents().OfType<StiDataBand>().ToList();
                var master = bands.Single(b => b.DataSourceName == "Customers");
                var detail = bands.Single(b => b.DataSourceName == "Orders");
                Assert.Same(master, detail.MasterComponent);
                Assert.Equal("CustomerOrders", detail.DataRelationName);
            });
        }

        private static void CheckAll(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                node.Checked = true;
                CheckAll(node.Nodes);
            }
        }

        /// <summary>
        /// Label report: the labels' size and columns entered over the registered customers give the designer a report
        /// whose data band prints a label a customer in those columns.
        /// </summary>
        [Fact]
        public void TheLabelWizardMakesALabelBandOverTheData()
        {
            Run(ReportOverCustomers(), designer => StiReportNewDialog.CreateNewReport(designer), new Dictionary<string, Action<Form>>
            {
                ["StiNewForm"] = ChooseWizard("LabelReport"),
                ["StiLabelReportWizardForm"] = form =>
                {
                    Field<TextBox>(form, "tbLabelWidth").Text = "6";
                    Field<TextBox>(form, "tbLabelHeight").Text = "3";
                    Field<NumericUpDown>(form, "nuColumns").Value = 3;
                    var wizard = Field<StiWizard>(form, "wizard");
                    wizard.SelectedIndex = 1;
                    Field<Button>(wizard, "buttonFinish").PerformClick();
                }
            }, designer =>
            {
                var band = designer.Report.GetComponents().OfType<StiDataBand>().Single();
                Assert.Equal("Customers", band.DataSourceName);
                Assert.Equal(3, band.Columns);
            });
        }

        /// <summary>
        /// Blank report: the designer shows a new report of one empty page (in its report, which keeps its instance).
        /// </summary>
        [Fact]
        public void TheBlankReportReplacesTheDesignersReport()
        {
            var report = ReportOverCustomers();
            report.Pages[0].Components.Add(new StiText());

            Run(report, designer => StiReportNewDialog.CreateNewReport(designer), new Dictionary<string, Action<Form>>
            {
                ["StiNewForm"] = form =>
                {
                    foreach (ListViewItem item in Field<ListView>(form, "lvReportItems").Items)
                        item.Selected = item.Index == 0;
                    Field<Button>(form, "btOk").PerformClick();
                }
            }, designer =>
            {
                Assert.Empty(Assert.Single(designer.Report.Pages.ToList()).Components.ToList());
                // The new report's dictionary is merged with the old one's (StiOptions.Designer.NewReport.DictionaryBehavior).
                Assert.NotNull(designer.Report.Dictionary.DataSources["Customers"]);
            });
        }

        /// <summary>
        /// Chart report: the pie chosen in the chart wizard's gallery with a pie series added gives the designer a report
        /// whose chart has that area and series.
        /// </summary>
        [Fact]
        public void TheChartWizardMakesAReportWithTheChosenChart()
        {
            Run(ReportOverCustomers(), designer => StiReportNewDialog.CreateNewReport(designer), new Dictionary<string, Action<Form>>
            {
                ["StiNewForm"] = ChooseWizard("StiChart"),
                ["StiChartEditorForm"] = form =>
                {
                    object Call(string name, object sender, params object[] args) => form.GetType()
                        .GetMethod(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(form, new[] { sender }.Concat(args).ToArray());

                    // The pie's thumbnail is clicked in the type gallery (three cells a row, 190 by 185 apart).
                    var index = Array.FindIndex(Field<Stimulsoft.Base.Services.StiService[]>(form, "chartAreas"), a => a is Stimulsoft.Report.Chart.StiPieArea);
                    Call("scChartType_MouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, 5 + (index % 3) * 190 + 20, (index / 3) * 185 + 20, 0));
                    Call("ApplySettings", null, EventArgs.Empty);
                    Call("ButtonAddSeries_PopupOpen", null, EventArgs.Empty);
                    var item = Field<Stimulsoft.Report.Design.Controls.StiButtonX>(form, "tbAddSeries").SubItems
                        .OfType<Stimulsoft.Report.Design.Controls.StiButtonItemX>().First(i => i.Name == "StiPieSeries");
                    Call("OnSeriesAddClick", item, EventArgs.Empty);
                    var wizard = Field<StiWizard>(form, "Wizard");
                    wizard.SelectedIndex = wizard.Controls.OfType<StiWizardPage>().Count() - 1;
                    Field<Button>(wizard, "buttonFinish").PerformClick();
                }
            }, designer =>
            {
                var chart = designer.Report.GetComponents().OfType<Stimulsoft.Report.Chart.StiChart>().Single();
                Assert.IsType<Stimulsoft.Report.Chart.StiPieArea>(chart.Area);
                Assert.IsType<Stimulsoft.Report.Chart.StiPieSeries>(Assert.Single(chart.Series.Cast<Stimulsoft.Report.Chart.StiSeries>()));
            });
        }

        /// <summary>
        /// Cross-tab report: the registered customers picked in the cross-tab wizard, their city dropped on the rows, their
        /// name on the columns and on the summary, give the designer a report whose cross-tab has those fields.
        /// </summary>
        [Fact]
        public void TheCrossTabWizardMakesACrossTabOfTheChosenFields()
        {
            Run(ReportOverCustomers(), designer => StiReportNewDialog.CreateNewReport(designer), new Dictionary<string, Action<Form>>
            {
                ["StiNewForm"] = ChooseWizard("StiCrossTab"),
                ["StiCrossTabDesignerForm"] = form =>
                {
                    void Call(string name, params object[] args) => form.GetType()
                        .GetMethod(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(form, args);

                    // The data source is picked in the box's drop-down tree, then each column dropped on a field tree as a drag
                    // from the data tree hands it over (its node wrapped in a data object).
                    var box = Field<StiTreeViewBox>(form, "treeViewBoxDataSource");
                    box.ShowDropDown();
                    var drop = Field<TreeView>(box, "treeView");
                    var customers = All(drop.Nodes).Single(n => n.Tag is Stimulsoft.Report.Dictionary.StiDataSource);
                    box.GetType().GetMethod("PickNode", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(box, new object[] { customers });
                    var columns = Field<TreeView>(form, "treeViewDataSource");
                    foreach (var (column, tree) in new[] { ("City", "treeViewRows"), ("Name", "treeViewColumns"), ("Name", "treeViewSummary") })
                    {
                        columns.SelectedNode = All(columns.Nodes).Single(n => n.Text == column);
                        Call("TreeView_DragDrop", Field<TreeView>(form, tree),
                            new DragEventArgs(new DataObject(columns.SelectedNode), 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move));
                    }
                    Field<Button>(form, "buttonOk").PerformClick();
                }
            }, designer =>
            {
                var crossTab = designer.Report.GetComponents().OfType<Stimulsoft.Report.CrossTab.StiCrossTab>().Single();
                Assert.Equal("Customers", crossTab.DataSourceName);
                Assert.Equal("{Customers.City}", crossTab.Components.OfType<Stimulsoft.Report.CrossTab.StiCrossRow>().Single().Value.Value);
                Assert.Equal("{Customers.Name}", crossTab.Components.OfType<Stimulsoft.Report.CrossTab.StiCrossColumn>().Single().Value.Value);
                Assert.Equal("{Customers.Name}", crossTab.Components.OfType<Stimulsoft.Report.CrossTab.StiCrossSummary>().Single().Value.Value);
            });
        }

        /// <summary>
        /// The same form edits a cross-tab of the page, opened by a double click on the selected cross-tab: rows and columns
        /// swapped and OK give the cross-tab the city as its column and the name as its row.
        /// </summary>
        [Fact]
        public void TheCrossTabEditorSwapsTheRowsAndColumnsOfACrossTab()
        {
            var report = ReportOverCustomers();
            var crossTab = new Stimulsoft.Report.CrossTab.StiCrossTab { Name = "CrossTab1", DataSourceName = "Customers" };
            crossTab.Components.Add(new Stimulsoft.Report.CrossTab.StiCrossRow { Alias = "City", Value = { Value = "{Customers.City}" } });
            crossTab.Components.Add(new Stimulsoft.Report.CrossTab.StiCrossColumn { Alias = "Name", Value = { Value = "{Customers.Name}" } });
            crossTab.Components.Add(new Stimulsoft.Report.CrossTab.StiCrossSummary { Alias = "Name", Value = { Value = "{Customers.Name}" } });
            report.Pages[0].Components.Add(crossTab);

            Run(report, designer =>
            {
                // The cross-tab is selected and its page view double-clicked.
                designer.Report.GetComponentByName("CrossTab1").Select();
                typeof(Control).GetMethod("OnDoubleClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(designer.CurrentPageView.View, new object[] { EventArgs.Empty });
            }, new Dictionary<string, Action<Form>>
            {
                ["StiCrossTabDesignerForm"] = form =>
                {
                    form.GetType().GetMethod("ButtonSwap_Click", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(form, new object[] { null, EventArgs.Empty });
                    Field<Button>(form, "buttonOk").PerformClick();
                }
            }, designer =>
            {
                var fields = ((Stimulsoft.Report.CrossTab.StiCrossTab)designer.Report.GetComponentByName("CrossTab1")).Components;
                Assert.Equal("{Customers.Name}", fields.OfType<Stimulsoft.Report.CrossTab.StiCrossRow>().Single().Value.Value);
                Assert.Equal("{Customers.City}", fields.OfType<Stimulsoft.Report.CrossTab.StiCrossColumn>().Single().Value.Value);
            });
        }

        /// <summary>
        /// The master-detail wizard's list of ticked data sources: a source dropped where the drag-over left no target
        /// (empty space) stays in the list, in its place.
        /// </summary>
        [Fact]
        public void ADataSourceDroppedOnNoTargetStaysInTheList()
        {
            var report = ReportOverCustomers();
            var orders = new DataTable("Orders");
            orders.Columns.Add("Id", typeof(int));
            report.RegData(orders);
            report.Dictionary.Synchronize();

            using (var panel = new StiDataSourcePanel())
            {
                panel.tvDataSources.CheckBoxes = true;
                panel.Build(report.Dictionary.DataSources, report);
                var sources = All(panel.tvDataSources.Nodes).Where(n => n.Tag is Stimulsoft.Report.Dictionary.StiDataSource).ToList();
                foreach (var source in sources)
                    source.Checked = true;
                var list = sources[0].Parent.Nodes;
                var before = list.Cast<TreeNode>().ToList();

                panel.tvDataSources.SelectedNode = null;
                panel.GetType().GetMethod("TvDataSources_DragDrop", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(panel, new object[] { panel.tvDataSources, new DragEventArgs(new DataObject(before[0]), 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move) });

                Assert.Equal(before, list.Cast<TreeNode>());
            }
        }

        private static IEnumerable<TreeNode> All(TreeNodeCollection nodes) =>
            nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(All(n.Nodes)));
    }
}
