using System.Drawing;
using Stimulsoft.Base.Drawing;
using Xunit;

namespace Stimulsoft.Base.Tests
{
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
