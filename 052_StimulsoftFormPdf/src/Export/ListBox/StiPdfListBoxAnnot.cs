/*
 * Writes the widget annotation dictionary of a choice field. /AP /N points to the list box's
 * appearance XObject, and /DA gives the default font and colour. The field flags, the /MK border
 * and background colours, the /Opt options, the parent page, /Rect, the name, the tooltip and the
 * current values come from the StiPdfListBox fields. The thread culture is set to en-US while
 * numbers are formatted and is restored before the buffer is returned.
 */
using System.Drawing;
using System.Globalization;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;

namespace Stimulsoft.Form.Pdf.Export.ListBox;

internal class StiPdfListBoxAnnot : StiPdfObject
{
    internal StiPdfListBox ListBox { get; set; }

    internal List<byte> Save(StiPdfPage page)
    {
        var culture = Thread.CurrentThread.CurrentCulture;
        Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);

        var buffer = new List<byte>();
        // The same font number names the font /F{n} in /DA, and the XObject names it the same way
        // in its resources.
        var fontNumber = page.Document.PdfFontsInfo.GetFontNumber(this.ListBox.Font);
        var flags = 0;
        var items = "";

        StiPdfUtils.AddStartObject(this.ID, buffer);

        StiPdfUtils.AddTextLine("<<", buffer);
        StiPdfUtils.AddTextLine("/Type /Annot", buffer);
        StiPdfUtils.AddTextLine("/AP <<", buffer);
        StiPdfUtils.AddTextLine($"/N {this.ListBox.ListBoxXObject.ID} 0 R", buffer);
        StiPdfUtils.AddTextLine(">>", buffer);

        // Thin writes no /BS, so the PDF default border width of 1 applies, and Normal and Thick
        // write widths 2 and 3.
        if (this.ListBox.BorderWeight == StiLineWeight.Normal)
        {
            StiPdfUtils.AddTextLine("/BS <<", buffer);
            StiPdfUtils.AddTextLine("/W 2", buffer);
            StiPdfUtils.AddTextLine(">>", buffer);
        }
        else if (this.ListBox.BorderWeight == StiLineWeight.Thick)
        {
            StiPdfUtils.AddTextLine("/BS <<", buffer);
            StiPdfUtils.AddTextLine("/W 3", buffer);
            StiPdfUtils.AddTextLine(">>", buffer);
        }

        // The default appearance string selects the list box font at its size and sets the
        // foreground colour, with each RGB component converted by the helper.
        StiPdfUtils.AddTextLine($"/DA (/F{fontNumber} {Math.Round(this.ListBox.Font.Size, 4)} Tf {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.ListBox.Foreground.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.ListBox.Foreground.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.ListBox.Foreground.B)} rg)", buffer);
        if (this.ListBox.SelectedText is { Length: > 0 })
        {
            StiPdfUtils.StringToByteEncoder("/DV ", this.ListBox.SelectedText, true, buffer);
            StiPdfUtils.AddEndLine(buffer);
        }

        // In PDF annotation flags, 4 means Print and 6 adds Hidden (2), so an invisible list box
        // still keeps the print bit.
        if (this.ListBox.IsVisible)
            StiPdfUtils.AddTextLine("/F 4", buffer);
        else
            StiPdfUtils.AddTextLine("/F 6", buffer);

        StiPdfUtils.AddTextLine("/FT /Ch", buffer);

        // Builds a space-separated index list: indexes 0 and 2 give "0 2 ", which is written as
        // "/I [ 0 2 ]", and an empty list writes no /I.
        for (var i = 0; i < this.ListBox.SelectedTextIndex.Count; i++)
        {
            items += $"{this.ListBox.SelectedTextIndex[i]} ";
        }

        if (items is { Length: > 0 })
        {
            StiPdfUtils.AddTextLine("/I [ " + items + "]", buffer);
        }

        // Each condition adds a distinct PDF field-flag bit: 2097152 is MultiSelect, 1 is ReadOnly
        // and 2 is Required, so multiple selection plus required gives 2097154.
        if (this.ListBox.IsMultipleSelection)
        {
            flags += 2097152;
        }

