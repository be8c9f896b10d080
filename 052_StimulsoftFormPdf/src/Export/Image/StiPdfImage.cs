/*
 * Lays out one image on a PDF page and holds the objects that later write it. Measure reports the
 * stored Width and Height multiplied by StiExportToPDF.ScaleCoefficient. Arrange divides the
 * available rectangle by that coefficient, optionally keeping the image's aspect ratio, and stores
 * the size. It then sets X and Y from the alignments, flipping Y against the page height, and adds
 * the item to the page's ObjectDrawings. The constructor creates the helper PDF objects, whose IDs
 * refer to one another when they are saved: content, nested forms, mask, color space, annotation,
 * script and link.
 */
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Services.Pdf.ExportToPdf;
using Stimulsoft.Form.Pdf.Export.Utils;
using Stimulsoft.Form.Properties;
using System.Collections.Generic;

namespace Stimulsoft.Form.Pdf.Export.Image
{
    internal class StiPdfImage : StiPdfDraw, IStiLayoutItem
    {
        /// <summary>
        /// Each instance gets a fresh GUID, so two images never share a default name.
        /// </summary>
        internal string Name { get; set; } = System.Guid.NewGuid().ToString();

        internal bool IsVisible { get; set; } = true;

        public StiLayoutVerticalAlignment VerticalAlignment { get; set; }

        public StiLayoutHorizontalAlignment HorizontalAlignment { get; set; }

        public StiPadding Margin { get; set; }

        internal string TooltipText { get; set; } = "";

        /// <summary>
        /// Passed as the JPEG quality when StiPdfImageContent re-encodes ImageByte.
        /// </summary>
        internal float Quality { get; set; } = 1;

        internal StiPdfPage PdfPage { get; set; }

        internal byte[] ImageByte { get; set; }

        internal string HyperLinkString { get; set; } = "";

        internal bool PreserveAspectRatio { get; set; }

        internal StiPdfImageContent ImageContent { get; set; }

        internal StiPdfImageXObject ImageXObject { get; set; }

        internal StiPdfImageXObjectSecond ImageXObjectSecond { get; set; }

        internal StiPdfImageXObjectWithoutImage ImageXObjectWithoutImage { get; set; }

        internal StiPdfImageAnnot ImageAnnot { get; set; }

        internal StiPdfImageJS ImageJS { get; set; }

        internal StiPdfImageICCBased ImageICCBased { get; set; }

        internal StiPdfImageMask ImageMask { get; set; }

        internal StiPdfImageHyperLink HyperLink { get; set; }

        internal float Height { get; set; }

        internal float Width { get; set; }

        internal decimal X { get; set; }

        internal decimal Y { get; set; }

        internal bool IsReadOnly { get; set; } = false;

        internal bool IsObligatory { get; set; } = false;

        internal bool IsTooltip { get; set; } = false;

        internal bool IsImportImageClick { get; set; } = false;

        /// <summary>
        /// When true, Arrange leaves ImageWidth, ImageHeight and ImageByte as they were set,
        /// instead of deriving them from the layout box.
        /// </summary>
        internal bool IsRealSizeImageNeed { get; set; } = false;

        /// <summary>
        /// ImageWidth and ImageHeight are the painted image size that StiPdfImageXObjectSecond
        /// uses, while Width and Height are the box size that StiPdfImageXObject uses.
        /// </summary>
        internal float ImageHeight { get; set; }

        internal float ImageWidth { get; set; }

        internal int Transparency { get; set; } = 255;

        internal StiPdfImage(StiPdfPage page)
        {
            PdfPage = page;
            ImageContent = new();
            ImageXObject = new();
            ImageXObjectSecond = new();
            ImageAnnot = new();
            ImageXObjectWithoutImage = new();
            ImageJS = new();
            ImageICCBased = new();
            ImageMask = new();
            HyperLink = new();
        }

        public StiSizeD Measure()
        {
            // Width and Height are kept unscaled, so they are multiplied here; with a coefficient
            // of 2, a Width of 50 measures as 100.
            return new StiSizeD((decimal)Width * StiExportToPDF.ScaleCoefficient, (decimal)Height * StiExportToPDF.ScaleCoefficient);
        }

