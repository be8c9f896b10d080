/*
 * Lays out one visible form element on a PDF page. An element-specific converter builds the field,
 * and this code surrounds it with an optional label and description in a grid of up to three rows
 * and two columns, adds borders where the element has them, and arranges the grid into the given
 * rectangle. GetContentElement picks the converter by type and sets the content's vertical
 * alignment; ExportElement calls it once per element and decides which row absorbs spare height.
 * Text and label elements also get a separate border grid, arranged on the rectangle widened by
 * their padding.
 */
using System;
using System.Drawing;
using Stimulsoft.Form.Pdf.Export.Document;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Text;
using Stimulsoft.Form.Items.Elements;
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Pdf.Export.Utils;
using SystemRectangleF = System.Drawing.RectangleF;
using Stimulsoft.Form.Pdf.Export.TextBox;
using Stimulsoft.Form.Pdf.Export.CheckBox;
using Stimulsoft.Form.Pdf.Export.ListBox;
using Stimulsoft.Form.Pdf.Export.DateTimeBox;
using Stimulsoft.Form.Pdf.Export.DropDownBox;
using Stimulsoft.Form.Pdf.Export.DigitalSignature;
using Stimulsoft.Form.Properties;
using Stimulsoft.Form.Pdf.Export.Services.Pdf.ExportToPdf;
using Stimulsoft.Form.Pdf.Export.Border;
using Stimulsoft.Form.Pdf.Export.Barcode;
using Stimulsoft.Form.Pdf.Export.Image;
using Stimulsoft.Form.Items;
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Pdf.Export.Button;

