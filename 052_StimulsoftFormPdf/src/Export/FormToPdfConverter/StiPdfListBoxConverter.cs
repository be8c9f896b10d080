/*
 * Builds a PDF list box field from a form list box element by copying font, colors, border,
 * visibility, read-only state, required flag, name and tooltip, then filling the item list and the
 * selection. Every option text is added in order and selected options are recorded by index. How
 * the selected text is gathered differs between multi-selection and single-selection boxes.
 */
using System;

using Stimulsoft.Form.Items.Elements;
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Pdf.Export.ListBox;
using Stimulsoft.Form.Pdf.Export.Page;

namespace Stimulsoft.Form.Pdf.Export.FormToPdfConverter
{
    internal class StiPdfListBoxConverter
    {
        internal static StiPdfListBox ExportListBox(StiPdfPage pdfPage, StiListBoxElement listBox)
        {
            var pdfListBox = new StiPdfListBox(pdfPage);
            
            pdfListBox.Font = listBox.Font;
            pdfListBox.IsMultipleSelection = listBox.AllowMultiselection;
            pdfListBox.IsVisible = listBox.Visible;
            // The PDF field is enabled exactly when the element is not read-only.
            pdfListBox.IsEnable = !listBox.ReadOnly;
            pdfListBox.IsObligatory = listBox.Required;
            pdfListBox.Background = listBox.BackgroundColor;
            pdfListBox.Foreground = listBox.TextColor;
            pdfListBox.BorderColor = listBox.BorderColor;
            pdfListBox.BorderWeight = listBox.BorderWeight;
            pdfListBox.Name = listBox.GetFullName();
            // Tooltip
            if (!string.IsNullOrEmpty(listBox.Tooltip))
            {
                pdfListBox.IsTooltip = true;
                pdfListBox.TooltipText = listBox.Tooltip;
            }

            // Collects selected option texts in single-selection mode; it stays empty in
            // multi-selection mode.
            string singleSelectionText = "";

            // In multi-selection mode each selected option goes into
            // MultipleSelectedTextCollection and SelectedTextIndex. SelectedText is overwritten
            // each time, so with options A, B, C and both A and C selected it ends as C.
            if (listBox.AllowMultiselection == true)
            {
                for (int i = 0; i < listBox.Options.Count; i++)
                {
                    pdfListBox.TextCollection.Add(listBox.Options[i].Text);

                    if (listBox.Options[i].IsSelected)
                    {
                        pdfListBox.MultipleSelectedTextCollection.Add(listBox.Options[i].Text);
                        pdfListBox.SelectedTextIndex.Add(i);
                        pdfListBox.SelectedText = listBox.Options[i].Text;
                    }
                }
            }
            else
            {
                // In single-selection mode every selected option is appended with a trailing space
                // and its index recorded; with A and C selected the text grows to "A C " before
                // trimming.
                for (int i = 0; i < listBox.Options.Count; i++)
                {
                    pdfListBox.TextCollection.Add(listBox.Options[i].Text);

                    if (listBox.Options[i].IsSelected)
                    {
                        singleSelectionText = singleSelectionText + listBox.Options[i].Text + " ";
                        pdfListBox.SelectedTextIndex.Add(i);
                    }
                }
                // Trimming drops the last space, giving "A C"; with nothing selected the result is
                // the empty string.
                pdfListBox.SelectedText = singleSelectionText.TrimEnd();
            }
            return pdfListBox;
        }
    }
}
