/*
 * Writes the PDF widget annotation dictionary for a number-entry text field as a list of bytes.
 * While it formats, the thread culture is set to en-US, and the original culture is restored after
 * the object is closed. The dictionary refers by object ID to companion objects built in the same
 * folder. These are the appearance XObject and, outside PDF/A, the format, keystroke, optional
 * calculate and optional range-validate JavaScript actions. Field flags, colours, alignment,
 * rectangle, name, value and tooltip all come from the number box settings.
 */
using Stimulsoft.Form.Pdf.Export.Page;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Threading;
using static Stimulsoft.Form.Pdf.Export.Utils.StiPdfUtils;

namespace Stimulsoft.Form.Pdf.Export.NumberBox
{
    internal class StiPdfNumberBoxAnnot : Object.StiPdfObject
    {
        #region Methods

        /// <summary>
        /// The page supplies the document's font table and its PDF/A and read-only settings; the
        /// number box supplies everything else. Every companion object referenced below must
        /// already have its ID assigned, since only "ID 0 R" references are written here.
        /// </summary>
        internal List<byte> Save(StiPdfPage page, StiPdfNumberBox numberBox)
        {
            var clonedCulture = Thread.CurrentThread.CurrentCulture;
            // Interpolated decimals follow the current culture, so a font size of 10.5 would come
            // out as "10,5" under a comma culture and break the PDF syntax; en-US forces "10.5".
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);

            var span = new List<byte>();
            var isTextArea = 0;
            var indexFont = page.Document.PdfFontsInfo.GetFontNumber(numberBox.Font);

            AddStartObject(ID, span);

            AddTextLine("<<", span);
            AddTextLine("/Type /Annot", span);
            
            // PDF/A does not allow JavaScript actions, so the whole /AA dictionary is left out
            // when any of the three PDF/A levels is requested.
            if (!page.Document.PdfA1 && !page.Document.PdfA2 && !page.Document.PdfA3)
            {
                AddTextLine("/AA <<", span);

                if (numberBox.IsJS) AddTextLine($"/C {numberBox.NumberBoxJS.ID} 0 R", span);

                // /F and /K are written unconditionally here, so the format and keystroke objects
                // are needed whenever the document is not PDF/A; /C and /V appear only when IsJS
                // or IsMinMaxValues is set.
                AddTextLine($"/F {numberBox.NumberBoxNumberFormat.ID} 0 R", span);
                AddTextLine($"/K {numberBox.NumberBoxNumberKeystroke.ID} 0 R", span);

                if (numberBox.IsMinMaxValues)
                    AddTextLine($"/V {numberBox.NumberBoxRageValidate.ID} 0 R", span);

                AddTextLine(">>", span);
            }

            // The normal appearance points at the form XObject that StiPdfNumberBoxXObject draws
            // for this box.
            AddTextLine("/AP <<", span);
            AddTextLine($"/N {numberBox.NumberBoxXObject.ID} 0 R", span);
            AddTextLine(">>", span);

            // These border widths match the stroke widths drawn in the appearance stream (2 for
            // Normal, 3 for Thick); other weights get no /BS entry.
            if (numberBox.BorderWeight == StiLineWeight.Normal)
            {
                AddTextLine("/BS <<", span);
                AddTextLine("/W 2", span);
                AddTextLine(">>", span);
            }
            else if (numberBox.BorderWeight == StiLineWeight.Thick)
            {
                AddTextLine("/BS <<", span);
                AddTextLine("/W 3", span);
                AddTextLine(">>", span);
            }            

            // The default appearance string uses the same font number that the XObject lists in
            // its /Resources. For example, font 3 at 10.5 with a foreground colour gives "/F3 10.5
            // Tf r g b rg", where each channel has gone through
            // ConvertTransparancyAndColorToBinary.
            AddTextLine($"/DA (/F{indexFont} {Math.Round(numberBox.Font.Size, 4)} Tf {ConvertTransparancyAndColorToBinary(numberBox.Foreground.R)} {ConvertTransparancyAndColorToBinary(numberBox.Foreground.G)} {ConvertTransparancyAndColorToBinary(numberBox.Foreground.B)} rg)", span);


            if (numberBox.IsUnderLine)
            {
                // The default style string is written only for underlined boxes, together with
                // /RV. The colour is hex RGB, so R=255, G=0, B=16 gives "#FF0010".
                AddTextLine($"/DS (font: {numberBox.Font.FontFamily.Name},sans-serif {numberBox.Font.SizeInPoints}pt; text-align:{numberBox.TextAlignment.ToString().ToLower()}; color:#{numberBox.Foreground.R:X2}{numberBox.Foreground.G:X2}{numberBox.Foreground.B:X2} )", span);
            }

            // A default value is written only when DecimalValue is positive; zero or negative
            // values give no /DV.
            if (numberBox.DecimalValue > 0)
                AddTextLine($"/DV ({numberBox.DecimalValue})", span);

            // 4 is the Print annotation flag; 6 adds Hidden (2) to Print.
            if (numberBox.IsVisible)
                AddTextLine("/F 4", span);
            else
                AddTextLine("/F 6", span);

            // /Tx makes the field a text field.
            AddTextLine("/FT /Tx", span);