        public void Arrange(StiRectangleD availableSpace)
        {
            // Sizing runs only when there is image data or a link; otherwise Width and Height keep
            // their earlier values and only the position is computed.
            if (ImageByte != null || !string.IsNullOrEmpty(HyperLinkString))
            {
                decimal availableWidth = availableSpace.Width;
                decimal availableHeight = availableSpace.Height;

                if (PreserveAspectRatio && ImageByte != null)
                {
                    var availableAspectRatio = StiPdfImageHelper.GetImageAspectRatio(ImageByte);
                    // Shrinks the available rectangle to the largest size with the image's own
                    // aspect ratio, so the picture is not distorted.
                    var size = StiPdfImageHelper.FitItemPreservingAspectRatio(availableAspectRatio, availableSpace.Width, availableSpace.Height);
                    availableWidth = size.Width;
                    availableHeight = size.Height;
                }

                // Dividing undoes the scaling that Measure applies, and the int cast truncates;
                // with a coefficient of 1, a width of 101.7 becomes 101.
                int width = (int)(availableWidth / StiExportToPDF.ScaleCoefficient);
                int height = (int)(availableHeight / StiExportToPDF.ScaleCoefficient);

                Width = width;
                Height = height;

                // Unless the real size is required, the painted size follows the box exactly.
                if (!IsRealSizeImageNeed)
                {
                    ImageWidth = width;
                    ImageHeight = height;
                }

                if (ImageByte != null && !IsRealSizeImageNeed)
                {
                    // Decodes the bytes only to read the bitmap's pixel dimensions, which are then
                    // passed on to the resize helper.
                    var byteArrayToImage = new System.Drawing.Bitmap(new System.IO.MemoryStream(ImageByte));
                    ImageByte = StiPdfImageHelper.GetResizedImageByteArray(ImageByte, byteArrayToImage.Width, byteArrayToImage.Height);
                }
            }

            // Stretch is placed like Left; the width is not widened beyond the size fitted above.
            if (HorizontalAlignment == StiLayoutHorizontalAlignment.Left || HorizontalAlignment == StiLayoutHorizontalAlignment.Stretch)
            {
                X = availableSpace.X;
            }
            else if (HorizontalAlignment == StiLayoutHorizontalAlignment.Center)
            {
                // Centres the scaled width in the area; for X 10, area width 200 and scaled width
                // 100, X is 10 + 50 = 60.
                X = availableSpace.X + (availableSpace.Width - (decimal)Width * StiExportToPDF.ScaleCoefficient) / 2;
            }
            else if (HorizontalAlignment == StiLayoutHorizontalAlignment.Right)
            {
                X = availableSpace.X + availableSpace.Width - (decimal)Width * StiExportToPDF.ScaleCoefficient;
            }

            // PDF measures Y from the page bottom, so the top edge is turned into a bottom-left
            // corner; for page height 800, Y 100 and scaled height 50, Y is 800 − 100 − 50 − 0.5 =
            // 649.5.
            if (VerticalAlignment == StiLayoutVerticalAlignment.Top || VerticalAlignment == StiLayoutVerticalAlignment.Stretch)
            {
                Y = PdfPage.Height - availableSpace.Y - (decimal)Height * StiExportToPDF.ScaleCoefficient - .5m;
            }
            else if (VerticalAlignment == StiLayoutVerticalAlignment.Center)
            {
                // Starts at the area's bottom edge and adds half of the leftover height.
                Y = PdfPage.Height - availableSpace.Y - availableSpace.Height - .5m + (availableSpace.Height - (decimal)Height * StiExportToPDF.ScaleCoefficient) / 2;
            }
            else if (VerticalAlignment == StiLayoutVerticalAlignment.Bottom)
            {
                // Puts the image on the area's bottom edge, with the same half-unit offset.
                Y = PdfPage.Height - availableSpace.Y - availableSpace.Height - .5m;
            }

            // Each call to Arrange adds the item again, so arranging twice registers it twice.
            PdfPage.ObjectDrawings.Add(this);
        }

        /// <summary>
        /// Writes nothing into the page stream; the image is output by the helper objects instead.
        /// </summary>
        internal override void SaveToPageContent(StiPdfPage Page, List<byte> data)
        {
        }
    }
}
