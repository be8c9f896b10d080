using System.IO;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    /// <summary>
    /// The designer window's jobs through the designer control as the starts create it.
    /// </summary>
    public class DesignerControlTests
    {
        private static StiDesignerControl Show(Form form, StiReport report)
        {
            var designer = new StiDesignerControl(report) { Dock = DockStyle.Fill };
            form.Controls.Add(designer);
            form.Show();
            Application.DoEvents();
            return designer;
        }

        [Fact]
        public void ANewReportShowsItsPage()
        {
            using (var form = new Form { Width = 1200, Height = 900 })
            {
                var report = new StiReport();
                var designer = Show(form, report);

                Assert.Same(report, designer.Report);
                Assert.Same(report.Pages[0], designer.Report.GetCurrentPage());
                Assert.NotNull(designer.CurrentPageView);
            }
        }

        [Fact]
        public void ATextDroppedFromTheToolboxIsInThePageAndUndoRemovesIt()
        {
            using (var form = new Form { Width = 1200, Height = 900 })
            {
                var designer = Show(form, new StiReport());

                designer.PageView.DraggingComponent = new StiText(new RectangleD(0, 0, 2, 0.5));
                Assert.True(StiDesignerDragDrop.Drop(designer));
                var text = designer.Report.GetCurrentPage().Components.OfType<StiText>().Single();
                Assert.False(string.IsNullOrEmpty(text.Name));

                StiActions.Clipboard.InvokeUndo(designer);
                Assert.Empty(designer.Report.GetCurrentPage().Components.OfType<StiText>());
            }
        }

        [Fact]
        public void AReportSavedAndOpenedAgainKeepsItsComponents()
        {
            var path = Path.Combine(Path.GetTempPath(), "DesignerControlTests.mrt");
            var report = new StiReport();
            report.Pages[0].Components.Add(new StiText(new RectangleD(1, 1, 3, 0.5)) { Name = "Title", Text = "Sales" });

            using (var form = new Form { Width = 1200, Height = 900 })
            {
                var designer = Show(form, report);
                designer.ReportFileName = path;
                designer.ReportNeverSaved = false;
                Assert.True(StiActions.MainMenu.InvokeReportSave(designer));

                StiActions.MainMenu.InvokeReportNewBlank(designer);
                Assert.Empty(designer.Report.GetCurrentPage().Components.OfType<StiText>());

                var opening = StiActions.MainMenu.InvokeReportOpenAsync(designer, path);
                while (!opening.IsCompleted) Application.DoEvents();
                Assert.True(opening.Result);

                var title = designer.Report.GetCurrentPage().Components.OfType<StiText>().Single();
                Assert.Equal("Title", title.Name);
                Assert.Equal("Sales", title.Text.Value);
            }
            File.Delete(path);
        }
    }
}
