using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dictionary;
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
            foreach (StiContainer band in page.Components.OfType<StiContainer>())
            {
                foreach (StiComponent comp in band.Components)
                {
                    if (comp is StiText text) texts.Add(text.Text.Value);
                }
            }
            return texts;
        }

        private static StiReport OrdersReport(out StiPage page)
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

            page = report.Pages.Count > 0 ? report.Pages[0] : null;
            if (page == null)
            {
                page = new StiPage(report);
                report.Pages.Add(page);
            }
            return report;
        }

        [Fact]
        public void GroupedDataBandIsRenderedOnPagesWithTotals()
        {
            var report = OrdersReport(out var page);
            page.PageHeight = 10;
            page.Margins.Top = 0;
            page.Margins.Bottom = 0;

            var pageHeader = new StiPageHeaderBand(new RectangleD(0, 0, 10, 1));
            pageHeader.Components.Add(Text("Orders list"));
            page.Components.Add(pageHeader);

            var groupHeader = new StiGroupHeaderBand(new RectangleD(0, 0, 10, 1));
            groupHeader.Condition = new StiGroupConditionExpression("{Orders.Category}");
            groupHeader.Components.Add(Text("Group {Orders.Category} p{PageNumber} {IsFirstPage}"));
            page.Components.Add(groupHeader);

            var dataBand = new StiDataBand(new RectangleD(0, 0, 10, 1)) { DataSourceName = "Orders" };
            dataBand.Components.Add(Text("{Orders.Name} {GroupLine} {LineRoman}"));
            page.Components.Add(dataBand);

            var groupFooter = new StiGroupFooterBand(new RectangleD(0, 0, 10, 1));
            groupFooter.Components.Add(Text("End {Orders.Category}"));
            page.Components.Add(groupFooter);

            var footer = new StiFooterBand(new RectangleD(0, 0, 10, 1));
            footer.Components.Add(Text("Total {Sum(Orders.Amount)}"));
            page.Components.Add(footer);

            var pageFooter = new StiPageFooterBand(new RectangleD(0, 0, 10, 1));
            pageFooter.Components.Add(Text("{PageNofM}"));
            page.Components.Add(pageFooter);

            // 10 high, 1 for the page header and 1 for the page footer: groups A and B (4 bands each) fill the
            // first page, group C and the footer go to the second page (the header of C shows the page it moved to).
            var language = new StiLocalizationManager();
            language.Add("Report", "PageNofM", "Page {0} of {1}");
            var stream = new MemoryStream();
            language.Save(stream);
            StiLocalization.Load(new MemoryStream(stream.ToArray()));
            try
            {
                report.Render();
            }
            finally
            {
                StiLocalization.LoadDefaultLocalization();
            }

            Assert.True(report.IsRendered);
            Assert.Equal(2, report.RenderedPages.Count);
            Assert.Equal(
                new[] { "Orders list", "Group A p1 True", "x 1 I", "y 2 II", "End A", "Group B p1 True", "z 1 III", "w 2 IV", "End B", "Page 1 of 2" },
                Texts(report.RenderedPages[0]));
            Assert.Equal(
                new[] { "Orders list", "Group C p2 False", "v 1 V", "End C", "Total 150", "Page 2 of 2" },
                Texts(report.RenderedPages[1]));

            // The template keeps its expressions.
            Assert.Equal("{Orders.Name} {GroupLine} {LineRoman}", ((StiText)dataBand.Components[0]).Text.Value);
        }

        [Fact]
        public void GroupFootersShowTheTotalsOfTheirGroupAndTheSummaryTheGrandTotal()
        {
            var report = OrdersReport(out var page);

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


        [Fact]
        public void RenderingStopsAfterThePagesTheReportAsksFor()
        {
            // The cloud's share window renders one page of the report for its thumbnail (StopBeforePage = 1).
            var report = OrdersReport(out var page);
            page.Margins.Top = 0;
            page.Margins.Bottom = 0;
            page.PageHeight = 2;
            var dataBand = new StiDataBand(new RectangleD(0, 0, 10, 1)) { DataSourceName = "Orders" };
            dataBand.Components.Add(Text("{Orders.Name}"));
            page.Components.Add(dataBand);

            report.StopBeforePage = 1;
            report.Render();

            Assert.Single(report.RenderedPages);
            Assert.Equal(new List<string> { "x", "y" }, Texts(report.RenderedPages[0]));
        }

        [Fact]
        public void GroupHeadersGoToTheNextPageWithTheirFirstRowAndGroupsKeptTogetherMoveWhole()
        {
            var report = OrdersReport(out var page);
            page.Margins.Top = 0;
            page.Margins.Bottom = 0;

            var header = new StiHeaderBand(new RectangleD(0, 0, 10, 1));
            header.Components.Add(Text("Orders"));
            page.Components.Add(header);

            var groupHeader = new StiGroupHeaderBand(new RectangleD(0, 0, 10, 1));
            groupHeader.Condition = new StiGroupConditionExpression("{Orders.Category}");
            groupHeader.Components.Add(Text("Group {Orders.Category} p{PageNumber}"));
            page.Components.Add(groupHeader);

            var dataBand = new StiDataBand(new RectangleD(0, 0, 10, 1)) { DataSourceName = "Orders" };
            dataBand.Components.Add(Text("{Orders.Name}"));
            page.Components.Add(dataBand);

            var groupFooter = new StiGroupFooterBand(new RectangleD(0, 0, 10, 1));
            groupFooter.Components.Add(Text("End {Orders.Category}"));
            page.Components.Add(groupFooter);

            // 6 high: the headers of groups B and C would stand alone at the bottom of pages 1 and 2; each goes on with
            // its first row (and shows its new page). 7 high, with KeepGroupTogether: group B (header and first row on
            // page 1) and group C (without its footer on page 2) move whole. The header is printed on all pages.
            foreach (var keepGroup in new[] { false, true })
            {
                page.PageHeight = keepGroup ? 7 : 6;
                groupHeader.KeepGroupTogether = keepGroup;
                report.Render();

                Assert.Equal(3, report.RenderedPages.Count);
                Assert.Equal(new[] { "Orders", "Group A p1", "x", "y", "End A" }, Texts(report.RenderedPages[0]));
                Assert.Equal(new[] { "Orders", "Group B p2", "z", "w", "End B" }, Texts(report.RenderedPages[1]));
                Assert.Equal(new[] { "Orders", "Group C p3", "v", "End C" }, Texts(report.RenderedPages[2]));
            }
        }

        [Fact]
        public void DataIsFilteredAndSortedAndGroupHeadersTotalTheirGroup()
        {
            var report = OrdersReport(out var page);

            var groupHeader = new StiGroupHeaderBand(new RectangleD(0, 0, 10, 1)) { SortDirection = StiGroupSortDirection.Descending };
            groupHeader.Condition = new StiGroupConditionExpression("{Orders.Category}");
            groupHeader.Components.Add(Text("Group {Orders.Category} {Sum(Orders.Amount)}"));
            page.Components.Add(groupHeader);

            var dataBand = new StiDataBand(new RectangleD(0, 0, 10, 1)) { DataSourceName = "Orders", Sort = new[] { "DESC", "Amount" } };
            dataBand.Filters.Add(new StiFilter(StiFilterItem.Value, "Orders.Amount", StiFilterCondition.GreaterThan, "15", "", StiFilterDataType.Numeric, ""));
            dataBand.Filters.Add(new StiFilter("Orders.Name != \"w\""));
            dataBand.Components.Add(Text("{Orders.Name} {rSum(Orders.Amount)}"));
            page.Components.Add(dataBand);

            var footer = new StiFooterBand(new RectangleD(0, 0, 10, 1));
            footer.Components.Add(Text("Total {Sum(Orders.Amount)}"));
            page.Components.Add(footer);

            report.Render();

            Assert.Equal(
                new[] { "Group C 50", "v 50", "Group B 30", "z 80", "Group A 20", "y 100", "Total 100" },
                Texts(report.RenderedPages[0]));
            // After rendering the data source walks all its rows again.
            Assert.Equal(5, dataBand.DataSource.Count);

            // Filters joined by Or let a row pass one of them.
            dataBand.FilterMode = StiFilterMode.Or;
            report.Render();
            Assert.Equal(new[] { "v", "w", "z", "y", "x" }, FirstWords(report.RenderedPages[0]));
        }

        private static List<string> FirstWords(StiPage page)
        {
            var words = new List<string>();
            foreach (StiComponent band in page.Components)
            {
                if (band is StiDataBand) words.Add(((StiText)((StiContainer)band).Components[0]).Text.Value.Split(' ')[0]);
            }
            return words;
        }

        [Fact]
        public void TextsGrowWithTheirBandAndChildBandsAndPageBreaksFollow()
        {
            var report = OrdersReport(out var page);

            var dataBand = new StiDataBand(new RectangleD(0, 0, 19, 1)) { DataSourceName = "Orders" };
            var text = new StiText(new RectangleD(0, 0, 2, 0.5), "{Orders.Name == \"y\" ? \"a long text that is wrapped on several lines of the band\" : Orders.Name}")
            {
                CanGrow = true,
                WordWrap = true
            };
            dataBand.Components.Add(text);
            page.Components.Add(dataBand);

            var child = new StiChildBand(new RectangleD(0, 0, 19, 0.5));
            child.Components.Add(Text("child {Orders.Name}"));
            page.Components.Add(child);

            var footer = new StiFooterBand(new RectangleD(0, 0, 19, 0.5)) { NewPageBefore = true, SkipFirst = false };
            footer.Components.Add(Text("Total {Sum(Orders.Amount)}"));
            page.Components.Add(footer);

            report.Render();

            var bands = report.RenderedPages[0].Components.Cast<StiContainer>().ToList();
            Assert.Equal(10, bands.Count);
            Assert.Equal(1, bands[0].Height);
            Assert.True(bands[2].Height > 1);
            Assert.Equal(bands[2].Height, bands[2].Components[0].Height);
            Assert.Equal(bands[2].Top + bands[2].Height, bands[3].Top);
            Assert.Equal("child y", ((StiText)bands[3].Components[0]).Text.Value);

            Assert.Equal(2, report.RenderedPages.Count);
            Assert.Equal(new[] { "Total 150" }, Texts(report.RenderedPages[1]));
        }

        [Fact]
        public void TextsAreFormattedAndHighlightedAndPageBandsTotalTheirPage()
        {
            var report = OrdersReport(out var page);
            page.PageHeight = 5;
            page.Margins.Top = 0;
            page.Margins.Bottom = 0;

            var dataBand = new StiDataBand(new RectangleD(0, 0, 10, 1)) { DataSourceName = "Orders" };
            var amount = Text("{Orders.Amount}");
            amount.TextFormat = new StiNumberFormatService { UseLocalSetting = false };
            amount.Bookmark = new StiBookmarkExpression("{Orders.Name}");
            dataBand.Components.Add(amount);
            page.Components.Add(dataBand);

            var pageHeader = new StiPageHeaderBand(new RectangleD(0, 0, 10, 1));
            pageHeader.Components.Add(Text("Top {pSum(Orders.Amount)}"));
            page.Components.Add(pageHeader);

            var pageFooter = new StiPageFooterBand(new RectangleD(0, 0, 10, 1));
            pageFooter.Components.Add(Text("Page {pSum(Orders.Amount)}"));
            page.Components.Add(pageFooter);

            // Highlights: amounts above 35 in blue, the row "x" hidden, the row "z" with another text.
            amount.Conditions.Add(new StiCondition(StiFilterItem.Value, "Orders.Amount", StiFilterCondition.GreaterThan, "35", "",
                StiFilterDataType.Numeric, "", Color.Blue, Color.Transparent, amount.Font, true, false, "") { Permissions = StiConditionPermissions.TextColor });
            amount.Conditions.Add(new StiCondition { Item = StiFilterItem.Expression, Expression = "Orders.Name == \"x\"", Enabled = false });
            amount.Conditions.Add(new StiCondition { Item = StiFilterItem.Expression, Expression = "Orders.Name == \"z\"", CanAssignExpression = true, AssignExpression = "{Orders.Amount * 2}" });

            // A handler that gives its row another expression: it is evaluated and formatted.
            var printed = 0;
            amount.BeforePrint += (sender, e) =>
            {
                printed++;
                if (((StiText)sender).TextValue == "50.00") ((StiText)sender).Text = new StiExpression("{Orders.Amount + 5}");
            };
            report.Render();

            Assert.Equal(new[] { "Top 60", "20.00", "60.00", "Page 60" }, Texts(report.RenderedPages[0]));
            Assert.Equal(new[] { "Top 90", "40.00", "55.00", "Page 90" }, Texts(report.RenderedPages[1]));
            var bands = report.RenderedPages[1].Components.Cast<StiContainer>().ToList();
            Assert.Equal(Color.Blue, ((StiSolidBrush)((StiText)bands[1].Components[0]).TextBrush).Color);
            Assert.Equal("y", ((StiContainer)report.RenderedPages[0].Components[2]).Components[0].BookmarkValue);
            Assert.Equal(5, printed);
        }

        [Fact]
        public void MastersWithoutDetailsAreSkippedAndSubReportsRenderTheirPageInColumns()
        {
            var data = new DataSet("Shop");
            var categories = data.Tables.Add("Categories");
            categories.Columns.Add("Category", typeof(string));
            categories.Rows.Add("A");
            categories.Rows.Add("D");
            categories.Rows.Add("B");
            var orders = data.Tables.Add("Orders");
            orders.Columns.Add("Category", typeof(string));
            orders.Columns.Add("Name", typeof(string));
            orders.Rows.Add("A", "x");
            orders.Rows.Add("B", "y");
            orders.Rows.Add("A", "z");
            data.Relations.Add("CategoryOrders", categories.Columns[0], orders.Columns[0]);

            var report = new StiReport();
            report.RegData(data);
            report.Dictionary.Synchronize();
            var page = report.Pages.Count > 0 ? report.Pages[0] : null;
            if (page == null)
            {
                page = new StiPage(report);
                report.Pages.Add(page);
            }

            var subPage = new StiPage(report);
            report.Pages.Add(subPage);
            var subBand = new StiDataBand(new RectangleD(0, 0, 10, 1)) { DataSourceName = "Orders", Columns = 2 };
            subBand.Components.Add(Text("sub {Orders.Name}"));
            subPage.Components.Add(subBand);

            var title = new StiReportTitleBand(new RectangleD(0, 0, 10, 1));
            title.Components.Add(new StiSubReport(new RectangleD(0, 0, 10, 1)) { SubReportPage = subPage });
            page.Components.Add(title);

            var master = new StiDataBand(new RectangleD(0, 0, 10, 1)) { DataSourceName = "Categories" };
            master.Components.Add(Text("{Categories.Category}"));
            page.Components.Add(master);
            var detail = new StiDataBand(new RectangleD(0, 0, 10, 1)) { DataSourceName = "Orders", MasterComponent = master, DataRelationName = "CategoryOrders" };
            detail.Components.Add(Text("{Orders.Name}"));
            page.Components.Add(detail);

            report.Render();

            Assert.Single(report.RenderedPages);
            Assert.Equal(new[] { "A", "x", "z", "B", "y" }, Texts(report.RenderedPages[0]));

            // The template read back from XML keeps the detail's master and relation (and the relation its columns).
            var loaded = new StiReport();
            loaded.LoadFromString(report.SaveToString());
            loaded.RegData(data);
            loaded.Render();
            Assert.Equal(new[] { "A", "x", "z", "B", "y" }, Texts(loaded.RenderedPages[0]));

            // Compiled (as the designer's preview renders it), the relation keeps its columns.
            loaded.Compile();
            loaded.Render(false);
            Assert.Equal(new[] { "A", "x", "z", "B", "y" }, Texts(loaded.RenderedPages[0]));

            // The sub-report shows its rows in two columns, and its band grows with them.
            var renderedTitle = (StiContainer)report.RenderedPages[0].Components[0];
            var subRows = ((StiContainer)renderedTitle.Components[0]).Components.Cast<StiContainer>().ToList();
            Assert.Equal(new[] { "sub x", "sub y", "sub z" }, subRows.Select(b => ((StiText)b.Components[0]).Text.Value));
            Assert.Equal(new[] { 0d, 5, 0 }, subRows.Select(b => b.Left));
            Assert.Equal(new[] { 0d, 0, 1 }, subRows.Select(b => b.Top));
            Assert.Equal(2, renderedTitle.Height);
        }
    

        private static StiReport CustomerOrdersReport(string[] sort)
        {
            var data = new DataSet("Shop");
            var customers = data.Tables.Add("Customers");
            customers.Columns.Add("Id", typeof(int));
            customers.Columns.Add("Name", typeof(string));
            customers.Rows.Add(1, "Carol");
            customers.Rows.Add(2, "Alice");
            customers.Rows.Add(3, "Bob");
            var orders = data.Tables.Add("Orders");
            orders.Columns.Add("CustomerId", typeof(int));
            orders.Columns.Add("Amount", typeof(int));
            orders.Rows.Add(1, 10);
            orders.Rows.Add(2, 20);
            orders.Rows.Add(3, 30);
            orders.Rows.Add(2, 40);

            var report = new StiReport();
            report.RegData(data);
            report.Dictionary.Synchronize();
            var sources = report.Dictionary.DataSources;
            report.Dictionary.Relations.Add(new StiDataRelation("Cust", sources["Customers"], sources["Orders"], new[] { "Id" }, new[] { "CustomerId" }));

            var page = report.Pages.Count > 0 ? report.Pages[0] : null;
            if (page == null)
            {
                page = new StiPage(report);
                report.Pages.Add(page);
            }
            var dataBand = new StiDataBand(new RectangleD(0, 0, 10, 1)) { DataSourceName = "Orders", Sort = sort };
            dataBand.Components.Add(Text("{Orders.Cust.Name} {Orders.Amount}"));
            page.Components.Add(dataBand);
            return report;
        }

        [Fact]
        public void AColumnIsReadThroughARelationInBothCalculationModes()
        {
            var report = CustomerOrdersReport(new string[0]);
            var expected = new[] { "Carol 10", "Alice 20", "Bob 30", "Alice 40" };

            report.CalculationMode = StiCalculationMode.Interpretation;
            report.Render();
            Assert.Equal(expected, Texts(report.RenderedPages[0]));

            report.CalculationMode = StiCalculationMode.Compilation;
            report.Compile();
            Assert.False(report.CompilerResults.Errors.HasErrors);
            report.Render(false);
            Assert.Equal(expected, Texts(report.RenderedPages[0]));
        }

        [Fact]
        public void ADataBandIsSortedByAColumnThroughARelation()
        {
            var report = CustomerOrdersReport(new[] { "ASC", "Cust", "Name", "DESC", "Amount" });
            report.Compile();
            report.Render(false);
            Assert.Equal(new[] { "Alice 40", "Alice 20", "Bob 30", "Carol 10" }, Texts(report.RenderedPages[0]));
        }

        [Fact]
        public void GetValueHandlersAndCompiledGetValueScriptsGiveTheValueOfTheirText()
        {
            var report = OrdersReport(out var page);
            var dataBand = new StiDataBand(new RectangleD(0, 0, 10, 1)) { DataSourceName = "Orders" };
            var name = Text("{Orders.Name}");
            name.GetValue += (sender, e) => e.Value = "#" + e.Value;
            dataBand.Components.Add(name);
            var amount = new StiText(new RectangleD(5, 0, 5, 1), "{Orders.Amount}") { Name = "AmountText", TextFormat = new StiCustomFormatService("0.00") };
            amount.GetValueEvent.Script = "e.Value = \"Script \" + this.ToString(sender, e.Value, true);";
            dataBand.Components.Add(amount);
            page.Components.Add(dataBand);

            report.Render();
            Assert.Equal(new[] { "#x", "10.00" }, Texts(report.RenderedPages[0]).Take(2));

            // Compiled, the script of GetValueEvent is the handler of GetValue; the report gives the value as the text's format shows it.
            report.Compile();
            Assert.False(report.CompilerResults.Errors.HasErrors);
            report.Render(false);
            Assert.Equal("Script 10.00", Texts(report.RenderedPages[0])[1]);
            // The compiled report loads the template with the script saved.
            Assert.Equal(amount.GetValueEvent.Script, ((StiText)report.CompiledReport.GetComponentByName("AmountText")).GetValueEvent.Script);
        }

        [Fact]
        public void ColumnsRunDownThenAcrossAndConditionsGiveTheirStyle()
        {
            var report = OrdersReport(out var page);
            report.Styles.Add(new StiStyle("Big") { Brush = new StiSolidBrush(Color.Red) });
            var dataBand = new StiDataBand(new RectangleD(0, 0, 10, 1))
            {
                DataSourceName = "Orders", Columns = 2, ColumnDirection = StiColumnDirection.DownThenAcross
            };
            var name = Text("{Orders.Name}");
            name.Conditions.Add(new StiCondition { Item = StiFilterItem.Expression, Expression = "Orders.Amount > 35", Style = "Big" });
            dataBand.Components.Add(name);
            page.Components.Add(dataBand);

            report.Render();

            // Five rows in two columns: three down the first, two down the second.
            var rows = report.RenderedPages[0].Components.Cast<StiContainer>().ToList();
            Assert.Equal(new[] { "x", "y", "z", "w", "v" }, Texts(report.RenderedPages[0]));
            Assert.Equal(new[] { 0d, 0, 0, 5, 5 }, rows.Select(b => b.Left));
            Assert.Equal(new[] { 0d, 1, 2, 0, 1 }, rows.Select(b => b.Top));
            Assert.Equal(new[] { false, false, false, true, true },
                rows.Select(b => ((StiText)b.Components[0]).Brush is StiSolidBrush brush && brush.Color == Color.Red));
        }

        [Fact]
        public void PageColumnsAreFilledDownOneAfterAnotherThenTheNextPage()
        {
            var report = OrdersReport(out var page);
            page.PageWidth = 10;
            page.PageHeight = 2;
            page.Margins.Left = page.Margins.Right = page.Margins.Top = page.Margins.Bottom = 0;
            page.Columns = 2;
            page.ColumnGaps = 1;
            var dataBand = new StiDataBand(new RectangleD(0, 0, 10, 1)) { DataSourceName = "Orders" };
            dataBand.Components.Add(Text("{Orders.Name}"));
            page.Components.Add(dataBand);

            report.Render();

            // Columns 4.5 wide with a gap of 1: two rows down the first, two down the second, the fifth on page 2.
            Assert.Equal(2, report.RenderedPages.Count);
            var rows = report.RenderedPages[0].Components.Cast<StiContainer>().ToList();
            Assert.Equal(new[] { "x", "y", "z", "w" }, Texts(report.RenderedPages[0]));
            Assert.Equal(new[] { 0d, 0, 5.5, 5.5 }, rows.Select(b => b.Left));
            Assert.Equal(new[] { 0d, 1, 0, 1 }, rows.Select(b => b.Top));
            Assert.Equal(new[] { 4.5, 4.5, 4.5, 4.5 }, rows.Select(b => b.Width));
            Assert.Equal(new[] { "v" }, Texts(report.RenderedPages[1]));
            Assert.Equal(0d, ((StiComponent)report.RenderedPages[1].Components[0]).Left);
        }

        [Fact]
        public void AGroupHeaderIsFoundPastAFreeComponentBeforeItsDataBand()
        {
            var report = OrdersReport(out var page);
            var groupHeader = new StiGroupHeaderBand(new RectangleD(0, 0, 10, 1));
            groupHeader.Condition = new StiGroupConditionExpression("{Orders.Category}");
            groupHeader.Components.Add(Text("Group {Orders.Category}"));
            page.Components.Add(groupHeader);
            page.Components.Add(new StiText(new RectangleD(12, 0, 3, 1), "Free"));

            var dataBand = new StiDataBand(new RectangleD(0, 0, 10, 1)) { DataSourceName = "Orders" };
            dataBand.Components.Add(Text("{Orders.Name}"));
            page.Components.Add(dataBand);
            page.Components.Add(new StiText(new RectangleD(12, 2, 3, 1), "Free too"));

            var groupFooter = new StiGroupFooterBand(new RectangleD(0, 0, 10, 1));
            groupFooter.Components.Add(Text("Total {Sum(Orders.Amount)}"));
            page.Components.Add(groupFooter);

            report.Render();

            Assert.Equal(
                new[] { "Group A", "x", "y", "Total 30", "Group B", "z", "w", "Total 70", "Group C", "v", "Total 50" },
                Texts(report.RenderedPages[0]));
        }

        [Fact]
        public void CheckBoxesAndImagesOfADataBandShowTheValuesOfTheirRows()
        {
            byte[] redPng;
            using (var bitmap = new Bitmap(4, 4))
            using (var g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.Red);
                redPng = StiImageConverter.ImageToBytes(bitmap);
            }
            var items = new DataTable("Items");
            items.Columns.Add("Paid", typeof(bool));
            items.Columns.Add("Photo", typeof(byte[]));
            items.Rows.Add(true, redPng);
            items.Rows.Add(false, System.DBNull.Value);

            var report = new StiReport();
            report.RegData("Items", items);
            report.Dictionary.Synchronize();
            var page = report.Pages[0];
            page.Zoom = 1;
            var dataBand = new StiDataBand(new RectangleD(0, 0, 10, 2)) { DataSourceName = "Items" };
            dataBand.Components.Add(new StiCheckBox(new RectangleD(0, 0, 2, 2)) { Checked = new StiCheckedExpression("{Items.Paid}") });
            dataBand.Components.Add(new StiImage(new RectangleD(2, 0, 2, 2)) { DataColumn = "Items.Photo" });
            page.Components.Add(dataBand);

            report.Render();

            var rows = report.RenderedPages[0].Components.Cast<StiContainer>().ToList();
            Assert.Equal(new[] { true, false }, rows.Select(r => ((StiCheckBox)r.Components[0]).IsChecked()));
            Assert.Equal(Color.Red.ToArgb(), ((Bitmap)((StiImage)rows[0].Components[1]).TakeGdiImageToDraw()).GetPixel(0, 0).ToArgb());
            Assert.Null(((StiImage)rows[1].Components[1]).TakeGdiImageToDraw());

            // Painted, the first row shows the check mark, the second none.
            var unit = page.Unit;
            using (var bitmap = new Bitmap((int)unit.ConvertToHInches(page.Width) + 1, (int)unit.ConvertToHInches(page.Height) + 1))
            {
                using (var g = Graphics.FromImage(bitmap))
                    report.RenderedPages[0].Paint(new Stimulsoft.Report.Events.StiPaintEventArgs(g, RectangleD.Empty));

                int Dark(double top) => Enumerable.Range(0, (int)unit.ConvertToHInches(2)).Sum(y => Enumerable.Range(0, (int)unit.ConvertToHInches(2))
                    .Count(x => bitmap.GetPixel((int)unit.ConvertToHInches(page.Margins.Left) + x, (int)unit.ConvertToHInches(page.Margins.Top + top) + y).GetBrightness() < 0.5f));
                Assert.True(Dark(0) > 50);
                Assert.Equal(0, Dark(2));
            }
        }
        public class Shop
        {
            public List<Item> Items { get; } = new List<Item> { new Item { Name = "Pen" }, new Item { Name = "Ink" } };
        }

        public class Item
        {
            public string Name { get; set; }

            public decimal Price { get; set; }
        }

        /// <summary>
        /// A data band over a child business object prints a row for each item of its parent's property, and the
        /// texts read the child's columns by the business objects' path.
        /// </summary>
        [Fact]
        public void ADataBandOverAChildBusinessObjectPrintsItsItems()
        {
            var report = new StiReport();
            report.RegBusinessObject("Shop", new Shop());
            var items = new Stimulsoft.Report.Dictionary.StiBusinessObject("", "Items", "Items", null);
            items.Columns.Add(new Stimulsoft.Report.Dictionary.StiDataColumn("Name", typeof(string)));
            report.Dictionary.BusinessObjects["Shop"].BusinessObjects.Add(items);

            var band = new StiDataBand(new RectangleD(0, 0, 5, 1)) { BusinessObjectGuid = items.Guid };
            band.Components.Add(Text("{Shop.Items.Name}"));
            report.Pages[0].Components.Add(band);
            report.Render(false);

            Assert.Equal(new[] { "Pen", "Ink" }, Texts(report.RenderedPages[0]));
        }

        /// <summary>
        /// Compiled (as the designer's preview renders it), a data band over a registered business object prints its
        /// items in the band's sort order: the compiled report takes the business object with the data store.
        /// </summary>
        [Fact]
        public void ACompiledDataBandOverARegisteredBusinessObjectPrintsItsItemsSorted()
        {
            var report = new StiReport();
            report.Dictionary.RegBusinessObject("Cat", "Items", "Items", new List<Item> { new Item { Name = "pear", Price = 7 }, new Item { Name = "kiwi", Price = 40 }, new Item { Name = "plum", Price = 3 } });
            report.Dictionary.Synchronize();

            var band = new StiDataBand(new RectangleD(0, 0, 5, 1)) { BusinessObjectGuid = report.Dictionary.BusinessObjects["Items"].Guid, Sort = new[] { "DESC", "Price" } };
            band.Components.Add(Text("{Items.Name}"));
            report.Pages[0].Components.Add(band);
            report.Compile();
            report.Render(false);

            Assert.Equal(new[] { "kiwi", "pear", "plum" }, Texts(report.RenderedPages[0]));
        }
    }
}
