/*
 * Writes the URI action dictionary that the link annotation's /A entry refers to by this object's
 * ID, with the link's URI placed between parentheses as a PDF literal string.
 */
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;

namespace Stimulsoft.Form.Pdf.Export.Link;

internal class StiPdfHyperLinkURI : StiPdfObject
{
    internal StiPdfHyperLink PdfHyperLink { get; set; }

    internal List<byte> Save()
    {
        var buffer = new List<byte>();

        StiPdfUtils.AddStartObject(this.ID, buffer);
        StiPdfUtils.AddTextLine("<<", buffer);
        StiPdfUtils.AddTextLine("/S /URI", buffer);
        StiPdfUtils.AddTextLine("/URI (" + this.PdfHyperLink.URI + ")", buffer);
        StiPdfUtils.AddTextLine(">>", buffer);
        StiPdfUtils.AddEndObject(buffer);

        this.StartByte = buffer.Count;
        return buffer;
    }

    internal StiPdfHyperLinkURI(StiPdfHyperLink pdfHyperLink)
    {
        this.PdfHyperLink = pdfHyperLink;
    }
}