namespace Stimulsoft.Form.Pdf.Export.FormToPdfConverter
{
    /// <summary>
    /// Converts StiForm's StiFormElement element to StiPdf's page.
    /// </summary>
    internal class StiPdfElementConverter
    {
        #region Methods
        /// <summary>
        /// whereDraw is the element's target rectangle in PDF units; drawingAreaForExceededMargins
        /// and form are only forwarded to GetContentElement, where the panel branch uses them.
        /// </summary>
        internal static void ExportElement(StiPdfPage pdfPage, StiFormElement element, StiRectangleD whereDraw, StiRectangleD drawingAreaForExceededMargins, StiForm form)
        {
            // Hidden elements are skipped entirely, leaving no label, border or reserved space.
            if (element.Visible == true)
            {
                // Both texts are created even when unused; only the isLabel and isDescription
                // flags decide whether they are added to the grid.
                StiPdfText labelElementText = new StiPdfText(pdfPage);
                StiLabelItem labelElement = element.ComponentOrDefault<StiItemComponent<StiLabelItem>>()?.Child;
                // A label counts only when its component exists and has non-empty text; otherwise
                // it takes no row or column.
                bool isLabel = ((labelElement != null) && (!string.IsNullOrEmpty(labelElement.Value)));
                if (isLabel)
                {
                    labelElementText.Font = labelElement.Font;
                    labelElementText.TextColor = labelElement.Color;
                    labelElementText.TextLetters = labelElement.Value;
                    labelElementText.VerticalAlignment = StiPdfUtils.VerticalAlignment(labelElement.VerticalAlignment);

                    // Labels beside the field (any alignment except Top) get a fixed width: the
                    // label item's Width scaled to PDF units.
                    if (labelElement.Alignment != StiLabelAlignment.Top)
                    {
                        labelElementText.IsLabel = true;
                        labelElementText.WidthForLabel = labelElement.Width * StiExportToPDF.ScaleCoefficient;
                    }
                }

                StiPdfText descriptionElementText = new StiPdfText(pdfPage);
                // Descriptions follow the same rule as labels: they are used only when the
                // component exists with a non-empty value.
                StiDescriptionItem descriptionElement = element.ComponentOrDefault<StiItemComponent<StiDescriptionItem>>()?.Child;
                bool isDescription = ((descriptionElement != null) && (!string.IsNullOrEmpty(descriptionElement.Value)));
                if (isDescription)
                {
                    descriptionElementText.Font = descriptionElement.Font;
                    descriptionElementText.TextLetters = descriptionElement.Value;
                    descriptionElementText.TextColor = descriptionElement.Color;
                    descriptionElementText.VerticalAlignment = StiLayoutVerticalAlignment.Stretch;
                }

                // Judging by where the top label and description are placed, cells are addressed
                // as (row, column). Row 0 holds a top label; row 1 holds a side label in column 0
                // and the content in column 1; row 2 holds the description.
                StiGridLayout inOutGrid = new StiGridLayout();
                StiGridLayout borderGrid = new StiGridLayout();

                IStiLayoutItem contentElement = GetContentElement(pdfPage, element, drawingAreaForExceededMargins, form);

                // For these element types the content row (index 1) takes spare height. For all
                // others the description row (index 2) does, so input fields keep their measured
                // height and spare space goes below them.
                if ((element is StiImageElement) ||
                    (element is StiPanelElement) ||
                    (element is StiSignatureElement) ||
                    (element is StiBarCodeElement) ||
                    (element is StiTextElement) ||
                    (element is StiLabelElement) ||
                    (element is StiListBoxElement) ||
                    (element is StiLineElement))
                {
                    inOutGrid.RowStretchOptions = StiGridStretchOptions.StretchItemWithIndex(1);
                }
                else
                {
                    inOutGrid.RowStretchOptions = StiGridStretchOptions.StretchItemWithIndex(2);
                }

                // The content always sits in row 1, column 1, whether or not a label or
                // description is present.
                inOutGrid.Add(contentElement, 1, 1, 1, 1);

                StiImageElement imageElement = element as StiImageElement;
                if (imageElement != null)
                {
                    // The image border goes into the same cell as the image, so it is drawn over
                    // the content area; the image converter insets the image by half the pen width
                    // so the stroke lies around it.
                    StiGridLayout borderRect = StiPdfBorderConverter.ExportBorder(pdfPage,
                        imageElement.Border.PenColor, imageElement.Border.PenWidth,
                        imageElement.Border.PenStyle, imageElement.Border.Sides,
                        Color.Transparent);
                    inOutGrid.Add(borderRect, 1, 1, 1, 1);
                }

                StiTextElement stiText = element as StiTextElement;
                if (stiText != null)
                {
                    // The border rectangle is whereDraw grown outwards by the scaled padding on
                    // each side. For example, with scaled paddings of 3 left, 2 top, 4 right and 1
                    // bottom, (100, 50, 200, 30) becomes (97, 48, 207, 33).
                    StiRectangleD whereDrawText = new StiRectangleD(
                        whereDraw.X - stiText.Padding.Left * StiExportToPDF.ScaleCoefficient,
                        whereDraw.Y - stiText.Padding.Top * StiExportToPDF.ScaleCoefficient,
                        whereDraw.Width + stiText.Padding.Left * StiExportToPDF.ScaleCoefficient + stiText.Padding.Right * StiExportToPDF.ScaleCoefficient,
                        whereDraw.Height + stiText.Padding.Top * StiExportToPDF.ScaleCoefficient + stiText.Padding.Bottom * StiExportToPDF.ScaleCoefficient
                        );

                    StiGridLayout borderRect = StiPdfBorderConverter.ExportBorder(pdfPage,
                        stiText.Border.PenColor, stiText.Border.PenWidth,
                        stiText.Border.PenStyle, stiText.Border.Sides,
                        Color.Transparent);
                    borderGrid.Add(borderRect, 1, 1, 1, 1);
                    // The border grid is arranged on its own rectangle instead of being added to
                    // inOutGrid, so the padding does not change the field grid's layout.
                    borderGrid.Arrange(whereDrawText);
                }

                StiLabelElement labelElement1 = element as StiLabelElement;
                if (labelElement1 != null)
                {
                    StiRectangleD whereDrawText = new StiRectangleD(
                        whereDraw.X - labelElement1.Padding.Left * StiExportToPDF.ScaleCoefficient,
                        whereDraw.Y - labelElement1.Padding.Top * StiExportToPDF.ScaleCoefficient,
                        whereDraw.Width + labelElement1.Padding.Left * StiExportToPDF.ScaleCoefficient + labelElement1.Padding.Right * StiExportToPDF.ScaleCoefficient,
                        whereDraw.Height + labelElement1.Padding.Top * StiExportToPDF.ScaleCoefficient + labelElement1.Padding.Bottom * StiExportToPDF.ScaleCoefficient
                        );

                    // Unlike the text element, a label element passes its text background colour
                    // as the border fill.
                    StiGridLayout borderRect = StiPdfBorderConverter.ExportBorder(pdfPage,
                        labelElement1.Border.PenColor, labelElement1.Border.PenWidth,
                        labelElement1.Border.PenStyle, labelElement1.Border.Sides,
                        labelElement1.Text.BackgroundColor);
                    borderGrid.Add(borderRect, 1, 1, 1, 1);
                    borderGrid.Arrange(whereDrawText);
                }

                if (isLabel)
                {
                    if (labelElement.Alignment == StiLabelAlignment.Top)
                    {
                        // Top labels go above the content with 1.5 above and 5 below. StiPadding
                        // takes left, top, right, bottom, as the signature margin further down
                        // shows.
                        labelElementText.Margin = new StiPadding(0, 1.5M, 0, 5);
                        inOutGrid.Add(labelElementText, 0, 1, 1, 1);
                    }
                    else
                    {
                        // Side-label margins depend on the field type: none for text, number and
                        // date boxes; 2 top and 4 right for check boxes; 5 right for single
                        // selections; 5 top and 5 right for everything else.
                        if ((element is StiTextBoxElement) || (element is StiNumberBoxElement) || (element is StiDateTimeBoxElement))
                        {
                            labelElementText.Margin = new StiPadding(0, 0, 0, 0);
                        }
                        else if (element is StiCheckBoxElement)
                        {
                            labelElementText.Margin = new StiPadding(0, 2, 4, 0);
                        }
                        else if (element is StiSingleSelectionElement)
                        {
                            labelElementText.Margin = new StiPadding(0, 0, 5, 0);
                        }
                        else
                        {
                            labelElementText.Margin = new StiPadding(0, 5M, 5M, 0);
                        }

                        // A Right-aligned label gets left-aligned text, and any other side label
                        // gets right-aligned text. Either way it is placed in row 1, column 0,
                        // beside the content.
                        if (labelElement.Alignment == StiLabelAlignment.Right)
                        {
                            labelElementText.TextHorizontalAlignment = StiTextHorAlignment.Left;
                        }
                        else
                        {
                            labelElementText.TextHorizontalAlignment = StiTextHorAlignment.Right;
                        }
                        inOutGrid.Add(labelElementText, 1, 0, 1, 1);
                    }
                }
                if (isDescription)
                {
                    // Description spacing defaults to 1 above. Beside a side label it drops to 0
                    // and turns negative for larger label fonts, with later checks overriding
                    // earlier ones. For example, a label font size of 23 gives -3 and 30 gives -6.
                    descriptionElementText.Margin = new StiPadding(0, 1, 0, 0);
                    if (isLabel && labelElement.Alignment != StiLabelAlignment.Top)
                    {
                        descriptionElementText.Margin = new StiPadding(0, 0, 0, 0);
                        if (labelElement.Font.Size >= 15) descriptionElementText.Margin = new StiPadding(0, -2, 0, 0);
                        if (labelElement.Font.Size >= 22) descriptionElementText.Margin = new StiPadding(0, -3, 0, 0);
                        if (labelElement.Font.Size >= 24) descriptionElementText.Margin = new StiPadding(0, -6, 0, 0);
                    }
                    // Signature descriptions replace any margin set above with the element's
                    // scaled padding, plus 4 extra on the left.
                    if (element is StiSignatureElement)
                    {
                        descriptionElementText.Margin = new StiPadding(
                            element.Padding.Left * StiExportToPDF.ScaleCoefficient + 4,
                            element.Padding.Top * StiExportToPDF.ScaleCoefficient,
                            element.Padding.Right * StiExportToPDF.ScaleCoefficient,
                            element.Padding.Bottom * StiExportToPDF.ScaleCoefficient);
                    }
                    // The description sits under the content in row 2, column 1, aligned with the
                    // content rather than with a side label.
                    inOutGrid.Add(descriptionElementText, 2, 1, 1, 1);
                }
                // A field's label, field and description are laid out from their measured heights: an element
                // drawn smaller than they need grows downwards, so the field keeps its height.
                if (inOutGrid.RowStretchOptions.IndexOfItemToStretch == 2)
                    whereDraw = new StiRectangleD(whereDraw.X, whereDraw.Y, whereDraw.Width, Math.Max(whereDraw.Height, inOutGrid.Measure().Height));

                // When row 2 stretches, a 20-high whereDraw whose grid measures 35 arrives here 35
                // high; otherwise the grid is fitted into whereDraw as given.
                inOutGrid.Arrange(whereDraw);
            }
        }       

