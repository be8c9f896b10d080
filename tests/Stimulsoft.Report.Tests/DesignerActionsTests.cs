using System.Drawing;
using System.IO;
using System.Linq;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Xunit;

namespace Stimulsoft.Report.Tests
{
    /// <summary>
    /// The engine rules that the V2 designer's commands rest on: delete, the font buttons and page duplicate.
    /// </summary>
    public class DesignerActionsTests
    {
        [Fact]
        public void DeleteRemovesACrossLineThatLostAPointAndThePointsWithoutALine()
        {
            var report = new StiReport();
            var page = report.Pages[0];
            var band = new StiDataBand(new RectangleD(0, 0, 5, 1)) { Name = "DataBand1" };
            page.Components.Add(band);

            var line = new StiVerticalLinePrimitive(new RectangleD(1, 0, 0, 1)) { Name = "Line" };
            line.NewGuid();
            page.Components.Add(line);
            var start = new StiStartPointPrimitive { Name = "Start", ReferenceToGuid = line.Guid };
            var end = new StiEndPointPrimitive { Name = "End", ReferenceToGuid = line.Guid };
            band.Components.Add(start);
            band.Components.Add(end);

            StiCrossLinePrimitiveHelper.RemoveIncorrectLinesFromContainer(page.Components);
            Assert.Equal(4, page.GetComponents().Count);

            // The end point is deleted: the line goes, and with it the start point left alone.
            band.Components.Remove(end);
            StiCrossLinePrimitiveHelper.RemoveIncorrectLinesFromContainer(page.Components);
            Assert.Equal(new[] { "DataBand1" }, page.GetComponents().Cast<StiComponent>().Select(c => c.Name).ToArray());
        }

        [Fact]
        public void FontButtonChangesOnlyTheAskedPartOfEachSelectedFont()
        {
            var report = new StiReport();
            var page = report.Pages[0];
            var text = new StiText(new RectangleD(0, 0, 1, 1)) { Font = new Font("Arial", 12, FontStyle.Italic) };
            page.Components.Add(text);
            text.Select();

            page.SetFont(new Font("Arial", 8, FontStyle.Bold), false, false, true, false, false, false);
            Assert.Equal(12, text.Font.Size);
            Assert.Equal(FontStyle.Bold | FontStyle.Italic, text.Font.Style);

            page.SetFont(new Font("Arial", 8, FontStyle.Regular), false, true, true, false, false, false);
            Assert.Equal(8, text.Font.Size);
            Assert.Equal(FontStyle.Italic, text.Font.Style);
        }

        [Fact]
        public void PageSavedToAStreamLoadsIntoAnotherPageWithItsComponents()
        {
            var report = new StiReport();
            var page = report.Pages[0];
            page.Components.Add(new StiText(new RectangleD(1, 2, 3, 4)) { Name = "Text1", Text = "Hello" });

            var copy = new StiPage { Report = report };
            using (var stream = new MemoryStream())
            {
                page.Save(stream);
                stream.Seek(0, SeekOrigin.Begin);
                copy.Load(stream);
            }

            var text = Assert.IsType<StiText>(copy.Components[0]);
            Assert.Equal("Hello", text.Text.Value);
            Assert.Equal(new RectangleD(1, 2, 3, 4), text.ClientRectangle);
        }
    }
}
