using System.Linq;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    public class ClipboardGroupTests
    {
        /// <summary>
        /// The designers' copy and paste (the Silverlight designer's StiActions.Clipboard among them): the selected
        /// component goes to the clipboard as the group's text; pasted back, it is a copy at the same place with the
        /// same text, a name not yet taken in the report, and the only selected component.
        /// </summary>
        [Fact]
        public void CopiedSelectionPastesBackAsASelectedCopyWithANewName()
        {
            var report = new StiReport();
            var page = report.Pages[0];
            var text1 = new StiText(new RectangleD(1, 1, 3, 1)) { Name = "Text1" };
            text1.Text.Value = "Hello";
            var text2 = new StiText(new RectangleD(1, 3, 3, 1)) { Name = "Text2" };
            page.Components.Add(text1);
            page.Components.Add(text2);
            text1.Select();

            var clipboard = StiGroup.GetGroupFromPage(page).ToString("StiReport Clipboard");
            StiGroup.CreateFromString(clipboard, "StiReport Clipboard").InsertIntoPage(page);

            Assert.Equal(3, page.Components.Count);
            var pasted = (StiText)page.Components[2];
            Assert.Equal("Hello", pasted.Text.Value);
            Assert.Equal(text1.ClientRectangle, pasted.ClientRectangle);
            Assert.DoesNotContain(pasted.Name, new[] { "Text1", "Text2" });
            Assert.Equal(new[] { pasted }, page.GetSelectedComponents().ToList());
        }

        /// <summary>
        /// A copied text pasted onto a dashboard is left out: a dashboard holds only its elements.
        /// </summary>
        [Fact]
        public void AGroupPastedOnADashboardLeavesOutWhatADashboardCannotHold()
        {
            var report = new StiReport();
            report.Pages[0].Components.Add(new StiText(new RectangleD(1, 1, 3, 1)) { Name = "Text1" });
            report.Pages[0].Components[0].Select();
            var group = StiGroup.GetGroupFromPage(report.Pages[0]);
            var dashboard = StiReport.CreateNewDashboard().Pages[0];

            StiInsertionComponents.InsertGroups(dashboard, group);

            Assert.Empty(dashboard.Components.Cast<StiComponent>());
        }

        /// <summary>
        /// Text that no copy made is refused (the Silverlight designer then pastes it as a new text component).
        /// </summary>
        [Fact]
        public void TextWithoutTheHeaderIsNoGroup()
        {
            Assert.Throws<System.FormatException>(() => StiGroup.CreateFromString("plain text", "StiReport Clipboard"));
        }
    }
}