        /// <summary>
        /// Returns the PDF item for the element's own field, choosing the converter by runtime
        /// type. The checks run in order and the first match wins, so a derived type needs its
        /// branch above its base type's. Each branch also sets the item's vertical alignment within
        /// its cell. Unlisted types reach the exception at the end, so a new element type needs a
        /// branch here.
        /// </summary>
        internal static IStiLayoutItem GetContentElement(StiPdfPage pdfPage, StiFormElement element, StiRectangleD fullPanelSize, StiForm form)
        {
            if (element is StiCheckBoxElement)
            {
                StiGridLayout outerGrid = StiPdfCheckBoxConverter.ExportCheckBox(pdfPage, (StiCheckBoxElement)element);
                outerGrid.VerticalAlignment = StiLayoutVerticalAlignment.Center;
                return outerGrid;
            }

            if (element is StiComboBoxElement)
            {
                StiPdfDropDownBox outerGrid = StiPdfComboBoxConverter.ExportComboBox(pdfPage, (StiComboBoxElement)element);
                outerGrid.VerticalAlignment = StiLayoutVerticalAlignment.Center;
                return outerGrid;
            }

            if (element is StiLineElement)
            {
                var outerGrid = StiPdfLineConverter.ExportLine(pdfPage, (StiLineElement)element);
                return outerGrid;
            }

            if (element is StiListBoxElement)
            {
                StiPdfListBox outerGrid = StiPdfListBoxConverter.ExportListBox(pdfPage, (StiListBoxElement)element);
                outerGrid.VerticalAlignment = StiLayoutVerticalAlignment.Top;
                return outerGrid;
            }

            if (element is StiMultipleSelectionElement)
            {
                StiGridLayout outerGrid = StiPdfMultipleSelectionConverter.ExportMultipleSelection(pdfPage, (StiMultipleSelectionElement)element);
                outerGrid.VerticalAlignment = StiLayoutVerticalAlignment.Stretch;
                return outerGrid;
            }

            if (element is StiNumberBoxElement)
            {                
                StiGridLayout outerGrid = StiPdfNumberBoxConverter.ExportNumberBox(pdfPage, (StiNumberBoxElement)element);
                outerGrid.VerticalAlignment = StiLayoutVerticalAlignment.Center;
                return outerGrid;
            }

            if (element is StiSignatureElement)
            {

                StiGridLayout outerGrid = StiPdfSignatureConverter.ExportSignature(pdfPage, (StiSignatureElement)element);
                outerGrid.VerticalAlignment = StiLayoutVerticalAlignment.Top;
                return outerGrid;
            }

            // This is the PDF digital-signature element, handled by a different converter from the
            // drawn signature just above; both align to the top of the cell.
            if (element is StiPDFSignatureElement)
            {
                StiGridLayout outerGrid = StiPdfDigitalSignatureConverter.ExportDigitalSignature(pdfPage, (StiPDFSignatureElement)element);
                outerGrid.VerticalAlignment = StiLayoutVerticalAlignment.Top;
                return outerGrid;
            }

            if (element is StiSingleSelectionElement)
            {
                StiGridLayout outerGrid = StiPdfSingleSelectionConverter.ExportSingleSelection(pdfPage, (StiSingleSelectionElement)element);
                outerGrid.VerticalAlignment = StiLayoutVerticalAlignment.Stretch;
                return outerGrid;
            }

            if (element is StiTextBoxElement)
            {
                StiPdfTextBox outerGrid = StiPdfTextBoxConverter.ExportTextBox(pdfPage, (StiTextBoxElement)element);
                outerGrid.VerticalAlignment = StiLayoutVerticalAlignment.Center;
                return outerGrid;
            }

            if (element is StiDateTimeBoxElement)
            {
                StiPdfDateTimeBox outerGrid = StiPdfDateTimeConverter.ExportDateTimeBox(pdfPage, (StiDateTimeBoxElement)element);
                outerGrid.VerticalAlignment = StiLayoutVerticalAlignment.Center;
                return outerGrid;
            }

            if (element is StiPanelElement)
            {
                // Panels are the only content that receives the outer drawing area and the form.
                StiGridLayout outerGrid = StiPdfPanelConverter.ExportPanel(pdfPage, (StiPanelElement)element, fullPanelSize, form);
                outerGrid.VerticalAlignment = StiLayoutVerticalAlignment.Stretch;
                return outerGrid;
            }

            if (element is StiTableElement)
            {
                StiGridLayout outerGrid = StiPdfTableConverter.ExportTable(pdfPage, (StiTableElement)element);
                outerGrid.VerticalAlignment = StiLayoutVerticalAlignment.Stretch;
                return outerGrid;
            }

            if (element is StiImageElement)
            {
                StiPdfImage outerGrid = StiPdfImageConverter.ExportImage(pdfPage, (StiImageElement)element);
                outerGrid.VerticalAlignment = StiLayoutVerticalAlignment.Top;
                return outerGrid;
            }

            if (element is StiBarCodeElement)
            {
                StiPdfImage outerGrid = StiPdfBarcodeConverter.ExportBarcode(pdfPage, (StiBarCodeElement)element);
                outerGrid.VerticalAlignment = StiLayoutVerticalAlignment.Stretch;
                return outerGrid;
            }

            if (element is StiButtonElement)
            {
                StiPdfButton outerGrid = StiPdfButtonConverter.ExportButton(pdfPage, (StiButtonElement)element);
                outerGrid.VerticalAlignment = StiLayoutVerticalAlignment.Stretch;
                return outerGrid;
            }

            if (element is StiTextElement)
            {
                var outerGrid = StiPdfRichTextConverter.ExportText(pdfPage, (StiTextElement)element);
                outerGrid.VerticalAlignment = StiLayoutVerticalAlignment.Top;
                return outerGrid;
            }

            if (element is StiLabelElement)
            {
                var outerGrid = StiPdfLabelConverter.ExportLabel(pdfPage, (StiLabelElement)element);
                outerGrid.VerticalAlignment = StiLayoutVerticalAlignment.Top;
                return outerGrid;
            }

            if (element is StiAddressElement)
            {
                var outerGrid = StiPdfAddressConverter.ExportAddress(pdfPage, (StiAddressElement)element);
                outerGrid.VerticalAlignment = StiLayoutVerticalAlignment.Stretch;
                return outerGrid;
            }

            // Reached when no branch matches, even though ExportElement has already decided the
            // element is visible.
            throw new NotSupportedException(element.GetType().Name + " is not suppported. Was that case missed?");
        }
        #endregion
    }
}
