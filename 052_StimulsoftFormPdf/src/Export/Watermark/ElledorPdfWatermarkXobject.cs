using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Utils;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

namespace Stimulsoft.Form.Pdf.Export.Watermark
{
    class ElledorPdfWatermarkXobject : ElledorPdfObject
    {
        internal ElledorPdfWatermark Watermark { get; set; }

        /// <summary>
        /// Writes the DeviceGray alpha mask referenced by /SMask. Nothing is written when the image
        /// yields no mask, yet the content object still refers to this ID.
        /// </summary>
        internal List<byte> Save(ElledorPdfPage page)
        {
            var cultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US", false);

            var image = new Bitmap(new MemoryStream(Watermark.ImageByte));
            var imageAlphaDataConverted = ElledorPdfUtils.GetMaskInFullTrustFromBitMap(Watermark.ImageByte);

            var result = new List<byte>();
            if (imageAlphaDataConverted != null)
            {
                ElledorPdfUtils.AddStartObject(this.ID, result);
                ElledorPdfUtils.AddTextLine("<<", result);

                ElledorPdfUtils.AddTextLine("/Type /XObject", result);
                ElledorPdfUtils.AddTextLine("/BitsPerComponent 8", result);
                ElledorPdfUtils.AddTextLine("/ColorSpace /DeviceGray", result);
                ElledorPdfUtils.AddTextLine($"/Height {image.Height}", result);
                ElledorPdfUtils.AddTextLine($"/Interpolate true", result);
                // This line is written before StoreMemoryStream2 adds its own /Length.
                ElledorPdfUtils.AddTextLine($"/Length {imageAlphaDataConverted.Length}", result);
                ElledorPdfUtils.AddTextLine("/Subtype /Image", result);
                ElledorPdfUtils.AddTextLine($"/Width {image.Width}", result);

                // The alpha bytes are deflated only when the document is compressed, while
                // /Length1 always records the uncompressed size.
                if (page.Document.IsCompressed)
                {
                    var memoryStream = ElledorPdfUtils.MakePdfDeflateStream(imageAlphaDataConverted.ToList());
                    ElledorPdfUtils.StoreMemoryStream2(result, memoryStream.ToArray(), "/Length {0} /Filter [/FlateDecode] /Length1 " + imageAlphaDataConverted.ToArray().Length);
                }
                else
                {
                    ElledorPdfUtils.StoreMemoryStream2(result, imageAlphaDataConverted, "/Length {0} /Filter [/FlateDecode] /Length1 " + imageAlphaDataConverted.ToArray().Length);
                }

                // Ends the stream data with a line break before "endstream".
                ElledorPdfUtils.AddTextLine("", result);
                ElledorPdfUtils.AddTextLine("endstream", result);
                ElledorPdfUtils.AddEndObject(result);
            }

            System.Threading.Thread.CurrentThread.CurrentCulture = cultureInfo;

            StartByte = result.Count;
            return result;
        }

        internal ElledorPdfWatermarkXobject(ElledorPdfWatermark watermark)
        {
            Watermark = watermark;
        }
    }
}
