/*
 * Writes the image's soft mask as an 8-bit DeviceGray image, built from ImageByte by
 * GetMaskInFullTrustFromBitMap. Its size comes from the same decoded bitmap as the image content,
 * so mask and image have matching pixel dimensions. StiPdfImageContent refers to this object
 * through /SMask. As in the other writers, the culture is set to en-US while numbers are
 * formatted.
 */
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Utils;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;

namespace Stimulsoft.Form.Pdf.Export.Image
{
    internal class StiPdfImageMask : StiPdfObject
    {
        internal List<byte> Save(StiPdfPage page, StiPdfImage image)
        {
            var currentCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new("en-US", false);

            var byteArrayToImage = new System.Drawing.Bitmap(new MemoryStream(image.ImageByte));
            var bytes = StiPdfUtils.GetMaskInFullTrustFromBitMap(image.ImageByte);
            var startData = new List<byte>();

            StiPdfUtils.AddStartObject(ID, startData);
            StiPdfUtils.AddTextLine("<<", startData);
            StiPdfUtils.AddTextLine("/Type /XObject", startData);
            StiPdfUtils.AddTextLine("/BitsPerComponent 8", startData);
            StiPdfUtils.AddTextLine("/ColorSpace /DeviceGray", startData);
            StiPdfUtils.AddTextLine($"/Height {byteArrayToImage.Height}", startData);
            StiPdfUtils.AddTextLine("/Name /X", startData);
            StiPdfUtils.AddTextLine("/Subtype /Image", startData);
            StiPdfUtils.AddTextLine($"/Width {byteArrayToImage.Width}", startData);

            // The mask bytes are deflated, and declared /FlateDecode, only when the document is compressed.
            if (page.Document.IsCompressed)
            {
                var stream = StiPdfUtils.MakePdfDeflateStream(bytes.ToList());
                // The header template's {0} slot is filled by StoreMemoryStream2, and /Length1
                // records the uncompressed mask length next to the deflated data.
                StiPdfUtils.StoreMemoryStream2(startData, stream.ToArray(), "/Length {0} /Filter [/FlateDecode] /Length1 " + bytes.ToArray().Length);
            }
            else
            {
                // An empty filter array declares the data raw; /Length1 still carries the same
                // byte count.
                StiPdfUtils.StoreMemoryStream2(startData, bytes, "/Length {0} /Filter [] /Length1 " + bytes.ToArray().Length);
            }

            StiPdfUtils.AddTextLine("endstream", startData);
            StiPdfUtils.AddEndObject(startData);

            Thread.CurrentThread.CurrentCulture = currentCulture;
            StartByte = startData.Count;
            return startData;
        }
    }
}
