/*
 * Serializes a drop-down box as a PDF widget annotation for a choice field and returns the
 * object's bytes. Save reads every setting from the owning StiPdfDropDownBox. It refers to the
 * box's appearance XObject and page by object ID, and it gets the font resource number from the
 * document's font list. Numbers are formatted under a temporarily switched culture so that they
 * use PDF-legal decimal points.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Globalization;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;

namespace Stimulsoft.Form.Pdf.Export.DropDownBox
{
    internal class StiPdfDropDownBoxAnnot : StiPdfObject
    {

        internal StiPdfDropDownBox DropDownBox { get; set; }

        internal StiPdfDropDownBoxAnnot(StiPdfDropDownBox dropDownBox)
        {
            this.DropDownBox = dropDownBox;
        }

        internal List<byte> Save(StiPdfPage page)
        {
            // The culture is switched to en-US so that interpolated decimals and doubles print
            // with a period, and the saved culture is restored before returning.
            var currentCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);

            var data = new List<byte>();
            // Field flags start with bit 18 (Combo, 131072), which makes the choice field a
            // drop-down list rather than a list box.
            var flags = 131072;
            int fontNumber = page.Document.PdfFontsInfo.GetFontNumber(this.DropDownBox.Font);

            StiPdfUtils.AddStartObject(this.ID, data);

            StiPdfUtils.AddTextLine("<<", data);

            StiPdfUtils.AddTextLine("/Type /Annot", data);
            StiPdfUtils.AddTextLine("/AP <<", data);
            StiPdfUtils.AddTextLine($"/N {this.DropDownBox.DropDownBoxXObject.ID} 0 R", data);
            StiPdfUtils.AddTextLine(">>", data);

            // Only Thin and Normal weights emit a border style, with widths 2 and 3; any other
            // weight leaves /BS out.
            if (this.DropDownBox.BorderWeight == StiLineWeight.Thin)
            {
                StiPdfUtils.AddTextLine("/BS <<", data);
                StiPdfUtils.AddTextLine("/W 2", data);
                StiPdfUtils.AddTextLine(">>", data);
            }
            else if (this.DropDownBox.BorderWeight == StiLineWeight.Normal)
            {
                StiPdfUtils.AddTextLine("/BS <<", data);
                StiPdfUtils.AddTextLine("/W 3", data);
                StiPdfUtils.AddTextLine(">>", data);
            }

            // The default appearance string holds the font resource /F plus its number, the size
            // rounded to four places, and the foreground as a nonstroking RGB color.
            StiPdfUtils.AddTextLine($"/DA (/F{fontNumber} {Math.Round((double)this.DropDownBox.Font.Size, 4)} Tf {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.DropDownBox.Foreground.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.DropDownBox.Foreground.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.DropDownBox.Foreground.B)} rg)", data);

            // The default value is written only for enabled fields. Both CRLF and a lone CR are
            // turned into LF, so "a\r\nb" becomes "a\nb".
            if (this.DropDownBox.Text != null && this.DropDownBox.IsEnabled)
            {
                var text = this.DropDownBox.Text.Replace("\r\n", "\r").Replace("\r", "\n");
                StiPdfUtils.StringToByteEncoder("/DV ", text, true, data);
                StiPdfUtils.AddEndLine(data);
            }

            if (!this.DropDownBox.IsVisible)
            {
                // /F 6 combines Hidden (2) and Print (4), while visible fields get Print only.
                StiPdfUtils.AddTextLine("/F 6", data);// Hidden
            }
            else
            {
                StiPdfUtils.AddTextLine("/F 4", data);//Print
            }
            StiPdfUtils.AddTextLine("/FT /Ch", data);

            if (this.DropDownBox.IsTextEditable)
            {
                // Bit 19 (Edit, 262144) lets the user type a value that is not in the list.
                // Read-only adds 1 and required adds 2, so an editable required field ends with
                // 393218.
                flags = flags + 262144;
            }
            if (!this.DropDownBox.IsEnabled || page.Document.DocumentIsReadOnly)
            {
                flags = flags + 1;
            }
            if (this.DropDownBox.IsObligatory)
            {
                flags = flags + 2;
            }
            if (flags > 0)
            {
                StiPdfUtils.AddTextLine($"/Ff {flags}", data);
            }

            if (this.DropDownBox.Text != null && this.DropDownBox.Text.Length > 0)
            {
                // /I records the index of the selected option within /Opt.
                StiPdfUtils.AddTextLine($"/I [ {this.DropDownBox.ChoisenItemIndex} ]", data);
            }

            StiPdfUtils.AddTextLine("/MK <<", data);
            // Border and background colors are left out of /MK when they equal Transparent or have
            // zero alpha, which can leave the dictionary empty.
            if (this.DropDownBox.BorderColor.ToArgb() != System.Drawing.Color.Transparent.ToArgb())
            {
                if (this.DropDownBox.BorderColor.A != 0)
                {
                    StiPdfUtils.AddTextLine($"/BC [ {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.DropDownBox.BorderColor.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.DropDownBox.BorderColor.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.DropDownBox.BorderColor.B)} ]", data);
                }
            }

            if (this.DropDownBox.Background.ToArgb() != System.Drawing.Color.Transparent.ToArgb())
            {
                if (this.DropDownBox.Background.A != 0)
                {
                    StiPdfUtils.AddTextLine($"/BG [ {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.DropDownBox.Background.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.DropDownBox.Background.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.DropDownBox.Background.B)} ]", data);
                }
            }

            StiPdfUtils.AddTextLine(">>", data);
            // The /Opt options array is built from the TextCollection strings.
            StiPdfUtils.MultipleStringToByteEncoder("/Opt [ ", this.DropDownBox.TextCollection, true, data);
            StiPdfUtils.AddEndLine(data);

            StiPdfUtils.AddTextLine($"/P {this.DropDownBox.Page.Media.ID} 0 R", data);
            // Rect gives the lower-left and upper-right corners in PDF coordinates, already
            // flipped by Arrange, each rounded to four decimals.
            StiPdfUtils.AddTextLine($"/Rect [ {Math.Round(this.DropDownBox.X, 4)} {Math.Round(this.DropDownBox.Y, 4)} {Math.Round(this.DropDownBox.X + this.DropDownBox.SizeX, 4)} {Math.Round(this.DropDownBox.Y + this.DropDownBox.SizeY, 4)} ]", data);

            StiPdfUtils.AddTextLine("/Subtype /Widget", data);
            if (this.DropDownBox.Name != null && this.DropDownBox.Name.Length > 0)
            {
                // /T is the partial field name, and it is skipped when Name is null or empty.
                StiPdfUtils.StringToByteEncoder("/T (", this.DropDownBox.Name, data);
                StiPdfUtils.AddEndLine(data);
            }
            if (this.DropDownBox.IsTooltip)
            {
                StiPdfUtils.StringToByteEncoder("/TU (", this.DropDownBox.TooltipText, data);
                StiPdfUtils.AddEndLine(data);
            }

            if (this.DropDownBox.Text != null && this.DropDownBox.Text.Length > 0)
            {
                var text = this.DropDownBox.Text.Replace("\r\n", "\r").Replace("\r", "\n");
                StiPdfUtils.StringToByteEncoder("/V ", text, true, data);
                StiPdfUtils.AddEndLine(data);
            }

            StiPdfUtils.AddTextLine(">>", data);
            StiPdfUtils.AddEndObject(data);

            Thread.CurrentThread.CurrentCulture = currentCulture;
            // StartByte is set to the byte count of the serialized object.
            this.StartByte = data.Count;

            return data;
        }

    }
}
