/*
 * Builds the list box's appearance stream as a form XObject. Background fill and border stroke are
 * drawn first inside their own q/Q pair. A /Tx marked-content section then clips to the box,
 * paints highlight bands for the selected rows, and draws each option row through
 * StiPdfTextRender. The content is collected in dataContent first because its byte count becomes
 * /Length in the dictionary that precedes it. The stream dictionary names the font resource, and
 * the thread culture is forced to en-US and then restored.
 */
using System.Drawing;
using System.Globalization;
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Properties;
using Stimulsoft.Form.Pdf.Export.Fonts;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Utils;

namespace Stimulsoft.Form.Pdf.Export.ListBox;

internal class StiPdfListBoxXObject : StiPdfObject
{
    #region Fields
    internal StiPdfPage Page { get; set; }

    internal StiPdfListBox ListBox { get; set; }
    #endregion

    #region Methods
    internal List<byte> Save()
    {
        var culture = Thread.CurrentThread.CurrentCulture;
        Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);
        // The font number links /F{n} in the content to the document's font object, through
        // FontTypesIds in /Resources.
        var fontNumber = this.Page.Document.PdfFontsInfo.GetFontNumber(this.ListBox.Font);

        var dataContent = new List<byte>();
        var buffer = new List<byte>();

        // The q/Q pair keeps the fill colour and line width set for the background and border from
        // carrying into the text section.
        StiPdfUtils.AddTextLine("q", dataContent);

        if (this.ListBox.Background.ToArgb() != Color.Transparent.ToArgb())
        {
            if (this.ListBox.Background.A != 0)
            {
                StiPdfUtils.AddTextLine($"{StiPdfUtils.ConvertTransparancyAndColorToBinary(this.ListBox.Background.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.ListBox.Background.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.ListBox.Background.B)} rg", dataContent);
                // Fills the whole box from the origin: SizeX 100 and SizeY 60 give "0 0 100 60
                // re".
                StiPdfUtils.AddTextLine($"0 0 {Math.Round(this.ListBox.SizeX, 4)} {Math.Round(this.ListBox.SizeY, 4)} re", dataContent);
                StiPdfUtils.AddTextLine("f", dataContent);
            }
        }

        if (this.ListBox.BorderColor.ToArgb() != Color.Transparent.ToArgb())
        {
            if (this.ListBox.BorderColor.A != 0)
            {
                StiPdfUtils.AddTextLine($"{StiPdfUtils.ConvertTransparancyAndColorToBinary(this.ListBox.BorderColor.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.ListBox.BorderColor.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.ListBox.BorderColor.B)} RG", dataContent);

                // The border rectangle is inset by half the line width so the stroke stays inside
                // the BBox. Thin uses the default width of 1 with a 0.5 inset. Normal with SizeX
                // 100 and SizeY 60 gives "2 w" and "1 1 98 58 re".
                if (this.ListBox.BorderWeight == StiLineWeight.Thin)
                {
                    StiPdfUtils.AddTextLine($"0.5 0.5 {Math.Round(this.ListBox.SizeX - 1, 4)} {Math.Round(this.ListBox.SizeY - 1, 4)} re", dataContent);
                }
                else if (this.ListBox.BorderWeight == StiLineWeight.Normal)
                {
                    StiPdfUtils.AddTextLine("2 w", dataContent);
                    StiPdfUtils.AddTextLine($"1 1 {Math.Round(this.ListBox.SizeX - 2, 4)} {Math.Round(this.ListBox.SizeY - 2, 4)} re", dataContent);
                }
                else if (this.ListBox.BorderWeight == StiLineWeight.Thick)
                {
                    StiPdfUtils.AddTextLine("3 w", dataContent);
                    StiPdfUtils.AddTextLine($"1.5 1.5 {Math.Round(this.ListBox.SizeX - 3, 4)} {Math.Round(this.ListBox.SizeY - 3, 4)} re", dataContent);
                }

                // "s" closes the path and strokes it.
                StiPdfUtils.AddTextLine("s", dataContent);
            }

        }

        StiPdfUtils.AddTextLine("Q", dataContent);
        // The field text goes in a marked-content section tagged /Tx, which closes at EMC.
        StiPdfUtils.AddTextLine("/Tx BMC ", dataContent);
        StiPdfUtils.AddTextLine("q", dataContent);
        // "W n" sets the rectangle as the clip without painting it, so selection bands and text
        // are cut off outside the box.
        StiPdfUtils.AddTextLine($"1 1 {Math.Round(this.ListBox.SizeX, 4)} {Math.Round(this.ListBox.SizeY, 4)} re W n", dataContent);

