using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using Xunit;

namespace Stimulsoft.Report.Tests
{
    public class PaintTests
    {
        private static bool IsDark(Color c)
        {
            return c.A > 128 && c.GetBrightness() < 0.5f;
        }

        private static int CountDark(Bitmap bmp, Rectangle rect)
        {
            int count = 0;
            for (int y = rect.Top; y < rect.Bottom; y++)
                for (int x = rect.Left; x < rect.Right; x++)
                    if (IsDark(bmp.GetPixel(x, y))) count++;
            return count;
        }

        [Fact]
        public void PageWithTextPaintsTextAndBorderOntoBitmap()
        {
            var report = new StiReport();
            var page = report.Pages[0];
            page.Zoom = 1;

            // In the page unit, relative to the area inside the margins.
            var textRect = new RectangleD(2, 2, 12, 4);
            var text = new StiText(textRect, "Hello")
            {
                Name = "TextHello",
                Font = new Font("Arial", 40, FontStyle.Bold),
                TextBrush = new StiSolidBrush(Color.Black),
                Border = new StiBorder(StiBorderSides.All, Color.Black, 2, StiPenStyle.Solid)
            };
            page.Components.Add(text);

            var unit = page.Unit;
            int width = (int)unit.ConvertToHInches(page.Width) + 1;
            int height = (int)unit.ConvertToHInches(page.Height) + 1;
            int marginLeft = (int)unit.ConvertToHInches(page.Margins.Left);
            int marginTop = (int)unit.ConvertToHInches(page.Margins.Top);
            Assert.True(marginLeft > 10 && marginTop > 10);

            using (var bmp = new Bitmap(width, height))
            {
                using (var g = Graphics.FromImage(bmp))
                {
                    // The viewer's way: page.Paint with the page's own Gdi painter behind it.
                    page.Paint(new StiPaintEventArgs(g, RectangleD.Empty));
                }

                // Where the text box stands in pixels (zoom 1: a pixel is a hundredth of an inch).
                int left = marginLeft + (int)unit.ConvertToHInches(textRect.Left);
                int top = marginTop + (int)unit.ConvertToHInches(textRect.Top);
                int right = marginLeft + (int)unit.ConvertToHInches(textRect.Right);
                int bottom = marginTop + (int)unit.ConvertToHInches(textRect.Bottom);

                // The text inside the box (kept clear of the border lines) is drawn in black.
                var inside = Rectangle.FromLTRB(left + 6, top + 6, right - 6, bottom - 6);
                Assert.True(CountDark(bmp, inside) > 300, "the text is not drawn");

                // The border: the middle of each side is dark.
                int midX = (left + right) / 2;
                int midY = (top + bottom) / 2;
                Assert.True(CountDark(bmp, Rectangle.FromLTRB(midX - 2, top - 3, midX + 3, top + 4)) > 0, "top border missing");
                Assert.True(CountDark(bmp, Rectangle.FromLTRB(midX - 2, bottom - 3, midX + 3, bottom + 4)) > 0, "bottom border missing");
                Assert.True(CountDark(bmp, Rectangle.FromLTRB(left - 3, midY - 2, left + 4, midY + 3)) > 0, "left border missing");
                Assert.True(CountDark(bmp, Rectangle.FromLTRB(right - 3, midY - 2, right + 4, midY + 3)) > 0, "right border missing");

                // The page margins and the empty page area are not dark, and the page is painted white.
                Assert.Equal(0, CountDark(bmp, new Rectangle(0, 0, width, marginTop - 2)));
                Assert.Equal(0, CountDark(bmp, new Rectangle(0, 0, marginLeft - 2, height)));
                Assert.Equal(0, CountDark(bmp, Rectangle.FromLTRB(right + 10, top, width, bottom)));
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(marginLeft / 2, marginTop / 2).ToArgb());
            }
        }
    }
}
