using Stimulsoft.Form.Items.Elements;
using Stimulsoft.Form.Pdf.Export.Button;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Utils;
using Stimulsoft.Form.Properties;

namespace Stimulsoft.Form.Pdf.Export.FormToPdfConverter
{
    /// <summary>
    /// Converts StiForm's StiButton element to a PDF push button that clears the form, sends it to
    /// its address in the chosen format, or attaches files.
    /// </summary>
    internal class StiPdfButtonConverter
    {
        internal static StiPdfButton ExportButton(StiPdfPage pdfPage, StiButtonElement button)
        {
            var pdfButton = new StiPdfButton(pdfPage);

            pdfButton.Text = button.Text.Value;
            pdfButton.Font = button.Text.Font;
            pdfButton.TextColor = button.Text.Color;
            pdfButton.Background = button.Text.BackgroundColor;
            pdfButton.IsReadOnly = button.ReadOnly;
            pdfButton.IsVisible = button.Visible;
            pdfButton.Name = button.GetFullName();
            pdfButton.Margin = new StiPadding(0);

            if (!string.IsNullOrEmpty(button.Tooltip))
            {
                pdfButton.IsTooltip = true;
                pdfButton.ToolTipText = button.Tooltip;
            }

            switch (button.ButtonType)
            {
                case StiButtonType.ClearForm:
                    pdfButton.IsClearForm = true;
                    break;

                case StiButtonType.SendForm:
                    pdfButton.IsSendForm = true;
                    pdfButton.ButtonFormSendURL = button.FormSendURL;
                    pdfButton.Buttontype = GetSendButtonType(button.ButtonSendType);
                    break;

                case StiButtonType.AttachFiles:
                    pdfButton.IsAttachFiles = true;
                    break;
            }

            return pdfButton;
        }

        private static StiSendButtonType GetSendButtonType(StiButtonSendType sendType)
        {
            switch (sendType)
            {
                case StiButtonSendType.HTML:
                    return StiSendButtonType.Html;

                case StiButtonSendType.XFDF:
                    return StiSendButtonType.XFDF;

                case StiButtonSendType.PDF:
                    return StiSendButtonType.AllPdf;

                default:
                    return StiSendButtonType.FDF;
            }
        }
    }
}
