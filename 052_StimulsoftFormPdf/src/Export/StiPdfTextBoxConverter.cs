/*
 * Maps a form text box element onto a new PDF text box field on the given page. It copies the
 * font, colors, border, validation and visibility settings, and scales the multiline height by the
 * export's ScaleCoefficient. Password boxes copy no text and leave the multiline and read-only
 * flags unset, while other boxes copy the text and both flags. Vertical alignment is always set to
 * top and the margin to zero.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Form.Items;
using Stimulsoft.Form.Items.Elements;
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Services.Pdf.ExportToPdf;
using Stimulsoft.Form.Pdf.Export.TextBox;
using Stimulsoft.Form.Properties;

namespace Stimulsoft.Form.Pdf.Export
{
	internal class StiPdfTextBoxConverter
	{
		internal static StiPdfTextBox ExportTextBox(StiPdfPage pdfPage, StiTextBoxElement textBox)
		{
			var pdfTextBox = new StiPdfTextBox(pdfPage);

			pdfTextBox.Font = textBox.Font;
			pdfTextBox.HeightForMultiline = textBox.HeightForExport * StiExportToPDF.ScaleCoefficient;
			pdfTextBox.Name = textBox.GetFullName();
			pdfTextBox.IsUnderLine = textBox.Font.Underline;

			// The tooltip is flagged only when its text is non-empty.
			if (!string.IsNullOrEmpty(textBox.Tooltip))
			{
				pdfTextBox.IsTooltip = true;
				pdfTextBox.TooltipText = textBox.Tooltip;
			}
			if (textBox.IsPassword)
			{
				pdfTextBox.IsPassword = true;
			}
			else
			{
				pdfTextBox.Text = textBox.Text.ToString();
				pdfTextBox.IsMultiLine = textBox.IsMultiline;
				pdfTextBox.IsReadOnly = textBox.ReadOnly;
			}

			pdfTextBox.Background = textBox.BackgroundColor;
			pdfTextBox.Foreground = textBox.TextColor;
			pdfTextBox.BorderColor = textBox.BorderColor;
			pdfTextBox.BorderWeight = textBox.BorderWeight;

			pdfTextBox.IsObligatory = textBox.Required;
			// UseRange switches the length limit on, and Maximum supplies its count.
			pdfTextBox.IsMaxLength = textBox.UseRange;
			pdfTextBox.MaxLengthCount = textBox.Maximum;
			pdfTextBox.IsVisible = textBox.Visible;

			pdfTextBox.TextAlignment = textBox.ContentAlignment;
			pdfTextBox.VerticalAlignment = StiLayoutVerticalAlignment.Top;
			pdfTextBox.Margin = new StiPadding(0m, 0m, 0m, 0m);

			return pdfTextBox;
		}
	}
}
