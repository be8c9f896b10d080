/*
 * Draws a filled, optionally outlined rectangle on a PDF page as a layout item. Measure reports
 * the current Rectangle size. Arrange replaces Rectangle with the laid-out box converted to PDF's
 * bottom-up coordinates and registers the object in the page's ObjectDrawings. SaveToPageContent
 * then writes the fill and stroke operators for that Rectangle, with all coordinates rounded to
 * four decimal places.
 */
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Pdf.Export.Pen;
using Stimulsoft.Form.Pdf.Export.Utils;
using Stimulsoft.Form.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Threading;

namespace Stimulsoft.Form.Pdf.Export.Page
{
    internal class StiPdfRectangleDraw : StiPdfDraw, IStiLayoutItem
    {
        #region Mthods
        public StiSizeD Measure()
        {
            return new StiSizeD(Math.Round(this.Rectangle.Width, 4), Math.Round(this.Rectangle.Height, 4));
        }

        public void Arrange(StiRectangleD availableSpace)
        {
            // Y is flipped from top-down layout space to the rectangle's bottom edge, e.g. page
            // height 842, top 100 and height 50 give Y = 692.
            var rectangle = new StiRectangleD(
                Math.Round(availableSpace.X, 4),
                Math.Round(this.PdfPage.Height - availableSpace.Height - availableSpace.Y, 4),
                Math.Round(availableSpace.Width, 4),
                Math.Round(availableSpace.Height, 4));

            this.Rectangle = rectangle;

            this.PdfPage.ObjectDrawings.Add(this);
        }
        #endregion

        #region Methods.override
        /// <summary>
        /// Switches the thread culture to en-US while formatting, so numbers are written with a
        /// period as the decimal mark, and restores the previous culture at the end.
        /// </summary>
        internal override void SaveToPageContent(StiPdfPage Page, List<byte> data)
        {
            var thread = Thread.CurrentThread;
            var oldCulture = thread.CurrentCulture;
            thread.CurrentCulture = new CultureInfo("en-US", false);

            var obj = this;

            // Sets the fill colour from FillColor's red, green and blue channels, each passed
            // through ConvertTransparancyAndColorToBinary.
            StiPdfUtils.AddTextLine($"{StiPdfUtils.ConvertTransparancyAndColorToBinary(obj.FillColor.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(obj.FillColor.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(obj.FillColor.B)} rg", data);

            // Selects a graphics state named after the fill alpha, e.g. /GS128N gs for alpha 128;
            // when PdfA1 is set, no graphics state is selected.
            if (!Page.Document.PdfA1)
                StiPdfUtils.AddTextLine($"/GS{obj.FillColor.A}N gs", data);

            // Fills the rectangle. The outline below is drawn only when a Pen is set, using the
            // pen's colour as the stroke colour and its width as the line width.
            StiPdfUtils.AddTextLine($"{Math.Round(obj.Rectangle.X, 4)} {Math.Round(obj.Rectangle.Y, 4)} {Math.Round(obj.Rectangle.Width, 4)} {Math.Round(obj.Rectangle.Height, 4)} re f", data);

            if (obj.Pen != null)
            {
                StiPdfUtils.AddTextLine($"{StiPdfUtils.ConvertTransparancyAndColorToBinary(obj.Pen.Color.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(obj.Pen.Color.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(obj.Pen.Color.B)} RG", data);
                StiPdfUtils.AddTextLine($"{Math.Round(obj.Pen.Width, 4)} w", data);
                StiPdfUtils.AddTextLine($"{Math.Round(obj.Rectangle.X, 4)} {Math.Round(obj.Rectangle.Y, 4)} {Math.Round(obj.Rectangle.Width, 4)} {Math.Round(obj.Rectangle.Height, 4)} re S", data);
            }

            thread.CurrentCulture = oldCulture;
        }
        #endregion

        #region Properties
        public StiLayoutVerticalAlignment VerticalAlignment { get; set; }

        public StiLayoutHorizontalAlignment HorizontalAlignment { get; set; }

        public StiPadding Margin { get; set; }

        internal StiPdfPage PdfPage { get; set; }

        internal StiRectangleD Rectangle { get; set; }

        internal Color FillColor { get; set; }

        internal StiPdfPen Pen { get; set; }
        #endregion

        #region Methods
        internal StiPdfRectangleDraw(StiPdfPage page)
        {
            this.PdfPage = page;
        }
        #endregion
    }
}
