/*
 * Builds the PDF layout for a form table element by turning a StiTableElement into a two-row
 * StiGridLayout: the top cell holds the table body grid and the bottom cell holds the totals grid.
 * The body grid has one header row plus one row per row label, and one column per table column
 * plus an optional leading row-label column. Backgrounds, labels, per-column interactive fields,
 * borders and grid lines are added to its cells in that order, so several items can share a cell.
 * Radio buttons are also registered with StiPdfSingleSelectionConverter, and label and totals
 * cells can carry generated JavaScript that sets stiGlobalData values before assigning the field
 * value. For a hidden table only the empty two-part grid is returned.
 */
using System;
using System.Linq;
using System.Drawing;

using Stimulsoft.Form;
using Stimulsoft.Form.Pdf.Export;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Text;

using Stimulsoft.Form.Pdf.Export.Pen;
using Stimulsoft.Form.Pdf.Export.TextBox;
using Stimulsoft.Form.Pdf.Export.CheckBox;
using Stimulsoft.Form.Pdf.Export.DropDownBox;
using Stimulsoft.Form.Pdf.Export.RadioButton;
using Stimulsoft.Form.Pdf.Export.NumberBox;
using Stimulsoft.Form.Pdf.Export.Utils;
using System.Globalization;

using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Properties;
using Stimulsoft.Form.Items.Elements;
using Stimulsoft.Form.Items;
using Stimulsoft.Form.Pdf.Export.Expressions;

using Stimulsoft.Form.Pdf.Export.Services.Pdf.ExportToPdf;


