using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.Image;
using Stimulsoft.Dashboard.Drawing.Atoms;
using Stimulsoft.Report;
using Xunit;

namespace Stimulsoft.Dashboard.Tests
{
    public class DashboardViewerElementsTests
    {
        /// <summary>
        /// The image element's atom (which the viewer's image control and the image export tool draw through) draws its
        /// image in proportion, centred in its place.
        /// </summary>
        [Fact]
        public void ImageElementIsDrawnInProportionAtItsAlignment()
        {
            byte[] png;
            using (var red = new Bitmap(20, 10))
            using (var stream = new System.IO.MemoryStream())
            {
                using (var g = Graphics.FromImage(red)) g.Clear(Color.Red);
                red.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                png = stream.ToArray();
            }
            var report = new StiReport();
            var dashboard = new StiDashboard { Name = "Dashboard1" };
            report.Pages.Add(dashboard);
            var image = new StiImageElement { Name = "Image1", Width = 200, Height = 200, Image = png };
            dashboard.Components.Add(image);

            using (var bitmap = new Bitmap(200, 200))
            {
                using (var g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.White);
                    StiElementAtom.PaintElement(g, new RectangleD(0, 0, 200, 200), image);
                }

                // A band 200 wide and 100 high across the middle: red at the centre, white at the top and bottom.
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(100, 100).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(100, 20).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(100, 180).ToArgb());
            }
        }
    }
}
