/*
 * Lays out a multiple-selection element as a grid of check boxes, each paired with its option
 * text, placed row by row across the element's column count. The row count is the number of
 * options, plus one for an optional custom option, divided by the columns and rounded up. Margins
 * and text alignment scale with the font size, and the rules switch at size 26. When a custom
 * option is enabled, it goes into the cell after the last regular option and spans the rest of
 * that row, shown as a check box beside a text box with optional prefix and suffix.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Stimulsoft.Form.Items.Elements;
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Properties;
using Stimulsoft.Form.Pdf.Export.TextBox;
using Stimulsoft.Form.Pdf.Export.CheckBox;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Text;
using Stimulsoft.Form.Pdf.Export.Utils;

namespace Stimulsoft.Form.Pdf.Export.FormToPdfConverter
{
    internal class StiPdfMultipleSelectionConverter
    {
        /// <summary>
        /// Columns is used as an integer divisor, so a value of zero throws a DivideByZeroException
        /// here.
        /// </summary>
        internal static StiGridLayout ExportMultipleSelection(StiPdfPage pdfPage,
            StiMultipleSelectionElement multiCheckBox)
        {
            #region prepare form element
            List<string> outputItems = new List<string>();
            var items = multiCheckBox.Options;
            // outputItems is still empty here, so this starts at 0; the row count is computed
            // from rest after the loop below.
            var outputItemCountInColumn = outputItems.Count / multiCheckBox.Columns;
            long[] outputItemColumnMaxWidth = new long[multiCheckBox.Columns];

            // Counts the cells the grid must hold, starting from the option count.
            int rest = items.Count;
            // indextLayout and row are the column and row of the next free cell.
            int indextLayout = 0;
            int row = 0;

            System.Drawing.Font exportFont = multiCheckBox.Font;

            // Copies option texts in order, so index i of outputItems matches Options[i], which
            // the check box loop below relies on.
            for (int i = 0; i < items.Count; i++)
            {
                outputItems.Add(items[i].Text);

                var textMaxWidth = Convert.ToInt64(outputItems[i].MeasureSize(exportFont).Width);

                if (textMaxWidth > outputItemColumnMaxWidth[i % multiCheckBox.Columns])
                {
                    outputItemColumnMaxWidth[i % multiCheckBox.Columns] = textMaxWidth;
                }
            }
            
            // An enabled custom option needs one more cell.
            if (multiCheckBox.UseCustomOption)
            {
                rest++;
            }

            // This is a ceiling division: 5 options plus a custom option give rest 6, and with 4
            // columns 6 / 4 = 1 with remainder 2, so there are 2 rows.
            outputItemCountInColumn = rest / multiCheckBox.Columns;

            if ((rest % multiCheckBox.Columns) != 0)
            {
                outputItemCountInColumn++;
            }

            StiGridLayout layoutContainer = new StiGridLayout(outputItemCountInColumn, multiCheckBox.Columns);

            // Each option becomes a 1x2 sub-grid, check box then text, placed at the cursor. The
            // cursor moves right and wraps to the next row after the last column.
            for (int i = 0; i < outputItems.Count; i++)
            {
                var pdfCheckBox = new StiPdfCheckBox(pdfPage);
                pdfCheckBox.Size = 10;
                pdfCheckBox.Background = multiCheckBox.BackgroundColor;
                pdfCheckBox.Foreground = multiCheckBox.CheckColor;
                pdfCheckBox.BorderColor = multiCheckBox.BorderColor;
                pdfCheckBox.IsObligatory = multiCheckBox.Required;
                pdfCheckBox.IsChecked = multiCheckBox.Options[i].IsSelected;
                pdfCheckBox.IsEnabled = !multiCheckBox.ReadOnly;
                pdfCheckBox.IsVisible = multiCheckBox.Visible;
                pdfCheckBox.VerticalAlignment = StiLayoutVerticalAlignment.Center;

                // Check box margins grow with the font. At size 12 the second and fourth values
                // are 5.4 and 1.92, while from size 26 up both are half the size, which is 15 at
                // size 30.
                if (exportFont.Size < 26)
                    pdfCheckBox.Margin = new StiPadding(
                        0.0M,
                        (decimal)exportFont.Size * 0.45M,
                        0.0M,
                        (decimal)exportFont.Size * 0.16M);
                else
                    pdfCheckBox.Margin = new StiPadding(
                        0.0M,
                        (decimal)exportFont.Size * 0.5M,
                        0.0M,
                        (decimal)exportFont.Size * 0.5M);
                
                pdfCheckBox.Name = multiCheckBox.Options[i].GetFullName();
                pdfCheckBox.CheckBoxText = outputItems[i];

                if (!string.IsNullOrEmpty(multiCheckBox.Tooltip))
                {
                    pdfCheckBox.IsTooltip = true;
                    pdfCheckBox.TooltipText = multiCheckBox.Tooltip;
                }

                var pdfText = new StiPdfText(pdfPage);
                pdfText.Font = multiCheckBox.Font;
                pdfText.TextLetters = outputItems[i];
                pdfText.LineSpacing = 2;
                pdfText.TextColor = multiCheckBox.TextColor;

                // Below size 26 the text is centered beside the check box; larger fonts align it
                // to the top.
                if (exportFont.Size < 26)
                    pdfText.VerticalAlignment = StiLayoutVerticalAlignment.Center;
                else
                    pdfText.VerticalAlignment = StiLayoutVerticalAlignment.Top;

                if (exportFont.Size < 10)
                    pdfText.Margin = new StiPadding(2.0M, 0.0M, 6.0M, 0.0M);

                // At size 12 the text's second margin value is 5.4, matching the check box's; at
                // size 30 it is 4.5.
                if (exportFont.Size < 26)
                    pdfText.Margin = new StiPadding(
                       2.0M,
                       (decimal)exportFont.Size * 0.45M,
                       6.0M,
                       0.0M);
                else
                    pdfText.Margin = new StiPadding(
                        2.0M,
                        (decimal)exportFont.Size * 0.15M,
                        6.0M,
                        0.0M);

                var currentLayout = new StiGridLayout(1, 2);
                // Column 1, the text, stretches to fill the cell while the check box column keeps
                // its size.
                currentLayout.ColumnStretchOptions = StiGridStretchOptions.StretchItemWithIndex(1);

                currentLayout.Add(pdfCheckBox, 0, 0, 1, 1);
                currentLayout.Add(pdfText, 0, 1, 1, 1);

                // Because these are set inside the loop, the outer grid only gets this margin and
                // row stretching when at least one regular option exists.
                layoutContainer.Margin = new StiPadding(0.0M, -3.0M, 0.0M, 0.0M);
                layoutContainer.RowStretchOptions = StiGridStretchOptions.ProportionalStretching;
                layoutContainer.Add(currentLayout, row, indextLayout, 1, 1);
                indextLayout++;

                // With 3 columns the cursor goes (0,0), (0,1), (0,2), then wraps to (1,0).
                if (indextLayout == multiCheckBox.Columns)
                {
                    indextLayout = 0;
                    row++;
                }
            }

            // The custom option takes the cell the loop's cursor was left at, right after the last
            // regular option.
            if (multiCheckBox.UseCustomOption)
            {
                var pdfCheckBox = new StiPdfCheckBox(pdfPage);
                pdfCheckBox.Size = 10;
                pdfCheckBox.Background = multiCheckBox.BackgroundColor;
                pdfCheckBox.Foreground = multiCheckBox.CheckColor;
                pdfCheckBox.BorderColor = multiCheckBox.BorderColor;
                pdfCheckBox.IsObligatory = multiCheckBox.Required;
                pdfCheckBox.IsChecked = multiCheckBox.CustomOption.IsSelected;
                pdfCheckBox.IsEnabled = !multiCheckBox.ReadOnly;
                pdfCheckBox.IsVisible = multiCheckBox.Visible;
                pdfCheckBox.VerticalAlignment = StiLayoutVerticalAlignment.Center;
                pdfCheckBox.Margin = new StiPadding(0.0M, 5.0M, 5.0M, 5.0M);
                pdfCheckBox.Name = multiCheckBox.CustomOption.GetFullName();
                // The check box caption is the fixed text "Custom", not taken from the element.
                pdfCheckBox.CheckBoxText = "Custom";

                if (!string.IsNullOrEmpty(multiCheckBox.Tooltip))
                {
                    pdfCheckBox.IsTooltip = true;
                    pdfCheckBox.TooltipText = multiCheckBox.Tooltip;
                }

                // Filling for TextBox = ValueBox + prefix + suffix
                StiGridLayout gridForTextBox = new StiGridLayout(1, 3);
                // The value text box in column 1 stretches; the prefix and suffix cells in columns
                // 0 and 2 are only filled when their strings are non-empty.
                gridForTextBox.ColumnStretchOptions = StiGridStretchOptions.StretchItemWithIndex(1);

                StiPdfTextBox pdfTextBox = new StiPdfTextBox(pdfPage);
                pdfTextBox.Font = multiCheckBox.Font;
                pdfTextBox.Foreground = multiCheckBox.TextColor;
                pdfTextBox.Background = multiCheckBox.BackgroundColor;
                pdfTextBox.BorderColor = multiCheckBox.BorderColor;
                pdfTextBox.IsUnderLine = multiCheckBox.Font.Underline;
                pdfTextBox.IsReadOnly = multiCheckBox.ReadOnly;
                pdfTextBox.Text = multiCheckBox.CustomOption.TextBox.Text;
                pdfTextBox.Name = multiCheckBox.CustomOption.TextBox.GetFullName();
                pdfTextBox.Margin = new StiPadding(0.0M, 0.0M, 0.0M, 0.0M);
                gridForTextBox.Add(pdfTextBox, 0, 1, 1, 1);

                if (!string.IsNullOrEmpty(multiCheckBox.Prefix))
                {
                    StiPdfText prefix = new StiPdfText(pdfPage);
                    prefix.Font = multiCheckBox.Font;
                    prefix.TextColor = multiCheckBox.TextColor;
                    prefix.TextLetters = multiCheckBox.Prefix;
                    prefix.VerticalAlignment = StiLayoutVerticalAlignment.Center;
                    prefix.Margin = new StiPadding(0.0M, 0.0M, 2.0M, 0.0M);
                    gridForTextBox.Add(prefix, 0, 0, 1, 1);
                }

                if (!string.IsNullOrEmpty(multiCheckBox.Suffix))
                {
                    StiPdfText suffix = new StiPdfText(pdfPage);
                    suffix.Font = multiCheckBox.Font;
                    suffix.TextColor = multiCheckBox.TextColor;
                    suffix.TextLetters = multiCheckBox.Suffix;
                    suffix.VerticalAlignment = StiLayoutVerticalAlignment.Center;
                    suffix.Margin = new StiPadding(2.0M, 0.0M, 0.0M, 0.0M);
                    gridForTextBox.Add(suffix, 0, 2, 1, 1);
                }

                StiGridLayout currentLayout = new StiGridLayout(1, 2);

                currentLayout.Add(pdfCheckBox, 0, 0, 1, 1);
                currentLayout.Add(gridForTextBox, 0, 1, 1, 1);


                // The custom cell spans the remaining columns of its row. 5 options in 3 columns
                // leave the cursor at column 2, so the span is 3 - 2 = 1. When the options fill
                // whole rows, as 6 in 3 columns do, the span is 3 and the custom option takes a
                // full new row.
                int rest2 = multiCheckBox.Columns - (outputItems.Count % multiCheckBox.Columns);

                layoutContainer.Add(currentLayout, row, indextLayout, 1, rest2);
            }

            return layoutContainer;
            #endregion
        }
    }
}
