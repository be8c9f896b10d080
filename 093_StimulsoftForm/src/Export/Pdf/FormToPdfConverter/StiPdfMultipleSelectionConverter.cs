/*
 * Turns a multiple-selection element into a PDF grid layout with one checkbox-and-label cell per
 * option. The cells fill left to right and wrap after Columns cells. Checkbox and text margins are
 * derived from the element font size, and the formula changes at size 26. Each checkbox takes its
 * checked state and name from its option, and its colors, enabled, visible, required and tooltip
 * settings from the element. When UseCustomOption is set, a further cell follows the last option:
 * a checkbox labelled Custom beside a text box with optional prefix and suffix texts, stretched
 * over the rest of its row.
 */
using Stimulsoft.Form;
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Export.Pdf.CheckBox;
using Stimulsoft.Form.Export.Pdf.Page;
using Stimulsoft.Form.Export.Pdf.Properties;
using Stimulsoft.Form.Export.Pdf.Text;
using Stimulsoft.Form.Export.Pdf.TextBox;
using Stimulsoft.Form.Export.Pdf.Utils;
using Stimulsoft.Form.Export.Services.Pdf.ExportToPdf;
using Stimulsoft.Form.Items;
using Stimulsoft.Form.Items.Elements;
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Stimulsoft.Form.Export.Pdf.FormToPdfConverter
{
	internal class StiPdfMultipleSelectionConverter
	{
		/// <summary>
		/// Columns must be positive: zero makes the division below throw DivideByZeroException, and
		/// a negative value fails the array allocation.
		/// </summary>
		internal static StiGridLayout ExportMultipleSelection(StiPdfPage pdfPage, StiMultipleSelectionElement multiCheckBox)
		{
			List<string> items = new List<string>();
			StiItemListComponent<StiMultiSelectionOptionItem> options = multiCheckBox.Options;
			long[] columnWidths = new long[multiCheckBox.Columns];
			int itemCount = options.Count;
			int column = 0;
			int row = 0;
			int rowCount = itemCount / multiCheckBox.Columns;
			Font elementFont = multiCheckBox.ElementFont;
			// Copies the option texts in order, so items[j] matches Options[j] in the second loop.
			// For each column (i % Columns) it also keeps the widest measured text, converted to a
			// whole number.
			for (int i = 0; i < options.Count; i++)
			{
				items.Add(options[i].Text);
				long width = Convert.ToInt64(StiPdfUtils.MeasureSize(options[i].Text, elementFont).Width);
				if (width > columnWidths[i % multiCheckBox.Columns])
				{
					columnWidths[i % multiCheckBox.Columns] = width;
				}
			}
			// The custom option takes one more cell, so the row count is recomputed before the
			// remainder check. Example: 5 options in 2 columns give 5/2 = 2 rows plus 1 for the
			// remainder, so 3. With the custom option, 6/2 = 3 with no remainder, still 3.
			if (multiCheckBox.UseCustomOption)
			{
				itemCount++;
				rowCount = itemCount / multiCheckBox.Columns;
			}
			if (itemCount % multiCheckBox.Columns != 0)
			{
				rowCount++;
			}
			StiGridLayout stiGridLayout = new StiGridLayout(rowCount, multiCheckBox.Columns);
			for (int j = 0; j < items.Count; j++)
			{
				// Each option becomes a fixed 10-unit checkbox.
				StiPdfCheckBox stiPdfCheckBox = new StiPdfCheckBox(pdfPage);
				stiPdfCheckBox.Size = 10m;
				stiPdfCheckBox.Background = multiCheckBox.ElementBackgroundColor;
				stiPdfCheckBox.Foreground = multiCheckBox.ElementCheckColor;
				stiPdfCheckBox.BorderColor = multiCheckBox.ElementBorderColor;
				stiPdfCheckBox.IsObligatory = multiCheckBox.Required;
				stiPdfCheckBox.IsChecked = multiCheckBox.Options[j].IsSelected;
				stiPdfCheckBox.IsEnabled = multiCheckBox.Enabled;
				stiPdfCheckBox.IsVisible = multiCheckBox.Visible;
				stiPdfCheckBox.VerticalAlignment = StiLayoutVerticalAlignment.Center;
				// Below font size 26 the top margin is 45% of the size and the bottom margin is
				// 16%, so a size of 10 gives 4.5 and 1.6. From 26 up, both margins are half the
				// size.
				if (elementFont.Size < 26f)
				{
					stiPdfCheckBox.Margin = new StiPadding(0m, (decimal)elementFont.Size * 0.45m, 0m, (decimal)elementFont.Size * 0.16m);
				}
				else
				{
					stiPdfCheckBox.Margin = new StiPadding(0m, (decimal)elementFont.Size * 0.5m, 0m, (decimal)elementFont.Size * 0.5m);
				}
				stiPdfCheckBox.Name = multiCheckBox.Options[j].GetFullName();
				stiPdfCheckBox.CheckBoxText = items[j];
				if (!string.IsNullOrEmpty(multiCheckBox.Tooltip))
				{
					stiPdfCheckBox.IsTooltip = true;
					stiPdfCheckBox.TooltipText = multiCheckBox.Tooltip;
				}
				StiPdfText stiPdfText = new StiPdfText(pdfPage);
				stiPdfText.Font = multiCheckBox.ElementFont;
				stiPdfText.TextLetters = items[j];
				stiPdfText.LineSpacing = 2m;
				stiPdfText.TextColor = multiCheckBox.ElementTextColor;
				if (elementFont.Size < 26f)
				{
					stiPdfText.VerticalAlignment = StiLayoutVerticalAlignment.Center;
				}
				else
				{
					stiPdfText.VerticalAlignment = StiLayoutVerticalAlignment.Middle;
				}
				if (elementFont.Size < 10f)
				{
					stiPdfText.Margin = new StiPadding(2m, 0m, 6m, 0m);
				}
				// The text's top margin tracks the font size: 45% below 26 (9 at size 20) and 15%
				// from 26 up. Left and right stay fixed at 2 and 6.
				if (elementFont.Size >= 26f)
				{
					stiPdfText.Margin = new StiPadding(2m, (decimal)elementFont.Size * 0.15m, 6m, 0m);
				}
				else
				{
					stiPdfText.Margin = new StiPadding(2m, (decimal)elementFont.Size * 0.45m, 6m, 0m);
				}
				// One cell per option: the checkbox goes in column 0 and the text in column 1, and
				// the stretch option is set on index 1.
				StiGridLayout stiGridLayout2 = new StiGridLayout(1, 2);
				stiGridLayout2.ColumnStretchOptions = StiGridStretchOptions.StretchItemWithIndex(1);
				stiGridLayout2.Add(stiPdfCheckBox, 0, 0, 1, 1);
				stiGridLayout2.Add(stiPdfText, 0, 1, 1, 1);
				stiGridLayout.Margin = new StiPadding(0m, -3m, 0m, 0m);
				stiGridLayout.RowStretchOptions = StiGridStretchOptions.ProportionalStretching;
				stiGridLayout.Add(stiGridLayout2, row, column, 1, 1);
				// Advances column by column and wraps to the next row after Columns cells, so
				// options fill row by row. Afterwards, row and column point at the first free
				// cell, which the custom option then uses.
				column++;
				if (column != multiCheckBox.Columns)
				{
					continue;
				}
				column = 0;
				row++;
			}
			// The custom cell repeats the option checkbox setup, but its margins are fixed and its
			// checked state and name come from CustomOption.
			if (multiCheckBox.UseCustomOption)
			{
				StiPdfCheckBox stiPdfCheckBox2 = new StiPdfCheckBox(pdfPage);
				stiPdfCheckBox2.Size = 10m;
				stiPdfCheckBox2.Background = multiCheckBox.ElementBackgroundColor;
				stiPdfCheckBox2.Foreground = multiCheckBox.ElementCheckColor;
				stiPdfCheckBox2.BorderColor = multiCheckBox.ElementBorderColor;
				stiPdfCheckBox2.IsObligatory = multiCheckBox.Required;
				stiPdfCheckBox2.IsChecked = multiCheckBox.CustomOption.IsSelected;
				stiPdfCheckBox2.IsEnabled = multiCheckBox.Enabled;
				stiPdfCheckBox2.IsVisible = multiCheckBox.Visible;
				stiPdfCheckBox2.VerticalAlignment = StiLayoutVerticalAlignment.Center;
				stiPdfCheckBox2.Margin = new StiPadding(0m, 5m, 5m, 5m);
				stiPdfCheckBox2.Name = multiCheckBox.CustomOption.GetFullName();
				stiPdfCheckBox2.CheckBoxText = "Custom";
				if (multiCheckBox.Tooltip.Length > 0)
				{
					stiPdfCheckBox2.IsTooltip = true;
					stiPdfCheckBox2.TooltipText = multiCheckBox.Tooltip;
				}
				// Three-column inner row: optional prefix text at index 0, the text box at index 1
				// with the stretch option, and optional suffix text at index 2. A missing prefix
				// or suffix leaves its cell empty.
				StiGridLayout stiGridLayout3 = new StiGridLayout(1, 3);
				stiGridLayout3.ColumnStretchOptions = StiGridStretchOptions.StretchItemWithIndex(1);
				StiPdfTextBox stiPdfTextBox = new StiPdfTextBox(pdfPage);
				stiPdfTextBox.Font = multiCheckBox.ElementFont;
				stiPdfTextBox.Foreground = multiCheckBox.ElementTextColor;
				stiPdfTextBox.Background = multiCheckBox.ElementBackgroundColor;
				stiPdfTextBox.BorderColor = multiCheckBox.ElementBorderColor;
				stiPdfTextBox.IsUnderLine = multiCheckBox.ElementFont.Underline;
				stiPdfTextBox.IsReadOnly = !multiCheckBox.Enabled;
				stiPdfTextBox.Text = multiCheckBox.CustomOption.TextBox.Text;
				stiPdfTextBox.Name = multiCheckBox.CustomOption.TextBox.GetFullName();
				stiPdfTextBox.Margin = new StiPadding(0m, 0m, 0m, 0m);
				stiGridLayout3.Add(stiPdfTextBox, 0, 1, 1, 1);
				if (!string.IsNullOrEmpty(multiCheckBox.Prefix))
				{
					StiPdfText stiPdfText2 = new StiPdfText(pdfPage);
					stiPdfText2.Font = multiCheckBox.ElementFont;
					stiPdfText2.TextColor = multiCheckBox.ElementTextColor;
					stiPdfText2.TextLetters = multiCheckBox.Prefix;
					stiPdfText2.VerticalAlignment = StiLayoutVerticalAlignment.Center;
					stiPdfText2.Margin = new StiPadding(0m, 0m, 2m, 0m);
					stiGridLayout3.Add(stiPdfText2, 0, 0, 1, 1);
				}
				if (!string.IsNullOrEmpty(multiCheckBox.Suffix))
				{
					StiPdfText stiPdfText3 = new StiPdfText(pdfPage);
					stiPdfText3.Font = multiCheckBox.ElementFont;
					stiPdfText3.TextColor = multiCheckBox.ElementTextColor;
					stiPdfText3.TextLetters = multiCheckBox.Suffix;
					stiPdfText3.VerticalAlignment = StiLayoutVerticalAlignment.Center;
					stiPdfText3.Margin = new StiPadding(2m, 0m, 0m, 0m);
					stiGridLayout3.Add(stiPdfText3, 0, 2, 1, 1);
				}
				StiGridLayout stiGridLayout4 = new StiGridLayout(1, 2);
				stiGridLayout4.Add(stiPdfCheckBox2, 0, 0, 1, 1);
				stiGridLayout4.Add(stiGridLayout3, 0, 1, 1, 1);
				// The custom cell spans the columns left in the current row. Example: 5 options in
				// 2 columns leave column 1 free, so the span is 2 - 5 % 2 = 1. With 4 options a
				// new row starts and the span is 2 - 0 = 2.
				int columnSpan = multiCheckBox.Columns - items.Count % multiCheckBox.Columns;
				stiGridLayout.Add(stiGridLayout4, row, column, 1, columnSpan);
			}
			return stiGridLayout;
		}
	}
}
