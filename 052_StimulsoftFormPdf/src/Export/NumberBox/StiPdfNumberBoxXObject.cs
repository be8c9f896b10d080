/*
 * Builds the normal appearance of a number box as a PDF form XObject. The appearance is an
 * optional filled background and stroked border, followed by the Numbers text rendered inside a
 * /Tx marked-content block. The content goes into its own buffer first so its byte count can be
 * written as /Length in the dictionary that precedes it. The page and number box from the
 * constructor supply sizes, colours, the font index and the font object IDs. The Font passed to
 * Save is what the text renderer uses. Thread culture is set to en-US during formatting and
 * restored before the method returns.
 */
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Pdf.Export.Fonts;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Utils;
using Stimulsoft.Form.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Threading;
using static Stimulsoft.Form.Pdf.Export.Utils.StiPdfUtils;

namespace Stimulsoft.Form.Pdf.Export.NumberBox
{
    internal class StiPdfNumberBoxXObject : StiPdfObject
    {
        #region Properties

        internal StiPdfPage Page { get; set; }

        internal StiPdfNumberBox NumberBox { get; set; }

        #endregion

        internal StiPdfNumberBoxXObject(StiPdfPage page, StiPdfNumberBox numberBox)
        {
            this.NumberBox = numberBox;
            this.Page = page;
        }

        #region Methods

        internal List<byte> Save(Font font)
        {
            var clonedCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);

            // This is the same index the annotation uses in /DA, so the /F name in /Resources
            // below matches the default appearance.
            var indexFont = this.Page.Document.PdfFontsInfo.GetFontNumber(this.NumberBox.Font);

            var spanStream = new List<byte>();
            var span = new List<byte>();
            // The text area is built from 2, 0 and the box size reduced by 4 and 1; a 100 by 20
            // box gives 96 and 19.
            var rectFText = new StiRectangleD(2, 0m,
                Math.Round(this.NumberBox.SizeX - 4, 4),
                Math.Round(this.NumberBox.SizeY - 1, 4));

            // The fill and border are drawn only if the background is visible or the border
            // colour is not Transparent.
            if (this.NumberBox.Background.A != 0 || this.NumberBox.BorderColor.ToArgb() != Color.Transparent.ToArgb())
            {
                // q and Q save and restore the graphics state, so the fill colour, stroke colour
                // and line width set here do not carry over to the text.
                AddTextLine("q", spanStream);

                if (this.NumberBox.Background.A != 0)
                {
                    AddTextLine($"{ConvertTransparancyAndColorToBinary(this.NumberBox.Background.R)} {ConvertTransparancyAndColorToBinary(this.NumberBox.Background.G)} {ConvertTransparancyAndColorToBinary(this.NumberBox.Background.B)} rg", spanStream);
                    // The fill covers the whole box, from the origin to SizeX by SizeY.
                    AddTextLine($"0 0 {Math.Round(this.NumberBox.SizeX, 4)} {Math.Round(this.NumberBox.SizeY, 4)} re", spanStream);
                    AddTextLine("f", spanStream);
                }

                if (this.NumberBox.BorderColor.ToArgb() != Color.Transparent.ToArgb())
                {
                    if (this.NumberBox.BorderColor.A != 0)
                    {
                        AddTextLine($"{ConvertTransparancyAndColorToBinary(this.NumberBox.BorderColor.R)} {ConvertTransparancyAndColorToBinary(this.NumberBox.BorderColor.G)} {ConvertTransparancyAndColorToBinary(this.NumberBox.BorderColor.B)} RG", spanStream);

                        // Each border rectangle is inset by half its line width so the stroke
                        // stays inside the BBox. Thin uses the default width 1 with a 0.5 inset,
                        // Normal uses 2 with 1, and Thick uses 3 with 1.5. For example, SizeX 100
                        // Thick gives "1.5 1.5 97 …", stroking from 0 to 100.
                        if (this.NumberBox.BorderWeight == StiLineWeight.Thin)
                        {
                            AddTextLine($"0.5 0.5 {Math.Round(this.NumberBox.SizeX - 1, 4)} {Math.Round(this.NumberBox.SizeY - 1, 4)} re", spanStream);
                        }
                        else if (this.NumberBox.BorderWeight == StiLineWeight.Normal)
                        {
                            AddTextLine($"2 w", spanStream);
                            AddTextLine($"1 1 {Math.Round(this.NumberBox.SizeX - 2, 4)} {Math.Round(this.NumberBox.SizeY - 2, 4)} re", spanStream);
                        }
                        else if (this.NumberBox.BorderWeight == StiLineWeight.Thick)
                        {
                            AddTextLine($"3 w", spanStream);
                            AddTextLine($"1.5 1.5 {Math.Round(this.NumberBox.SizeX - 3, 4)} {Math.Round(this.NumberBox.SizeY - 3, 4)} re", spanStream);
                        }

                        // "s" closes the current path and strokes it with the colour set above.
                        AddTextLine("s", spanStream);
                    }
                }

                AddTextLine($"Q", spanStream);
            }