namespace Stimulsoft.Form.Pdf.Export.FormToPdfConverter
{
    /// <summary>
    /// Holds no fields or state; the single static method does all the work, so each call builds a
    /// fresh set of grids and drawn items.
    /// </summary>
    internal class StiPdfTableConverter
    {
        #region ExportTable
        /// <summary>
        /// Returns a 2x1 grid whose cell (0,0) is the table grid and cell (1,0) the totals grid.
        /// Every drawn item is constructed with pdfPage, and the caller is left to place and size
        /// the returned grid. A hidden table still yields this grid, just without content.
        /// </summary>
        internal static Stimulsoft.Form.Layout.StiGridLayout ExportTable(StiPdfPage pdfPage, StiTableElement table)
        {
            // indexColumn is the offset of the first data column: 1 when a row-label column
            // occupies grid column 0, otherwise 0. Every data column index below adds it, so the
            // same loop works with or without the label column.
            int indexColumn = 1;
            if (!table.RowsCollection.ShowLabels)
                indexColumn = 0;
            // One grid row for the header plus one per row label; with 3 labels the grid has 4
            // rows, the header at row 0 and data rows at 1..3. Every column's Cells list is read
            // at positions 0..Labels.Count-1, so it must have at least that many entries.
            int rows = table.RowsCollection.Labels.Count + 1;
            // Example: 4 columns with labels shown gives 5 grid columns, the labels in column 0
            // and data columns in grid columns 1..4; with labels hidden the data columns are 0..3.
            int columns = table.Columns.Count + indexColumn;
            // Two rows, one column: the table body above, the totals block below.
            var mainGrid = new StiGridLayout(2, 1);
            var tableGrid = new StiGridLayout(rows, columns);
            // Proportional stretching lets the width shares set with SetColumnWidthShare below
            // divide the available width between the label column and the data columns.
            tableGrid.ColumnStretchOptions = StiGridStretchOptions.ProportionalStretching;
            // One totals row per field and three columns: column 0 holds the totals header
            // spanning all rows, column 1 each field's header text and column 2 its value.
            var totalsGrid = new StiGridLayout(table.TotalsRow.Fields.Count, 3);
            totalsGrid.ColumnStretchOptions = StiGridStretchOptions.ProportionalStretching;
            // The top margin of 5 keeps the totals block apart from the table body above it.
            totalsGrid.Margin = new StiPadding(0, 5, 0, 0);
            mainGrid.Add(tableGrid, 0, 0, 1, 1);
            mainGrid.Add(totalsGrid, 1, 0, 1, 1);

            // Everything below is skipped for a hidden table, so the grids added to mainGrid above
            // stay empty and are still returned.
            if (table.Visible == true)
            {
                // Every row, the header included, gets the same scaled minimum height; content
                // placed later can only make a row taller, not shorter.
                for (int index = 0; index < rows; index++)
                {
                    tableGrid.SetRowMinHeight(index, 31.5m * StiExportToPDF.ScaleCoefficient);
                }

                // The table background spans the whole grid and is added before any other item. It
                // is skipped when there are no columns and no label column, since columns would
                // then be 0 and the span would cover nothing.
                if (table.Columns.Count > 0 || table.RowsCollection.ShowLabels)
                {
                    var backgroundCell = new StiPdfRectangleDraw(pdfPage);
                    backgroundCell.FillColor = table.BackgroundColor;
                    tableGrid.Add(backgroundCell, 0, 0, rows, columns);
                }
                // With alternate colors each data row gets its own full-width stripe. Label index
                // 0 sits in grid row 1 and takes the odd color, index 1 the even color, so
                // counting is one-based: the first visible row is odd.
                if (table.RowsCollection.AlternateColors && table.RowsCollection.Labels.Count > 0)
                {
                    for (int index = 0; index < table.RowsCollection.Labels.Count; index++)
                    {
                        var colorCellOdd = new StiPdfRectangleDraw(pdfPage);
                        if (index % 2 == 0)
                            colorCellOdd.FillColor = table.RowsCollection.OddBackgroundColor;
                        else
                            colorCellOdd.FillColor = table.RowsCollection.EvenBackgroundColor;

                        // Spans all columns, label column included, so the stripe also colors the
                        // label cell of that row.
                        tableGrid.Add(colorCellOdd, index + 1, 0, 1, columns);
                    }
                }

                // The label column and the top-left corner cell are built only when labels are
                // shown; otherwise grid column 0 is the first data column.
                if (table.RowsCollection.ShowLabels && table.Visible)
                {
                    // The label column's share of the width comes from RowsCollection.Width,
                    // compared with each data column's Width below.
                    tableGrid.SetColumnWidthShare(0, table.RowsCollection.Width);

                    // Without alternate colors a single rectangle in LabelsBackgroundColor covers
                    // the whole label column below the header; with alternate colors the stripes
                    // added above already color those cells.
                    if (!table.RowsCollection.AlternateColors)
                    {
                        var colorCell = new StiPdfRectangleDraw(pdfPage);
                        colorCell.FillColor = table.RowsCollection.LabelsBackgroundColor;
                        // Spans rows 1..rows-1 of column 0; with no labels this is a span of zero
                        // rows.
                        tableGrid.Add(colorCell, 1, 0, rows - 1, 1);
                    }

                    // Each label is drawn in column 0 at grid row index+1, centred vertically with
                    // a 3-point margin on every side.
                    for (int index = 0; index < table.RowsCollection.Labels.Count; index++)
                    {
                        var cellText = new StiPdfText(pdfPage);
                        cellText.Font = table.Font;
                        cellText.LineSpacing = 2;
                        // Text color follows the same one-based odd/even rule as the stripes so
                        // text and background stay paired; without alternation every label uses
                        // LabelsColor.
                        if (table.RowsCollection.AlternateColors)
                        {
                            if (index % 2 == 0)
                                cellText.TextColor = (table.RowsCollection.OddColor);
                            else
                                cellText.TextColor = (table.RowsCollection.EvenColor);
                        }
                        else
                            cellText.TextColor = (table.RowsCollection.LabelsColor);
                        cellText.Font = table.Font;
                        cellText.TextLetters = table.RowsCollection.Labels[index];
                        cellText.VerticalAlignment = StiPdfUtils.VerticalAlignment(StiVerticalAlignment.Center);
                        cellText.HorizontalAlignment = StiPdfUtils.HorizontalAlignment(table.RowsCollection.Alignment);
                        cellText.Margin = new StiPadding(3, 3, 3, 3);
                        tableGrid.Add(cellText, index + 1, 0, 1, 1);
                    }
                    // The top-left corner cell gets the header background first and the header
                    // text second, both added to cell (0,0).
                    var cellTextFirst = new StiPdfRectangleDraw(pdfPage);
                    cellTextFirst.FillColor = table.Header.BackgroundColor;
                    tableGrid.Add(cellTextFirst, 0, 0, 1, 1);
                    var cellFirst = new StiPdfText(pdfPage);
                    cellFirst.Font = table.Font;
                    cellFirst.LineSpacing = 2;
                    cellFirst.TextColor = (table.Header.Color);
                    cellFirst.Font = table.Font;
                    cellFirst.TextLetters = table.Header.Text;
                    cellFirst.VerticalAlignment = StiPdfUtils.VerticalAlignment(StiVerticalAlignment.Center);
                    cellFirst.HorizontalAlignment = StiPdfUtils.HorizontalAlignment(table.Header.Alignment);
                    cellFirst.Margin = new StiPadding(3, 3, 3, 3);
                    // Wrapping is only attempted when the table asks for it and the measured
                    // header text is wider than the space available.
                    if (table.UseWordWrap)
                    {
                        SizeF cellTextSize = StiPdfUtils.MeasureSize(cellFirst.TextLetters, cellFirst.Font);
                        // Available width is the scaled RowLabelsWidth minus the left and right
                        // margins and a further 2.5. Example: RowLabelsWidth 100 with a
                        // coefficient of 1 gives 100 - 3 - 3 - 2.5 = 91.5.
                        float cellTextWidth = (float)(table.RowLabelsWidth * StiExportToPDF.ScaleCoefficient - cellFirst.Margin.Left - cellFirst.Margin.Right - 2.5m);
                        if (cellTextSize.Width > cellTextWidth)
                        {
                            // The wrapped text is bounded by the scaled HeaderHeight, the same
                            // height limit used for the column headers.
                            cellFirst.TextLetters = StiPdfUtils.StringWordWrap(table.Header.Text, cellFirst.Font, cellTextWidth, (float)(table.Header.HeaderHeight * StiExportToPDF.ScaleCoefficient), true);
                        }
                    }

                    tableGrid.Add(cellFirst, 0, 0, 1, 1);
                }
                // For each data column: set its width share, paint its body and header
                // backgrounds, add its header text, then fill its data cells according to the
                // column's kind.
                for (int columnIndex = 0; columnIndex < table.Columns.Count; columnIndex++)
                {
                    tableGrid.SetColumnWidthShare(columnIndex + indexColumn, table.Columns[columnIndex].Width);
                    var cell = new StiPdfRectangleDraw(pdfPage);
                    cell.FillColor = table.Columns[columnIndex].BackgroundColor;
                    // The column background spans all data rows but not the header row, which gets
                    // HeaderBackColor separately just below.
                    tableGrid.Add(cell, 1, columnIndex + indexColumn, rows - 1, 1);
                    var cellHeader = new StiPdfRectangleDraw(pdfPage);
                    cellHeader.FillColor = table.Columns[columnIndex].HeaderBackColor;

                    // Both branches place the header background at columnIndex + indexColumn, the
                    // same cell as the header text.
                    if (table.RowsCollection.ShowLabels)
                        tableGrid.Add(cellHeader, 0, columnIndex + 1, 1, 1);
                    else
                        tableGrid.Add(cellHeader, 0, columnIndex, 1, 1);

                    var cellText = new StiPdfText(pdfPage);
                    cellText.Font = table.Columns[columnIndex].Font;
                    // TextElementWidth receives the unscaled column Width, while the wrap
                    // calculation below uses the scaled one.
                    cellText.TextElementWidth = table.Columns[columnIndex].Width;
                    cellText.LineSpacing = 2;
                    cellText.TextColor = table.Columns[columnIndex].HeaderForeColor;
                    cellText.TextLetters = table.Columns[columnIndex].Label;
                    cellText.VerticalAlignment = StiPdfUtils.VerticalAlignment(StiVerticalAlignment.Center);
                    cellText.HorizontalAlignment = StiPdfUtils.HorizontalAlignment(table.Columns[columnIndex].HeaderAlignment);
                    cellText.Margin = new StiPadding(3, 3, 3, 3);
                    // Same wrap rule as the corner cell. Example: Width 80 with a coefficient of 1
                    // leaves 80 - 3 - 3 - 2.5 = 71.5 before the label is wrapped.
                    if (table.Columns[columnIndex].UseWordWrap)
                    {
                        SizeF cellTextSize = StiPdfUtils.MeasureSize(cellText.TextLetters, cellText.Font);
                        float cellTextWidth = (float)(table.Columns[columnIndex].Width * StiExportToPDF.ScaleCoefficient - cellText.Margin.Left - cellText.Margin.Right - 2.5m);
                        if (cellTextSize.Width > cellTextWidth)
                        {
                            // The height limit is the table-wide header height, so every column
                            // header wraps within the same band.
                            cellText.TextLetters = StiPdfUtils.StringWordWrap(table.Columns[columnIndex].Label, cellText.Font, cellTextWidth, (float)(table.Header.HeaderHeight * StiExportToPDF.ScaleCoefficient), true);
                        }
                    }
                    tableGrid.Add(cellText, 0, columnIndex + indexColumn, 1, 1);

                    #region SimpleItem
                    // Each column kind below puts one field per row label into grid rows
                    // 1..Labels.Count of this column. A column that matches none of these kinds
                    // gets only its background and header.
                    if (table.Columns[columnIndex] is StiCheckBoxColumnItem)
                    {
                        var checkColumn = table.Columns[columnIndex] as StiCheckBoxColumnItem;

                        for (int row = 0; row < table.RowsCollection.Labels.Count; row++)
                        {
                            var pdfSimpleItem = new StiPdfCheckBox(pdfPage);
                            // Checkbox fields use a fixed size of 10 and a 4-point margin; their
                            // alignment inside the cell comes from CellAlignment.
                            pdfSimpleItem.Size = 10;
                            pdfSimpleItem.IsObligatory = false;
                            pdfSimpleItem.IsChecked = checkColumn.Cells[row].IsChecked;
                            pdfSimpleItem.Background = checkColumn.CellBackColor;
                            pdfSimpleItem.Foreground = checkColumn.CellForeColor;
                            pdfSimpleItem.BorderColor = checkColumn.CellBorderColor;
                            // Fields are editable exactly when the table is not ReadOnly; the same
                            // rule is repeated for every interactive field kind below.
                            pdfSimpleItem.IsEnabled = table.ReadOnly ? false : true;
                            pdfSimpleItem.IsVisible = table.Visible == true ? true : false;
                            pdfSimpleItem.VerticalAlignment = StiPdfUtils.VerticalAlignment(StiVerticalAlignment.Center);
                            pdfSimpleItem.HorizontalAlignment = StiPdfUtils.HorizontalAlignment(checkColumn.CellAlignment);
                            pdfSimpleItem.Margin = new StiPadding(4, 4, 4, 4);
                            // The PDF field name is the cell's full name, while CheckBoxText
                            // carries the cell's own Name.
                            pdfSimpleItem.Name = checkColumn.Cells[row].GetFullName();
                            pdfSimpleItem.CheckBoxText = checkColumn.Cells[row].Name;

                            tableGrid.Add(pdfSimpleItem, row + 1, columnIndex + indexColumn, 1, 1);
                        }
                    }
                    #endregion

                    #region DropDownBox
                    if (table.Columns[columnIndex] is StiComboBoxColumnItem)
                    {
                        var dbColumn = table.Columns[columnIndex] as StiComboBoxColumnItem;

                        for (int row = 0; row < table.RowsCollection.Labels.Count; row++)
                        {
                            // Drop-down boxes stretch across the cell width instead of using the
                            // column's cell alignment.
                            var pdfDropDownBox = new StiPdfDropDownBox(pdfPage);
                            pdfDropDownBox.Font = table.Font;
                            pdfDropDownBox.IsObligatory = false;
                            pdfDropDownBox.IsEnabled = table.ReadOnly ? false : true;
                            pdfDropDownBox.IsVisible = table.Visible == true ? true : false;
                            pdfDropDownBox.Background = dbColumn.CellBackColor;
                            pdfDropDownBox.Foreground = dbColumn.CellForeColor;
                            pdfDropDownBox.BorderColor = dbColumn.CellBorderColor;
                            pdfDropDownBox.VerticalAlignment = StiLayoutVerticalAlignment.Center;
                            pdfDropDownBox.HorizontalAlignment = StiLayoutHorizontalAlignment.Stretch;
                            pdfDropDownBox.Margin = new StiPadding(3, 3, 3, 3);
                            pdfDropDownBox.Name = dbColumn.Cells[row].GetFullName();
                            // A negative SelectedIndex means nothing is chosen, so Text and
                            // ChoisenItemIndex keep their defaults. Example: SelectedIndex 2 shows
                            // ComboBoxOptions[2] and records index 2.
                            int index = dbColumn.Cells[row].SelectedIndex;
                            if (index >= 0)
                            {
                                pdfDropDownBox.Text = dbColumn.ComboBoxOptions[index];
                                pdfDropDownBox.ChoisenItemIndex = index;
                            }

                            // The full option list is copied in order into every row's field, so
                            // each row offers the same choices.
                            for (int j = 0; j < dbColumn.ComboBoxOptions.Count; j++)
                            {
                                pdfDropDownBox.TextCollection.Add(dbColumn.ComboBoxOptions[j]);
                            }

                            tableGrid.Add(pdfDropDownBox, row + 1, columnIndex + indexColumn, 1, 1);
                        }
                    }
                    #endregion

                    #region RadioButton
                    if (table.Columns[columnIndex] is StiRadioButtonColumnItem)
                    {
                        var radioColumn = table.Columns[columnIndex] as StiRadioButtonColumnItem;
                        // Finds the checked row before building the buttons; if several cells are
                        // checked the last one found wins, and -1 remains when none is.
                        int index = -1;
                        for (int r = 0; r < table.RowsCollection.Labels.Count; r++)
                        {
                            if (radioColumn.Cells[r].IsChecked) index = r;
                        }
                        for (int row = 0; row < table.RowsCollection.Labels.Count; row++)
                        {
                            var pdfRadioButton = new StiPdfRadioButton(pdfPage);
                            pdfRadioButton.Font = table.Font;
                            pdfRadioButton.Size = 10;
                            pdfRadioButton.IsObligatory = false;
                            pdfRadioButton.IsEnabled = table.ReadOnly ? false : true;
                            pdfRadioButton.IsVisible = table.Visible == true ? true : false;
                            pdfRadioButton.Background = radioColumn.CellBackColor;
                            pdfRadioButton.Foreground = radioColumn.CellForeColor;
                            pdfRadioButton.BorderColor = radioColumn.CellBorderColor;
                            pdfRadioButton.IsChecked = radioColumn.Cells[row].IsChecked;
                            // Every button in this column gets the same CheckedRadioButtonIndex,
                            // while NumberIndex records its own row.
                            pdfRadioButton.CheckedRadioButtonIndex = index;
                            pdfRadioButton.NumberIndex = row;
                            pdfRadioButton.VerticalAlignment = StiPdfUtils.VerticalAlignment(StiVerticalAlignment.Center);
                            pdfRadioButton.HorizontalAlignment = StiPdfUtils.HorizontalAlignment(radioColumn.CellAlignment);
                            pdfRadioButton.Margin = new StiPadding(4, 4, 4, 4);
                            // The group name depends on the row and the field name on the column.
                            // Example: table T, row 2, column 3 gives group
                            // "T.Row-2-SingleSelection" and name "T.Column-3", so buttons in the
                            // same row across radio columns share a group.
                            pdfRadioButton.GroupName = $"{table.Name}.Row-{row}-SingleSelection";
                            pdfRadioButton.Name = $"{table.Name}.Column-{columnIndex}";
                            // Registration happens before the button is placed in the grid, for
                            // every button in the column.
                            StiPdfSingleSelectionConverter.AddRadioButton(pdfRadioButton);

                            tableGrid.Add(pdfRadioButton, row + 1, columnIndex + indexColumn, 1, 1);
                        }
                    }
                    #endregion

                    #region TextBox
                    if (table.Columns[columnIndex] is StiTextBoxColumnItem)
                    {
                        var tbColumn = table.Columns[columnIndex] as StiTextBoxColumnItem;

                        for (int row = 0; row < table.RowsCollection.Labels.Count; row++)
                        {
                            var pdfTextBox = new StiPdfTextBox(pdfPage);
                            pdfTextBox.Font = table.Font;
                            // Table text boxes are always single-line, not required and without a
                            // length limit; only ReadOnly, visibility and underline come from the
                            // table.
                            pdfTextBox.IsMultiLine = false;
                            pdfTextBox.IsReadOnly = table.ReadOnly;
                            pdfTextBox.IsObligatory = false;
                            pdfTextBox.IsMaxLength = false;
                            pdfTextBox.IsVisible = table.Visible == true ? true : false;
                            pdfTextBox.IsUnderLine = table.Font.Underline;
                            pdfTextBox.Background = tbColumn.CellBackColor;
                            pdfTextBox.Foreground = tbColumn.CellForeColor;
                            pdfTextBox.BorderColor = tbColumn.CellBorderColor;
                            pdfTextBox.Text = tbColumn.Cells[row].Text;
                            pdfTextBox.VerticalAlignment = StiLayoutVerticalAlignment.Center;
                            pdfTextBox.HorizontalAlignment = StiLayoutHorizontalAlignment.Stretch;
                            // The box itself stretches across the cell; CellAlignment only
                            // controls where the text sits inside it.
                            pdfTextBox.TextAlignment = tbColumn.CellAlignment;
                            pdfTextBox.Margin = new StiPadding(3, 3, 3, 3);
                            pdfTextBox.Name = tbColumn.Cells[row].GetFullName();

                            tableGrid.Add(pdfTextBox, row + 1, columnIndex + indexColumn, 1, 1);
                        }
                    }
                    #endregion

                    #region NumberBox
                    if (table.Columns[columnIndex] is StiNumberBoxColumnItem)
                    {
                        var nbColumn = table.Columns[columnIndex] as StiNumberBoxColumnItem;
                        for (int row = 0; row < table.RowsCollection.Labels.Count; row++)
                        {
                            string numberString = nbColumn.Cells[row].Number.ToString();

                            var pdfNumberBox = new StiPdfNumberBox(pdfPage);
                            pdfNumberBox.Font = table.Font;
                            // Read-only state follows the table, the same as for text boxes.
                            pdfNumberBox.ISReadOnly = table.ReadOnly;
                            pdfNumberBox.IsObligatory = false;
                            pdfNumberBox.ISMaxLength = false;
                            pdfNumberBox.IsVisible = table.Visible == true ? true : false;
                            pdfNumberBox.IsUnderLine = table.Font.Underline;
                            pdfNumberBox.Background = nbColumn.CellBackColor;
                            pdfNumberBox.Foreground = nbColumn.CellForeColor;
                            pdfNumberBox.BorderColor = nbColumn.CellBorderColor;
                            pdfNumberBox.VerticalAlignment = StiLayoutVerticalAlignment.Center;
                            pdfNumberBox.HorizontalAlignment = StiLayoutHorizontalAlignment.Stretch;
                            pdfNumberBox.Margin = new StiPadding(3, 3, 3, 3);
                            pdfNumberBox.Name = nbColumn.Cells[row].GetFullName();
                            pdfNumberBox.DecimalDigits = nbColumn.DecimalDigits;
                            pdfNumberBox.TextAlignment = nbColumn.CellAlignment;

                            // For the four inside alignments (all except Prefix and Suffix) the
                            // unit label becomes the field's own prefix or suffix text. The two
                            // Space variants also set IsSuffixOrPrefixNeedSpace, SuffixInside and
                            // SuffixInsideSpace set IsSuffix, and PrefixInside and
                            // PrefixInsideSpace set IsPrefix.
                            if (nbColumn.UnitAlignment != StiUnitAlignment.Prefix && nbColumn.UnitAlignment != StiUnitAlignment.Suffix)
                            {
                                if (nbColumn.UnitAlignment == StiUnitAlignment.SuffixInsideSpace || nbColumn.UnitAlignment == StiUnitAlignment.PrefixInsideSpace)
                                    pdfNumberBox.IsSuffixOrPrefixNeedSpace = true;

                                if (nbColumn.UnitAlignment == StiUnitAlignment.SuffixInside || nbColumn.UnitAlignment == StiUnitAlignment.SuffixInsideSpace)
                                {
                                    pdfNumberBox.SuffixOrPrefixText = nbColumn.UnitLabel;
                                    pdfNumberBox.IsSuffix = true;
                                }
                                else
                                {
                                    pdfNumberBox.SuffixOrPrefixText = nbColumn.UnitLabel;
                                    pdfNumberBox.IsPrefix = true;
                                }
                            }

                            // Currency columns repeat the same choice with the currency text.
                            // Because this runs after the unit block, the currency replaces the
                            // unit label in SuffixOrPrefixText.
                            if (nbColumn.NumberType == StiNumberType.Currency && nbColumn.UnitAlignment != StiUnitAlignment.Prefix && nbColumn.UnitAlignment != StiUnitAlignment.Suffix)
                            {
                                if (nbColumn.UnitAlignment == StiUnitAlignment.SuffixInsideSpace || nbColumn.UnitAlignment == StiUnitAlignment.PrefixInsideSpace)
                                    pdfNumberBox.IsSuffixOrPrefixNeedSpace = true;

                                if (nbColumn.UnitAlignment == StiUnitAlignment.SuffixInside || nbColumn.UnitAlignment == StiUnitAlignment.SuffixInsideSpace)
                                {
                                    pdfNumberBox.SuffixOrPrefixText = nbColumn.Currency;
                                    pdfNumberBox.IsSuffix = true;
                                }
                                else
                                {
                                    pdfNumberBox.SuffixOrPrefixText = nbColumn.Currency;
                                    pdfNumberBox.IsPrefix = true;
                                }
                            }
                            // headerText sits to the left of the box and bottomText to the right.
                            // Both are always created and placed, but they are only styled when
                            // the alignment is Prefix or Suffix respectively.
                            var headerText = new StiPdfText(pdfPage);
                            if (nbColumn.UnitAlignment == StiUnitAlignment.Prefix)
                            {
                                headerText.TextColor = (nbColumn.UnitForeground);
                                headerText.LineSpacing = 2;
                                headerText.Font = table.Font;
                            }
                            var bottomText = new StiPdfText(pdfPage);
                            if (nbColumn.UnitAlignment == StiUnitAlignment.Suffix)
                            {
                                bottomText.TextColor = (nbColumn.UnitForeground);
                                bottomText.LineSpacing = 2;
                                bottomText.Font = table.Font;
                            }

                            // For currency, a Symbol label gets a zero margin on the left text and
                            // a Code label gets a -4 left margin on the right text, pulling it
                            // toward the box. This check keys on CurrencyLabelFormat, not on
                            // UnitAlignment.
                            if (nbColumn.NumberType == StiNumberType.Currency &&
                                nbColumn.Currency.Length > 0 && table.Visible == true)
                            {
                                headerText.VerticalAlignment = StiLayoutVerticalAlignment.Center;
                                bottomText.VerticalAlignment = StiLayoutVerticalAlignment.Center;
                                if (nbColumn.CurrencyLabelFormat == StiDisplayCurrencyAs.Symbol)
                                {
                                    headerText.Margin = new StiPadding(0);
                                }
                                else if (nbColumn.CurrencyLabelFormat == StiDisplayCurrencyAs.Code)
                                {
                                    bottomText.Margin = new StiPadding(-4, 0, 0, 0);
                                }
                            }
                            // For a unit label the same margins are chosen by UnitAlignment:
                            // Prefix zeroes the left text's margin and Suffix pulls the right text
                            // in by 4.
                            if (nbColumn.UnitLabel.Length > 0 && table.Visible == true)
                            {
                                headerText.VerticalAlignment = StiLayoutVerticalAlignment.Center;
                                bottomText.VerticalAlignment = StiLayoutVerticalAlignment.Center;
                                if (nbColumn.UnitAlignment == StiUnitAlignment.Prefix)
                                {
                                    headerText.Margin = new StiPadding(0);
                                }
                                else if (nbColumn.UnitAlignment == StiUnitAlignment.Suffix)
                                {
                                    bottomText.Margin = new StiPadding(-4, 0, 0, 0);
                                }
                            }

                            // The field gets the separator in its PDF form, while numberInfo
                            // drives the .NET formatting with groups of 3 digits. Decimal digits
                            // are clamped to 0..10, so 12 becomes 10 and -1 becomes 0.
                            pdfNumberBox.ThousandSeparator = StiPdfUtils.ToPdfThousandSeparator(nbColumn.ThousandSeparator);
                            NumberFormatInfo numberInfo = Helpers.StiNumberFormatHelper.GetNumberFormatInfo(nbColumn.ThousandSeparator, new int[] { 3 }, nbColumn.DecimalDigits.Clamp(0, 10));

                            pdfNumberBox.DecimalNumbers = nbColumn.Cells[row].Number;
                            // The "N" format uses numberInfo's decimal digits and group separator.
                            // Example: 1234.5 with 2 digits and a comma separator gives
                            // "1,234.50".
                            string valueNumbers = string.Format(numberInfo, "{0:N}", nbColumn.Cells[row].Number);
                            numberString = valueNumbers;

                            // For non-currency columns, Prefix and Suffix put the unit label in
                            // the side texts, while the inside variants concatenate it into the
                            // displayed string. Example: label "kg", value "1,234.50" and
                            // SuffixInsideSpace give "1,234.50 kg".
                            if (nbColumn.NumberType != StiNumberType.Currency &&
                                nbColumn.UnitLabel.Length > 0 && table.Visible == true)
                            {
                                switch (nbColumn.UnitAlignment)
                                {
                                    case StiUnitAlignment.Prefix:
                                        headerText.TextLetters = nbColumn.UnitLabel;
                                        break;

                                    case StiUnitAlignment.PrefixInside:
                                        numberString = nbColumn.UnitLabel + valueNumbers;
                                        break;

                                    case StiUnitAlignment.PrefixInsideSpace:
                                        numberString = nbColumn.UnitLabel + " " + valueNumbers;
                                        break;

                                    case StiUnitAlignment.Suffix:
                                        bottomText.TextLetters = nbColumn.UnitLabel;
                                        break;

                                    case StiUnitAlignment.SuffixInside:
                                        numberString = valueNumbers + nbColumn.UnitLabel;
                                        break;

                                    case StiUnitAlignment.SuffixInsideSpace:
                                        numberString = valueNumbers + " " + nbColumn.UnitLabel;
                                        break;

                                    default:
                                        // Any other enum value throws, which aborts the export of
                                        // the whole table.
                                        throw new NotSupportedException($"{nameof(StiUnitAlignment)} \"{nbColumn.UnitAlignment}\" is not suppported. Was that case missed?");
                                }
                            }
                            // For currency columns with a non-empty currency, Symbol shows the
                            // symbol from GetSymbol and Code shows the currency text as it is.
                            // Unlike the unit path, the inside variants also overwrite
                            // SuffixOrPrefixText. Any other label format leaves only the formatted
                            // number.
                            if (nbColumn.NumberType == StiNumberType.Currency && nbColumn.Currency.Length > 0 && table.Visible == true)
                            {
                                switch (nbColumn.CurrencyLabelFormat)
                                {
                                    case StiDisplayCurrencyAs.Symbol:
                                        {
                                            // The symbol is looked up once per cell and then used
                                            // by whichever alignment case applies.
                                            var symbol = StiPdfUtils.GetSymbol(nbColumn.Currency);

                                            switch (nbColumn.UnitAlignment)
                                            {
                                                case StiUnitAlignment.Prefix:
                                                    headerText.TextLetters = symbol;
                                                    break;

                                                case StiUnitAlignment.PrefixInside:
                                                    pdfNumberBox.SuffixOrPrefixText = symbol;
                                                    numberString = symbol + valueNumbers;
                                                    break;

                                                case StiUnitAlignment.PrefixInsideSpace:
                                                    pdfNumberBox.SuffixOrPrefixText = symbol;
                                                    numberString = symbol + " " + valueNumbers;
                                                    break;

                                                case StiUnitAlignment.Suffix:
                                                    bottomText.TextLetters = symbol;
                                                    break;

                                                case StiUnitAlignment.SuffixInside:
                                                    pdfNumberBox.SuffixOrPrefixText = symbol;
                                                    numberString = valueNumbers + symbol;
                                                    break;

                                                case StiUnitAlignment.SuffixInsideSpace:
                                                    pdfNumberBox.SuffixOrPrefixText = symbol;
                                                    numberString = valueNumbers + " " + symbol;
                                                    break;

                                                default:
                                                    throw new NotSupportedException($"{nameof(StiUnitAlignment)} \"{nbColumn.UnitAlignment}\" is not suppported. Was that case missed?");
                                            }
                                            break;
                                        }
                                    case StiDisplayCurrencyAs.Code:
                                        {
                                            switch (nbColumn.UnitAlignment)
                                            {
                                                case StiUnitAlignment.Prefix:
                                                    headerText.TextLetters = nbColumn.Currency;
                                                    break;

                                                case StiUnitAlignment.PrefixInside:
                                                    pdfNumberBox.SuffixOrPrefixText = nbColumn.Currency;
                                                    numberString = nbColumn.Currency + valueNumbers;
                                                    break;

                                                case StiUnitAlignment.PrefixInsideSpace:
                                                    pdfNumberBox.SuffixOrPrefixText = nbColumn.Currency;
                                                    numberString = nbColumn.Currency + " " + valueNumbers;
                                                    break;

                                                case StiUnitAlignment.Suffix:
                                                    bottomText.TextLetters = nbColumn.Currency;
                                                    break;

                                                case StiUnitAlignment.SuffixInside:
                                                    pdfNumberBox.SuffixOrPrefixText = nbColumn.Currency;
                                                    numberString = valueNumbers + nbColumn.Currency;
                                                    break;

                                                case StiUnitAlignment.SuffixInsideSpace:
                                                    pdfNumberBox.SuffixOrPrefixText = nbColumn.Currency;
                                                    numberString = valueNumbers + " " + nbColumn.Currency;
                                                    break;

                                                default:
                                                    throw new NotSupportedException($"{nameof(StiUnitAlignment)} \"{nbColumn.UnitAlignment}\" is not suppported. Was that case missed?");
                                            }
                                            break;
                                        }
                                }
                            }
                            // && binds tighter than ||, so Decimal columns always enter this
                            // branch and Currency columns only when the table is visible. Other
                            // number types keep only the DecimalNumbers value set above.
                            if (nbColumn.NumberType == StiNumberType.Decimal || nbColumn.NumberType == StiNumberType.Currency && table.Visible == true)
                            {
                                pdfNumberBox.DecimalDigits = nbColumn.DecimalDigits;
                                pdfNumberBox.DecimalValue = nbColumn.Cells[row].Number;
                            }
                            // The final display string is the formatted number, possibly with a
                            // unit or currency joined to it.
                            pdfNumberBox.Numbers = numberString;

                            // Three-column row holding the left text, the number box and the right
                            // text; only the middle column stretches, so the box takes the
                            // remaining width.
                            var stackGrid = new StiGridLayout(1, 3);
                            stackGrid.ColumnStretchOptions = StiGridStretchOptions.StretchItemWithIndex(1);
                            stackGrid.Add(headerText, 0, 0, 1, 1);
                            stackGrid.Add(pdfNumberBox, 0, 1, 1, 1);
                            stackGrid.Add(bottomText, 0, 2, 1, 1);
                            tableGrid.Add(stackGrid, row + 1, columnIndex + indexColumn, 1, 1);
                        }
                    }
                    #endregion

                    #region Label
                    // Label columns become read-only number boxes that show a stored value, a
                    // computed script result or the expression text.
                    if (table.Columns[columnIndex] is StiLabelColumnItem)
                    {
                        var labelColumn = table.Columns[columnIndex] as StiLabelColumnItem;

                        for (int row = 0; row < table.RowsCollection.Labels.Count; row++)
                        {
                            var pdfNumberBox = new StiPdfNumberBox(pdfPage);
                            string labelValue = string.Empty;
                            // The column's EvaluationOrder is passed on as DrawingOrder, the same
                            // as for totals fields below.
                            pdfNumberBox.DrawingOrder = labelColumn.EvaluationOrder;
                            pdfNumberBox.Font = table.Font;
                            pdfNumberBox.ISReadOnly = true;
                            pdfNumberBox.IsObligatory = false;
                            pdfNumberBox.ISMaxLength = false;
                            pdfNumberBox.IsVisible = table.Visible == true ? true : false;
                            pdfNumberBox.IsUnderLine = table.Font.Underline;
                            pdfNumberBox.Background = labelColumn.CellBackColor;
                            pdfNumberBox.Foreground = labelColumn.CellForeColor;
                            // The border uses the back color, so the box border blends into the
                            // cell background.
                            pdfNumberBox.BorderColor = labelColumn.CellBackColor;
                            pdfNumberBox.VerticalAlignment = StiLayoutVerticalAlignment.Stretch;
                            pdfNumberBox.Margin = new StiPadding(3, 3, 3, 3);
                            // The name is built from the table's full name, column and row.
                            // Example: "Form.T", column 2, row 0 gives "Form.T.Cell-2-0-Label".
                            // The generated script looks the field up by this name, so the two
                            // must match.
                            pdfNumberBox.Name = $"{table.GetFullName()}.Cell-{columnIndex}-{row}-Label";
                            pdfNumberBox.DecimalDigits = labelColumn.DecimalDigits;
                            pdfNumberBox.TextAlignment = labelColumn.CellAlignment;
                            pdfNumberBox.ThousandSeparator = StiPdfUtils.ToPdfThousandSeparator(labelColumn.ThousandSeparator);
                            // Same formatting setup as for number boxes: groups of 3 and digits
                            // clamped to 0..10.
                            NumberFormatInfo numberInfo = Helpers.StiNumberFormatHelper.GetNumberFormatInfo(labelColumn.ThousandSeparator, new int[] { 3 }, labelColumn.DecimalDigits.Clamp(0, 10));


                            string value = string.Empty;
                            // A cell without a stored value leaves value empty and DecimalNumbers
                            // unset.
                            if (labelColumn.Cells[row].HasValue)
                            {
                                value = string.Format(numberInfo, "{0:N}", labelColumn.Cells[row].Value);
                                pdfNumberBox.DecimalNumbers = labelColumn.Cells[row].Value;
                            }

                            var form = table.GetFullName();
                            var expression = labelColumn.Expression;
                            // When the expression yields a script, that script becomes the
                            // expression text used later, and a wrapper script is built around it.
                            if (Helpers.StiExpressionHelper.TryGetExpressionString(expression, out string jsInitScript))
                            {
                                expression = jsInitScript;

                                // Line is one-based, while currentRowForColFunction gets the
                                // zero-based row. Example: row 0 gives Line "1" and
                                // currentRowForColFunction 0.
                                var line = (row + 1).ToString(CultureInfo.InvariantCulture);
                                // The wrapper sets the default table name and the current row,
                                // assigns the field value from the script, then resets the row to
                                // NaN so later scripts do not see a stale row.
                                var jsScript = $"stiGlobalData.defaultTableName = \"{form}\";\r\nstiGlobalData.currentRowForColFunction = {row.ToString(CultureInfo.InvariantCulture)};\r\n\r\nthis.getField(\"{pdfNumberBox.Name}\").value = {jsInitScript};\r\n\r\nstiGlobalData.currentRowForColFunction = NaN;";
                                pdfNumberBox.IsJS = true;
                                // Adds Line, Today and Time as local variables to the generated
                                // code.
                                pdfNumberBox.JSCodeString = StiJsGenerator.AddLocalVariablesToJsCode(jsScript,
                                                        new StiJsLocalVariable("Line", line ?? "", false),
                                                        StiJsLocalVariable.Today,
                                                        StiJsLocalVariable.Time);
                            }
                            else
                            {
                                // Without a script the expression is formatted with the same
                                // format info, and this replaces any value formatted from the cell
                                // above.
                                value = string.Format(numberInfo, "{0:N}", expression);
                            }

                            labelValue = value;

                            // The box goes into a 1x3 wrapper grid, and the wrapper is what fills
                            // the table cell.
                            var pageText = new StiGridLayout(1, 3);
                            pageText.Add(pdfNumberBox, 1, 2, 1, 1);

                            // Prefix takes priority over suffix; when both are set only the prefix
                            // is used. Example: Prefix "$" and value "5.00" display "$5.00".
                            if (!string.IsNullOrEmpty(labelColumn.Prefix))
                            {
                                labelValue = labelColumn.Prefix + value;

                                pdfNumberBox.SuffixOrPrefixText = labelColumn.Prefix;
                                pdfNumberBox.IsPrefix = true;
                                pdfNumberBox.Numbers = labelValue;
                            }
                            else if (!string.IsNullOrEmpty(labelColumn.Suffix))
                            {
                                labelValue = value + labelColumn.Suffix;

                                pdfNumberBox.SuffixOrPrefixText = labelColumn.Suffix;
                                pdfNumberBox.IsSuffix = true;
                                pdfNumberBox.Numbers = labelValue;
                            }
                            else
                            if (string.IsNullOrEmpty(value) && string.IsNullOrEmpty(labelColumn.Prefix) && string.IsNullOrEmpty(labelColumn.Suffix))
                            {
                                pdfNumberBox.Numbers = expression.ToString();
                            }
                            else
                            {
                                pdfNumberBox.Numbers = value;
                            }

                            tableGrid.Add(pageText, row + 1, columnIndex + indexColumn, 1, 1);
                        }
                    }
                    #endregion
                }

                // Totals are built only when the totals row is visible and has fields; each field
                // fills one row of totalsGrid.
                if (table.TotalsRow.Visible && table.TotalsRow.Fields.Count > 0)
                {
                    var formName = table.GetFullName();
                    for (int index = 0; index < table.TotalsRow.Fields.Count; index++)
                    {
                        var secondResultCell = new StiPdfNumberBox(pdfPage);
                        secondResultCell.DrawingOrder = table.TotalsRow.Fields[index].EvaluationOrder;
                        secondResultCell.Font = table.Font;
                        secondResultCell.ISReadOnly = true;
                        secondResultCell.IsObligatory = false;
                        secondResultCell.ISMaxLength = false;
                        secondResultCell.IsVisible = table.Visible == true ? true : false;
                        secondResultCell.IsUnderLine = table.Font.Underline;
                        // When Value is not null it must be a boxed decimal, because this unboxing
                        // cast fails for any other type.
                        if (table.TotalsRow.Fields[index].Value != null)
                            secondResultCell.DecimalNumbers = (decimal)table.TotalsRow.Fields[index].Value;

                        // Fonts smaller than 10 or at least 24 are centred vertically, and sizes
                        // from 10 up to 24 are bottom-aligned. The header text below uses the same
                        // rule so the header and its value line up.
                        if (table.Font.Size >= 24 || table.Font.Size < 10)
                            secondResultCell.VerticalAlignment = StiLayoutVerticalAlignment.Center;
                        else
                            secondResultCell.VerticalAlignment = StiLayoutVerticalAlignment.Bottom;

                        secondResultCell.HorizontalAlignment = StiLayoutHorizontalAlignment.Stretch;
                        secondResultCell.Margin = new StiPadding(0, 0, 0, 0);
                        // Totals values are drawn without a fill or border, so they sit on the
                        // totals area like plain text.
                        secondResultCell.Background = System.Drawing.Color.Transparent;
                        secondResultCell.BorderColor = System.Drawing.Color.Transparent;
                        secondResultCell.Foreground = table.TotalsRow.Fields[index].HeaderColor;
                        secondResultCell.Name = table.TotalsRow.Fields[index].GetFullName();
                        secondResultCell.DecimalDigits = table.TotalsRow.Fields[index].DecimalDigits;
                        // Maps the layout alignment to a text alignment; any other result leaves
                        // TextAlignment at its default.
                        switch (StiPdfUtils.HorizontalAlignment(table.TotalsRow.Fields[index].ValueAlignment))
                        {
                            case StiLayoutHorizontalAlignment.Left:
                                secondResultCell.TextAlignment = StiHorizontalAlignment.Left;
                                break;

                            case StiLayoutHorizontalAlignment.Center:
                                secondResultCell.TextAlignment = StiHorizontalAlignment.Center;
                                break;

                            case StiLayoutHorizontalAlignment.Right:
                                secondResultCell.TextAlignment = StiHorizontalAlignment.Right;
                                break;
                        }
                        secondResultCell.ThousandSeparator = StiPdfUtils.ToPdfThousandSeparator(table.TotalsRow.Fields[index].ThousandSeparator);

                        NumberFormatInfo numberInfo = Helpers.StiNumberFormatHelper.GetNumberFormatInfo(table.TotalsRow.Fields[index].ThousandSeparator, new int[] { 3 }, table.TotalsRow.Fields[index].DecimalDigits.Clamp(0, 10));
                        // A null Value formats as an empty string, which matches what the else
                        // branch below stores.
                        var valueNumbers = string.Format(numberInfo, "{0:N}", table.TotalsRow.Fields[index].Value);

                        if (table.TotalsRow.Fields[index].Value != null)
                        {
                            secondResultCell.Numbers = valueNumbers;
                            secondResultCell.DecimalNumbers = (decimal)table.TotalsRow.Fields[index].Value;
                        }
                        else
                        {
                            secondResultCell.Numbers = string.Empty;
                        }
                        var expression = table.TotalsRow.Fields[index].Expression;
                        // The totals script only sets the default table name before assigning the
                        // value; unlike label cells it sets no current row and adds only the Today
                        // and Time locals.
                        if (Helpers.StiExpressionHelper.TryGetExpressionString(expression, out string jsInitScript))
                        {
                            var jsScript = $"stiGlobalData.defaultTableName = \"{formName}\";\r\nthis.getField(\"{secondResultCell.Name}\").value = {jsInitScript}";
                            secondResultCell.IsJS = true;
                            secondResultCell.JSCodeString = StiJsGenerator.AddLocalVariablesToJsCode(jsScript,
                                                        StiJsLocalVariable.Today,
                                                        StiJsLocalVariable.Time);
                        }
                        else
                        {
                            // Without a script, Numbers is replaced by the formatted expression,
                            // which overrides the value stored just above.
                            secondResultCell.Numbers = string.Format(numberInfo, "{0:N}", expression);
                        }

                        // Prefix and suffix are applied one after the other, both to valueNumbers.
                        // If both are set, the suffix block runs last, so the text ends with the
                        // suffix while IsPrefix also stays true.
                        if (!string.IsNullOrEmpty(table.TotalsRow.Fields[index].Prefix))
                        {
                            secondResultCell.SuffixOrPrefixText = table.TotalsRow.Fields[index].Prefix;
                            secondResultCell.IsPrefix = true;
                            secondResultCell.Numbers = secondResultCell.SuffixOrPrefixText + valueNumbers;
                        }

                        if (!string.IsNullOrEmpty(table.TotalsRow.Fields[index].Suffix))
                        {
                            secondResultCell.SuffixOrPrefixText = table.TotalsRow.Fields[index].Suffix;
                            secondResultCell.IsSuffix = true;
                            secondResultCell.Numbers = valueNumbers + secondResultCell.SuffixOrPrefixText;
                        }

                        // The value box sits in the stretching middle column of a 1x3 grid,
                        // mirroring the number-box layout in the table body.
                        var subGrid = new StiGridLayout(1, 3);
                        subGrid.ColumnStretchOptions = StiGridStretchOptions.StretchItemWithIndex(1);
                        subGrid.Add(secondResultCell, 0, 1, 1, 1);

                        var firstResultCell = new StiPdfText(pdfPage);
                        firstResultCell.TextLetters = table.TotalsRow.Fields[index].Header;
                        firstResultCell.Font = table.Font;
                        firstResultCell.TextColor = table.TotalsRow.Fields[index].HeaderColor;
                        // This margin is replaced further down by one derived from the font size.
                        firstResultCell.Margin = new StiPadding(3, 4, 3, 1);

                        firstResultCell.HorizontalAlignment = StiPdfUtils.HorizontalAlignment(table.TotalsRow.Fields[index].HeaderAlignment);
                        firstResultCell.VerticalAlignment = StiLayoutVerticalAlignment.Center;
                        if (table.Font.Size >= 24 || table.Font.Size < 10)
                            firstResultCell.VerticalAlignment = StiLayoutVerticalAlignment.Center;
                        else
                            firstResultCell.VerticalAlignment = StiLayoutVerticalAlignment.Bottom;

                        // The top margin scales with the font. Example: size 12 gives 12 * 0.45 =
                        // 5.4, and size 30 gives 30 * 0.225 = 6.75.
                        if (table.Font.Size >= 26)
                            firstResultCell.Margin = new StiPadding(3, (decimal)table.Font.Size * 0.225m, 3, 1);
                        else
                            firstResultCell.Margin = new StiPadding(3, (decimal)table.Font.Size * 0.45m, 3, 1);

                        // The header text goes in column 1 and the value grid in column 2 of the
                        // field's row.
                        totalsGrid.Add(firstResultCell, index, 1, 1, 1);
                        totalsGrid.Add(subGrid, index, 2, 1, 1);
                    }

                    // The totals header is added last and spans every field row in column 0.
                    var headerBox = new StiPdfText(pdfPage);
                    headerBox.TextLetters = table.TotalsRow.Header;
                    headerBox.Font = table.Font;
                    headerBox.Margin = new StiPadding(0, 4, 0, 1);
                    headerBox.TextColor = table.TotalsRow.HeaderColor;
                    headerBox.VerticalAlignment = StiPdfUtils.VerticalAlignment(table.TotalsRow.HeaderVerticalAlignment);
                    headerBox.HorizontalAlignment = StiPdfUtils.HorizontalAlignment(table.TotalsRow.HeaderHorizontalAlignment);
                    totalsGrid.Add(headerBox, 0, 0, table.TotalsRow.Fields.Count, 1);
                    // Replaces the proportional stretching set at creation: column 0 now takes the
                    // remaining width, while columns 1 and 2 get scaled minimum widths from
                    // TotalsHeadersWidth and TotalsValuesWidth.
                    totalsGrid.ColumnStretchOptions = StiGridStretchOptions.StretchItemWithIndex(0);
                    totalsGrid.SetColumnMinWidth(1, table.TotalsRow.TotalsHeadersWidth * StiExportToPDF.ScaleCoefficient);
                    totalsGrid.SetColumnMinWidth(2, table.TotalsRow.TotalsValuesWidth * StiExportToPDF.ScaleCoefficient);
                }

                #region Borders
                // Each border side is drawn only when its flag is set and the pen has a non-zero
                // alpha and width; pen widths are scaled like every other size. The left line
                // spans all rows of column 0.
                if (table.Border.DrawLeft)
                    if (table.Border.PenColor.A > 0 && table.Border.PenWidth > 0)
                    {
                        var drawLine = new StiPdfPathLine(pdfPage);
                        drawLine.IsVertical = true;
                        drawLine.Pen = new StiPdfPen(table.Border.PenColor, table.Border.PenWidth * StiExportToPDF.ScaleCoefficient);
                        drawLine.Pen.Style = table.Border.PenStyle;
                        tableGrid.Add(drawLine, 0, 0, rows, 1);
                    }

                // The top line spans the header row across all columns.
                if (table.Border.DrawTop)
                    if (table.Border.PenColor.A > 0 && table.Border.PenWidth > 0)
                    {
                        var drawLine = new StiPdfPathLine(pdfPage);
                        drawLine.IsVertical = false;
                        drawLine.Pen = new StiPdfPen(table.Border.PenColor, table.Border.PenWidth * StiExportToPDF.ScaleCoefficient);
                        drawLine.Pen.Style = table.Border.PenStyle;
                        tableGrid.Add(drawLine, 0, 0, 1, columns);
                    }

                // The bottom line is placed at row index rows, below the last data row.
                if (table.Border.DrawBottom)
                    if (table.Border.PenColor.A > 0 && table.Border.PenWidth > 0)
                    {
                        var drawLine = new StiPdfPathLine(pdfPage);
                        drawLine.IsVertical = false;
                        drawLine.Pen = new StiPdfPen(table.Border.PenColor, table.Border.PenWidth * StiExportToPDF.ScaleCoefficient);
                        drawLine.Pen.Style = table.Border.PenStyle;
                        tableGrid.Add(drawLine, rows, 0, 1, columns);
                    }

                // The right line is right-aligned in the last column, with a -1 right margin
                // pushing it onto the outer edge.
                if (table.Border.DrawRight)
                    if (table.Border.PenColor.A > 0 && table.Border.PenWidth > 0)
                    {
                        var drawLine = new StiPdfPathLine(pdfPage);
                        drawLine.IsVertical = true;
                        drawLine.Pen = new StiPdfPen(table.Border.PenColor, table.Border.PenWidth * StiExportToPDF.ScaleCoefficient);
                        drawLine.HorizontalAlignment = StiLayoutHorizontalAlignment.Right;
                        drawLine.Margin = new StiPadding(0, 0, -1, 0);
                        drawLine.Pen.Style = table.Border.PenStyle;
                        tableGrid.Add(drawLine, 0, columns - 1, rows, 1);
                    }

                // Label-column borders cover only the data rows of column 0, rows 1..rows-1, and
                // use the label border's own pen.
                if (table.RowsCollection.LabelsBorder.DrawLeft)
                    if (table.RowsCollection.LabelsBorder.PenColor.A > 0 && table.RowsCollection.LabelsBorder.PenWidth > 0)
                    {
                        var drawLine = new StiPdfPathLine(pdfPage);
                        drawLine.IsVertical = true;
                        drawLine.Pen = new StiPdfPen(table.RowsCollection.LabelsBorder.PenColor, table.RowsCollection.LabelsBorder.PenWidth * StiExportToPDF.ScaleCoefficient);
                        drawLine.Pen.Style = table.RowsCollection.LabelsBorder.PenStyle;
                        tableGrid.Add(drawLine, 1, 0, rows - 1, 1);
                    }

                // The label border's top line is placed in grid row 1, the first data row of the
                // label column.
                if (table.RowsCollection.LabelsBorder.DrawTop)
                    if (table.RowsCollection.LabelsBorder.PenColor.A > 0 && table.RowsCollection.LabelsBorder.PenWidth > 0)
                    {
                        var drawLine = new StiPdfPathLine(pdfPage);
                        drawLine.IsVertical = false;
                        drawLine.Pen = new StiPdfPen(table.RowsCollection.LabelsBorder.PenColor, table.RowsCollection.LabelsBorder.PenWidth * StiExportToPDF.ScaleCoefficient);
                        drawLine.Pen.Style = table.RowsCollection.LabelsBorder.PenStyle;
                        tableGrid.Add(drawLine, 1, 0, 1, 1);
                    }

                if (table.RowsCollection.LabelsBorder.DrawBottom)
                    if (table.RowsCollection.LabelsBorder.PenColor.A > 0 && table.RowsCollection.LabelsBorder.PenWidth > 0)
                    {
                        var drawLine = new StiPdfPathLine(pdfPage);
                        drawLine.IsVertical = false;
                        drawLine.Pen = new StiPdfPen(table.RowsCollection.LabelsBorder.PenColor, table.RowsCollection.LabelsBorder.PenWidth * StiExportToPDF.ScaleCoefficient);
                        drawLine.Pen.Style = table.RowsCollection.LabelsBorder.PenStyle;
                        tableGrid.Add(drawLine, rows, 0, 1, 1);
                    }

                // The right label border shares the left one's cell span and is moved to the right
                // edge by its alignment and -1 margin.
                if (table.RowsCollection.LabelsBorder.DrawRight)
                    if (table.RowsCollection.LabelsBorder.PenColor.A > 0 && table.RowsCollection.LabelsBorder.PenWidth > 0)
                    {
                        var drawLine = new StiPdfPathLine(pdfPage);
                        drawLine.IsVertical = true;
                        drawLine.Pen = new StiPdfPen(table.RowsCollection.LabelsBorder.PenColor, table.RowsCollection.LabelsBorder.PenWidth * StiExportToPDF.ScaleCoefficient);
                        drawLine.HorizontalAlignment = StiLayoutHorizontalAlignment.Right;
                        drawLine.Margin = new StiPadding(0, 0, -1, 0);
                        drawLine.Pen.Style = table.RowsCollection.LabelsBorder.PenStyle;
                        tableGrid.Add(drawLine, 1, 0, rows - 1, 1);
                    }

                // Header borders start at grid column 1 and use the header border pen; the top and
                // bottom lines span columns 1..columns-1 of the header.
                if (table.ColumnsCollection.HeaderBorder.DrawLeft)
                    if (table.ColumnsCollection.HeaderBorder.PenColor.A > 0 && table.ColumnsCollection.HeaderBorder.PenWidth > 0)
                    {
                        var drawLine = new StiPdfPathLine(pdfPage);
                        drawLine.IsVertical = true;
                        drawLine.Pen = new StiPdfPen(table.ColumnsCollection.HeaderBorder.PenColor, table.ColumnsCollection.HeaderBorder.PenWidth * StiExportToPDF.ScaleCoefficient);
                        drawLine.Pen.Style = table.ColumnsCollection.HeaderBorder.PenStyle;
                        tableGrid.Add(drawLine, 0, 1, 1, 1);
                    }

                if (table.ColumnsCollection.HeaderBorder.DrawTop)
                    if (table.ColumnsCollection.HeaderBorder.PenColor.A > 0 && table.ColumnsCollection.HeaderBorder.PenWidth > 0)
                    {
                        var drawLine = new StiPdfPathLine(pdfPage);
                        drawLine.IsVertical = false;
                        drawLine.Pen = new StiPdfPen(table.ColumnsCollection.HeaderBorder.PenColor, table.ColumnsCollection.HeaderBorder.PenWidth * StiExportToPDF.ScaleCoefficient);
                        drawLine.Pen.Style = table.ColumnsCollection.HeaderBorder.PenStyle;
                        tableGrid.Add(drawLine, 0, 1, 1, columns - 1);
                    }

                // The header's bottom line is placed in grid row 1, at the top of the first data
                // row.
                if (table.ColumnsCollection.HeaderBorder.DrawBottom)
                    if (table.ColumnsCollection.HeaderBorder.PenColor.A > 0 && table.ColumnsCollection.HeaderBorder.PenWidth > 0)
                    {
                        var drawLine = new StiPdfPathLine(pdfPage);
                        drawLine.IsVertical = false;
                        drawLine.Pen = new StiPdfPen(table.ColumnsCollection.HeaderBorder.PenColor, table.ColumnsCollection.HeaderBorder.PenWidth * StiExportToPDF.ScaleCoefficient);
                        drawLine.Pen.Style = table.ColumnsCollection.HeaderBorder.PenStyle;
                        tableGrid.Add(drawLine, 1, 1, 1, columns - 1);
                    }

                if (table.ColumnsCollection.HeaderBorder.DrawRight)
                    if (table.ColumnsCollection.HeaderBorder.PenColor.A > 0 && table.ColumnsCollection.HeaderBorder.PenWidth > 0)
                    {
                        var drawLine = new StiPdfPathLine(pdfPage);
                        drawLine.IsVertical = true;
                        drawLine.Pen = new StiPdfPen(table.ColumnsCollection.HeaderBorder.PenColor, table.ColumnsCollection.HeaderBorder.PenWidth * StiExportToPDF.ScaleCoefficient);
                        drawLine.HorizontalAlignment = StiLayoutHorizontalAlignment.Right;
                        drawLine.Margin = new StiPadding(0, 0, -1, 0);
                        drawLine.Pen.Style = table.ColumnsCollection.HeaderBorder.PenStyle;
                        // The right header border sits in the header cell of the last column only.
                        tableGrid.Add(drawLine, 0, columns - 1, 1, 1);
                    }

                #region Gridlines
                // Horizontal grid lines are added for label indexes 1..Count-1 at grid row
                // index+1, so n labels give n-1 lines. Example: 3 labels give lines in grid rows 2
                // and 3, each spanning all columns.
                if (table.GridLines.DrawHorizontal)
                    if (table.GridLines.PenColor.A > 0 && table.GridLines.PenWidth > 0)
                    {
                        for (int index = 1; index < table.RowsCollection.Labels.Count; index++)
                        {
                            var drawLine = new StiPdfPathLine(pdfPage);
                            drawLine.IsVertical = false;
                            drawLine.Pen = new StiPdfPen(table.GridLines.PenColor, table.GridLines.PenWidth * StiExportToPDF.ScaleCoefficient);
                            drawLine.Pen.Style = table.GridLines.PenStyle;
                            tableGrid.Add(drawLine, index + 1, 0, 1, columns);
                        }
                    }

                // Vertical grid lines are added for column indexes 1..Count-1 at grid column
                // index+indexColumn, spanning all rows. Example: 4 columns with labels shown give
                // lines in grid columns 2, 3 and 4.
                if (table.GridLines.DrawVertical)
                    if (table.GridLines.PenColor.A > 0 && table.GridLines.PenWidth > 0)
                    {
                        for (int index = 1; index < table.Columns.Count; index++)
                        {
                            var drawLine = new StiPdfPathLine(pdfPage);
                            drawLine.IsVertical = true;
                            drawLine.Pen = new StiPdfPen(table.GridLines.PenColor, table.GridLines.PenWidth * StiExportToPDF.ScaleCoefficient);
                            drawLine.Pen.Style = table.GridLines.PenStyle;
                            tableGrid.Add(drawLine, 0, index + indexColumn, rows, 1);
                        }
                    }
                #endregion
                #endregion
            }

            // Returned whether or not the table was visible; only the content of its two sub-grids
            // differs.
            return mainGrid;
        }
        #endregion
    }
}
