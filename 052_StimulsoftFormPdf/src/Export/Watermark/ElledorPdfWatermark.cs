/*
 * Places one full-page image onto a PDF page as a layout item. Measure returns the page size
 * rounded to whole units. Arrange pins the item at the origin and adds it to the page's
 * ObjectDrawings, which is how it gets drawn later. The constructor creates the two objects that
 * write the image data: the colour image and its grayscale soft mask. SaveToPageContent then draws
 * the image through a transparency graphics state.
 */
using System;
using System.Collections.Generic;
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Utils;

namespace Stimulsoft.Form.Pdf.Export.Watermark
{
    class StiPdfWatermark : StiPdfDraw, IStiLayoutItem
    {
        internal StiPdfPage PdfPage { get; set; }
        internal byte[] ImageByte { get; set; }
        internal int Transparency { get; set; } = 255;
        internal decimal ScalingWidth { get; set; } = 1;
        internal decimal ScalingHeight { get; set; } = 1;

        public StiLayoutVerticalAlignment VerticalAlignment { get; set; }

        public StiLayoutHorizontalAlignment HorizontalAlignment { get; set; }

        public Properties.StiPadding Margin { get; set; }

        internal string Name { get; set; } = Guid.NewGuid().ToString();

        internal StiPdfWatermarkContent WatermarkContent { get; set; }
        internal StiPdfWatermarkXobject WatermarkXobject { get; set; }

        internal string ImagePath { get; set; }

        internal float Quality { get; set; } = 1;

        internal decimal X { get; set; }

        internal decimal Y { get; set; }

        internal int Height { get; set; }

        internal int Width { get; set; }

        internal StiPdfWatermark(StiPdfPage page)
        {
            PdfPage = page;
            WatermarkContent = new StiPdfWatermarkContent(this);
            WatermarkXobject = new StiPdfWatermarkXobject(this);
        }

        public StiSizeD Measure()
        {
            return new StiSizeD(Math.Round(PdfPage.Width, 0), Math.Round(PdfPage.Height, 0));
        }

        public void Arrange(StiRectangleD availableSpace)
        {
            X = 0;
            Y = 0;
            // Each call to Arrange adds the item again, so arranging twice draws the image twice.
            PdfPage.ObjectDrawings.Add(this);
        }

        internal override void SaveToPageContent(StiPdfPage Page, List<byte> data)
        {
            var self = this;

            // The q/Q pair saves and restores the graphics state, so the opacity and matrix set
            // here do not reach drawings that follow.
            StiPdfUtils.AddTextLine("q", data);
            StiPdfUtils.AddTextLine("0 0 0 rg", data);
            // The gs operator selects a named ExtGState from the page resources, and the name
            // comes from Transparency, e.g. 255 gives /GS255N.
            StiPdfUtils.AddTextLine($"/GS{self.Transparency}N gs", data);
            // The cm matrix stretches the unit image square to Width by Height at X,Y; e.g. Width
            // 600, Height 800 at the origin writes "600 0 0 800 0 0 cm".
            StiPdfUtils.AddTextLine($"{this.Width} 0 0 {this.Height} {self.X} {self.Y} cm", data);
            StiPdfUtils.AddTextLine("/Image0 Do", data);
            StiPdfUtils.AddTextLine("Q", data);
        }
    }
}
