using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace Stimulsoft.Form.Pdf.Export.Watermark
{
    class ElledorPdfWatermarkContent : ElledorPdfObject
    {
        internal ElledorPdfWatermark Watermark { get; set; }

        /// <summary>
        /// Writes the JPEG image XObject, whose soft mask is the watermark Xobject. The culture is
        /// set to en-US so that numbers are written with '.' separators, and it is restored at the
        /// end.
        /// </summary>
        internal List<byte> Save()
        {
            var cultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US", false);

            // The image is decoded only to read its pixel size; a null ImageByte throws here,
            // before the later null checks.
            var image = new Bitmap(new MemoryStream(Watermark.ImageByte));
            var imageDataConverted = ElledorPdfUtils.AddImageByte(Watermark.ImageByte, System.Drawing.Imaging.ImageFormat.Jpeg, Watermark.Quality);

            var result = new List<byte>();
            ElledorPdfUtils.AddStartObject(this.ID, result);
            ElledorPdfUtils.AddTextLine("<<", result);

            ElledorPdfUtils.AddTextLine("/Type /XObject", result);
            ElledorPdfUtils.AddTextLine("/BitsPerComponent 8", result);
            ElledorPdfUtils.AddTextLine("/ColorSpace /DeviceRGB", result);
            ElledorPdfUtils.AddTextLine($"/Height {image.Height}", result);
            ElledorPdfUtils.AddTextLine($"/Interpolate true", result);

            if (Watermark.ImageByte != null)
            {
                ElledorPdfUtils.AddTextLine($"/Length {imageDataConverted.Length} /Filter [/DCTDecode]", result);
            }

            ElledorPdfUtils.AddTextLine("/Name /Image0", result);
            // The mask object's ID must match the object written by ElledorPdfWatermarkXobject.
            ElledorPdfUtils.AddTextLine($"/SMask {Watermark.WatermarkXobject.ID} 0 R", result);
            ElledorPdfUtils.AddTextLine("/Subtype /Image", result);
            ElledorPdfUtils.AddTextLine($"/Width {image.Width}", result);
            ElledorPdfUtils.AddTextLine(">>", result);

            ElledorPdfUtils.AddTextLine("stream", result);
            if (Watermark.ImageByte != null)
            {
                result.AddRange(imageDataConverted);
            }
            result.AddRange(ElledorPdfUtils.EndLine);
            ElledorPdfUtils.AddTextLine("endstream", result);
            ElledorPdfUtils.AddEndObject(result);

            System.Threading.Thread.CurrentThread.CurrentCulture = cultureInfo;

            // StartByte is set to the size of this object's bytes.
            StartByte = result.Count;
            return result;
        }

        internal ElledorPdfWatermarkContent(ElledorPdfWatermark watermark)
        {
            Watermark = watermark;
        }
    }
}
