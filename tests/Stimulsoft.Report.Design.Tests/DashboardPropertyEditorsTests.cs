using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Controls;
using Stimulsoft.Dashboard.Components.Chart;
using Stimulsoft.Report.Dashboard;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    /// <summary>
    /// Dashboard elements' properties through the editors they name for the property grid of the designer: the chart's
    /// constant lines, strips and trend lines, an element's data transformation.
    /// </summary>
    public class DashboardPropertyEditorsTests
    {
        private static T Field<T>(object form, string name) =>
            (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);

        private static StiChartElement Chart(StiReport report)
        {
            var chart = new StiChartElement();
            chart.Values.Add(new StiValueChartMeter("Sum(Sales.Amount)", "Amount", StiChartSeriesType.ClusteredColumn));
            report.GetCurrentPage().Components.Add(chart);
            return chart;
        }

        /// <summary>
        /// The editor of a list property opens its form beside the property grid, whose Add and OK give the chart the item.
        /// </summary>
        private static StiChartElement AddThroughTheGrid(string property, string addButton)
        {
            StiExceptionProvider.HideMessages = true;
            var report = StiReport.CreateNewDashboard();
            var chart = Chart(report);
            using (var window = new StiRibbonDesigner(report))
            {
                window.Show();
                Application.DoEvents();

                var descriptor = TypeDescriptor.GetProperties(chart)[property];
                var editor = (UITypeEditor)descriptor.GetEditor(typeof(UITypeEditor));
                editor.EditValue(new EditorContext(chart, descriptor), null, descriptor.GetValue(chart));

                var form = window.OwnedForms.Single(f => f.GetType().Namespace == "Stimulsoft.Dashboard.Design.Editors.Chart");
                Field<StiButton>(form, addButton).PerformClick();
                Field<StiButton>(form, "buttonOk").PerformClick();
            }
            return chart;
        }

        [Fact]
        public void TheConstantLinesEditorAddsAConstantLineToTheChart()
        {
            var chart = AddThroughTheGrid("ConstantLines", "buttonAddConstantLine");
            Assert.Single(chart.ConstantLines);
        }

        /// <summary>
        /// Cancel in the constant lines editor leaves the chart's line as it was, though the line was changed in the grid.
        /// </summary>
        [Fact]
        public void CancelInTheConstantLinesEditorLeavesTheChartsLineAsItWas()
        {
            StiExceptionProvider.HideMessages = true;
            var report = StiReport.CreateNewDashboard();
            var chart = Chart(report);
            chart.ConstantLines.Add(new StiChartConstantLines { Text = "Low" });
            using (var window = new StiRibbonDesigner(report))
            {
                window.Show();
                Application.DoEvents();

                var descriptor = TypeDescriptor.GetProperties(chart)["ConstantLines"];
                var editor = (UITypeEditor)descriptor.GetEditor(typeof(UITypeEditor));
                editor.EditValue(new EditorContext(chart, descriptor), null, chart.ConstantLines);

                var form = window.OwnedForms.Single(f => f.GetType().Namespace == "Stimulsoft.Dashboard.Design.Editors.Chart");
                ((StiChartConstantLines)Field<ListBox>(form, "listBoxItems").SelectedItem).Text = "High";
                Field<StiButton>(form, "buttonCancel").PerformClick();
            }
            Assert.Equal("Low", chart.ConstantLines.Single().Text);
        }

        [Fact]
        public void TheStripsEditorAddsAStripToTheChartWhichItsJsonKeeps()
        {
            var chart = AddThroughTheGrid("Strips", "buttonAddStrip");
            Assert.Single(chart.Strips);

            var loaded = new StiChartElement();
            loaded.LoadFromJsonObject(chart.SaveToJsonObject(StiJsonSaveMode.Report));
            Assert.Single(loaded.Strips);
        }

        [Fact]
        public void TheTrendLinesEditorGivesATrendLineOfTheChartsValue()
        {
            var report = StiReport.CreateNewDashboard();
            var chart = Chart(report);
            var descriptor = TypeDescriptor.GetProperties(chart)["TrendLines"];
            var editor = (UITypeEditor)descriptor.GetEditor(typeof(UITypeEditor));

            var lines = ModalDialog.Run<Stimulsoft.Report.Design.Dashboard.Chart.StiChartTrendLinesEditorForm, object>(
                () => editor.EditValue(new EditorContext(chart, descriptor), null, chart.TrendLines),
                f =>
                {
                    Field<StiButton>(f, "buttonAdd").PerformClick();
                    Field<StiButton>(f, "buttonOk").PerformClick();
                });

            var line = Assert.Single((List<StiChartTrendLine>)lines);
            Assert.Equal(chart.Values[0].Key, line.KeyValueMeter);
        }
    
        [Fact]
        public void TheDataTransformationOfAProgressOpensItsEditorOverItsColumns()
        {
            StiExceptionProvider.HideMessages = true;
            var report = StiReport.CreateNewDashboard();
            var table = new System.Data.DataTable("Sales");
            table.Columns.Add("Region", typeof(string));
            table.Rows.Add("North");
            report.RegData(table);
            report.Dictionary.Synchronize();
            var element = new Stimulsoft.Dashboard.Components.Progress.StiProgressElement
            {
                Series = new Stimulsoft.Dashboard.Components.Progress.StiSeriesProgressMeter("Sales.Region", "Region")
            };
            element.TransformFilters.Add(new Stimulsoft.Data.Engine.StiDataFilterRule { Path = "Region", Value = "North" });
            report.GetCurrentPage().Components.Add(element);

            using (var window = new StiRibbonDesigner(report))
            {
                window.Show();
                Application.DoEvents();

                var descriptor = TypeDescriptor.GetProperties(element)["DataTransformation"];
                var context = new EditorContext(element, descriptor);
                ((UITypeEditor)descriptor.GetEditor(typeof(UITypeEditor))).EditValue(context, context, null);
                Application.DoEvents();

                var form = Application.OpenForms.OfType<Stimulsoft.Report.Design.DataTransformation.StiDataTransformationEditorForm>().Single();
                Assert.Equal(new[] { "Region" }, form.Transformation.Columns.Cast<Stimulsoft.Report.Dictionary.StiDataColumn>().Select(c => c.Name));
                Assert.Equal("Source.Region", element.TransformFilters[0].Path);
                form.Close();
            }
            Assert.Equal("Region", element.TransformFilters[0].Path);
        }

        /// <summary>
        /// Closing an element's data transformation editor redraws the design view, which shows the element with its rules.
        /// </summary>
        [Fact]
        public void ClosingTheDataTransformationEditorRedrawsTheDesigner()
        {
            StiExceptionProvider.HideMessages = true;
            var report = StiReport.CreateNewDashboard();
            var element = new Stimulsoft.Dashboard.Components.Table.StiTableElement();
            report.GetCurrentPage().Components.Add(element);

            using (var window = new StiRibbonDesigner(report))
            {
                window.Show();
                Application.DoEvents();

                var descriptor = TypeDescriptor.GetProperties(element)["DataTransformation"];
                var context = new EditorContext(element, descriptor);
                ((UITypeEditor)descriptor.GetEditor(typeof(UITypeEditor))).EditValue(context, context, null);
                Application.DoEvents();

                var refreshed = false;
                ((StiDesignerControl)window.DesignerControl).RefreshDesigner += (s, e) => refreshed = true;
                Application.OpenForms.OfType<Stimulsoft.Report.Design.DataTransformation.StiDataTransformationEditorForm>().Single().Close();
                Assert.True(refreshed);
            }
        }

        /// <summary>
        /// Over a CSV file registered from its folder (as the designer's -data= registers it), the table's data
        /// transformation editor shows the table's rows.
        /// </summary>
        [Fact]
        public void TheDataTransformationOfATableOverACsvFileShowsItsRows()
        {
            StiExceptionProvider.HideMessages = true;
            var folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "csv-" + System.Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(folder);
            System.IO.File.WriteAllText(System.IO.Path.Combine(folder, "sales.csv"), "Region,Fruit,Amount\nNorth,Apple,10\nSouth,Pear,25\nEast,Plum,7\nNorth,Pear,12\nSouth,Apple,30\nEast,Apple,5\nNorth,Plum,8\nSouth,Plum,14\n");
            var report = StiReport.CreateNewDashboard();
            Stimulsoft.Report.Dictionary.StiFriendlyData.GetFromFolder(folder).ForEach(d => report.RegData(d));
            Stimulsoft.Report.Dictionary.StiDictionary.DoAutoSynchronize(report);
            var element = new Stimulsoft.Dashboard.Components.Table.StiTableElement();
            element.CreateMeters(report.Dictionary.DataSources[0]);
            report.GetCurrentPage().Components.Add(element);

            using (var window = new StiRibbonDesigner(report))
            {
                window.Show();
                Application.DoEvents();

                var descriptor = TypeDescriptor.GetProperties(element)["DataTransformation"];
                var context = new EditorContext(element, descriptor);
                ((UITypeEditor)descriptor.GetEditor(typeof(UITypeEditor))).EditValue(context, context, null);
                var form = Application.OpenForms.OfType<Stimulsoft.Report.Design.DataTransformation.StiDataTransformationEditorForm>().Single();
                var grid = Field<DataGridView>(form, "dataGridSample");
                var watch = System.Diagnostics.Stopwatch.StartNew();
                while (grid.Rows.Count == 0 && watch.Elapsed.TotalSeconds < 5)
                    Application.DoEvents();
                Assert.Equal(8, grid.Rows.Count);
                form.Close();
            }
        }

        /// <summary>
        /// The table's data transformation opens its editor from the property grid over the table's rows, whose column
        /// header's click opens the menu of its sorts and filters.
        /// </summary>
        [Fact]
        public void TheDataTransformationOfATableOpensItsEditorOverItsRows()
        {
            StiExceptionProvider.HideMessages = true;
            var report = StiReport.CreateNewDashboard();
            var table = new System.Data.DataTable("Sales");
            table.Columns.Add("Region", typeof(string));
            table.Columns.Add("Amount", typeof(decimal));
            table.Rows.Add("South", 25m);
            table.Rows.Add("North", 10m);
            report.RegData(table);
            report.Dictionary.Synchronize();
            var element = new Stimulsoft.Dashboard.Components.Table.StiTableElement();
            element.CreateMeters(report.Dictionary.DataSources["Sales"]);
            report.GetCurrentPage().Components.Add(element);

            using (var window = new StiRibbonDesigner(report))
            {
                window.Show();
                Application.DoEvents();

                var descriptor = TypeDescriptor.GetProperties(element)["DataTransformation"];
                var context = new EditorContext(element, descriptor);
                ((UITypeEditor)descriptor.GetEditor(typeof(UITypeEditor))).EditValue(context, context, null);
                Application.DoEvents();

                var form = Application.OpenForms.OfType<Stimulsoft.Report.Design.DataTransformation.StiDataTransformationEditorForm>().Single();
                var grid = Field<DataGridView>(form, "dataGridSample");
                var watch = System.Diagnostics.Stopwatch.StartNew();
                while (grid.Rows.Count == 0 && watch.Elapsed.TotalSeconds < 5)
                    Application.DoEvents();
                Assert.Equal(2, grid.Rows.Count);

                var header = grid.GetCellDisplayRectangle(0, -1, false);
                foreach (var name in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
                    typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid,
                        new object[] { new MouseEventArgs(MouseButtons.Left, 1, header.X + 5, header.Y + header.Height / 2, 0) });
                Assert.True(Field<ContextMenuStrip>(form, "sortFilterContextMenu").Visible);
                form.Close();
            }
        }

        /// <summary>
        /// OK in the custom filter form of a column (the data transformation's column menu) writes back its rows and keeps
        /// the column's map rule, which it shows no row for.
        /// </summary>
        [Fact]
        public void TheCustomFilterFormKeepsTheColumnsMapRuleItShowsNoRowFor()
        {
            var rules = new List<Stimulsoft.Data.Engine.StiDataFilterRule>
            {
                new Stimulsoft.Data.Engine.StiDataFilterRule { Key = "Region", Path = "Sales.Region", Condition = Stimulsoft.Data.Engine.StiDataFilterCondition.MapEqualTo, Value = "North" }
            };
            using (var form = new Stimulsoft.Report.Design.Dashboard.Table.StiTableElementFiltersForm(null, rules, "Region", "Sales.Region", typeof(string), new List<string>()))
                form.WriteColumnFilters();

            Assert.Equal("North", Assert.Single(rules).Value);
        }

        /// <summary>
        /// Ctrl+C in the column list of a data transformation puts the selected column on the clipboard as its JSON,
        /// which Ctrl+V pastes back as a column of the same expression.
        /// </summary>
        [Fact]
        public void ACopiedTransformationColumnPastesBackFromTheClipboard()
        {
            var list = new Stimulsoft.Report.Design.DataTransformation.Controls.StiDataTransformationColumnListBox();
            list.Items.Add(new Stimulsoft.Report.Dictionary.StiDataTransformationColumn { Name = "Total", Expression = "Sum(Sales.Amount)" });
            list.SelectedIndex = 0;

            list.CopyItemToClipboard();

            var pasted = new Stimulsoft.Report.Dictionary.StiDataTransformationColumn();
            pasted.LoadFromJsonObject(Newtonsoft.Json.Linq.JObject.Parse(Clipboard.GetText()));
            Assert.Equal("Sum(Sales.Amount)", pasted.Expression);
        }
    }
}
