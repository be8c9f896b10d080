using System.Drawing;
using Stimulsoft.Base.Drawing;
using Xunit;

namespace Stimulsoft.Base.Tests
{
    public class RoundedPainterTests
    {
        [Fact]
        public void RoundedBackgroundLeavesTheCornersOfTheRoundedSidesEmpty()
        {
            using (var bitmap = new Bitmap(40, 40))
            using (var g = Graphics.FromImage(bitmap))
            {
                // Only the top-left corner is rounded.
                var radius = new StiCornerRadius(10, 0, 0, 0);
                StiRoundedBackgroundGdiPainter.PaintBackground(g, new RectangleF(0, 0, 40, 40), null, radius, new StiSolidBrush(Color.Red));

                Assert.Equal(0, bitmap.GetPixel(0, 0).A);
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(20, 20).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(39, 0).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(0, 39).ToArgb());
            }
        }

        [Fact]
        public void CircleIsFilledAndOutlinedInsideTheRectangle()
        {
            using (var bitmap = new Bitmap(60, 40))
            using (var g = Graphics.FromImage(bitmap))
            {
                var rect = new RectangleF(0, 0, 60, 40);
                var border = new StiSimpleBorder(StiBorderSides.All, Color.Blue, 2, StiPenStyle.Solid);

                StiRoundedBackgroundGdiPainter.PaintBackground(g, rect, border, null, Color.Yellow, StiButtonShapeType.Circle);
                StiRoundedBorderGdiPainter.PaintBorder(g, rect, border, null, StiButtonShapeType.Circle, 1f, false, false);

                // The circle of diameter 40 stands in the middle: the sides stay empty.
                Assert.Equal(0, bitmap.GetPixel(5, 20).A);
                Assert.Equal(Color.Yellow.ToArgb(), bitmap.GetPixel(30, 20).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(30, 0).ToArgb());

                var text = StiRoundedBorderGdiPainter.FitRectangleInCircle(rect);
                Assert.True(text.Width < 40 && text.Width > 25);
                Assert.Equal(30f, text.X + text.Width / 2, 3);
            }
        }

        [Fact]
        public void DisabledBackgroundIsGrey()
        {
            using (var bitmap = new Bitmap(10, 10))
            using (var g = Graphics.FromImage(bitmap))
            {
                StiRoundedBackgroundGdiPainter.PaintBackground(g, new RectangleF(0, 0, 10, 10), null, null, Color.Red, StiButtonShapeType.Rectangle, false);

                var pixel = bitmap.GetPixel(5, 5);
                Assert.Equal(pixel.R, pixel.G);
                Assert.Equal(pixel.G, pixel.B);
            }
        }
    }

    public class CheckPainterTests
    {
        [Fact]
        public void EnabledCheckStatesAreDrawnAsTheirStates()
        {
            Assert.Equal(Paint(StiCheckState.Checked), Paint(StiCheckState.CheckedEnable));
            Assert.Equal(Paint(StiCheckState.Unchecked), Paint(StiCheckState.UncheckedEnable));
            Assert.Equal(Paint(StiCheckState.Indeterminate), Paint(StiCheckState.IndefiniteEnable));
            Assert.NotEqual(Paint(StiCheckState.UncheckedEnable), Paint(StiCheckState.CheckedEnable));
        }

        private static int Paint(StiCheckState state)
        {
            using (var bitmap = new Bitmap(20, 20))
            using (var g = Graphics.FromImage(bitmap))
            {
                StiCheckPainter.PaintCheckBox(g, new Rectangle(0, 0, 20, 20), state, Color.Black);

                var dark = 0;
                for (var x = 0; x < 20; x++)
                    for (var y = 0; y < 20; y++)
                        if (bitmap.GetPixel(x, y).A > 128) dark++;

                return dark;
            }
        }
    }
}