        // The field becomes read-only either when this control is disabled or when the whole
        // document is read-only.
        if (!this.ListBox.IsEnable || page.Document.DocumentIsReadOnly)
        {
            flags += 1;
        }

        if (this.ListBox.IsObligatory)
        {
            flags += 2;
        }

        // /Ff is left out when no flag applies.
        if (flags > 0)
        {
            StiPdfUtils.AddTextLine($"/Ff {flags}", buffer);
        }


        StiPdfUtils.AddTextLine("/MK <<", buffer);

        // The ToArgb test excludes exactly Color.Transparent, and the alpha test excludes any
        // other fully transparent colour. In either case /BC is not written.
        if (this.ListBox.BorderColor.ToArgb() != Color.Transparent.ToArgb())
        {
            if (this.ListBox.BorderColor.A != 0)
            {
                StiPdfUtils.AddTextLine($"/BC [ {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.ListBox.BorderColor.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.ListBox.BorderColor.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.ListBox.BorderColor.B)} ]", buffer);
            }
        }

        if (this.ListBox.Background.ToArgb() != Color.Transparent.ToArgb())
        {
            if (this.ListBox.Background.A != 0)
            {
                StiPdfUtils.AddTextLine($"/BG [ {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.ListBox.Background.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.ListBox.Background.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.ListBox.Background.B)} ]", buffer);
            }
        }

        StiPdfUtils.AddTextLine(">>", buffer);
        // Options are written in TextCollection order, which is the row order that
        // SelectedTextIndex and /I refer to.
        StiPdfUtils.MultipleStringToByteEncoder("/Opt [ ", this.ListBox.TextCollection, true, buffer);
        StiPdfUtils.AddEndLine(buffer);
        // /P refers to the page's Media object ID.
        StiPdfUtils.AddTextLine($"/P {this.ListBox.Page.Media.ID} 0 R", buffer);
        // Uses the same arranged rectangle as the appearance BBox size, rounded to 4 decimals.
        StiPdfUtils.AddTextLine($"/Rect [ {Math.Round(this.ListBox.X, 4)} {Math.Round(this.ListBox.Y, 4)} {Math.Round(this.ListBox.X + this.ListBox.SizeX, 4)} {Math.Round(this.ListBox.Y + this.ListBox.SizeY, 4)} ]", buffer);
        StiPdfUtils.AddTextLine("/Subtype /Widget", buffer);

        // Null or empty names skip /T, and the default GUID name always passes this check.
        if (this.ListBox.Name is { Length: > 0 })
        {
            StiPdfUtils.StringToByteEncoder("/T (", this.ListBox.Name, buffer);
            StiPdfUtils.AddEndLine(buffer);
        }

        // The tooltip is written whenever IsTooltip is set, even when TooltipText is empty.
        if (this.ListBox.IsTooltip)
        {
            StiPdfUtils.StringToByteEncoder("/TU (", this.ListBox.TooltipText, buffer);
            StiPdfUtils.AddEndLine(buffer);
        }

        // Multiple selection writes /V as an array from MultipleSelectedTextCollection, and single
        // selection writes SelectedText as one string. An empty source writes no /V.
        if (this.ListBox.IsMultipleSelection)
        {
            if (this.ListBox.MultipleSelectedTextCollection.Count > 0)
            {
                StiPdfUtils.MultipleStringToByteEncoder("/V [ ", this.ListBox.MultipleSelectedTextCollection, true, buffer);
                StiPdfUtils.AddEndLine(buffer);
            }
        }
        else
        {
            if (this.ListBox.SelectedText is { Length: > 0 })
            {
                StiPdfUtils.StringToByteEncoder("/V ", this.ListBox.SelectedText, true, buffer);
                StiPdfUtils.AddEndLine(buffer);
            }
        }

        StiPdfUtils.AddTextLine(">>", buffer);

        StiPdfUtils.AddEndObject(buffer);

        Thread.CurrentThread.CurrentCulture = culture;

        this.StartByte = buffer.Count;

        return buffer;
    }

    internal StiPdfListBoxAnnot(StiPdfListBox listBox)
    {
        this.ListBox = listBox;
    }
}
