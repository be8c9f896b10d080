using System.Collections.Generic;
using System.Data;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Xunit;

namespace Stimulsoft.Report.Tests
{
    public class RenderTests
    {
        private static StiText Text(string expression)
        {
            return new StiText(new RectangleD(0, 0, 5, 1), expression);
        }

        private static List<string> Texts(StiPage page)
        {
            var texts = new List<string>();
            foreach (StiComponent band in page.Components)
            {
                foreach (StiComponent comp in ((StiContainer)band).Components)
                {
                    if (comp is StiText text) texts.Add(text.Text.Value);
                }
            }
            return texts;
        }

        [Fact]
        public void GroupedDataBandIsRenderedOnPagesWithTotals()
        {
            var orders = new DataTable("Orders");
            orders.Columns.Add("Category", typeof(string));
            orders.Columns.Add("Name", typeof(string));
            orders.Columns.Add("Amount", typeof(decimal));
            orders.Rows.Add("A", "x", 10m);
            orders.Rows.Add("A", "y", 20m);
            orders.Rows.Add("B", "z", 30m);
            orders.Rows.Add("B", "w", 40m);
            orders.Rows.Add("C", "v", 50m);

            var report = new StiReport();
            report.RegData("Orders", orders);
            report.Dictionary.Synchronize();

            var page = report.Pages.Count > 0 ? report.Pages[0] : null;
            if (page == null)
            {
                page = new StiPage(report);
                report.Pages.Add(page);
            }
            page.PageHeight = 10;
            page.Margins.Top = 0;
            page.Margins.Bottom = 0;

            var pageHeader = new StiPageHeaderBand(new RectangleD(0, 0, 10, 1));
            pageHeader.Components.Add(Text("Orders list"));
            page.Components.Add(pageHeader);

            var groupHeader = new StiGroupHeaderBand(new RectangleD(0, 0, 10, 1));
            groupHeader.Condition = new StiGroupConditionExpression("{Orders.Category}");
            groupHeader.Components.Add(Text("Group {Orders.Category}"));
            page.Components.Add(groupHeader);

            var dataBand = new StiDataBand(new RectangleD(0, 0, 10, 1)) { DataSourceName = "Orders" };
            dataBand.Components.Add(Text("{Orders.Name}"));
            page.Components.Add(dataBand);

            var groupFooter = new StiGroupFooterBand(new RectangleD(0, 0, 10, 1));
            groupFooter.Components.Add(Text("End {Orders.Category}"));
            page.Components.Add(groupFooter);

            var footer = new StiFooterBand(new RectangleD(0, 0, 10, 1));
            footer.Components.Add(Text("Total {Sum(Orders.Amount)}"));
            page.Components.Add(footer);

            var pageFooter = new StiPageFooterBand(new RectangleD(0, 0, 10, 1));
            pageFooter.Components.Add(Text("Page {PageNumber} of {TotalPageCount}"));
            page.Components.Add(pageFooter);

            // 10 high, 1 for the page header and 1 for the page footer: groups A and B (4 bands each) fill the
            // first page, group C and the footer go to the second page.
            report.Render();

            Assert.True(report.IsRendered);
            Assert.Equal(2, report.RenderedPages.Count);
            Assert.Equal(
                new[] { "Orders list", "Group A", "x", "y", "End A", "Group B", "z", "w", "End B", "Page 1 of 2" },
                Texts(report.RenderedPages[0]));
            Assert.Equal(
                new[] { "Orders list", "Group C", "v", "End C", "Total 150", "Page 2 of 2" },
                Texts(report.RenderedPages[1]));

            // The template keeps its expressions.
            Assert.Equal("{Orders.Name}", ((StiText)dataBand.Components[0]).Text.Value);
        }

        [Fact]
        public void GroupFootersShowTheTotalsOfTheirGroupAndTheSummaryTheGrandTotal()
        {
            var orders = new DataTable("Orders");
            orders.Columns.Add("Category", typeof(string));
            orders.Columns.Add("Name", typeof(string));
            orders.Columns.Add("Amount", typeof(decimal));
            orders.Rows.Add("A", "x", 10m);
            orders.Rows.Add("A", "y", 20m);
            orders.Rows.Add("B", "z", 30m);
            orders.Rows.Add("B", "w", 40m);
            orders.Rows.Add("C", "v", 50m);

            var report = new StiReport();
            report.RegData("Orders", orders);
            report.Dictionary.Synchronize();

            var page = report.Pages.Count > 0 ? report.Pages[0] : null;
            if (page == null)
            {
                page = new StiPage(report);
                report.Pages.Add(page);
            }

            var title = new StiReportTitleBand(new RectangleD(0, 0, 10, 1));
            title.Components.Add(Text("All {Sum(Orders.Amount)}"));
            page.Components.Add(title);

            var groupHeader = new StiGroupHeaderBand(new RectangleD(0, 0, 10, 1));
            groupHeader.Condition = new StiGroupConditionExpression("{Orders.Category}");
            groupHeader.Components.Add(Text("Group {Orders.Category}"));
            page.Components.Add(groupHeader);

            var dataBand = new StiDataBand(new RectangleD(0, 0, 10, 1)) { DataSourceName = "Orders" };
            dataBand.Components.Add(Text("{Orders.Name}"));
            page.Components.Add(dataBand);

            var groupFooter = new StiGroupFooterBand(new RectangleD(0, 0, 10, 1));
            groupFooter.Components.Add(Text("Sum {Orders.Category} {Sum(Orders.Amount)} of {Count()}"));
            page.Components.Add(groupFooter);

            var summary = new StiReportSummaryBand(new RectangleD(0, 0, 10, 1));
            summary.Components.Add(Text("Grand total {Sum(Orders.Amount)}"));
            page.Components.Add(summary);

            report.Render();

            Assert.True(report.IsRendered);
            Assert.Single(report.RenderedPages);
            Assert.Equal(
                new[]
                {
                    "All 150",
                    "Group A", "x", "y", "Sum A 30 of 2",
                    "Group B", "z", "w", "Sum B 70 of 2",
                    "Group C", "v", "Sum C 50 of 1",
                    "Grand total 150"
                },
                Texts(report.RenderedPages[0]));
        }
    }
}
