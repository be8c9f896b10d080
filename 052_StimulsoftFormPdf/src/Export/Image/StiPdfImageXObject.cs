/*
 * Writes the outer form XObject, sized to the layout box Width × Height. Its content stream moves
 * the origin to the box centre and draws the inner form named FRM, which is
 * StiPdfImageXObjectSecond. The inner form's matrix shifts back by half the painted size, so the
 * image ends up centred in the box. The content is built first so that /Length can be taken from
 * its byte count.
 */
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Stimulsoft.Form.Pdf.Export.Image
{
    internal class StiPdfImageXObject : StiPdfObject
    {
        internal List<byte> Save(StiPdfImage image)
        {
            var currentCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new("en-US", false);

            var data = new List<byte>();
            var startData = new List<byte>();

            StiPdfUtils.AddTextLine("q", data);
            StiPdfUtils.AddTextLine("q", data);
            // Moves the origin to the box centre; with Width 100 and Height 60 this writes "1 0 0
            // 1 50 30 cm".
            StiPdfUtils.AddTextLine($"1 0 0 1 {Math.Round(image.Width / 2f, 4)} {Math.Round(image.Height / 2f, 4)} cm", data);
            StiPdfUtils.AddTextLine("/FRM Do", data);
            // These two Q operators close the q pair opened at the start of this stream.
            StiPdfUtils.AddTextLine("Q", data);
            StiPdfUtils.AddTextLine("Q", data);

            StiPdfUtils.AddStartObject(ID, startData);
            StiPdfUtils.AddTextLine("<<", startData);
            StiPdfUtils.AddTextLine("/Type /XObject", startData);
            StiPdfUtils.AddTextLine($"/BBox [ 0.0000 0.0000 {Math.Round(image.Width, 4)} {Math.Round(image.Height, 4)} ]", startData);
            StiPdfUtils.AddTextLine("/FormType 1", startData);
            // Counts only the content bytes built above; the line break added after the data is
            // not included.
            StiPdfUtils.AddTextLine($"/Length {data.Count}", startData);
            StiPdfUtils.AddTextLine("/Matrix [ 1.0000 0.0000 0.0000 1.0000 0.0000 0.0000 ]", startData);
            StiPdfUtils.AddTextLine("/Resources <<", startData);
            StiPdfUtils.AddTextLine("/ProcSet [ /PDF ]", startData);
            StiPdfUtils.AddTextLine("/XObject <<", startData);
            // Binds the name FRM used by "/FRM Do" to the inner form object's ID.
            StiPdfUtils.AddTextLine($"/FRM {image.ImageXObjectSecond.ID} 0 R", startData);
            StiPdfUtils.AddTextLine(">>", startData);
            StiPdfUtils.AddTextLine(">>", startData);
            StiPdfUtils.AddTextLine("/Subtype /Form", startData);
            StiPdfUtils.AddTextLine(">>", startData);
            StiPdfUtils.AddTextLine("stream", startData);
            startData.AddRange(data);
            // Ends the stream data with a line break before endstream.
            StiPdfUtils.AddTextLine("", startData);
            StiPdfUtils.AddTextLine("endstream", startData);
            StiPdfUtils.AddEndObject(startData);

            Thread.CurrentThread.CurrentCulture = currentCulture;
            StartByte = startData.Count;

            return startData;
        }
    }
}
