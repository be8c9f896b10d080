/*
 * Writes the inner form that paints the image at ImageWidth × ImageHeight. Its content scales the
 * unit square to that size and draws Im0, which is the StiPdfImageContent object. The form's
 * /Matrix shifts it by minus half that size, which cancels the outer form's move to the centre.
 * The resources map CS0 to the ICC color space and Im0 to the image.
 */
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Stimulsoft.Form.Pdf.Export.Image
{
    internal class StiPdfImageXObjectSecond : StiPdfObject
    {
        internal List<byte> Save(StiPdfImage image)
        {
            var currentCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new("en-US", false);

            var data = new List<byte>();
            var startData = new List<byte>();

            StiPdfUtils.AddTextLine("q", data);
            StiPdfUtils.AddTextLine("q", data);
            // Image XObjects are painted into a unit square, so this scales it; for a 200 × 100
            // image it writes "200 0 0 100 0 0 cm".
            StiPdfUtils.AddTextLine($"{Math.Round(image.ImageWidth, 4)} 0 0 {Math.Round(image.ImageHeight, 4)} 0 0 cm", data);
            StiPdfUtils.AddTextLine("/Im0 Do", data);
            StiPdfUtils.AddTextLine("Q", data);
            StiPdfUtils.AddTextLine("Q", data);

            StiPdfUtils.AddStartObject(ID, startData);
            StiPdfUtils.AddTextLine("<<", startData);
            StiPdfUtils.AddTextLine("/Type /XObject", startData);
            // The bounding box covers the whole painted image in the form's own space, before
            // /Matrix is applied.
            StiPdfUtils.AddTextLine($"/BBox [ 0.0000 0.0000 {Math.Round(image.ImageWidth, 4)} {Math.Round(image.ImageHeight, 4)} ]", startData);
            StiPdfUtils.AddTextLine("/FormType 1", startData);
            StiPdfUtils.AddTextLine($"/Length {data.Count}", startData);
            // The minus sign is written as literal text; with ImageWidth 200 and ImageHeight 100,
            // the shift is −100 and −50.
            StiPdfUtils.AddTextLine($"/Matrix [ 1.0000 0.0000 0.0000 1.0000 -{Math.Round(image.ImageWidth / 2f, 4)} -{Math.Round(image.ImageHeight / 2f, 4)} ]", startData);
            StiPdfUtils.AddTextLine("/Name /FRM", startData);
            StiPdfUtils.AddTextLine("/Resources <<", startData);
            StiPdfUtils.AddTextLine("/ColorSpace <<", startData);
            StiPdfUtils.AddTextLine($"/CS0 {image.ImageICCBased.ID} 0 R", startData);
            StiPdfUtils.AddTextLine(">>", startData);
            StiPdfUtils.AddTextLine("/ProcSet [ /PDF /ImageC ]", startData);
            StiPdfUtils.AddTextLine("/XObject <<", startData);
            // Binds Im0 to the image content object's ID, which "/Im0 Do" above depends on.
            StiPdfUtils.AddTextLine($"/Im0 {image.ImageContent.ID} 0 R", startData);
            StiPdfUtils.AddTextLine(">>", startData);
            StiPdfUtils.AddTextLine(">>", startData);
            StiPdfUtils.AddTextLine("/Subtype /Form", startData);
            StiPdfUtils.AddTextLine(">>", startData);
            StiPdfUtils.AddTextLine("stream", startData);
            startData.AddRange(data);
            StiPdfUtils.AddTextLine("", startData);
            StiPdfUtils.AddTextLine("endstream", startData);
            StiPdfUtils.AddEndObject(startData);

            Thread.CurrentThread.CurrentCulture = currentCulture;
            StartByte = startData.Count;

            return startData;
        }
    }
}
