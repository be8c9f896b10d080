using System.Data;
using System.Drawing;
using System.Linq;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    public class ConditionsSheetTests
    {
        /// <summary>
        /// The tools of the context menu copy the conditions of a text as a conditions sheet and paste them onto
        /// another: a condition of two filters joined by Or comes over with its filters and highlights the rows that
        /// pass one of them.
        /// </summary>
        [Fact]
        public void AMultiConditionCopiedThroughTheSheetHighlightsTheRowsOfEitherFilter()
        {
            var condition = new StiMultiCondition(Color.Black, Color.Yellow, new Font("Arial", 8), true, StiFilterMode.Or, false, "")
            {
                Permissions = StiConditionPermissions.BackColor
            };
            condition.Filters.Add(new StiFilter { Item = StiFilterItem.Expression, Expression = "Orders.Amount > 35" });
            condition.Filters.Add(new StiFilter { Item = StiFilterItem.Expression, Expression = "Orders.Name == \"x\"" });

            var copied = new StiConditionsCollection();
            copied.Add(condition);
            var text = new StiConditionsSheet(copied).SaveToString();

            var pasted = new StiConditionsSheet(new StiConditionsCollection());
            pasted.LoadFromString(text);
            var multi = Assert.IsType<StiMultiCondition>(Assert.Single(pasted.Conditions.Cast<StiBaseCondition>()));
            Assert.Equal(StiFilterMode.Or, multi.FilterMode);
            Assert.Equal(2, multi.Filters.Count);

            var orders = new DataTable("Orders");
            orders.Columns.Add("Name", typeof(string));
            orders.Columns.Add("Amount", typeof(decimal));
            orders.Rows.Add("x", 10m);
            orders.Rows.Add("y", 20m);
            orders.Rows.Add("z", 40m);

            var report = new StiReport();
            report.RegData("Orders", orders);
            report.Dictionary.Synchronize();
            var dataBand = new StiDataBand(new RectangleD(0, 0, 10, 1)) { Name = "DataBand1", DataSourceName = "Orders" };
            var name = new StiText(new RectangleD(0, 0, 5, 1)) { Name = "Name", Text = new StiExpression("{Orders.Name}") };
            name.Conditions.AddRange(pasted.Conditions);
            dataBand.Components.Add(name);
            report.Pages[0].Components.Add(dataBand);

            report.Render();

            var texts = report.RenderedPages[0].Components.Cast<StiContainer>().Select(b => (StiText)b.Components[0]).ToList();
            Assert.Equal(new[] { true, false, true },
                texts.Select(t => t.Brush is StiSolidBrush brush && brush.Color == Color.Yellow));
        }
    }
}
