/*
 * Writes the widget annotation dictionary for one text field, reading every setting from the
 * owning `StiPdfTextBox`. Action entries (`/AA`) and the appearance reference (`/AP`) come first,
 * then border, default appearance, flags, colours, page link, alignment, rectangle, name, tooltip
 * and value. The coordinates come from `Arrange`, so it must have run. Companion objects are
 * referenced only by their IDs, so those IDs must be assigned before `Save` runs.
 */
using Stimulsoft.Form.Helpers;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Stimulsoft.Form.Pdf.Export.TextBox
{
    internal class StiPdfTextBoxAnnot : StiPdfObject
    {
        #region Properties
        internal StiPdfTextBox TextBox { get; set; }
        #endregion

        internal List<byte> Save(StiPdfPage page)
        {
            var oldCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Decimals and font sizes are formatted with the current culture, so it is set to
            // en-US to get a "." decimal separator. It is restored before returning.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US", false);
            var data = new List<byte>();
            int fl = 0;
            int fontIndex = page.Document.PdfFontsInfo.GetFontNumber(this.TextBox.Font);
            string valueStr = "";

            StiPdfUtils.AddStartObject(this.ID, data);

            StiPdfUtils.AddTextLine("<<", data);

            StiPdfUtils.AddTextLine("/Type /Annot", data);

            // Only one branch runs, and a mask wins over password, script and link. The first
            // three branches leave `/AA` open without `/AP`, and the shared `>>` below closes it.
            // The last three close `/AA` themselves (or skip it), open `/AP`, and leave that open
            // for the same `>>`.
            if (!string.IsNullOrEmpty(this.TextBox.MaskString))
            {
                StiPdfUtils.AddTextLine("/AA <<", data);
                StiPdfUtils.AddTextLine($"/K {this.TextBox.Mask.ID} 0 R", data);
            }
            else if (this.TextBox.IsPassword && string.IsNullOrEmpty(this.TextBox.HyperLinkString))
            {
                // A password field without a link writes an empty `/AA` dictionary.
                StiPdfUtils.AddTextLine("/AA <<", data);
            }
            else if (this.TextBox.IsPassword && !string.IsNullOrEmpty(this.TextBox.HyperLinkString))
            {
                StiPdfUtils.AddTextLine("/AA <<", data);
                StiPdfUtils.AddTextLine($"/D {this.TextBox.HyperLink.ID} 0 R", data);
            }
            else if (this.TextBox.IsJS && string.IsNullOrEmpty(this.TextBox.HyperLinkString))
            {
                // A script field writes its action as `/C` and keeps the normal appearance from
                // the XObject.
                StiPdfUtils.AddTextLine("/AA <<", data);
                StiPdfUtils.AddTextLine($"/C {this.TextBox.TextBoxJS.ID} 0 R", data);
                StiPdfUtils.AddTextLine(">>", data);
                StiPdfUtils.AddTextLine("/AP <<", data);
                StiPdfUtils.AddTextLine($"/N {this.TextBox.TextBoxXObject.ID} 0 R", data);
            }
            else if (this.TextBox.IsJS && !string.IsNullOrEmpty(this.TextBox.HyperLinkString))
            {
                StiPdfUtils.AddTextLine("/AA <<", data);
                StiPdfUtils.AddTextLine($"/C {this.TextBox.TextBoxJS.ID} 0 R", data);
                StiPdfUtils.AddTextLine($"/D {this.TextBox.HyperLink.ID} 0 R", data);
                StiPdfUtils.AddTextLine(">>", data);
                StiPdfUtils.AddTextLine("/AP <<", data);
                StiPdfUtils.AddTextLine($"/N {this.TextBox.TextBoxXObject.ID} 0 R", data);
            }
            else if ((!string.IsNullOrEmpty(this.TextBox.HyperLinkString)) && (!this.TextBox.IsPassword) && (!this.TextBox.IsJS))
            {
                StiPdfUtils.AddTextLine("/AA <<", data);
                StiPdfUtils.AddTextLine($"/D {this.TextBox.HyperLink.ID} 0 R", data);
                StiPdfUtils.AddTextLine(">>", data);
                StiPdfUtils.AddTextLine("/AP <<", data);
                StiPdfUtils.AddTextLine($"/N {this.TextBox.TextBoxXObject.ID} 0 R", data);
            }
            else
            {
                // With no mask, password, script or link, only the appearance dictionary is
                // written.
                StiPdfUtils.AddTextLine("/AP <<", data);
                StiPdfUtils.AddTextLine($"/N {this.TextBox.TextBoxXObject.ID} 0 R", data);
            }
            StiPdfUtils.AddTextLine(">>", data);

            // Only `Normal` and `Thick` write a border width, of 2 and 3; any other weight omits
            // `/BS`.
            if ((this.TextBox.BorderWeight == StiLineWeight.Normal))
            {
                StiPdfUtils.AddTextLine("/BS <<", data);
                StiPdfUtils.AddTextLine("/W 2", data);
                StiPdfUtils.AddTextLine(">>", data);
            }
            else if (this.TextBox.BorderWeight == StiLineWeight.Thick)
            {
                StiPdfUtils.AddTextLine("/BS <<", data);
                StiPdfUtils.AddTextLine("/W 3", data);
                StiPdfUtils.AddTextLine(">>", data);
            }

            // The default appearance names the font resource by its document font number and
            // rounds the size to 4 decimals. It then sets the fill colour from the foreground's R,
            // G and B components.
            StiPdfUtils.AddTextLine($"/DA (/F{fontIndex} {Math.Round(this.TextBox.Font.Size, 4)} Tf {StiPdfUtils.ConvertTransparancyAndColorToBinary(TextBox.Foreground.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(TextBox.Foreground.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(TextBox.Foreground.B)} rg)", data);

            if (this.TextBox.IsUnderLine)
            {
                // Underlined fields also get a default style string carrying font family, point
                // size, lower-cased alignment and the foreground as hex, for example `#FF0000`.
                StiPdfUtils.AddTextLine($"/DS (font: {this.TextBox.Font.FontFamily.Name},sans-serif {this.TextBox.Font.SizeInPoints}pt; text-align:{this.TextBox.TextAlignment.ToString().ToLower()}; color:#{this.TextBox.Foreground.R:X2}{this.TextBox.Foreground.G:X2}{this.TextBox.Foreground.B:X2} )", data);
            }

            // Visibility picks between the two annotation flag values 4 and 6.
            if (this.TextBox.IsVisible)
            {
                StiPdfUtils.AddTextLine("/F 4", data);
            }
            else
            {
                StiPdfUtils.AddTextLine("/F 6", data);
            }

            StiPdfUtils.AddTextLine("/FT /Tx", data);

            // Field flags are summed, so a multi-line required field gives 4096 + 2 = 4098. The
            // value is written only when nonzero.
            if (this.TextBox.IsMultiLine)
            {
                fl += 4096;
            }
            if ((this.TextBox.IsReadOnly) || (page.Document.DocumentIsReadOnly))
            {
                // The read-only bit is skipped whenever a hyperlink is set, even on a read-only
                // document.
                if (string.IsNullOrEmpty(this.TextBox.HyperLinkString))
                {
                    fl++;
                }
            }
            if (this.TextBox.IsObligatory)
            {
                fl += 2;
            }
            if (this.TextBox.IsPassword)
            {
                fl += 4202496;
            }
            if (this.TextBox.IsUnderLine)
            {
                fl += 33554432;
            }
            if (fl > 0)
            {
                StiPdfUtils.AddTextLine($"/Ff {fl}", data);
            }

            StiPdfUtils.AddTextLine("/MK <<", data);
            // A colour is written only if it differs from `Transparent` and has nonzero alpha; any
            // colour with alpha 0 is left out.
            if (TextBox.BorderColor.ToArgb() != Color.Transparent.ToArgb())
            {
                if (TextBox.BorderColor.A != 0)
                {
                    StiPdfUtils.AddTextLine($"/BC [ {StiPdfUtils.ConvertTransparancyAndColorToBinary(TextBox.BorderColor.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(TextBox.BorderColor.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(TextBox.BorderColor.B)} ]", data);
                }
            }
            if (TextBox.Background.ToArgb() != Color.Transparent.ToArgb())
            {
                if (TextBox.Background.A != 0)
                {
                    StiPdfUtils.AddTextLine($"/BG [ {StiPdfUtils.ConvertTransparancyAndColorToBinary(TextBox.Background.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(TextBox.Background.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(TextBox.Background.B)} ]", data);
                }
            }
            StiPdfUtils.AddTextLine(">>", data);
            if (this.TextBox.IsMaxLength)
            {
                StiPdfUtils.AddTextLine($"/MaxLen {this.TextBox.MaxLengthCount}", data);
            }
            // The parent page is referenced through the page's `Media` object ID.
            StiPdfUtils.AddTextLine($"/P {this.TextBox.Page.Media.ID} 0 R", data);

            if (this.TextBox.IsUnderLine)
            {
                // Underlined text also goes out as an XHTML rich value. The text is escaped with
                // `SecurityElement.Escape`, so characters such as `<` or `&` cannot break the
                // markup.
                StiPdfUtils.StringToByteEncoder("/RV (", $"<?xml version=\"1.0\"?><body xfa:APIVersion=\"Acroform: 2.7.0.0\" xfa:spec=\"2.1\" xmlns=\"http://www.w3.org/1999/xhtml\" xmlns:xfa=\"http://www.xfa.org/schema/xfa-data/1.0/\"><p dir=\"ltr\" style=\"margin-top:0pt;margin-bottom:0pt;text-valign:middle;font-family:{this.TextBox.Font.FontFamily.Name};font-size:{this.TextBox.Font.Size}pt;text-decoration:underline\">{System.Security.SecurityElement.Escape(this.TextBox.Text)}</p></body>", data);
                StiPdfUtils.AddEndLine(data);
            }

            // Centre writes `/Q 1` and right writes `/Q 2`. Left and any other alignment write no
            // `/Q`.
            switch (this.TextBox.TextAlignment)
            {
                case StiHorizontalAlignment.Center:
                    StiPdfUtils.AddTextLine("/Q 1", data);
                    break;

                case StiHorizontalAlignment.Right:
                    StiPdfUtils.AddTextLine("/Q 2", data);
                    break;

                default:
                    break;
            }
            
            // The rectangle runs from the arranged bottom-left corner to that corner plus the
            // size. `X` 50, `Y` 722, `SizeX` 100 and `SizeY` 20 give `[ 50 722 150 742 ]`.
            StiPdfUtils.AddTextLine($"/Rect [ {Math.Round(this.TextBox.X, 4)} {Math.Round(this.TextBox.Y, 4)} {Math.Round(this.TextBox.X + this.TextBox.SizeX, 4)} {Math.Round(this.TextBox.Y + this.TextBox.SizeY, 4)} ]", data);
            StiPdfUtils.AddTextLine("/Subtype /Widget", data);
            if ((this.TextBox.Name != null) && (this.TextBox.Name.Length > 0))
            {
                StiPdfUtils.StringToByteEncoder("/T (", this.TextBox.Name, data);
                StiPdfUtils.AddEndLine(data);
            }
            if (this.TextBox.IsTooltip)
            {
                StiPdfUtils.StringToByteEncoder("/TU (", this.TextBox.TooltipText, data);
                StiPdfUtils.AddEndLine(data);
            }
            if ((this.TextBox.Text != null) && (this.TextBox.Text.Length > 0))
            {
                // Line breaks are normalised to `\n`, so "a\r\nb\rc" becomes "a\nb\nc". Null or
                // empty text writes no `/V`.
                valueStr = this.TextBox.Text.Replace("\r\n", "\r").Replace("\r", "\n");
            }
            if (!string.IsNullOrEmpty(valueStr))
            {
                StiPdfUtils.StringToByteEncoder("/V ", valueStr, true, data);
                StiPdfUtils.AddEndLine(data);
            }

            StiPdfUtils.AddTextLine(">>", data);

            StiPdfUtils.AddEndObject(data);

            System.Threading.Thread.CurrentThread.CurrentCulture = oldCulture;

            // `StartByte` is set to the total byte count of the object just built.
            this.StartByte = data.Count;

            return data;
        }

        internal StiPdfTextBoxAnnot(StiPdfTextBox textBox)
        {
            this.TextBox = textBox;
        }
    }
}
