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
    /// The dashboard chart's constant lines, strips and trend lines, each through the editor its property names for the
    /// property grid of the designer.
    /// </summary>
    public class DashboardChartEditorsTests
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
    }
}
