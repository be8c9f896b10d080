using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Viewer;
using Xunit;
using static Stimulsoft.Report.Win.Tests.ViewerTests;

namespace Stimulsoft.Report.Win.Tests
{
    /// <summary>
    /// A click on a component of the viewer's pages: hyperlinks, drill-down, interactive sorting and collapsing.
    /// </summary>
    public class ViewerClickTests
    {
        /// <summary>
        /// Sales of fruits by region: a header sortable by fruit, a data band whose fruit is bookmarked and opens the
        /// page of its row ("Details"), grouped by region (the group collapses); on a second page a hyperlink to the
        /// bookmark Cherry and one to a web address. The details page renders only by drill-down.
        /// </summary>
        private static StiReport SalesReport()
        {
            var sales = new DataTable("Sales");
            sales.Columns.Add("Region", typeof(string));
            sales.Columns.Add("Fruit", typeof(string));
            sales.Rows.Add("North", "Banana");
            sales.Rows.Add("North", "Cherry");
            sales.Rows.Add("South", "Apple");

            var report = new StiReport();
            report.RegData("Sales", sales);
            report.Dictionary.Synchronize();

            var header = new StiHeaderBand(new RectangleD(0, 0, 19, 1)) { Name = "HeaderBand1" };
            header.Components.Add(new StiText(new RectangleD(0, 0, 5, 1), "Fruit") { Name = "HeaderFruit" });
            header.Components[0].Interaction.SortingColumn = "DataBand1.Fruit";
            var group = new StiGroupHeaderBand(new RectangleD(0, 1, 19, 1)) { Name = "GroupHeaderBand1", Condition = new StiGroupConditionExpression("{Sales.Region}") };
            ((StiBandInteraction)group.Interaction).CollapsingEnabled = true;
            group.Components.Add(new StiText(new RectangleD(0, 0, 5, 1), "Region {Sales.Region}") { Name = "TextRegion" });
            var band = new StiDataBand(new RectangleD(0, 2, 19, 1)) { Name = "DataBand1", DataSourceName = "Sales" };
            band.Components.Add(new StiText(new RectangleD(0, 0, 5, 1), "{Sales.Fruit}") { Name = "TextFruit", Bookmark = new StiBookmarkExpression("{Sales.Fruit}") });
            var details = new StiText(new RectangleD(6, 0, 5, 1), "Details") { Name = "TextDetails" };
            details.Interaction.DrillDownEnabled = true;
            details.Interaction.DrillDownParameter1 = new StiDrillDownParameter("Fruit") { Expression = new StiExpression("{Sales.Fruit}") };
            band.Components.Add(details);
            report.Pages[0].Components.AddRange(new StiComponent[] { header, group, band });

            var links = new StiPage(report) { Name = "Links" };
            report.Pages.Add(links);
            links.Components.Add(new StiText(new RectangleD(1, 1, 5, 1), "Go to Cherry") { Hyperlink = new StiHyperlinkExpression("#Cherry") });
            links.Components.Add(new StiText(new RectangleD(1, 3, 5, 1), "Web") { Hyperlink = new StiHyperlinkExpression("https://example.com/sales") });

            var detailsPage = new StiPage(report) { Name = "DetailsPage", Enabled = false };
            report.Pages.Add(detailsPage);
            detailsPage.Components.Add(new StiText(new RectangleD(1, 1, 8, 1), "Details of {Fruit}"));
            details.Interaction.DrillDownPage = detailsPage;

            report.Render(false);
            return report;
        }

        /// <summary>
        /// Scrolls the viewer to the rendered text and clicks on it with the left button as the view raises it (or moves
        /// the mouse over it).
        /// </summary>
        private static void Click(StiViewerControl viewer, string text, string handler = "OnClick", MouseButtons button = MouseButtons.Left)
        {
            var comp = viewer.CurrentReport.RenderedPages.Cast<StiPage>().SelectMany(p => p.GetComponents().OfType<StiText>()).First(t => t.Text.Value == text);
            viewer.ScrollToComponent(comp);
            var rect = (Rectangle)typeof(StiViewerControl).GetMethod("GetComponentRect", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(viewer, new object[] { comp });
            typeof(Control).GetMethod(handler, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(viewer.View, new object[] { new MouseEventArgs(button, 1, rect.X + 2, rect.Y + 2, 0) });
        }

        private static string[] Texts(StiViewerControl viewer)
        {
            return viewer.CurrentReport.RenderedPages[0].GetComponents().OfType<StiText>().Select(t => t.Text.Value).ToArray();
        }

        [Fact]
        public void HyperlinkToABookmarkGoesToItsPage()
        {
            using (var form = ShowForm(SalesReport()))
            {
                var viewer = form.ViewerControl;
                viewer.CurrentPrintPage = 1;
                Click(viewer, "Go to Cherry", "OnMouseMove", MouseButtons.None);
                Assert.Same(Cursors.Hand, viewer.View.Cursor);

                Click(viewer, "Go to Cherry");
                Assert.Equal(0, viewer.CurrentPrintPage);
            }
        }

        [Fact]
        public void WebHyperlinkGoesToTheGlobalHyperlinkClickEvent()
        {
            string clicked = null;
            System.EventHandler<StiHyperlinkClickEventArgs> handler = (sender, e) =>
            {
                clicked = e.Hyperlink;
                e.Handled = true;
            };
            StiOptions.Engine.GlobalEvents.HyperlinkClick += handler;
            try
            {
                using (var form = ShowForm(SalesReport()))
                    Click(form.ViewerControl, "Web");
            }
            finally
            {
                StiOptions.Engine.GlobalEvents.HyperlinkClick -= handler;
            }
            Assert.Equal("https://example.com/sales", clicked);
        }

        [Fact]
        public void DrillDownOpensThePageOfTheRowInANewTab()
        {
            var report = SalesReport();
            using (var form = ShowForm(report))
            {
                var viewer = form.ViewerControl;
                var tabs = Field<TabStrip>(viewer, "tabStripReports");
                Click(viewer, "Details");
                Assert.Equal(2, tabs.Tabs.Count);
                Assert.Equal(1, tabs.SelectedTabIndex);
                Assert.Equal(new[] { "Details of Banana" }, Texts(viewer));

                tabs.SelectedTab = tabs.Tabs[0];
                Assert.Same(report, viewer.CurrentReport);
            }
        }

        [Fact]
        public void SortableHeaderRendersTheBandSortedAndCollapsingGroupCollapses()
        {
            // The report's dialog (its load event hides it) is shown as the report renders, not again as a click renders it.
            var report = SalesReport();
            var dialog = new Dialogs.StiForm(report);
            var shown = 0;
            dialog.LoadForm += (sender, e) => { shown++; dialog.Visible = false; };
            report.Pages.Add(dialog);
            report.Render(false);
            dialog.Visible = true;
            using (var form = ShowForm(report))
            {
                var viewer = form.ViewerControl;
                Click(viewer, "Fruit");
                Click(viewer, "Fruit");
                Assert.Equal(new[] { "Fruit", "Region North", "Cherry", "Details", "Banana", "Details", "Region South", "Apple", "Details" }, Texts(viewer));
                Assert.Equal(1, shown);

                Click(viewer, "Region North");
                Assert.Equal(new[] { "Fruit", "Region North", "Region South", "Apple", "Details" }, Texts(viewer));
                Click(viewer, "Region North");
                Assert.Contains("Cherry", Texts(viewer));
            }
        }
    }
}
