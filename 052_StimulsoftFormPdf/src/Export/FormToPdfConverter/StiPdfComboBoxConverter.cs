using System.Linq;
using Stimulsoft.Form.Items.Elements;
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Pdf.Export.DropDownBox;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Properties;

namespace Stimulsoft.Form.Pdf.Export.FormToPdfConverter
{
    /// <summary>
    /// Converts StiForm's StiComboBox element to a PDF combo box field with its options.
    /// </summary>
    internal class StiPdfComboBoxConverter
    {
        internal static StiPdfDropDownBox ExportComboBox(StiPdfPage pdfPage, StiComboBoxElement comboBox)
        {
            var pdfDropDownBox = new StiPdfDropDownBox(pdfPage);

            pdfDropDownBox.Font = comboBox.Font;
            pdfDropDownBox.Name = comboBox.GetFullName();
            pdfDropDownBox.IsTextEditable = comboBox.Editable;
            pdfDropDownBox.TextCollection = comboBox.Options.Select(option => option.Text).ToList();
            pdfDropDownBox.Text = comboBox.SelectedOption;
            pdfDropDownBox.ChoisenItemIndex = comboBox.Options.IndexOf(comboBox.Options.FirstOrDefault(option => option.IsSelected));
            pdfDropDownBox.Background = comboBox.BackgroundColor;
            pdfDropDownBox.Foreground = comboBox.TextColor;
            pdfDropDownBox.BorderColor = comboBox.BorderColor;
            pdfDropDownBox.BorderWeight = comboBox.BorderWeight;
            pdfDropDownBox.IsObligatory = comboBox.Required;
            pdfDropDownBox.IsEnabled = !comboBox.ReadOnly;
            pdfDropDownBox.IsVisible = comboBox.Visible;
            pdfDropDownBox.Margin = new StiPadding(0);

            if (!string.IsNullOrEmpty(comboBox.Tooltip))
            {
                pdfDropDownBox.IsTooltip = true;
                pdfDropDownBox.TooltipText = comboBox.Tooltip;
            }

            return pdfDropDownBox;
        }
    }
}
