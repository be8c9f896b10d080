/*
 * Wraps a form's PDF signature element in a single-cell grid whose minimum column width is the
 * signature panel width scaled to PDF units. When the element is visible, the cell stacks an
 * optional red placeholder caption on a filled background rectangle, then the signature field
 * itself. When it is hidden, the grid is returned empty but still reserves that width.
 */
namespace Stimulsoft.Form.Pdf.Export.FormToPdfConverter
{
    using System.Drawing;
    using Stimulsoft.Form.Items.Elements;
    using Stimulsoft.Form.Layout;
    using Stimulsoft.Form.Pdf.Export.DigitalSignature;
    using Stimulsoft.Form.Pdf.Export.Page;
    using Stimulsoft.Form.Pdf.Export.Services.Pdf.ExportToPdf;
    using Stimulsoft.Form.Pdf.Export.TextBox;

    /// <summary>
    ///  Converts StiForm's StiSignature element to StiPdf's StiPdfSignature element.
    /// </summary>
    public class StiPdfDigitalSignatureConverter
    {
        #region Methods
        internal static StiGridLayout ExportDigitalSignature(StiPdfPage pdfPage, StiPDFSignatureElement signature)
        {
            StiGridLayout grid = new StiGridLayout(1, 1);
            grid.SetColumnMinWidth(0, signature.SignaturePanelWidth * StiExportToPDF.ScaleCoefficient);
            grid.HorizontalAlignment = StiLayoutHorizontalAlignment.Center;

            if (signature.Visible)
            {

                if (!string.IsNullOrEmpty(signature.Placeholder))
                {
                    StiPdfTextBox pdfText = new StiPdfTextBox(pdfPage);
                    pdfText.Font = new Font(signature.Font.FontFamily, 6, FontStyle.Bold);
                    pdfText.IsReadOnly = true;
                    pdfText.Foreground = Color.Red;
                    pdfText.Background = Color.Transparent;
                    pdfText.BorderColor = Color.Transparent;
                    pdfText.Text = signature.Placeholder;
                    pdfText.TextAlignment = StiHorizontalAlignment.Center;
                    pdfText.VerticalAlignment = StiLayoutVerticalAlignment.Center;
                    pdfText.Name = signature.GetFullName() + "Placeholder";
                    pdfText.IsLabel = true;

                    // Background, caption and signature all go into cell (0,0) in that order, so
                    // they overlap in one area instead of being laid out side by side.
                    StiPdfRectangleDraw backGround = new StiPdfRectangleDraw(pdfPage);
                    backGround.FillColor = signature.PlaceholderBackColor;
                    grid.Add(backGround, 0, 0, 1, 1);

                    grid.Add(pdfText, 0, 0, 1, 1);
                }

                StiPdfDigitalSignature pdfSignature = new StiPdfDigitalSignature(pdfPage);
                pdfSignature.Font = signature.Font;
                // Width and height use the same scale coefficient as the column minimum, so the
                // field matches the width the grid reserves.
                pdfSignature.SizeX = signature.SignaturePanelWidth * StiExportToPDF.ScaleCoefficient;
                pdfSignature.SizeY = signature.SignaturePanelHeight * StiExportToPDF.ScaleCoefficient;
                pdfSignature.Name = signature.GetFullName();
                if (signature.Tooltip.Length > 0)
                {
                    pdfSignature.IsTooltip = true;
                    pdfSignature.TooltipText = signature.Tooltip;
                }
                // A read-only element becomes a disabled field.
                pdfSignature.IsEnabled = !signature.ReadOnly;
                pdfSignature.IsObligatory = signature.Required;
                pdfSignature.IsVisible = signature.Visible;

                grid.Add(pdfSignature, 0, 0, 1, 1);
            }

            return grid;
        }
        #endregion
    }
}
