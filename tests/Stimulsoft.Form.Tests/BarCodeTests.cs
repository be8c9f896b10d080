using System.Drawing;
using System.IO;
using Stimulsoft.Form.Items.Elements;
using Xunit;

namespace Stimulsoft.Form.Tests
{
    public class BarCodeTests
    {
        private static string Decode(byte[] png)
        {
            using (var stream = new MemoryStream(png))
            using (var bitmap = new Bitmap(stream))
                return new ZXing.BarcodeReader { AutoRotate = false, Options = { TryHarder = true } }.Decode(bitmap)?.Text;
        }

        [Fact]
        public void QrCodeOfTheElementIsDrawnByTheForm()
        {
            var element = new StiBarCodeElement { CodeString = "STI-FORM-7", Width = 150, Height = 150 };

            Assert.Equal("STI-FORM-7", Decode(element.GetResizedBarcodeImageByteArray()));
        }

        [Fact]
        public void LinearCodeOfTheElementIsDrawnByTheEngine()
        {
            var element = new StiBarCodeElement { BarcodeType = StiBarcodeType.Code128Auto, CodeString = "STI-FORM-7", Width = 300, Height = 100 };

            Assert.Equal("STI-FORM-7", Decode(element.GetResizedBarcodeImageByteArray()));
        }
    }
}