            // BMC is always opened, matching the EMC that is always emitted.
            AddTextLine($"/Tx BMC ", spanStream);


            // Any alignment other than Left, Center or Right falls back to Left.
            var alignment =
                this.NumberBox.TextAlignment == StiHorizontalAlignment.Left
                            ? StiTextHorAlignment.Left
                        : this.NumberBox.TextAlignment == StiHorizontalAlignment.Center
                            ? StiTextHorAlignment.Center
                        : this.NumberBox.TextAlignment == StiHorizontalAlignment.Right
                            ? StiTextHorAlignment.Right
                        : StiTextHorAlignment.Left;

            // Emits the text-drawing operators for Numbers into the content buffer, aligned
            // horizontally inside rectFText and anchored at the top.
            StiPdfTextRender.RenderText(this.Page, new StiPadding(0, 0, 0, 0), this.NumberBox.Numbers, alignment, this.NumberBox.Foreground, font, rectFText, false, false, true, this.Page.Document.PdfFontsInfo, spanStream, StiVertAlignment.Top, false, false);
            AddTextLine($"EMC", spanStream);
            // The object header is written only after the content is complete, because /Length
            // depends on it.
            AddStartObject(ID, span);

            #region Type XObject

            AddTextLine("<<", span);

            AddTextLine("/Type /XObject", span);
            // The BBox equals the box size and the matrix is identity, so the appearance maps
            // directly onto the annotation's /Rect.
            AddTextLine($"/BBox [ 0.000000 0.000000 {Math.Round(this.NumberBox.SizeX, 4)} {Math.Round(this.NumberBox.SizeY, 4)} ]", span);
            AddTextLine("/FormType 1", span);
            AddTextLine($"/Length {spanStream.Count}", span);
            AddTextLine("/Matrix [ 1.000000 0.000000 0.000000 1.000000 0.000000 0.000000 ]", span);

            #endregion

            AddTextLine("/Resources <<", span);
            AddTextLine("/Font <<", span);
            // FontTypesIds, indexed by the font number, gives the object ID of that font for the
            // resource entry.
            AddTextLine($"/F{indexFont} {this.Page.Document.FontTypesIds[indexFont]} 0 R", span);
            AddTextLine(">>", span);
            AddTextLine("/ProcSet [ /PDF /Text ]", span);
            AddTextLine(">>", span);
            AddTextLine("/Subtype /Form", span);

            AddTextLine(">>", span);

            AddTextLine("stream", span);

            span.AddRange(spanStream);

            // The newline before endstream is added after /Length was computed, so it is not part
            // of the counted data.
            AddTextLine("", span);
            AddTextLine("endstream", span);

            AddEndObject(span);

            Thread.CurrentThread.CurrentCulture = clonedCulture;

            // StartByte receives the byte count of the whole XObject.
            StartByte = span.Count;
            return span;
        }
        #endregion
    }
}
