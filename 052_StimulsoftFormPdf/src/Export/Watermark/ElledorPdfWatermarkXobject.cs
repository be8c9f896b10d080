/*
 * Writes the grayscale soft mask that gives the watermark image its per-pixel transparency. The
 * alpha data comes from the same image bytes, and the mask takes the image's pixel size. When no
 * alpha data is produced, nothing is written and an empty list is returned. The document's
 * IsCompressed setting chooses between Flate-compressed and raw storage. As in the colour image
 * writer, the culture is switched to en-US while writing and restored after.
 */
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Utils;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

namespace Stimulsoft.Form.Pdf.Export.Watermark
{
    class StiPdfWatermarkXobject : StiPdfObject
    {
        internal StiPdfWatermark Watermark { get; set; }

        internal List<byte> Save(StiPdfPage page)
        {
            var cultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US", false);

            var image = new Bitmap(new MemoryStream(Watermark.ImageByte));
            var imageAlphaDataConverted = StiPdfUtils.GetMaskInFullTrustFromBitMap(Watermark.ImageByte);

            var result = new List<byte>();
            if (imageAlphaDataConverted != null)
            {
                StiPdfUtils.AddStartObject(this.ID, result);
                StiPdfUtils.AddTextLine("<<", result);

                StiPdfUtils.AddTextLine("/Type /XObject", result);
                StiPdfUtils.AddTextLine("/BitsPerComponent 8", result);
                // An 8-bit DeviceGray mask needs one byte per pixel, e.g. a 100 by 50 image needs
                // 5000 mask bytes.
                StiPdfUtils.AddTextLine("/ColorSpace /DeviceGray", result);
                StiPdfUtils.AddTextLine($"/Height {image.Height}", result);
                StiPdfUtils.AddTextLine($"/Interpolate true", result);
                StiPdfUtils.AddTextLine("/Subtype /Image", result);
                StiPdfUtils.AddTextLine($"/Width {image.Width}", result);

                // When compressed, /Length1 keeps the uncompressed mask size, while the {0} slot
                // is left for StoreMemoryStream2 to fill.
                if (page.Document.IsCompressed)
                {
                    var memoryStream = StiPdfUtils.MakePdfDeflateStream(imageAlphaDataConverted.ToList());
                    StiPdfUtils.StoreMemoryStream2(result, memoryStream.ToArray(), "/Length {0} /Filter [/FlateDecode] /Length1 " + imageAlphaDataConverted.ToArray().Length);
                }
                else
                {
                    StiPdfUtils.StoreMemoryStream2(result, imageAlphaDataConverted, "/Length {0} /Filter [] /Length1 " + imageAlphaDataConverted.ToArray().Length);
                }

                // The empty line ends the stream data before the endstream keyword.
                StiPdfUtils.AddTextLine("", result);
                StiPdfUtils.AddTextLine("endstream", result);
                StiPdfUtils.AddEndObject(result);
            }

            System.Threading.Thread.CurrentThread.CurrentCulture = cultureInfo;

            StartByte = result.Count;
            return result;
        }

        internal StiPdfWatermarkXobject(StiPdfWatermark watermark)
        {
            Watermark = watermark;
        }
    }
}