        //RenderingList
        StiPdfUtils.AddTextLine("0.600006 0.756866 0.854904 rg", dataContent);
        // Each selected index places a band of text height plus 2.1 at that row from the top. With
        // a band height of 14, SizeY 60 and index 1, the band starts at y = 60 − 14 × 2 = 32.
        for (var i = 0; i < this.ListBox.SelectedTextIndex.Count; i++)
        {
            var size = StiPdfUtils.MeasureSize(this.ListBox.TextCollection[i], this.ListBox.Font);

            StiPdfUtils.AddTextLine($"{this.ListBox.TextSelectionBandIndent} {Math.Round(this.ListBox.SizeY - (decimal)(size.Height + 2.1f) * (this.ListBox.SelectedTextIndex[i] + 1), 4)} {Math.Round(this.ListBox.SizeX - 2, 4)} {Math.Round((decimal)(size.Height + 2.1f), 4)} re", dataContent);
            StiPdfUtils.AddTextLine("f", dataContent);
        }

        // Switches the fill colour to the foreground, because text is filled with the non-stroking
        // colour.
        StiPdfUtils.AddTextLine($"{StiPdfUtils.ConvertTransparancyAndColorToBinary(this.ListBox.Foreground.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.ListBox.Foreground.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.ListBox.Foreground.B)} rg", dataContent);
        for (var i = 0; i < this.ListBox.TextCollection.Count; i++)
        {
            // The font is selected again for each row before RenderText writes it.
            StiPdfUtils.AddTextLine($"/F{fontNumber} {Math.Round(this.ListBox.Font.Size, 4)} Tf", dataContent);

            var size = StiPdfUtils.MeasureSize(this.ListBox.TextCollection[i], this.ListBox.Font);
            // Rows step down by the text height plus 2.2: with height 11.8 and SizeY 60, row 0
            // gets y = 46 and row 1 gets y = 32.
            StiRectangleD rect = new StiRectangleD(this.ListBox.TextIndent, Math.Round(this.ListBox.SizeY - (decimal)(size.Height + 2.2f) * (i + 1), 4), Math.Round(this.ListBox.SizeX, 4), Math.Round((decimal)(size.Height + 2.1f), 4));

            // Writes the row's text operators into dataContent, left-aligned and top-aligned in
            // rect with zero padding.
            StiPdfTextRender.RenderText(this.Page, new StiPadding(0, 0, 0, 0), this.ListBox.TextCollection[i], StiTextHorAlignment.Left, this.ListBox.Foreground, this.ListBox.Font, rect, false, false, true, this.Page.Document.PdfFontsInfo, dataContent, StiVertAlignment.Top, false, false);
        }

        StiPdfUtils.AddTextLine("Q", dataContent);
        StiPdfUtils.AddTextLine("EMC", dataContent);

        StiPdfUtils.AddStartObject(this.ID, buffer);
        StiPdfUtils.AddTextLine("<<", buffer);
        StiPdfUtils.AddTextLine("/Type /XObject", buffer);
        // The BBox spans the same size as the annotation /Rect, so with the identity /Matrix the
        // appearance maps onto the widget one to one.
        StiPdfUtils.AddTextLine($"/BBox [ 0.000000 0.000000 {Math.Round(this.ListBox.SizeX, 4)} {Math.Round(this.ListBox.SizeY, 4)} ]", buffer);
        StiPdfUtils.AddTextLine("/FormType 1", buffer);
        // /Length counts only dataContent, not the line breaks added around it after "stream" and
        // before "endstream".
        StiPdfUtils.AddTextLine("/Length " + dataContent.Count, buffer);
        StiPdfUtils.AddTextLine("/Matrix [ 1.000000 0.000000 0.000000 1.000000 0.000000 0.000000 ]", buffer);
        StiPdfUtils.AddTextLine("/Resources <<", buffer);
        StiPdfUtils.AddTextLine("/Font <<", buffer);
        StiPdfUtils.AddTextLine($"/F{fontNumber} {this.Page.Document.FontTypesIds[fontNumber]} 0 R", buffer);
        StiPdfUtils.AddTextLine(">>", buffer);
        StiPdfUtils.AddTextLine("/ProcSet [ /PDF /Text ]", buffer);
        StiPdfUtils.AddTextLine(">>", buffer);
        StiPdfUtils.AddTextLine("/Subtype /Form", buffer);
        StiPdfUtils.AddTextLine(">>", buffer);

        StiPdfUtils.AddTextLine("stream", buffer);
        buffer.AddRange(dataContent);
        // Separates the stream data from the endstream keyword, outside the counted /Length.
        StiPdfUtils.AddTextLine("", buffer);
        StiPdfUtils.AddTextLine("endstream", buffer);

        StiPdfUtils.AddEndObject(buffer);

        Thread.CurrentThread.CurrentCulture = culture;

        this.StartByte = buffer.Count;
        return buffer;
    }
    #endregion

    internal StiPdfListBoxXObject(StiPdfPage page, StiPdfListBox listBox)
    {
        this.Page = page;
        this.ListBox = listBox;
    }
}
