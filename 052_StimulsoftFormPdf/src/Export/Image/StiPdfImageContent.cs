/*
 * Writes the image XObject itself. The image bytes are re-encoded as JPEG at the item's Quality
 * and embedded with DCTDecode. /Width and /Height come from the decoded bitmap's pixels, not from
 * the layout size. Under PDF/A the object leaves out /Interpolate and /SMask and adds /Private.
 * The thread culture is switched to en-US while numbers are formatted and is restored before
 * returning.
 */
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Utils;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;

namespace Stimulsoft.Form.Pdf.Export.Image
{
    internal class StiPdfImageContent : StiPdfObject
    {
        internal List<byte> Save(StiPdfPage page, StiPdfImage image)
        {
            var currentCulture = Thread.CurrentThread.CurrentCulture;
            // Forces en-US formatting so numbers written into the PDF text never pick up a
            // locale's separators.
            Thread.CurrentThread.CurrentCulture = new("en-US", false);

            var byteArrayToImage = new System.Drawing.Bitmap(new MemoryStream(image.ImageByte));
            // These JPEG bytes are both the stream data and the basis of /Length, so both stay in
            // step.
            var bytes = StiPdfUtils.AddImageByte(image.ImageByte, ImageFormat.Jpeg, image.Quality);
            var startData = new List<byte>();

            StiPdfUtils.AddStartObject(ID, startData);
            StiPdfUtils.AddTextLine("<<", startData);
            StiPdfUtils.AddTextLine("/Type /XObject", startData);
            StiPdfUtils.AddTextLine("/BitsPerComponent 8", startData);
            StiPdfUtils.AddTextLine("/ColorSpace /DeviceRGB", startData);
            StiPdfUtils.AddTextLine($"/Height {byteArrayToImage.Height}", startData);
            // PDF/A does not allow interpolation to be set to true, so the key is written only
            // outside PDF/A.
            if (!page.Document.PdfA1 && !page.Document.PdfA2 && !page.Document.PdfA3)
            {
                StiPdfUtils.AddTextLine("/Interpolate true", startData);
            }
            if (image.ImageByte != null)
            {
                StiPdfUtils.AddTextLine($"/Length {bytes.Length} /Filter [/DCTDecode]", startData);
            }
            StiPdfUtils.AddTextLine("/Name /X", startData);
            if (page.Document.PdfA1 || page.Document.PdfA2 || page.Document.PdfA3)
            {
                StiPdfUtils.AddTextLine("/Private /0", startData);
            }
            if (!page.Document.PdfA1 && !page.Document.PdfA2 && !page.Document.PdfA3)
            {
                // Points at the soft mask object by its ID, so StiPdfImageMask must be saved under
                // that same ID for the reference to resolve.
                StiPdfUtils.AddTextLine($"/SMask {image.ImageMask.ID} 0 R", startData);
            }
            StiPdfUtils.AddTextLine("/Subtype /Image", startData);
            StiPdfUtils.AddTextLine($"/Width {byteArrayToImage.Width}", startData);
            StiPdfUtils.AddTextLine(">>", startData);
            StiPdfUtils.AddTextLine("stream", startData);

            if (image.ImageByte != null)
            {
                startData.AddRange(bytes);
            }

            // Separates the raw JPEG data from the endstream keyword.
            startData.AddRange(StiPdfUtils.EndLine);
            StiPdfUtils.AddTextLine("endstream", startData);

            StiPdfUtils.AddEndObject(startData);

            Thread.CurrentThread.CurrentCulture = currentCulture;
            // StartByte receives this object's total byte count.
            StartByte = startData.Count;

            return startData;
        }
    }
}
