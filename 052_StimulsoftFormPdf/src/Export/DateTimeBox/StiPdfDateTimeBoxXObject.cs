/*
 * Builds the appearance of a date-time box as a PDF Form XObject. First it draws an optional
 * background fill and an optional border. Then it renders the box's Date text inside a /Tx
 * marked-content section. The drawing operators are collected in a separate list first, because
 * the object header needs their byte count for /Length. The header then declares the box-sized
 * BBox and the font resource, followed by the stream. The thread culture is switched to en-US
 * while building and restored before returning.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;

using Stimulsoft.Form;
using System.Drawing.Printing;
using Stimulsoft.Form.Pdf.Export.Fonts;
using Stimulsoft.Form.Layout;

namespace Stimulsoft.Form.Pdf.Export.DateTimeBox
{
    internal class StiPdfDateTimeBoxXObject : StiPdfObject
    {
        #region Methods
        internal List<byte> Save(Font font)
        {
            // The current culture is saved here and restored just before the return below.
            CultureInfo cul = System.Threading.Thread.CurrentThread.CurrentCulture;
            // With en-US, interpolated numbers use "." as the decimal separator, which PDF
            // operators require. For example, 12.5 is not written as 12,5.
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);
            {
                // The font number names the /F resource and indexes FontTypesIds for its object
                // reference. It is taken from the box's own Font.
                int fontNumber = Page.Document.PdfFontsInfo.GetFontNumber(DateTimeBox.Font);

                List<byte> contentStr = new List<byte>();

                // The text area is inset 2 on each side horizontally and shortened by 1. For
                // example, SizeX 100 and SizeY 20 give a rectangle of (2, 0, 96, 19).
                var rect = new StiRectangleD(2, 0, Math.Round(DateTimeBox.SizeX - 4, 4), Math.Round(DateTimeBox.SizeY - 1, 4));
                List<byte> resultByte = new List<byte>();

                // q...Q keeps the fill and stroke colors of the frame from carrying over into the
                // text section.
                StiPdfUtils.AddTextLine("q", contentStr);

                // Fully transparent colors are skipped. Checking A != 0 also catches zero-alpha
                // colors other than Color.Transparent.
                if ((DateTimeBox.Background.ToArgb() != Color.Transparent.ToArgb()) && (DateTimeBox.Background.A != 0))
                {
                    // "rg" sets the fill color from the background's R, G and B channels after the
                    // helper converts them.
                    StiPdfUtils.AddTextLine($"{StiPdfUtils.ConvertTransparancyAndColorToBinary(DateTimeBox.Background.R)} " +
                        $"{StiPdfUtils.ConvertTransparancyAndColorToBinary(DateTimeBox.Background.G)} " +
                        $"{StiPdfUtils.ConvertTransparancyAndColorToBinary(DateTimeBox.Background.B)} rg", contentStr);
                    // Fills the whole box, 0,0 to SizeX,SizeY, before the border is drawn on top.
                    StiPdfUtils.AddTextLine($"0 0 {Math.Round(DateTimeBox.SizeX, 4)} {Math.Round(DateTimeBox.SizeY, 4)} re", contentStr);
                    StiPdfUtils.AddTextLine("f", contentStr);
                }

                if ((DateTimeBox.BorderColor.ToArgb() != Color.Transparent.ToArgb()) && (DateTimeBox.BorderColor.A != 0))
                {
                    // "RG" sets the stroke color, which is separate from the fill color above.
                    StiPdfUtils.AddTextLine($"{StiPdfUtils.ConvertTransparancyAndColorToBinary(DateTimeBox.BorderColor.R)} " +
                        $"{StiPdfUtils.ConvertTransparancyAndColorToBinary(DateTimeBox.BorderColor.G)} " +
                        $"{StiPdfUtils.ConvertTransparancyAndColorToBinary(DateTimeBox.BorderColor.B)} RG", contentStr);
                    
                    // The rectangle is inset by half the line width so the stroke stays inside the
                    // BBox. For example, Thick with SizeX 100 gives "3 w" and x 1.5..98.5, so the
                    // stroke spans 0..100. Thin sets no width and relies on the PDF default of 1,
                    // with an inset of 0.5.
                    switch (DateTimeBox.BorderWeight)
                    {
                        case StiLineWeight.Thin:
                            {
                                StiPdfUtils.AddTextLine($"0.5 0.5 {Math.Round(DateTimeBox.SizeX - 1, 4)} {Math.Round(DateTimeBox.SizeY - 1, 4)} re", contentStr);
                                break;
                            }
                        case StiLineWeight.Normal:
                            {
                                StiPdfUtils.AddTextLine("2 w", contentStr);
                                StiPdfUtils.AddTextLine($"1 1 {Math.Round(DateTimeBox.SizeX - 2, 4)} {Math.Round(DateTimeBox.SizeY - 2, 4)} re", contentStr);                                
                                break;
                            }
                        case StiLineWeight.Thick:
                            {
                                StiPdfUtils.AddTextLine("3 w", contentStr);
                                StiPdfUtils.AddTextLine($"1.5 1.5 {Math.Round(DateTimeBox.SizeX - 3, 4)} {Math.Round(DateTimeBox.SizeY - 3,4)} re", contentStr);
                                break;
                            }
                        // Unknown weights draw like Thin.
                        default:
                            {
                                StiPdfUtils.AddTextLine($"0.5 0.5 {Math.Round(DateTimeBox.SizeX - 1, 4)} {Math.Round(DateTimeBox.SizeY - 1, 4)} re", contentStr);
                                break;
                            }
                    }

                    // "s" closes the rectangle path and strokes it.
                    StiPdfUtils.AddTextLine("s", contentStr);
                }

                StiPdfUtils.AddTextLine("Q", contentStr);
                
                // /Tx BMC ... EMC marks this as the variable-text part of a form field's
                // appearance.
                StiPdfUtils.AddTextLine("/Tx BMC ", contentStr);
                StiPdfUtils.AddTextLine("q", contentStr);
                // Selects the resource font by number at the box font's size, rounded to 4 places.
                StiPdfUtils.AddTextLine($"/F{fontNumber} {Math.Round((double)DateTimeBox.Font.Size, 4)} Tf", contentStr);
                
                StiTextHorAlignment stiTextHorAlignment;
                // Maps the box's alignment to the text renderer's enum. Unlisted values become
                // Left.
                switch (DateTimeBox.DateHorizontalAlignment)
                {
                    case StiHorizontalAlignment.Left:
                        {
                            stiTextHorAlignment = StiTextHorAlignment.Left;
                            break;
                        }
                    case StiHorizontalAlignment.Center:
                        {
                            stiTextHorAlignment = StiTextHorAlignment.Center;
                            break;
                        }
                    case StiHorizontalAlignment.Right:
                        {
                            stiTextHorAlignment = StiTextHorAlignment.Right;
                            break;
                        }
                    default:
                        {
                            stiTextHorAlignment = StiTextHorAlignment.Left;
                            break;
                        }
                }

                // Writes the text operators for Date into contentStr, placed in the inset rect,
                // top-aligned with zero padding, using the font passed to Save.
                StiPdfTextRender.RenderText(Page, new Properties.StiPadding(0, 0, 0, 0), DateTimeBox.Date,
                    stiTextHorAlignment, DateTimeBox.Foreground, font, rect, false, false, true, Page.Document.PdfFontsInfo, contentStr, StiVertAlignment.Top, false, false);

                StiPdfUtils.AddTextLine("Q", contentStr);
                StiPdfUtils.AddTextLine("EMC", contentStr);

                // The header is written only now, because /Length depends on the finished content
                // list.
                StiPdfUtils.AddStartObject(this.ID, resultByte);
                StiPdfUtils.AddTextLine("<<", resultByte);
                StiPdfUtils.AddTextLine("/Type /XObject", resultByte);
                // The BBox covers the full box, while the text was drawn in the smaller inset
                // rectangle.
                StiPdfUtils.AddTextLine($"/BBox [ 0.000000 0.000000 {Math.Round(this.DateTimeBox.SizeX, 4)} {Math.Round(this.DateTimeBox.SizeY, 4)} ]", resultByte);
                StiPdfUtils.AddTextLine("/FormType 1", resultByte);
                // /Length must equal the stream's byte count exactly, so it comes from
                // contentStr.Count.
                StiPdfUtils.AddTextLine($"/Length {contentStr.Count}", resultByte);
                StiPdfUtils.AddTextLine("/Matrix [ 1.000000 0.000000 0.000000 1.000000 0.000000 0.000000 ]", resultByte);
                StiPdfUtils.AddTextLine("/Resources <<", resultByte);
                StiPdfUtils.AddTextLine("/Font <<", resultByte);
                // Links /F{n} to the font's object ID from FontTypesIds, as an indirect reference
                // with generation 0.
                StiPdfUtils.AddTextLine($"/F{fontNumber} {Page.Document.FontTypesIds[fontNumber]} 0 R", resultByte);
                StiPdfUtils.AddTextLine(">>", resultByte);
                StiPdfUtils.AddTextLine("/ProcSet [ /PDF /Text ]", resultByte);
                StiPdfUtils.AddTextLine(">>", resultByte);
                StiPdfUtils.AddTextLine("/Subtype /Form", resultByte);
                StiPdfUtils.AddTextLine(">>", resultByte);
                StiPdfUtils.AddTextLine("stream", resultByte);

                // The drawing operators are copied in between "stream" and "endstream".
                resultByte.AddRange(contentStr);

                StiPdfUtils.AddTextLine("", resultByte);
                StiPdfUtils.AddTextLine("endstream", resultByte);

                StiPdfUtils.AddEndObject(resultByte);
                // Puts back the culture saved at the start.
                System.Threading.Thread.CurrentThread.CurrentCulture = cul;
                // StartByte records the full byte length of the XObject.
                this.StartByte = resultByte.Count;

                return resultByte;
            }            
        }
        #endregion


        #region Properties     
        internal StiPdfPage Page { get; set; }
        internal StiPdfDateTimeBox DateTimeBox { get; set; }
        #endregion

        #region Ctor
        /// <summary>
        /// Page supplies the document's font tables and the render target, and the box supplies
        /// size, colors and text.
        /// </summary>
        internal StiPdfDateTimeBoxXObject(StiPdfPage page, StiPdfDateTimeBox dateTimeBox)
        {
            this.DateTimeBox = dateTimeBox;
            this.Page = page;
        }
        #endregion
    }
}
