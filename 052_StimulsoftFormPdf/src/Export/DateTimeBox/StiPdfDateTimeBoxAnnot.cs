/*
 * Writes a date/time box as a PDF text-field widget annotation dictionary. The dictionary links to
 * the box's format, keystroke, script, range-validation and appearance objects through their
 * object IDs. The thread culture is switched to en-US while formatting and restored at the end.
 * Keys are written in a fixed order: additional actions (skipped for PDF/A), appearance, border,
 * default appearance, flags, colours, page, rich value, alignment, rectangle, name, value and
 * tooltip. StartByte receives the byte length of the finished object.
 */
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Properties;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Threading;
using System.Globalization;

namespace Stimulsoft.Form.Pdf.Export.DateTimeBox
{
    internal class StiPdfDateTimeBoxAnnot : StiPdfObject
    {
        internal List<byte> Save(StiPdfPage page, StiPdfDateTimeBox DateTimeBox)
        {
            var currentCulture = Thread.CurrentThread.CurrentCulture;
            // Interpolated decimals such as the font size and the Rect coordinates use the current
            // culture. en-US guarantees a '.' decimal separator, which PDF number syntax requires.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);

            var byteList = new List<byte>();

            // Accumulates the /Ff field flag bits below.
            int intFieldFlags = 0;

            var numFont = page.Document.PdfFontsInfo.GetFontNumber(DateTimeBox.Font);

            #region Object Header
            StiPdfUtils.AddStartObject(this.ID, byteList);
            StiPdfUtils.AddTextLine("<<", byteList);
            #endregion

            #region Sub 
            StiPdfUtils.AddTextLine("/Type /Annot", byteList);

            // The additional-actions dictionary can carry JavaScript, which PDF/A does not permit.
            // It is therefore left out when any PDF/A level is set.
            if (!page.Document.PdfA1 && !page.Document.PdfA2 && !page.Document.PdfA3)
            {
                StiPdfUtils.AddTextLine("/AA <<", byteList);
                // With script but not the current date, only a /C (calculate) action is written.
                // With both, a /D (mouse-down) action runs the script and the format and keystroke
                // actions follow. Otherwise only format and keystroke are written.
                if (DateTimeBox.IsJS && !DateTimeBox.IsCurrentDate)
                {
                    StiPdfUtils.AddTextLine($"/C {DateTimeBox.DateTimeBoxJS.ID} 0 R", byteList);
                }
                else if (DateTimeBox.IsJS && DateTimeBox.IsCurrentDate)
                {
                    StiPdfUtils.AddTextLine($"/D {DateTimeBox.DateTimeBoxJS.ID} 0 R", byteList);
                    StiPdfUtils.AddTextLine($"/F {DateTimeBox.DateTimeBoxDateFormat.ID} 0 R", byteList);
                    StiPdfUtils.AddTextLine($"/K {DateTimeBox.DateTimeBoxDateKeystroke.ID} 0 R", byteList);
                }
                else
                {
                    StiPdfUtils.AddTextLine($"/F {DateTimeBox.DateTimeBoxDateFormat.ID} 0 R", byteList);
                    StiPdfUtils.AddTextLine($"/K {DateTimeBox.DateTimeBoxDateKeystroke.ID} 0 R", byteList);
                }
                // The /V validate action goes out only when range checking is on and a date is
                // present.
                if (DateTimeBox.IsMinMaxValues && !string.IsNullOrEmpty(DateTimeBox.Date))
                {
                    StiPdfUtils.AddTextLine($"/V {DateTimeBox.DateTimeBoxRageValidate.ID} 0 R", byteList);
                }
                StiPdfUtils.AddTextLine(">>", byteList);
            }
            StiPdfUtils.AddTextLine("/AP <<", byteList);
            StiPdfUtils.AddTextLine($"/N {DateTimeBox.DateTimeBoxXObject.ID} 0 R", byteList);
            StiPdfUtils.AddTextLine(">>", byteList);

            // Thin maps to border width 2 and Thick to 3. Any other weight writes no /BS, leaving
            // the viewer's default width.
            if (DateTimeBox.BorderWeight == StiLineWeight.Thin)
            {
                StiPdfUtils.AddTextLine("/BS <<", byteList);
                StiPdfUtils.AddTextLine("/W 2", byteList);
                StiPdfUtils.AddTextLine(">>", byteList);
            }
            else if (DateTimeBox.BorderWeight == StiLineWeight.Thick)
            {
                StiPdfUtils.AddTextLine("/BS <<", byteList);
                StiPdfUtils.AddTextLine("/W 3", byteList);
                StiPdfUtils.AddTextLine(">>", byteList);
            }

            // The default appearance selects font resource F plus the font number, at the size
            // rounded to 4 places. It then sets the RGB fill colour from the foreground colour.
            StiPdfUtils.AddTextLine($"/DA (/F{numFont} {Math.Round((double)DateTimeBox.Font.Size, 4)} Tf {StiPdfUtils.ConvertTransparancyAndColorToBinary(DateTimeBox.Foreground.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(DateTimeBox.Foreground.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(DateTimeBox.Foreground.B)} rg)", byteList);

            // /DS is the default style string for rich text. It is written only with the underline
            // option, which also sets the rich-text flag below.
            if (DateTimeBox.IsUnderLine)
            {
                StiPdfUtils.AddTextLine($"/DS (font: {DateTimeBox.Font.FontFamily.Name},sans-serif {DateTimeBox.Font.SizeInPoints}pt; text-align:{DateTimeBox.DateHorizontalAlignment.ToString().ToLower()}; color:#{DateTimeBox.Foreground.R:X2}{DateTimeBox.Foreground.G:X2}{DateTimeBox.Foreground.B:X2} )", byteList);
            }

            // A default value is written only for a positive DecimalValue; zero or negative values
            // omit /DV.
            if (DateTimeBox.DecimalValue > 0)
            {
                StiPdfUtils.AddTextLine($"/DV ({DateTimeBox.DecimalValue})", byteList);
            }

            // Annotation flag 4 is Print. Flag 6 adds Hidden (bit value 2), so the field still
            // exists but is not shown.
            if (DateTimeBox.IsVisible)
                StiPdfUtils.AddTextLine("/F 4", byteList);
            else
                StiPdfUtils.AddTextLine("/F 6", byteList);

            // /Tx marks a text field; the date is entered as text and shaped by the format and
            // keystroke actions.
            StiPdfUtils.AddTextLine("/FT /Tx", byteList);

            // Multiline sets bit 13; it is combined with the other flags into a single Ff
            // value.
            if (DateTimeBox.ISMultiLine)
                intFieldFlags += 4096;

            // Bit value 1 is ReadOnly, which a document-wide read-only setting forces on every
            // box.
            if (DateTimeBox.ISReadOnly || page.Document.DocumentIsReadOnly)
                intFieldFlags += 1;

            // Bit value 2 is Required.
            if (DateTimeBox.IsObligatory)
                intFieldFlags += 2;

            // 16777216 × 2 = 33554432, the RichText bit. For example, multiline, required and
            // underline together give 4096 + 2 + 33554432 = 33558530.
            if (DateTimeBox.IsUnderLine)
                intFieldFlags += 16777216 * 2;

            // With no flags set, /Ff is omitted and the viewer uses its defaults.
            if (intFieldFlags > 0)
                StiPdfUtils.AddTextLine($"/Ff {intFieldFlags}", byteList);

            StiPdfUtils.AddTextLine("/MK <<", byteList);

            // The outer test skips Color.Transparent. The inner alpha test also skips any other
            // fully transparent colour, so /BC appears only for colours with nonzero alpha.
            if (DateTimeBox.BorderColor.ToArgb() != Color.Transparent.ToArgb())
            {
                if (DateTimeBox.BorderColor.A != 0)
                    StiPdfUtils.AddTextLine($"/BC [ {StiPdfUtils.ConvertTransparancyAndColorToBinary(DateTimeBox.BorderColor.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(DateTimeBox.BorderColor.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(DateTimeBox.BorderColor.B)} ]", byteList);
            }

            if (DateTimeBox.Background.ToArgb() != Color.Transparent.ToArgb())
            {
                if (DateTimeBox.Background.A != 0)
                    StiPdfUtils.AddTextLine($"/BG [ {StiPdfUtils.ConvertTransparancyAndColorToBinary(DateTimeBox.Background.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(DateTimeBox.Background.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(DateTimeBox.Background.B)} ]", byteList);
            }

            StiPdfUtils.AddTextLine(">>", byteList);

            // MaxLengthCount is written as text exactly as stored.
            if (DateTimeBox.ISMaxLength)
                StiPdfUtils.AddTextLine("/MaxLen " + DateTimeBox.MaxLengthCount, byteList);

            // /P links the widget to its page through the page's Media object ID.
            StiPdfUtils.AddTextLine($"/P {DateTimeBox.Page.Media.ID} 0 R", byteList);

            if (DateTimeBox.IsUnderLine)
            {
                // The rich value wraps the date in an XHTML paragraph styled with the box's font
                // and underline decoration, to match the /DS style.
                StiPdfUtils.StringToByteEncoder("/RV (", $"<?xml version=\"1.0\"?><body xfa:APIVersion=\"Acroform: 2.7.0.0\" xfa:spec=\"2.1\" xmlns=\"http://www.w3.org/1999/xhtml\" xmlns:xfa=\"http://www.xfa.org/schema/xfa-data/1.0/\"><p dir=\"ltr\" style=\"margin-top:0pt;margin-bottom:0pt;text-valign:middle;font-family:{DateTimeBox.Font.FontFamily.Name};font-size:{DateTimeBox.Font.Size}pt;text-decoration:underline\">{DateTimeBox.Date}</p></body>", byteList);
                StiPdfUtils.AddEndLine(byteList);
            }
            // /Q is the text alignment: 1 for centre, 2 for right. Left and any other value write
            // nothing, so the default of 0 (left) applies.
            switch (DateTimeBox.DateHorizontalAlignment)
            {
                case StiHorizontalAlignment.Center:
                    StiPdfUtils.AddTextLine("/Q 1", byteList);
                    break;

                case StiHorizontalAlignment.Right:
                    StiPdfUtils.AddTextLine("/Q 2", byteList);
                    break;
            }

            // Corners are the lower-left (X, Y) and X + SizeX, Y + SizeY, each rounded to 4
            // places.
            StiPdfUtils.AddTextLine($"/Rect [ {Math.Round(DateTimeBox.X, 4)} {Math.Round(DateTimeBox.Y, 4)} {Math.Round(DateTimeBox.X + DateTimeBox.SizeX, 4)} {Math.Round(DateTimeBox.Y + DateTimeBox.SizeY, 4)} ]", byteList);
            StiPdfUtils.AddTextLine("/Subtype /Widget", byteList);

            if (DateTimeBox.Name != null && DateTimeBox.Name.Length > 0)
            {
                StiPdfUtils.StringToByteEncoder("/T (", DateTimeBox.Name, byteList);
                StiPdfUtils.AddEndLine(byteList);
            }

            // Scripted fields and range-checked fields with a date get the raw Date string. Other
            // fields with a date get DecimalValue when it is positive, and the date otherwise.
            if (DateTimeBox.IsJS || (DateTimeBox.IsMinMaxValues && !string.IsNullOrEmpty(DateTimeBox.Date)))
            {
                StiPdfUtils.StringToByteEncoder("/V (", DateTimeBox.Date, byteList);
            }
            else if (!string.IsNullOrEmpty(DateTimeBox.Date))
            {
                if (DateTimeBox.DecimalValue > 0)
                    StiPdfUtils.StringToByteEncoder("/V (", DateTimeBox.DecimalValue.ToString(), byteList);
                else
                    StiPdfUtils.StringToByteEncoder("/V (", DateTimeBox.Date, byteList);
            }
            // This line break runs whether or not a /V entry was written.
            StiPdfUtils.AddEndLine(byteList);

            // /TU is the user-facing tooltip text shown by viewers.
            if (DateTimeBox.IsTooltip)
            {
                StiPdfUtils.StringToByteEncoder("/TU (", DateTimeBox.ToolTipText, byteList);
                StiPdfUtils.AddEndLine(byteList);
            }
            #endregion

            #region Close Header
            StiPdfUtils.AddTextLine(">>", byteList);
            StiPdfUtils.AddEndObject(byteList);
            #endregion

            // Restores the caller's culture, which was replaced at the start of the method.
            Thread.CurrentThread.CurrentCulture = currentCulture;

            // StartByte holds the byte length of the serialized object.
            this.StartByte = byteList.Count;
            return byteList;
        }
    }
}
