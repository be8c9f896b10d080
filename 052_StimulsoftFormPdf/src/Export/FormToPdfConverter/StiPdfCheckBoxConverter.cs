using Stimulsoft.Form.Items.Elements;
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Pdf.Export.CheckBox;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Text;
using Stimulsoft.Form.Properties;

namespace Stimulsoft.Form.Pdf.Export.FormToPdfConverter
{
    /// <summary>
    /// Converts StiForm's StiCheckBox element to a PDF check box field followed by its text.
    /// </summary>
    internal class StiPdfCheckBoxConverter
    {
        internal static StiGridLayout ExportCheckBox(StiPdfPage pdfPage, StiCheckBoxElement checkBox)
        {
            var font = checkBox.Text.Font;

            var pdfCheckBox = new StiPdfCheckBox(pdfPage);
            pdfCheckBox.Size = 10;
            pdfCheckBox.Background = checkBox.BackgroundColor;
            pdfCheckBox.Foreground = checkBox.CheckColor;
            pdfCheckBox.BorderColor = checkBox.BorderColor;
            pdfCheckBox.IsObligatory = checkBox.Required;
            pdfCheckBox.IsChecked = checkBox.IsChecked;
            pdfCheckBox.IsEnabled = !checkBox.ReadOnly;
            pdfCheckBox.IsVisible = checkBox.Visible;
            pdfCheckBox.VerticalAlignment = StiLayoutVerticalAlignment.Center;
            pdfCheckBox.Name = checkBox.GetFullName();
            pdfCheckBox.CheckBoxText = checkBox.Text.Value;
            // The box is moved down with the font, as the boxes of a multiple selection are, so
            // that it stands beside the text's first line.
            pdfCheckBox.Margin = new StiPadding(0, (decimal)font.Size * 0.45M, 0, (decimal)font.Size * 0.16M);

            if (!string.IsNullOrEmpty(checkBox.Tooltip))
            {
                pdfCheckBox.IsTooltip = true;
                pdfCheckBox.TooltipText = checkBox.Tooltip;
            }

            var pdfText = new StiPdfText(pdfPage);
            pdfText.Font = font;
            pdfText.TextLetters = checkBox.Text.Value;
            pdfText.TextColor = checkBox.Text.Color;
            pdfText.LineSpacing = 2;
            pdfText.VerticalAlignment = StiLayoutVerticalAlignment.Center;
            pdfText.Margin = new StiPadding(2, (decimal)font.Size * 0.45M, 6, 0);

            var layout = new StiGridLayout(1, 2);
            // The text's column takes the width left, the box keeps its size.
            layout.ColumnStretchOptions = StiGridStretchOptions.StretchItemWithIndex(1);
            layout.Add(pdfCheckBox, 0, 0, 1, 1);
            layout.Add(pdfText, 0, 1, 1, 1);

            return layout;
        }
    }
}
