/*
 * Writes the watermark's colour image as a PDF image XObject named /Image0. The bytes are
 * re-encoded as JPEG at the watermark's Quality and stored with a DCTDecode filter. The pixel size
 * written to the dictionary is read from a decoded Bitmap. The dictionary's /SMask points at the
 * StiPdfWatermarkXobject object, so both must be written into the same document. The thread
 * culture is switched to en-US while the text is written and set back afterwards.
 */
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace Stimulsoft.Form.Pdf.Export.Watermark
{
    class StiPdfWatermarkContent : StiPdfObject
    {
        internal StiPdfWatermark Watermark { get; set; }

        internal List<byte> Save()
        {
            var cultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US", false);

            // The bitmap is decoded only to read its pixel width and height for the dictionary.
            var image = new Bitmap(new MemoryStream(Watermark.ImageByte));
            // Re-encoding as JPEG keeps the stored bytes consistent with the DCTDecode filter
            // declared below.
            var imageDataConverted = StiPdfUtils.AddImageByte(Watermark.ImageByte, System.Drawing.Imaging.ImageFormat.Jpeg, Watermark.Quality);

            var result = new List<byte>();
            StiPdfUtils.AddStartObject(this.ID, result);
            StiPdfUtils.AddTextLine("<<", result);

            StiPdfUtils.AddTextLine("/Type /XObject", result);
            StiPdfUtils.AddTextLine("/BitsPerComponent 8", result);
            StiPdfUtils.AddTextLine("/ColorSpace /DeviceRGB", result);
            StiPdfUtils.AddTextLine($"/Height {image.Height}", result);
            StiPdfUtils.AddTextLine($"/Interpolate true", result);

            if (Watermark.ImageByte != null)
            {
                StiPdfUtils.AddTextLine($"/Length {imageDataConverted.Length} /Filter [/DCTDecode]", result);
            }

            StiPdfUtils.AddTextLine("/Name /Image0", result);
            // The mask object's ID must match the object written by StiPdfWatermarkXobject.
            StiPdfUtils.AddTextLine($"/SMask {Watermark.WatermarkXobject.ID} 0 R", result);
            StiPdfUtils.AddTextLine("/Subtype /Image", result);
            StiPdfUtils.AddTextLine($"/Width {image.Width}", result);
            StiPdfUtils.AddTextLine(">>", result);

            StiPdfUtils.AddTextLine("stream", result);
            if (Watermark.ImageByte != null)
            {
                result.AddRange(imageDataConverted);
            }
            // A line end separates the binary data from the endstream keyword.
            result.AddRange(StiPdfUtils.EndLine);
            StiPdfUtils.AddTextLine("endstream", result);
            StiPdfUtils.AddEndObject(result);

            System.Threading.Thread.CurrentThread.CurrentCulture = cultureInfo;

            // StartByte is set to the total byte count of the object just written.
            StartByte = result.Count;
            return result;
        }

        internal StiPdfWatermarkContent(StiPdfWatermark watermark)
        {
            Watermark = watermark;
        }
    }
}
