using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.ShapeTypes;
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

        private static int Count(Bitmap bmp, Rectangle rect, Func<Color, bool> match)
        {
            int count = 0;
            for (int y = rect.Top; y < rect.Bottom; y++)
                for (int x = rect.Left; x < rect.Right; x++)
                    if (match(bmp.GetPixel(x, y))) count++;
            return count;
        }

        private static bool Near(Color c, Color expected)
        {
            return c.A > 200 && Math.Abs(c.R - expected.R) < 60 && Math.Abs(c.G - expected.G) < 60 && Math.Abs(c.B - expected.B) < 60;
        }

        /// <summary>
        /// A report in hundredths of an inch (a pixel at zoom 1) with the components on its page,
        /// painted the viewer's way; point (x, y) of the page area inside the margins is pixel
        /// (x + Left, y + Top) of the bitmap.
        /// </summary>
        private static Bitmap PaintPage(out Point origin, params StiComponent[] components)
        {
            var report = new StiReport();
            report.ReportUnit = StiReportUnitType.HundredthsOfInch;
            var page = report.Pages[0];
            page.Zoom = 1;
            foreach (var component in components)
                page.Components.Add(component);

            origin = new Point((int)page.Margins.Left, (int)page.Margins.Top);
            var bmp = new Bitmap((int)page.Width + 1, (int)page.Height + 1);
            using (var g = Graphics.FromImage(bmp))
                page.Paint(new StiPaintEventArgs(g, RectangleD.Empty));
            return bmp;
        }

        private static Rectangle Spot(Point origin, int x, int y, int radius = 1)
        {
            return new Rectangle(origin.X + x - radius, origin.Y + y - radius, radius * 2 + 1, radius * 2 + 1);
        }

        [Fact]
        public void PrimitivesPaintTheirLinesCapsAndSides()
        {
            var hline = new StiHorizontalLinePrimitive(new RectangleD(20, 20, 200, 0)) { Color = Color.Red, Size = 2 };
            hline.EndCap = new StiCap(10, StiCapStyle.Arrow, 10, true, Color.Red);
            var vline = new StiVerticalLinePrimitive(new RectangleD(20, 60, 0, 100)) { Color = Color.Blue, Size = 2 };
            var rect = new StiRectanglePrimitive(new RectangleD(60, 60, 100, 80)) { Color = Color.Lime, Size = 2, LeftSide = false };
            var rounded = new StiRoundedRectanglePrimitive(new RectangleD(200, 60, 100, 80)) { Color = Color.Magenta, Size = 2, Round = 0.3f };

            Point o;
            using (var bmp = PaintPage(out o, hline, vline, rect, rounded))
            {
                Func<Color, bool> red = c => Near(c, Color.Red);
                Assert.True(Count(bmp, Spot(o, 120, 20), red) > 0, "horizontal line");
                Assert.Equal(0, Count(bmp, Spot(o, 120, 24), red));
                // The arrow at the end is wider than the line.
                Assert.True(Count(bmp, Spot(o, 213, 23), red) > 0, "end cap");
                Assert.Equal(0, Count(bmp, Spot(o, 20, 24, 0), red));

                Assert.True(Count(bmp, Spot(o, 20, 110), c => Near(c, Color.Blue)) > 0, "vertical line");

                Func<Color, bool> lime = c => Near(c, Color.Lime);
                Assert.True(Count(bmp, Spot(o, 110, 60), lime) > 0, "rectangle top");
                Assert.True(Count(bmp, Spot(o, 160, 100), lime) > 0, "rectangle right");
                Assert.True(Count(bmp, Spot(o, 110, 140), lime) > 0, "rectangle bottom");
                Assert.Equal(0, Count(bmp, Spot(o, 60, 100), lime));

                Func<Color, bool> magenta = c => Near(c, Color.Magenta);
                Assert.True(Count(bmp, Spot(o, 250, 60), magenta) > 0, "rounded top");
                Assert.True(Count(bmp, Spot(o, 200, 100), magenta) > 0, "rounded left");
                // The radius is 0.3 of the shorter side (24): the corner point itself stays clear.
                Assert.Equal(0, Count(bmp, Spot(o, 201, 61), magenta));
            }
        }

        [Fact]
        public void ShapeAndCheckBoxPaintTheirFigureAndMark()
        {
            var oval = new StiShape(new RectangleD(20, 20, 120, 80))
            {
                ShapeType = new StiOvalShapeType(),
                Brush = new StiSolidBrush(Color.Yellow),
                BorderColor = Color.Blue
            };
            var checkedBox = new StiCheckBox(new RectangleD(200, 20, 60, 60))
            {
                CheckedValue = "true",
                Brush = new StiSolidBrush(Color.White),
                Border = new StiBorder(StiBorderSides.All, Color.Blue, 2, StiPenStyle.Solid)
            };
            var uncheckedBox = new StiCheckBox(new RectangleD(300, 20, 60, 60)) { CheckedValue = false };

            Point o;
            using (var bmp = PaintPage(out o, oval, checkedBox, uncheckedBox))
            {
                Assert.True(Near(bmp.GetPixel(o.X + 80, o.Y + 60), Color.Yellow), "shape brush");
                Assert.True(Count(bmp, Spot(o, 20, 60), c => Near(c, Color.Blue)) > 0, "shape outline");
                // The corner of the rectangle lies outside the oval.
                Assert.Equal(0, Count(bmp, Spot(o, 24, 24), c => Near(c, Color.Yellow)));

                Assert.True(Count(bmp, Rectangle.Inflate(Spot(o, 230, 50), 20, 20), IsDark) > 100, "check mark");
                Assert.True(Count(bmp, Spot(o, 230, 20), c => Near(c, Color.Blue)) > 0, "check box border");
                // The false state shows no mark by default.
                Assert.Equal(0, Count(bmp, Rectangle.Inflate(Spot(o, 330, 50), 25, 25), IsDark));
            }
        }

        [Fact]
        public void TextPaintsGradientBrushAdvancedBorderAndAngle()
        {
            var border = new StiAdvancedBorder();
            border.TopSide = new StiBorderSide(Color.Lime, 3, StiPenStyle.Solid);
            border.BottomSide = new StiBorderSide(Color.Blue, 3, StiPenStyle.Solid);

            var filled = new StiText(new RectangleD(20, 20, 200, 60), string.Empty)
            {
                Brush = new StiGradientBrush(Color.Red, Color.Blue, 0),
                Border = border
            };
            var turned = new StiText(new RectangleD(300, 20, 30, 200), "MMMMMMMM")
            {
                Font = new Font("Arial", 14),
                HorAlignment = StiTextHorAlignment.Center,
                VertAlignment = StiVertAlignment.Center,
                TextOptions = new StiTextOptions { Angle = 90 }
            };
            var hatched = new StiText(new RectangleD(20, 120, 100, 60), string.Empty)
            {
                Brush = new StiHatchBrush(HatchStyle.Cross, Color.Black, Color.White)
            };

            Point o;
            using (var bmp = PaintPage(out o, filled, turned, hatched))
            {
                var left = bmp.GetPixel(o.X + 25, o.Y + 50);
                var right = bmp.GetPixel(o.X + 215, o.Y + 50);
                Assert.True(left.R > 200 && left.B < 60, "gradient start");
                Assert.True(right.B > 200 && right.R < 60, "gradient end");

                Assert.True(Count(bmp, Spot(o, 120, 20), c => Near(c, Color.Lime)) > 0, "top side");
                Assert.True(Count(bmp, Spot(o, 120, 80), c => Near(c, Color.Blue) && c.R < 30) > 0, "bottom side");
                Assert.Equal(0, Count(bmp, Spot(o, 20, 50, 0), c => Near(c, Color.Lime) || Near(c, Color.Blue)));

                // Turned by 90 degrees the line of text runs down the tall box, far from its middle.
                Assert.True(Count(bmp, new Rectangle(o.X + 300, o.Y + 50, 30, 30), IsDark) > 20, "turned text");

                int dark = Count(bmp, new Rectangle(o.X + 22, o.Y + 122, 96, 56), IsDark);
                Assert.True(dark > 100 && dark < 96 * 56 / 2, "hatch brush");
            }
        }

        [Fact]
        public void TextWithHtmlTagsPaintsItsFontColorsNotTheTags()
        {
            const string html = "<b>Bold</b> <font color=\"red\">red</font>";
            var text = new StiText(new RectangleD(20, 20, 300, 60), html)
            {
                Font = new Font("Arial", 24),
                TextBrush = new StiSolidBrush(Color.Black),
                AllowHtmlTags = true
            };

            Point o;
            using (var bmp = PaintPage(out o, text))
            {
                var box = new Rectangle(o.X + 20, o.Y + 20, 300, 60);
                Assert.True(Count(bmp, box, c => Near(c, Color.Red) && c.G < 60) > 20, "red run");
                // Left of the red word stands the black bold one; right of it nothing: the tags are not drawn.
                Assert.True(Count(bmp, new Rectangle(box.X, box.Y, 60, 60), IsDark) > 50, "bold run");
                Assert.Equal(0, Count(bmp, new Rectangle(box.X + 160, box.Y, 140, 60), IsDark));
            }

            Assert.Equal("Bold red", StiTextRenderer.GetPlainTextFromHtmlTags(html));
        }

        [Fact]
        public void RichTextPaintsItsRtfRunsAndBorder()
        {
            const string rtf = @"{\rtf1\ansi{\fonttbl{\f0 Arial;}}{\colortbl;\red255\green0\blue0;}\f0\fs48 Plain {\b\cf1 Red}\par}";
            var richText = new StiRichText(new RectangleD(20, 20, 300, 60), rtf)
            {
                Border = new StiBorder(StiBorderSides.All, Color.Blue, 2, StiPenStyle.Solid)
            };

            Point o;
            using (var bmp = PaintPage(out o, richText))
            {
                // "Plain" stands at the left in the default black, the bold red word after it.
                Func<Color, bool> red = c => Near(c, Color.Red) && c.G < 60 && c.B < 60;
                Assert.True(Count(bmp, new Rectangle(o.X + 22, o.Y + 22, 50, 50), IsDark) > 50, "plain run");
                Assert.Equal(0, Count(bmp, new Rectangle(o.X + 22, o.Y + 22, 50, 50), red));
                Assert.True(Count(bmp, new Rectangle(o.X + 90, o.Y + 22, 100, 50), red) > 50, "red run");
                Assert.True(Count(bmp, Spot(o, 170, 20), c => Near(c, Color.Blue)) > 0, "border");
            }
        }

        /// <summary>
        /// The data bar of a conditions window's preview: a value of 75 between 0 and 100 fills three quarters of the
        /// rectangle in the positive color (solid brush) and leaves the rest unpainted.
        /// </summary>
        [Fact]
        public void DataBarIndicatorFillsItsShareOfTheRectangle()
        {
            var text = new StiText { Indicator = new StiDataBarIndicator { BrushType = Stimulsoft.Report.Components.StiBrushType.Solid, Value = 75, Maximum = 100 } };
            using (var bmp = new Bitmap(100, 10))
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                new Stimulsoft.Report.Painters.StiDataBarGdiIndicatorTypePainter().Paint(g, text, new RectangleD(0, 0, 100, 10));

                Assert.Equal(Color.Green.ToArgb(), bmp.GetPixel(50, 5).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(90, 5).ToArgb());
            }
        }
    }
}