            // The flags are summed as bits: ReadOnly 1, Required 2, Multiline 4096 and RichText
            // 33554432. For example, a multiline, read-only, required box gives 4096 + 1 + 2 =
            // 4099.
            if (numberBox.ISMultiLine)
                isTextArea += 4096;

            if (numberBox.ISReadOnly || page.Document.DocumentIsReadOnly)
            {
                isTextArea ++;
            }
            if (numberBox.IsObligatory)
            {
                isTextArea += 2;
            }
            if (numberBox.IsUnderLine)
            {
                isTextArea += 33554432;
            }

            // A single /Ff carries all field flags, including multiline (4096).
            if (isTextArea > 0)
                AddTextLine($"/Ff {isTextArea}", span);



            // The appearance characteristics dictionary is always opened. It may stay empty when
            // both colours are Transparent or fully transparent.
            AddTextLine("/MK <<", span);

            if (numberBox.BorderColor.ToArgb() != Color.Transparent.ToArgb())
            {
                if (numberBox.BorderColor.A != 0)
                    AddTextLine($"/BC [ {ConvertTransparancyAndColorToBinary(numberBox.BorderColor.R)} {ConvertTransparancyAndColorToBinary(numberBox.BorderColor.G)} {ConvertTransparancyAndColorToBinary(numberBox.BorderColor.B)} ]", span);
            }

            if (numberBox.Background.ToArgb() != Color.Transparent.ToArgb())
            {
                if (numberBox.Background.A != 0)
                    AddTextLine($"/BG [ {ConvertTransparancyAndColorToBinary(numberBox.Background.R)} {ConvertTransparancyAndColorToBinary(numberBox.Background.G)} {ConvertTransparancyAndColorToBinary(numberBox.Background.B)} ]", span);
            }

            AddTextLine(">>", span);

            if (numberBox.ISMaxLength)
                AddTextLine("/MaxLen " + numberBox.MaxLengthCount, span);

            // The field is tied to its page through the page's Media object ID.
            AddTextLine($"/P {numberBox.Page.Media.ID} 0 R", span);

            if (numberBox.IsUnderLine)
            {
                // The rich-text value is XHTML carrying the box's font family, size and underline
                // decoration around Numbers. It is needed because the RichText flag was set above.
                StringToByteEncoder("/RV (", $"<?xml version=\"1.0\"?><body xfa:APIVersion=\"Acroform: 2.7.0.0\" xfa:spec=\"2.1\" xmlns=\"http://www.w3.org/1999/xhtml\" xmlns:xfa=\"http://www.xfa.org/schema/xfa-data/1.0/\"><p dir=\"ltr\" style=\"margin-top:0pt;margin-bottom:0pt;text-valign:middle;font-family:{numberBox.Font.FontFamily.Name};font-size:{numberBox.Font.Size}pt;text-decoration:underline\">{numberBox.Numbers}</p></body>", span);
                AddEndLine(span);
            }

            // Left alignment is the PDF default (/Q 0), so only Center and Right write a quadding
            // entry.
            switch (numberBox.TextAlignment)
            {
                case StiHorizontalAlignment.Center:
                    AddTextLine("/Q 1", span);
                    break;

                case StiHorizontalAlignment.Right:
                    AddTextLine("/Q 2", span);
                    break;

                default:
                    break;
            }


            // The rectangle runs from the lower-left corner to the corner offset by the size. For
            // example, X=10, Y=20, SizeX=100, SizeY=18 gives [ 10 20 110 38 ].
            AddTextLine($"/Rect [ {Math.Round(numberBox.X, 4)} {Math.Round(numberBox.Y, 4)} {Math.Round(numberBox.X + numberBox.SizeX, 4)} {Math.Round(numberBox.Y + numberBox.SizeY, 4)} ]", span);
            AddTextLine("/Subtype /Widget", span);

            if (numberBox.Name != null && numberBox.Name.Length > 0)
            {
                StringToByteEncoder("/T (", numberBox.Name, span);
                AddEndLine(span);
            }

            // When a script or a range check is attached, the raw Numbers text becomes the value.
            // Otherwise a positive DecimalValue is used, and failing that DecimalNumbers.
            if (numberBox.IsJS || numberBox.IsMinMaxValues) // /V VALUE
                AddTextLine("/V (" + numberBox.Numbers + ")", span);
            else
            {
                if (numberBox.DecimalValue > 0)
                {
                    if (!string.IsNullOrEmpty(numberBox.DecimalValue.ToString()))
                        AddTextLine($"/V ({numberBox.DecimalValue})", span);
                }
                else
                {
                    if (!string.IsNullOrEmpty(numberBox.DecimalNumbers.ToString()))
                        AddTextLine($"/V ({numberBox.DecimalNumbers})", span);
                }
            }

            // The tooltip text is encoded the same way as the field name.
            if (numberBox.IsTooltip)        // /TU
            {
                StringToByteEncoder("/TU (", numberBox.ToolTipText, span);
                AddEndLine(span);
            }

            AddEndLine(span);
            AddTextLine(">>", span);

            AddEndObject(span);

            Thread.CurrentThread.CurrentCulture = clonedCulture;

            // StartByte receives the byte count of the finished object.
            StartByte = span.Count;
            return span;
        }

        #endregion
    }
}
