/*
 * Draws a filled rectangle, with an optional outline, into a PDF page's content stream. Arrange
 * turns the layout rectangle into PDF page coordinates and registers the drawing with the page.
 * Later, SaveToPageContent emits the fill and stroke operators for the stored rectangle, fill
 * color and pen.
 */
using Stimulsoft.Form.Layout;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Threading;

namespace Stimulsoft.Form.Pdf.Export
{
    internal class StiPdfRectangleDraw : StiPdfDraw, IStiLayoutItem
    {
        #region IStiLayoutItem

        public StiLayoutVerticalAlignment VerticalAlignment { get; set; }

        public StiLayoutHorizontalAlignment HorizontalAlignment { get; set; }

        public Stimulsoft.Form.Properties.StiPadding Margin { get; set; }

        /// <summary>
        /// Rounding to four decimals matches the precision used when coordinates are written out.
        /// </summary>
        public StiSizeD Measure()
        {
            return new StiSizeD(Math.Round(Rectangle.Width, 4), Math.Round(Rectangle.Height, 4));
        }

        /// <summary>
        /// This flips the Y axis to PDF's bottom-left origin by taking the page height minus the
        /// rectangle's height and its top. With a page height of 842, a Y of 100 and a height of
        /// 50, the rectangle's bottom sits at 692.
        /// </summary>
        public void Arrange(StiRectangleD availableSpace)
        {
            var rect = new StiRectangleD(
                Math.Round(availableSpace.X, 4),
                Math.Round(PdfPage.Height - availableSpace.Height - availableSpace.Y, 4),
                Math.Round(availableSpace.Width, 4),
                Math.Round(availableSpace.Height, 4));

            this.Rectangle = rect;
            this.PdfPage.ObjectDrawings.Add(this);
        }

        #endregion


        #region Properties

        internal StiPdfPage PdfPage { get; set; }

        internal StiRectangleD Rectangle { get; set; }

        internal Color FillColor { get; set; }

        internal StiPdfPen Pen { get; set; }
        #endregion

        /// <summary>
        /// The culture is switched to en-US so decimals are written with a dot, as PDF syntax
        /// needs. It is restored at the end.
        /// </summary>
        internal override void SaveToPageContent(StiPdfPage Page, List<byte> data)
        {
            var current = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);

            // page refers to this drawing. The Page parameter is used only to read the document's
            // PDF/A-1 flag.
            var page = this;

            StiPdfUtils.AddTextLine($"{StiPdfUtils.ConvertTransparancyAndColorToBinary(page.FillColor.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(page.FillColor.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(page.FillColor.B)} rg", data);
            // This selects a graphics-state resource named after the fill alpha, so an alpha of
            // 128 gives /GS128N. The step is skipped for PDF/A-1 output.
            if (!Page.Document.PdfA1)
                StiPdfUtils.AddTextLine($"/GS{page.FillColor.A}N gs", data);

            // re f fills the rectangle with the rg color set above.
            StiPdfUtils.AddTextLine($"{Math.Round(page.Rectangle.X, 4)} {Math.Round(page.Rectangle.Y, 4)} {Math.Round(page.Rectangle.Width, 4)} {Math.Round(page.Rectangle.Height, 4)} re f", data);

            // The outline is drawn only when a pen is set. RG sets the stroke color, w sets the
            // line width, and re S strokes the same rectangle.
            if (page.Pen != null)
            {
                StiPdfUtils.AddTextLine($"{StiPdfUtils.ConvertTransparancyAndColorToBinary(page.Pen.Color.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(page.Pen.Color.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(page.Pen.Color.B)} RG", data);
                StiPdfUtils.AddTextLine($"{Math.Round(page.Pen.Width, 4)} w", data);
                StiPdfUtils.AddTextLine($"{Math.Round(page.Rectangle.X, 4)} {Math.Round(page.Rectangle.Y, 4)} {Math.Round(page.Rectangle.Width, 4)} {Math.Round(page.Rectangle.Height, 4)} re S", data);
            }

            Thread.CurrentThread.CurrentCulture = current;
        }

        internal StiPdfRectangleDraw(StiPdfPage page)
        {
            this.PdfPage = page;
        }
    }
}
