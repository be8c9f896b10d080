/*
 * Writes a form XObject with the box's Width × Height and an empty content stream, so it draws
 * nothing. It has no XObject resources, unlike the outer form that draws FRM. The culture switch
 * and the byte-count bookkeeping follow the same pattern as the other form writers.
 */
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Stimulsoft.Form.Pdf.Export.Image
{
    internal class StiPdfImageXObjectWithoutImage : StiPdfObject
    {
        internal List<byte> Save(StiPdfImage image)
        {
            var currentCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new("en-US", false);

            // Nothing is ever added to data, so the stream is empty and /Length is written as 0.
            var data = new List<byte>();
            var startData = new List<byte>();

            StiPdfUtils.AddStartObject(ID, startData);
            StiPdfUtils.AddTextLine("<<", startData);
            StiPdfUtils.AddTextLine("/Type /XObject", startData);
            // The bounding box still uses the layout size, so this blank form occupies the same
            // area as the image form.
            StiPdfUtils.AddTextLine($"/BBox [ 0.0000 0.0000 {Math.Round(image.Width, 4)} {Math.Round(image.Height, 4)} ]", startData);
            StiPdfUtils.AddTextLine("/FormType 1", startData);
            StiPdfUtils.AddTextLine($"/Length {data.Count}", startData);
            StiPdfUtils.AddTextLine("/Matrix [ 1.0000 0.0000 0.0000 1.0000 0.0000 0.0000 ]", startData);
            StiPdfUtils.AddTextLine("/Resources <<", startData);
            StiPdfUtils.AddTextLine("/ProcSet [ /PDF ]", startData);
            StiPdfUtils.AddTextLine(">>", startData);
            StiPdfUtils.AddTextLine("/Subtype /Form", startData);
            StiPdfUtils.AddTextLine(">>", startData);
            StiPdfUtils.AddTextLine("stream", startData);
            startData.AddRange(data);
            // A line break is still written between stream and endstream, even though the stream
            // holds no content.
            StiPdfUtils.AddTextLine("", startData);
            StiPdfUtils.AddTextLine("endstream", startData);
            StiPdfUtils.AddEndObject(startData);

            Thread.CurrentThread.CurrentCulture = currentCulture;
            StartByte = startData.Count;

            return startData;
        }
    }
}
