/*
 * Writes a link annotation as a PDF object whose /A entry refers by ID to the URI action object,
 * with a zero-width border and a rectangle taken from the link's arranged position. The thread
 * culture is switched to en-US while the numbers are formatted and is then restored.
 */
using System.Globalization;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;

namespace Stimulsoft.Form.Pdf.Export.Link;

internal class StiPdfHyperLinkAnnot : StiPdfObject
{
    internal StiPdfHyperLink PdfLink { get; set; }

    internal List<byte> Save()
    {
        var culture = Thread.CurrentThread.CurrentCulture;
        // Decimals in /Rect are formatted with the current culture, and a culture with a comma
        // separator would print "12,5", which is not a valid PDF number.
        Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);
        var buffer = new List<byte>();

        StiPdfUtils.AddStartObject(this.ID, buffer);
        StiPdfUtils.AddTextLine("<<", buffer);
        StiPdfUtils.AddTextLine("/Type /Annot", buffer);
        StiPdfUtils.AddTextLine($"/A {this.PdfLink.HyperLinkUri.ID} 0 R", buffer);
        StiPdfUtils.AddTextLine("/BS <<", buffer);
        StiPdfUtils.AddTextLine("/Type /Border", buffer);
        StiPdfUtils.AddTextLine("/S /S", buffer);
        StiPdfUtils.AddTextLine("/W 0", buffer);
        StiPdfUtils.AddTextLine(">>", buffer);
        StiPdfUtils.AddTextLine("/Border [ 0 0 0 ]", buffer);
        StiPdfUtils.AddTextLine("/H /N", buffer);
        // Writes the lower-left and then the upper-right corner: X 50, Y 722, width 100, height 20
        // gives [ 50 722 150 742 ].
        StiPdfUtils.AddTextLine($"/Rect [ {Math.Round(this.PdfLink.X, 2)} {Math.Round(this.PdfLink.Y, 2)} {Math.Round(this.PdfLink.X + this.PdfLink.Width, 2)} {Math.Round(this.PdfLink.Y + this.PdfLink.Height, 2)} ]", buffer);
        StiPdfUtils.AddTextLine("/Subtype /Link", buffer);
        StiPdfUtils.AddTextLine(">>", buffer);

        StiPdfUtils.AddEndObject(buffer);

        Thread.CurrentThread.CurrentCulture = culture;

        this.StartByte = buffer.Count;

        return buffer;
    }

    internal StiPdfHyperLinkAnnot(StiPdfHyperLink pdfLink)
    {
        this.PdfLink = pdfLink;
    }
}
