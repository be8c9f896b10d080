using System;
using System.Collections.Generic;
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Utils;

namespace Stimulsoft.Form.Pdf.Export.Watermark
{
    class ElledorPdfWatermark : ElledorPdfDraw, IElledorLayoutItem
    {
        internal ElledorPdfPage PdfPage { get; set; }
        internal byte[] ImageByte { get; set; }
        /// <summary>
        /// Selects the graphics state resource "/GS{Transparency}N". 255 is the default value.
        /// </summary>
        internal int Transparency { get; set; } = 255;
        internal decimal ScalingWidth { get; set; } = 1;
        internal decimal ScalingHeight { get; set; } = 1;

        public ElledorLayoutVerticalAlignment VerticalAlignment { get; set; }

        public ElledorLayoutHorizontalAlignment HorizontalAlignment { get; set; }

        public Properties.ElledorPadding Margin { get; set; }

        internal string Name { get; set; } = Guid.NewGuid().ToString();

        internal ElledorPdfWatermarkContent WatermarkContent { get; set; }
        internal ElledorPdfWatermarkXobject WatermarkXobject { get; set; }

        internal string ImagePath { get; set; }

        internal float Quality { get; set; } = 1;

        internal decimal X { get; set; }

        internal decimal Y { get; set; }

        internal int Height { get; set; }

        internal int Width { get; set; }

        internal ElledorPdfWatermark(ElledorPdfPage page)
        {
            PdfPage = page;
            WatermarkContent = new ElledorPdfWatermarkContent(this);
            WatermarkXobject = new ElledorPdfWatermarkXobject(this);
        }

        public ElledorSizeD Measure()
        {
            // Fills the whole page, rounded to whole units.
            return new ElledorSizeD(Math.Round(PdfPage.Width, 0), Math.Round(PdfPage.Height, 0));
        }

        public void Arrange(ElledorRectangleD availableSpace)
        {
            // The watermark is always placed at the page origin, whatever alignment and margin are
            // set.
            X = 0;
            Y = 0;
            PdfPage.ObjectDrawings.Add(this);
        }

        internal override void SaveToPageContent(ElledorPdfPage Page, List<byte> data)
        {
            var self = this;

            ElledorPdfUtils.AddTextLine("q", data);
            ElledorPdfUtils.AddTextLine("0 0 0 rg", data);
            ElledorPdfUtils.AddTextLine($"/GS{self.Transparency}N gs", data);
            // The image unit square is scaled to Width by Height and moved to X, Y. The Do
            // operator must come after this matrix.
            ElledorPdfUtils.AddTextLine($"{this.Width} 0 0 {this.Height} {self.X} {self.Y} cm", data);
            ElledorPdfUtils.AddTextLine("/Image0 Do", data);
            ElledorPdfUtils.AddTextLine("Q", data);
        }
    }
}
