/*
 * Serializes a tiling pattern as a PDF stream object. Its dictionary points /Resources at the
 * document's ProcSet object, and its content is a fixed byte sequence. Save records the length of
 * its output in StartByte for the cross-reference table.
 */
using Stimulsoft.Form.Pdf.Export.Document;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;
using System.Collections.Generic;

namespace Stimulsoft.Form.Pdf.Export.Page
{
    internal class StiPdfPattern : StiPdfDocumentObject
    {
        #region Methods
        internal List<byte> Save()
        {
            var data = new List<byte>();

            // Fixed content of the pattern stream; /Length below is computed from this array, so
            // the two stay in step if the bytes change.
            byte[] codData = new byte[]
            {
                49, 32, 74, 32, 49, 32, 106, 32, 49, 32, 119, 13, 10,
                49, 32, 48, 32, 48, 32, 82, 71, 13, 10,
                49, 32, 49, 32, 109, 32, 49, 46, 49, 32, 49, 46, 49, 32, 108, 32, 83
            };

            StiPdfUtils.AddStartObject(ID, data);
            StiPdfUtils.AddStart(data);

            StiPdfUtils.AddTextLine("/Type /Pattern", data);
            StiPdfUtils.AddTextLine("/BBox [ 0 0 2 2 ]", data);
            StiPdfUtils.AddTextLine($"/Length {codData.Length}", data);
            StiPdfUtils.AddTextLine("/PaintType 1", data);
            StiPdfUtils.AddTextLine("/PatternType 1", data);
            // Document.ProcSet must already have its ID assigned, since only its object number is
            // written here.
            StiPdfUtils.AddTextLine($"/Resources {this.Document.ProcSet.ID} 0 R", data);

            StiPdfUtils.AddTextLine("/TilingType 1", data);
            // The pattern cell is the 2 by 2 /BBox, repeated every 3 units horizontally and
            // vertically.
            StiPdfUtils.AddTextLine("/XStep 3", data);
            StiPdfUtils.AddTextLine("/YStep 3", data);

            StiPdfUtils.AddEnd(data);
            StiPdfUtils.AddTextLine("stream", data);
            data.AddRange(codData);

            // The end-of-line after the stream data is written separately and is not counted in
            // /Length.
            data.AddRange(StiPdfUtils.EndLine);
            StiPdfUtils.AddTextLine("endstream", data);
            StiPdfUtils.AddEndObject(data);

            this.StartByte = data.Count;

            return data;
        }
        #endregion

        #region Methods
        internal StiPdfPattern(StiPdfDocument document) : base(document)
        {
        }
        #endregion
    }
}
