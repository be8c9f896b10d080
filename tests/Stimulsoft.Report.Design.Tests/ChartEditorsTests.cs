using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Stimulsoft.Controls;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Chart.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Maps;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    public class ChartEditorsTests
    {
        private static T Field<T>(object form, string name) =>
            (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);

        private static void Invoke(object form, string handler) =>
            form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });

        [Fact]
        public void TheConstantLinesEditorListsTheChartsLinesAndMovesOneUpInTheChart()
        {
            var chart = new StiChart();
            var first = new StiConstantLines { Text = "Low" };
            var second = new StiConstantLines { Text = "High" };
            chart.ConstantLines.Add(first);
            chart.ConstantLines.Add(second);
            Assert.Same(chart, chart.ConstantLines.Chart);

            using (var form = new StiConstantLinesEditorForm(chart))
            {
                form.Show();
                var tree = Field<StiTreeView>(form, "tvChart");
                Assert.Equal(2, tree.Nodes.Count);

                tree.SelectedNode = tree.Nodes[1];
                Invoke(form, "tbUp_Click");

                Assert.Same(second, chart.ConstantLines[0]);
                Assert.Same(first, chart.ConstantLines[1]);
                Assert.Same(second, tree.Nodes[0].Tag);
            }
        }

        [Fact]
        public void TheMapCategoriesFormOffersTheMapsThatShipAndGivesTheChosenOne()
        {
            using (var form = new StiMapCategoriesForm(new StiReport()))
            {
                form.Show();
                var list = Field<ListBox>(form, "listBoxMaps");
                Assert.Contains("USA", list.Items.Cast<string>());

                list.SelectedItem = "USA";
                ((Button)form.AcceptButton).PerformClick();

                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal("USA", form.MapID);
                Assert.NotNull(StiMapLoader.LoadResource(null, form.MapID, null));
            }
        }
    }
}
