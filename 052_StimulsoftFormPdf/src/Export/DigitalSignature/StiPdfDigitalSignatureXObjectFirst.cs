/*
 * Builds the blank appearance form XObject shared by signature fields, as a stream object sized to
 * one field. The stream body is prepared first: a single "% DSBlank" comment line, or nothing
 * under PDF/A. Its byte count becomes /Length. The dictionary, the stream keyword, the body and
 * the endstream keyword are then written in that order. The culture is set to en-US for number
 * formatting and restored afterwards. StartByte records the length of the finished object.
 */
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Properties;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Globalization;
using System.IO.Compression;

namespace Stimulsoft.Form.Pdf.Export.DigitalSignature
{
    internal class StiPdfDigitalSignatureXObjectFirst : StiPdfObject
    {
        internal List<byte> Save(StiPdfDigitalSignature digitalSignature)
        {
            var currentCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);

            var byteList = new List<byte>();

            var byteListPageContent = new List<byte>();

            // Under PDF/A the stream is left empty and /Length becomes 0.
            if (!digitalSignature.Page.Document.PdfA1 && !digitalSignature.Page.Document.PdfA2 && !digitalSignature.Page.Document.PdfA3)
                StiPdfUtils.AddTextLine("% DSBlank", byteList);

            // Add the Object Entry
            StiPdfUtils.AddStartObject(this.ID, byteListPageContent);

            #region Object Header
            StiPdfUtils.AddTextLine("<<", byteListPageContent);
            #endregion

            #region Sub 
            StiPdfUtils.AddTextLine("/Type /XObject", byteListPageContent);
            // The bounding box spans from the origin to the field's width and height, rounded to 4
            // places.
            StiPdfUtils.AddTextLine($"/BBox [ 0.000000 0.000000 {Math.Round(digitalSignature.SizeX, 4)} {Math.Round(digitalSignature.SizeY, 4)} ]", byteListPageContent);
            // The length is taken from the body before it is copied in, so the body must be
            // complete at this point.
            StiPdfUtils.AddTextLine($"/Length {byteList.Count}", byteListPageContent);
            StiPdfUtils.AddTextLine("/Resources <<", byteListPageContent);
            StiPdfUtils.AddTextLine(">>", byteListPageContent);
            StiPdfUtils.AddTextLine("/Subtype /Form", byteListPageContent);
            #endregion

            #region Before byteList
            StiPdfUtils.AddTextLine(">>", byteListPageContent);
            StiPdfUtils.AddTextLine("stream", byteListPageContent);
            #endregion

            #region Save byteList to byteListPageContent
            byteListPageContent.AddRange(byteList);
            #endregion

            #region After byteList
            // Ends the stream data with a line break before endstream. That break is outside the
            // counted /Length.
            StiPdfUtils.AddTextLine("", byteListPageContent);
            StiPdfUtils.AddTextLine("endstream", byteListPageContent);
            #endregion

            // Close the object
            StiPdfUtils.AddEndObject(byteListPageContent);

            Thread.CurrentThread.CurrentCulture = currentCulture;

            // StartByte holds the total byte length of this object.
            this.StartByte = byteListPageContent.Count;
            return byteListPageContent;
        }
    }
}
