/*
 * Creates the PDF image item for a form image element. An element with a non-empty hyperlink or
 * with image data is copied across with its visibility, read-only state, aspect-ratio setting,
 * name, tooltip and a full quality factor. An element with neither gets a zero-size item, so the
 * caller still receives an item but it takes no room.
 */
using Stimulsoft.Form.Pdf.Export.Document;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Image;
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Pdf.Export.Utils;
using Stimulsoft.Form.Pdf.Export.Expressions;
using SystemRectangleF = System.Drawing.RectangleF;
using Stimulsoft.Form.Properties;
using Stimulsoft.Form.Pdf.Export.Services.Pdf.ExportToPdf;
using Stimulsoft.Form.Items.Elements;

namespace Stimulsoft.Form.Pdf.Export.FormToPdfConverter
{
    /// <summary>
    /// Converts StiForm's StiImage element to StiPdf's StiPdfImage element.
    /// </summary>
    internal class StiPdfImageConverter
    {
        #region Methods
        internal static StiPdfImage ExportImage(StiPdfPage pdfPage, StiImageElement imageElement)
        {
            StiPdfImage pdfImage = new StiPdfImage(pdfPage);

            // A hyperlink alone is enough to take this branch, in which case ImageByte receives a
            // null image.
            if (((imageElement.Hyperlink != null) && (imageElement.Hyperlink.Length > 0)) || (imageElement.Image != null))
            {
                pdfImage.IsVisible = imageElement.Visible;
                pdfImage.IsReadOnly = imageElement.ReadOnly;
                pdfImage.IsObligatory = false;
                pdfImage.PreserveAspectRatio = imageElement.PreserveAspectRatio;
                pdfImage.Name = imageElement.GetFullName();
                pdfImage.ImageByte = imageElement.Image;
                pdfImage.Quality = 1.0f;
                pdfImage.HyperLinkString = imageElement.Hyperlink;

                if (imageElement.Tooltip != null && (imageElement.Tooltip.Length > 0))
                {
                    pdfImage.IsTooltip = true;
                    pdfImage.TooltipText = imageElement.Tooltip;
                }
                pdfImage.VerticalAlignment = StiLayoutVerticalAlignment.Stretch;
                // The margin on every side is half the border pen width scaled to PDF units, so
                // the image sits inside the border that ExportElement overlays on the same cell.
                // For example, a pen width of 2 gives a margin of 1 before scaling.
                pdfImage.Margin = new StiPadding((decimal)imageElement.Border.PenWidth / 2 * StiExportToPDF.ScaleCoefficient);
            }
            else
            {
                pdfImage.Width = 0;
                pdfImage.Height = 0;
            }

            return pdfImage;
        }
        #endregion
    }
}
