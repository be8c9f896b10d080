using Stimulsoft.Form.Items.Elements;
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Pdf.Export.Image;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Properties;

namespace Stimulsoft.Form.Pdf.Export.Barcode
{
    /// <summary>
    /// Converts StiForm's StiBarCode element to a read-only PDF image of the bar code, drawn at the
    /// element's bar code size.
    /// </summary>
    internal class StiPdfBarcodeConverter
    {
        internal static StiPdfImage ExportBarcode(StiPdfPage pdfPage, StiBarCodeElement barCode)
        {
            var pdfImage = new StiPdfImage(pdfPage);

            pdfImage.Name = barCode.GetFullName();
            pdfImage.IsVisible = barCode.Visible;
            pdfImage.IsReadOnly = true;
            pdfImage.IsObligatory = false;
            pdfImage.PreserveAspectRatio = true;
            pdfImage.ImageByte = barCode.GetResizedBarcodeImageByteArray();
            pdfImage.Width = (float)barCode.Width;
            pdfImage.Height = (float)barCode.Height;
            pdfImage.Quality = 1f;
            pdfImage.HorizontalAlignment = StiLayoutHorizontalAlignment.Center;
            pdfImage.Margin = new StiPadding(0);

            return pdfImage;
        }
    }
}
