using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Gauge.Helpers;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    public class GaugePanelTests
    {
        /// <summary>
        /// The preview of the gauge editor (StiGaugePanel) draws its gauge through the engine's gauge painter.
        /// </summary>
        [Fact]
        public void TheGaugeEditorsPreviewDrawsTheGauge()
        {
            var gauge = new StiGauge(new RectangleD(0, 0, 10, 10)) { Name = "Gauge1" };
            StiGaugeV2InitHelper.Init(gauge, StiGaugeType.FullCircular);

            var type = typeof(Stimulsoft.Report.Chart.Design.StiAreaEditor).Assembly.GetType("Stimulsoft.Gauge.Design.StiGaugePanel", true);
            using (var panel = (Panel)Activator.CreateInstance(type, true))
            using (var bitmap = new Bitmap(220, 220))
            {
                panel.BackColor = Color.White;
                panel.Size = bitmap.Size;
                type.GetField("Gauge", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(panel, gauge);

                panel.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));

                var drawn = 0;
                for (var x = 0; x < bitmap.Width; x += 2)
                    for (var y = 0; y < bitmap.Height; y += 2)
                        if (bitmap.GetPixel(x, y).ToArgb() != Color.White.ToArgb()) drawn++;

                Assert.True(drawn > 100, $"{drawn} points of the preview are drawn");
            }
        }
    }
}
