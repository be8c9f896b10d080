using System;
using System.Reflection;
using System.Windows.Forms;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    public class DrillDownPageTests
    {
        /// <summary>
        /// The drill-down page form of a chart series' interaction lists the report's other pages; the page chosen
        /// is the series' drill-down page, which the .mrt keeps.
        /// </summary>
        [Fact]
        public void ThePageChosenForAChartSeriesDrillDownIsKeptInTheMrt()
        {
            var report = new StiReport();
            var details = new StiPage(report) { Name = "Details" };
            report.Pages.Add(details);

            var chart = new StiChart { Name = "Chart1" };
            report.Pages[0].Components.Add(chart);
            var series = new StiClusteredColumnSeries();
            chart.Series.Add(series);
            var interaction = Assert.IsType<StiSeriesInteraction>(series.Interaction);

            using (var form = new StiInteractionDrillDownPageSelectForm(null, interaction))
            {
                Invoke(form, "This_Load");
                var list = (Stimulsoft.Controls.StiListBox)typeof(StiInteractionDrillDownPageSelectForm)
                    .GetField("lbPanels", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);

                // The chart's own page is left out: "not assigned" and the page of details.
                Assert.Equal(2, list.Items.Count);
                Assert.Equal("Details", list.Items[1]);

                list.SelectedIndex = 1;
                Invoke(form, "This_OkClick");
            }
            Assert.Same(details, interaction.DrillDownPage);

            var loaded = new StiReport();
            loaded.LoadFromString(report.SaveToString());
            var loadedSeries = ((StiChart)loaded.GetComponentByName("Chart1")).Series[0];
            var loadedPage = ((StiSeriesInteraction)loadedSeries.Interaction).DrillDownPage;
            Assert.Equal("Details", loadedPage?.Name);
        }

        private static void Invoke(Form form, string handler)
        {
            form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(form, new object[] { form, EventArgs.Empty });
        }
    }
}
