/*
 * Lays out one form table element for PDF export as a two-row grid, with the table body in row 0
 * and the totals section in row 1. ExportTable sizes the body grid from the row labels and
 * columns, then adds drawing objects in a fixed order: backgrounds, row labels and corner header,
 * column headers and cell widgets, totals, outer and inner borders, and grid lines. The widget for
 * each cell is picked by testing the column's runtime type: check box, combo box, radio button,
 * text box, number box or label. Form fields are named from the form items, and generated
 * JavaScript looks up a field by that name through getField. Radio buttons are also passed to a
 * static single-selection converter, so whatever it records outlives this call. When the table is
 * hidden nothing is added, but the empty grids are still returned.
 */
using Stimulsoft.Form.Properties;

namespace Stimulsoft.Form.Pdf.Export
{
    /// <summary>
    /// Keeps no instance state. The one static method builds and returns a new grid tree on each
    /// call.
    /// </summary>
    internal class StiPdfTableConverter
    {
        /// <summary>
        /// Every drawing object is created on pdfPage. Cells are read as Cells[row] for rows 0 to
        /// Labels.Count - 1, so each typed column must hold at least as many cells as there are row
        /// labels, or indexing fails.
        /// </summary>
        internal static Stimulsoft.Form.Layout.StiGridLayout ExportTable(Stimulsoft.Form.Pdf.Export.StiPdfPage pdfPage, Stimulsoft.Form.Items.Elements.StiTableElement table)
        {
            // labelsColumnCount is 1 when row labels are shown and 0 otherwise. Every data column
            // is placed at columnIndex + labelsColumnCount, so table column 0 lands in grid column
            // 1 with labels and in grid column 0 without them.
            int labelsColumnCount = 1;
            if (table.RowsCollection.ShowLabels == false)
                labelsColumnCount = 0;
            // The grid has one row per label plus a header row at index 0. Example: 3 labels and 2
            // columns with labels shown give a 4 by 3 body grid, or 4 by 2 with labels hidden.
            // With no labels, the header row still exists.
            int rowCount = table.RowsCollection.Labels.Count + 1;
            int columnCount = table.Columns.Count + labelsColumnCount;
            // resultGrid has two rows and one column: the body grid goes in row 0 and the totals
            // grid in row 1.
            var resultGrid = new Stimulsoft.Form.Layout.StiGridLayout(2, 1);
            var tableGrid = new Stimulsoft.Form.Layout.StiGridLayout(rowCount, columnCount);
            // Proportional stretching uses the width shares set per column below: column 0 from
            // the label width and each data column from its own Width.
            tableGrid.ColumnStretchOptions = Stimulsoft.Form.Layout.StiGridStretchOptions.ProportionalStretching;
            // One row per totals field and three columns: the totals header spans every row in
            // column 0, then each field's header and each field's value. The grid is created even
            // when there are no fields or the totals row is hidden, and in that case it stays
            // empty.
            var totalsGrid = new Stimulsoft.Form.Layout.StiGridLayout(table.TotalsRow.Fields.Count, 3);
            totalsGrid.ColumnStretchOptions = Stimulsoft.Form.Layout.StiGridStretchOptions.ProportionalStretching;
            // Spaces the totals block away from the table body above it.
            totalsGrid.Margin = new StiPadding(0m, 5m, 0m, 0m);
            // The result grid is addressed from 0, like the inner grids below, and every Add in
            // this method follows that rule.
            resultGrid.Add(tableGrid, 0, 0, 1, 1);
            resultGrid.Add(totalsGrid, 1, 0, 1, 1);
            // Everything is added inside this block, so for a hidden table both inner grids are
            // returned empty. Within the block, table.Visible is always true, so the Visible
            // checks further down never exclude anything.
            if (table.Visible)
            {
                for (var rowIndex = 0; rowIndex < rowCount; rowIndex++)
                {
                    // Gives every row, the header included, the same minimum height of 31.5
                    // multiplied by the export scale coefficient.
                    tableGrid.SetRowMinHeight(rowIndex, 31.5m * Stimulsoft.Form.Pdf.Export.StiExportToPDF.ScaleCoefficient);
                }
                // The whole-table fill spans every cell and is the first object added. It is
                // skipped when there are no columns and labels are hidden, because columnCount is
                // then 0 and there is nothing to span.
                if (table.Columns.Count > 0 || table.RowsCollection.ShowLabels)
                {
                    var background = new Stimulsoft.Form.Pdf.Export.StiPdfRectangleDraw(pdfPage);
                    background.FillColor = table.BackgroundColor;
                    tableGrid.Add(background, 0, 0, rowCount, columnCount);
                }
                if (table.RowsCollection.AlternateColors && table.RowsCollection.Labels.Count > 0)
                {
                    // Fills cover data rows only, at grid row labelIndex + 1, across the full
                    // width. The first data row has index 0, which is even, so it takes
                    // OddBackgroundColor. Grid rows 1, 3 and 5 therefore get the odd color and
                    // rows 2 and 4 the even one, which matches 1-based row numbering.
                    for (var labelIndex = 0; labelIndex < table.RowsCollection.Labels.Count; labelIndex++)
                    {
                        var rowBackground = new Stimulsoft.Form.Pdf.Export.StiPdfRectangleDraw(pdfPage);
                        if ((labelIndex % 2) == 0)
                            rowBackground.FillColor = table.RowsCollection.OddBackgroundColor;
                        else
                            rowBackground.FillColor = table.RowsCollection.EvenBackgroundColor;
                        tableGrid.Add(rowBackground, labelIndex + 1, 0, 1, columnCount);
                    }
                }
                if (table.RowsCollection.ShowLabels && table.Visible)
                {
                    // Column 0 takes its width share from RowsCollection.Width. The data columns
                    // take theirs from their own Width in the column loop below.
                    tableGrid.SetColumnWidthShare(0, table.RowsCollection.Width);
                    // Without alternating colors, one fill covers the labels column from row 1
                    // through the last row, which is rowCount - 1 rows. The corner cell gets its
                    // own header fill further down. With alternating colors, the row fills already
                    // cover this column.
                    if (table.RowsCollection.AlternateColors == false)
                    {
                        var labelsBackground = new Stimulsoft.Form.Pdf.Export.StiPdfRectangleDraw(pdfPage);
                        labelsBackground.FillColor = table.RowsCollection.LabelsBackgroundColor;
                        tableGrid.Add(labelsBackground, 1, 0, rowCount - 1, 1);
                    }
                    // Each label goes into column 0 of its data row. Its text color follows the
                    // same parity as the row fills, so index 0 uses OddColor over
                    // OddBackgroundColor. Without alternating colors, every label uses
                    // LabelsColor.
                    for (var labelIndex = 0; labelIndex < table.RowsCollection.Labels.Count; labelIndex++)
                    {
                        var labelText = new Stimulsoft.Form.Pdf.Export.StiPdfText(pdfPage);
                        labelText.Font = table.Font;
                        labelText.LineSpacing = 2m;
                        if (table.RowsCollection.AlternateColors == false)
                            labelText.TextColor = table.RowsCollection.LabelsColor;
                        else if ((labelIndex % 2) == 0)
                            labelText.TextColor = table.RowsCollection.OddColor;
                        else
                            labelText.TextColor = table.RowsCollection.EvenColor;
                        labelText.Font = table.Font;
                        labelText.TextLetters = table.RowsCollection.Labels[labelIndex];
                        labelText.VerticalAlignment = Stimulsoft.Form.Pdf.Export.StiPdfUtils.VerticalAlignment(Stimulsoft.Base.Drawing.StiVerticalAlignment.Center);
                        labelText.HorizontalAlignment = Stimulsoft.Form.Pdf.Export.StiPdfUtils.HorizontalAlignment(table.RowsCollection.Alignment);
                        labelText.Margin = new StiPadding(3, 3, 3, 3);
                        // Cell margins of 3 on each side keep the label text off the row borders.
                        tableGrid.Add(labelText, labelIndex + 1, 0, 1, 1);
                    }
                    // The corner cell at row 0, column 0 gets its own fill and text only when
                    // labels are shown. Without labels, that cell is the header of the first data
                    // column.
                    var headerBackground = new Stimulsoft.Form.Pdf.Export.StiPdfRectangleDraw(pdfPage);
                    headerBackground.FillColor = table.Header.BackgroundColor;
                    tableGrid.Add(headerBackground, 0, 0, 1, 1);
                    var headerText = new Stimulsoft.Form.Pdf.Export.StiPdfText(pdfPage);
                    headerText.Font = table.Font;
                    headerText.LineSpacing = 2m;
                    headerText.TextColor = table.Header.Color;
                    headerText.Font = table.Font;
                    headerText.TextLetters = table.Header.Text;
                    headerText.VerticalAlignment = Stimulsoft.Form.Pdf.Export.StiPdfUtils.VerticalAlignment(Stimulsoft.Base.Drawing.StiVerticalAlignment.Center);
                    headerText.HorizontalAlignment = Stimulsoft.Form.Pdf.Export.StiPdfUtils.HorizontalAlignment(table.Header.Alignment);
                    headerText.Margin = new StiPadding(3, 3, 3, 3);
                    // Word wrap runs only when the measured single-line width exceeds the room
                    // inside the corner cell. That room is RowLabelsWidth scaled, minus the 3-unit
                    // left and right margins and 2.5 more. With a coefficient of 1 and
                    // RowLabelsWidth 100, the room is 100 - 3 - 3 - 2.5 = 91.5, so a header
                    // measuring 120 is rewrapped and one measuring 80 is left as it is.
                    if (table.UseWordWrap)
                    {
                        var textSize = Stimulsoft.Form.Pdf.Export.StiPdfUtils.MeasureSize(headerText.TextLetters, headerText.Font);
                        var availableWidth = (System.Single)(table.RowLabelsWidth * Stimulsoft.Form.Pdf.Export.StiExportToPDF.ScaleCoefficient - headerText.Margin.Left - headerText.Margin.Right - 2.5m);
                        if (textSize.Width > availableWidth)
                        {
                            // The wrapped text is limited by the table's header height, scaled by
                            // the same coefficient as the width.
                            headerText.TextLetters = Stimulsoft.Form.Pdf.Export.StiPdfUtils.StringWordWrap(table.Header.Text, headerText.Font, availableWidth, (System.Single)(table.Header.HeaderHeight * Stimulsoft.Form.Pdf.Export.StiExportToPDF.ScaleCoefficient), true);
                        }
                    }
                    // The header text is added after its fill, in the same corner cell.
                    tableGrid.Add(headerText, 0, 0, 1, 1);
                }
                // Each data column is handled in turn: width share, a fill over its data rows, the
                // header fill and text, and then cell widgets for whichever column type matches.
                // The type tests are separate blocks, so a column that matches none of them gets
                // only its fill and header.
                for (var columnIndex = 0; columnIndex < table.Columns.Count; columnIndex++)
                {
                    tableGrid.SetColumnWidthShare(columnIndex + labelsColumnCount, table.Columns[columnIndex].Width);
                    {
                        var columnBackground = new Stimulsoft.Form.Pdf.Export.StiPdfRectangleDraw(pdfPage);
                        columnBackground.FillColor = table.Columns[columnIndex].BackgroundColor;
                        // The column fill spans rows 1 through rowCount - 1, which is every data
                        // row but not the header. The header gets its own fill next.
                        tableGrid.Add(columnBackground, 1, columnIndex + labelsColumnCount, rowCount - 1, 1);
                    }
                    var columnHeaderBackground = new Stimulsoft.Form.Pdf.Export.StiPdfRectangleDraw(pdfPage);
                    columnHeaderBackground.FillColor = table.Columns[columnIndex].HeaderBackColor;
                    // Both branches give the same grid column as columnIndex + labelsColumnCount,
                    // because that count is 1 exactly when labels are shown.
                    if (table.RowsCollection.ShowLabels)
                        tableGrid.Add(columnHeaderBackground, 0, columnIndex + 1, 1, 1);
                    else
                        tableGrid.Add(columnHeaderBackground, 0, columnIndex, 1, 1);
                    var columnHeaderText = new Stimulsoft.Form.Pdf.Export.StiPdfText(pdfPage);
                    columnHeaderText.Font = table.Columns[columnIndex].Font;
                    // TextElementWidth receives the column's unscaled Width, while the wrap check
                    // below multiplies Width by the coefficient.
                    columnHeaderText.TextElementWidth = table.Columns[columnIndex].Width;
                    columnHeaderText.LineSpacing = 2m;
                    columnHeaderText.TextColor = table.Columns[columnIndex].HeaderForeColor;
                    columnHeaderText.TextLetters = table.Columns[columnIndex].Label;
                    columnHeaderText.VerticalAlignment = Stimulsoft.Form.Pdf.Export.StiPdfUtils.VerticalAlignment(Stimulsoft.Base.Drawing.StiVerticalAlignment.Center);
                    columnHeaderText.HorizontalAlignment = Stimulsoft.Form.Pdf.Export.StiPdfUtils.HorizontalAlignment(table.Columns[columnIndex].HeaderAlignment);
                    columnHeaderText.Margin = new StiPadding(3, 3, 3, 3);
                    // Uses the same wrap rule as the corner header, but with this column's Width
                    // in place of RowLabelsWidth. Example: with Width 60 and a coefficient of 1,
                    // the room is 60 - 6 - 2.5 = 51.5. The height limit is still the table's
                    // shared header height.
                    if (table.Columns[columnIndex].UseWordWrap)
                    {
                        var textSize = Stimulsoft.Form.Pdf.Export.StiPdfUtils.MeasureSize(columnHeaderText.TextLetters, columnHeaderText.Font);
                        var availableWidth = (System.Single)(table.Columns[columnIndex].Width * Stimulsoft.Form.Pdf.Export.StiExportToPDF.ScaleCoefficient - columnHeaderText.Margin.Left - columnHeaderText.Margin.Right - 2.5m);
                        if (textSize.Width > availableWidth)
                        {
                            columnHeaderText.TextLetters = Stimulsoft.Form.Pdf.Export.StiPdfUtils.StringWordWrap(table.Columns[columnIndex].Label, columnHeaderText.Font, availableWidth, (System.Single)(table.Header.HeaderHeight * Stimulsoft.Form.Pdf.Export.StiExportToPDF.ScaleCoefficient), true);
                        }
                    }
                    tableGrid.Add(columnHeaderText, 0, columnIndex + labelsColumnCount, 1, 1);
                    {
                        // A check-box column yields one check box per label row, read from
                        // Cells[row]. A box is enabled only when the table is not read-only.
                        var checkBoxColumn = table.Columns[columnIndex] as Stimulsoft.Form.Items.StiCheckBoxColumnItem;
                        if (checkBoxColumn != null)
                        {
                            for (var row = 0; row < table.RowsCollection.Labels.Count; row++)
                            {
                                var checkBox = new Stimulsoft.Form.Pdf.Export.StiPdfCheckBox(pdfPage);
                                checkBox.Size = 10m;
                                checkBox.IsObligatory = false;
                                checkBox.IsChecked = checkBoxColumn.Cells[row].IsChecked;
                                checkBox.Background = checkBoxColumn.CellBackColor;
                                checkBox.Foreground = checkBoxColumn.CellForeColor;
                                checkBox.BorderColor = checkBoxColumn.CellBorderColor;
                                checkBox.IsEnabled = table.ReadOnly == false;
                                checkBox.IsVisible = table.Visible;
                                checkBox.VerticalAlignment = Stimulsoft.Form.Pdf.Export.StiPdfUtils.VerticalAlignment(Stimulsoft.Base.Drawing.StiVerticalAlignment.Center);
                                checkBox.HorizontalAlignment = Stimulsoft.Form.Pdf.Export.StiPdfUtils.HorizontalAlignment(checkBoxColumn.CellAlignment);
                                checkBox.Margin = new StiPadding(4, 4, 4, 4);
                                // The field name is the cell's full name, and the visible caption
                                // is the cell's short Name.
                                checkBox.Name = checkBoxColumn.Cells[row].GetFullName();
                                checkBox.CheckBoxText = checkBoxColumn.Cells[row].Name;
                                tableGrid.Add(checkBox, row + 1, columnIndex + labelsColumnCount, 1, 1);
                            }
                        }
                    }
                    {
                        // A combo-box column yields one drop-down per data row. The box stretches
                        // across the cell, and Font comes from the table rather than the column.
                        var comboBoxColumn = table.Columns[columnIndex] as Stimulsoft.Form.Items.StiComboBoxColumnItem;
                        if (comboBoxColumn != null)
                        {
                            for (var row = 0; row < table.RowsCollection.Labels.Count; row++)
                            {
                                var dropDownBox = new Stimulsoft.Form.Pdf.Export.StiPdfDropDownBox(pdfPage);
                                dropDownBox.Font = table.Font;
                                dropDownBox.IsObligatory = false;
                                dropDownBox.IsEnabled = table.ReadOnly == false;
                                dropDownBox.IsVisible = table.Visible;
                                dropDownBox.Background = comboBoxColumn.CellBackColor;
                                dropDownBox.Foreground = comboBoxColumn.CellForeColor;
                                dropDownBox.BorderColor = comboBoxColumn.CellBorderColor;
                                dropDownBox.VerticalAlignment = Stimulsoft.Base.Drawing.StiLayoutVerticalAlignment.Center;
                                dropDownBox.HorizontalAlignment = Stimulsoft.Base.Drawing.StiLayoutHorizontalAlignment.Stretch;
                                dropDownBox.Margin = new StiPadding(3, 3, 3, 3);
                                dropDownBox.Name = comboBoxColumn.Cells[row].GetFullName();
                                var selectedIndex = comboBoxColumn.Cells[row].SelectedIndex;
                                // A negative SelectedIndex means nothing is selected, so Text and
                                // ChoisenItemIndex keep their defaults. A non-negative index must
                                // lie inside ComboBoxOptions, or the lookup throws.
                                if (selectedIndex >= 0)
                                {
                                    dropDownBox.Text = comboBoxColumn.ComboBoxOptions[selectedIndex];
                                    dropDownBox.ChoisenItemIndex = selectedIndex;
                                }
                                // Options are added in their original order, so ChoisenItemIndex
                                // points to the same position in TextCollection as in
                                // ComboBoxOptions.
                                for (var optionIndex = 0; optionIndex < comboBoxColumn.ComboBoxOptions.Count; optionIndex++)
                                {
                                    dropDownBox.TextCollection.Add(comboBoxColumn.ComboBoxOptions[optionIndex]);
                                }
                                tableGrid.Add(dropDownBox, row + 1, columnIndex + labelsColumnCount, 1, 1);
                            }
                        }
                    }
                    {
                        var radioButtonColumn = table.Columns[columnIndex] as Stimulsoft.Form.Items.StiRadioButtonColumnItem;
                        if (radioButtonColumn != null)
                        {
                            // checkedIndex ends as the last row whose cell is checked, or -1 if
                            // none is. Example: checked cells at rows 1 and 3 give 3. Every button
                            // in the column receives this value along with its own row number as
                            // NumberIndex.
                            var checkedIndex = -1;
                            for (var row = 0; row < table.RowsCollection.Labels.Count; row++)
                            {
                                if (radioButtonColumn.Cells[row].IsChecked)
                                {
                                    checkedIndex = row;
                                }
                            }
                            for (var row = 0; row < table.RowsCollection.Labels.Count; row++)
                            {
                                var radioButton = new Stimulsoft.Form.Pdf.Export.StiPdfRadioButton(pdfPage);
                                radioButton.Font = table.Font;
                                radioButton.Size = 10;
                                radioButton.IsObligatory = false;
                                radioButton.IsEnabled = table.ReadOnly == false;
                                radioButton.IsVisible = table.Visible;
                                radioButton.Background = radioButtonColumn.CellBackColor;
                                radioButton.Foreground = radioButtonColumn.CellForeColor;
                                radioButton.BorderColor = radioButtonColumn.CellBorderColor;
                                radioButton.IsChecked = radioButtonColumn.Cells[row].IsChecked;
                                radioButton.CheckedRadioButtonIndex = checkedIndex;
                                radioButton.NumberIndex = row;
                                radioButton.VerticalAlignment = Stimulsoft.Form.Pdf.Export.StiPdfUtils.VerticalAlignment(Stimulsoft.Base.Drawing.StiVerticalAlignment.Center);
                                radioButton.HorizontalAlignment = Stimulsoft.Form.Pdf.Export.StiPdfUtils.HorizontalAlignment(radioButtonColumn.CellAlignment);
                                radioButton.Margin = new StiPadding(4, 4, 4, 4);
                                // Group names are built per row and field names per column. For a
                                // table named T, the button at row 2 of column 1 gets group
                                // "T.Row-2-SingleSelection" and name "T.Column-1". Buttons in the
                                // same row of different radio columns therefore share a group, and
                                // buttons in the same column share a name.
                                radioButton.GroupName = table.Name + ".Row-" + row + "-SingleSelection";
                                radioButton.Name = table.Name + ".Column-" + columnIndex;
                                // Each button goes to the static single-selection converter before
                                // it is placed in the grid.
                                Stimulsoft.Form.Pdf.Export.StiPdfSingleSelectionConverter.AddRadioButton(radioButton);
                                tableGrid.Add(radioButton, row + 1, columnIndex + labelsColumnCount, 1, 1);
                            }
                        }
                    }
                    {
                        // A text-box column yields one single-line box per row, filled with the
                        // cell's Text. The box is read-only when the table is, and it is
                        // underlined when the table font is.
                        var textBoxColumn = table.Columns[columnIndex] as Stimulsoft.Form.Items.StiTextBoxColumnItem;
                        if (textBoxColumn != null)
                        {
                            for (var row = 0; row < table.RowsCollection.Labels.Count; row++)
                            {
                                var textBox = new Stimulsoft.Form.Pdf.Export.StiPdfTextBox(pdfPage);
                                textBox.Font = table.Font;
                                textBox.IsMultiLine = false;
                                textBox.IsReadOnly = table.ReadOnly;
                                textBox.IsObligatory = false;
                                textBox.IsMaxLength = false;
                                textBox.IsVisible = table.Visible;
                                textBox.IsUnderLine = table.Font.Underline;
                                textBox.Background = textBoxColumn.CellBackColor;
                                textBox.Foreground = textBoxColumn.CellForeColor;
                                textBox.BorderColor = textBoxColumn.CellBorderColor;
                                textBox.Text = textBoxColumn.Cells[row].Text;
                                textBox.VerticalAlignment = Stimulsoft.Base.Drawing.StiLayoutVerticalAlignment.Center;
                                textBox.HorizontalAlignment = Stimulsoft.Base.Drawing.StiLayoutHorizontalAlignment.Stretch;
                                // The box itself stretches across the cell, while the column's
                                // cell alignment applies to the text inside it.
                                textBox.TextAlignment = textBoxColumn.CellAlignment;
                                textBox.Margin = new StiPadding(3, 3, 3, 3);
                                textBox.Name = textBoxColumn.Cells[row].GetFullName();
                                tableGrid.Add(textBox, row + 1, columnIndex + labelsColumnCount, 1, 1);
                            }
                        }
                    }
                    {
                        // Each number cell becomes a 1 by 3 grid: prefix text, number box, suffix
                        // text. The Prefix and Suffix alignments put the unit or currency in the
                        // side texts. The four inside alignments instead join it to the box's text
                        // and set SuffixOrPrefixText with IsPrefix or IsSuffix.
                        var numberBoxColumn = table.Columns[columnIndex] as Stimulsoft.Form.Items.StiNumberBoxColumnItem;
                        if (numberBoxColumn != null)
                        {
                            for (var row = 0; row < table.RowsCollection.Labels.Count; row++)
                            {
                                var numbersText = numberBoxColumn.Cells[row].Number.ToString();
                                var numberBox = new Stimulsoft.Form.Pdf.Export.StiPdfNumberBox(pdfPage);
                                numberBox.Font = table.Font;
                                numberBox.ISReadOnly = table.ReadOnly;
                                numberBox.IsObligatory = false;
                                numberBox.ISMaxLength = false;
                                numberBox.IsVisible = table.Visible;
                                numberBox.IsUnderLine = table.Font.Underline;
                                numberBox.Background = numberBoxColumn.CellBackColor;
                                numberBox.Foreground = numberBoxColumn.CellForeColor;
                                numberBox.BorderColor = numberBoxColumn.CellBorderColor;
                                numberBox.VerticalAlignment = Stimulsoft.Base.Drawing.StiLayoutVerticalAlignment.Center;
                                numberBox.HorizontalAlignment = Stimulsoft.Base.Drawing.StiLayoutHorizontalAlignment.Stretch;
                                numberBox.Margin = new StiPadding(3, 3, 3, 3);
                                numberBox.Name = numberBoxColumn.Cells[row].GetFullName();
                                numberBox.DecimalDigits = numberBoxColumn.DecimalDigits;
                                numberBox.TextAlignment = numberBoxColumn.CellAlignment;
                                // For the inside modes, the unit label is copied into the box.
                                // SuffixInside and SuffixInsideSpace mark it as a suffix, and
                                // every other value reaching this branch marks it as a prefix. The
                                // two Space modes also set IsSuffixOrPrefixNeedSpace. Plain Prefix
                                // and Suffix skip all of this.
                                if (numberBoxColumn.UnitAlignment != Stimulsoft.Base.Drawing.StiUnitAlignment.Prefix && numberBoxColumn.UnitAlignment != Stimulsoft.Base.Drawing.StiUnitAlignment.Suffix)
                                {
                                    if (numberBoxColumn.UnitAlignment == Stimulsoft.Base.Drawing.StiUnitAlignment.SuffixInsideSpace || numberBoxColumn.UnitAlignment == Stimulsoft.Base.Drawing.StiUnitAlignment.PrefixInsideSpace)
                                    {
                                        numberBox.IsSuffixOrPrefixNeedSpace = true;
                                    }
                                    if (numberBoxColumn.UnitAlignment == Stimulsoft.Base.Drawing.StiUnitAlignment.SuffixInside || numberBoxColumn.UnitAlignment == Stimulsoft.Base.Drawing.StiUnitAlignment.SuffixInsideSpace)
                                    {
                                        numberBox.SuffixOrPrefixText = numberBoxColumn.UnitLabel;
                                        numberBox.IsSuffix = true;
                                    }
                                    else
                                    {
                                        numberBox.SuffixOrPrefixText = numberBoxColumn.UnitLabel;
                                        numberBox.IsPrefix = true;
                                    }
                                }
                                // For currency columns, the same inside-mode flags are applied
                                // again with Currency as the text. This replaces the unit label
                                // just copied into SuffixOrPrefixText.
                                if (numberBoxColumn.NumberType == Stimulsoft.Form.Items.StiNumberType.Currency && numberBoxColumn.UnitAlignment != Stimulsoft.Base.Drawing.StiUnitAlignment.Prefix && numberBoxColumn.UnitAlignment != Stimulsoft.Base.Drawing.StiUnitAlignment.Suffix)
                                {
                                    if (numberBoxColumn.UnitAlignment == Stimulsoft.Base.Drawing.StiUnitAlignment.SuffixInsideSpace || numberBoxColumn.UnitAlignment == Stimulsoft.Base.Drawing.StiUnitAlignment.PrefixInsideSpace)
                                    {
                                        numberBox.IsSuffixOrPrefixNeedSpace = true;
                                    }
                                    if (numberBoxColumn.UnitAlignment == Stimulsoft.Base.Drawing.StiUnitAlignment.SuffixInside || numberBoxColumn.UnitAlignment == Stimulsoft.Base.Drawing.StiUnitAlignment.SuffixInsideSpace)
                                    {
                                        numberBox.SuffixOrPrefixText = numberBoxColumn.Currency;
                                        numberBox.IsSuffix = true;
                                    }
                                    else
                                    {
                                        numberBox.SuffixOrPrefixText = numberBoxColumn.Currency;
                                        numberBox.IsPrefix = true;
                                    }
                                }
                                // The prefix and suffix texts are always created and always added
                                // to the cell grid, even when empty. Color, line spacing and font
                                // are set only on the side the alignment uses.
                                var prefixText = new Stimulsoft.Form.Pdf.Export.StiPdfText(pdfPage);
                                if (numberBoxColumn.UnitAlignment == Stimulsoft.Base.Drawing.StiUnitAlignment.Prefix)
                                {
                                    prefixText.TextColor = numberBoxColumn.UnitForeground;
                                    prefixText.LineSpacing = 2m;
                                    prefixText.Font = table.Font;
                                }
                                var suffixText = new Stimulsoft.Form.Pdf.Export.StiPdfText(pdfPage);
                                if (numberBoxColumn.UnitAlignment == Stimulsoft.Base.Drawing.StiUnitAlignment.Suffix)
                                {
                                    suffixText.TextColor = numberBoxColumn.UnitForeground;
                                    suffixText.LineSpacing = 2m;
                                    suffixText.Font = table.Font;
                                }
                                // For a currency column with a Currency value, Default display
                                // gives the prefix text a zero margin. Abbrevation instead shifts
                                // the suffix text 4 units to the left, toward the number.
                                if (numberBoxColumn.NumberType == Stimulsoft.Form.Items.StiNumberType.Currency && numberBoxColumn.Currency.Length > 0 && table.Visible)
                                {
                                    prefixText.VerticalAlignment = Stimulsoft.Base.Drawing.StiLayoutVerticalAlignment.Center;
                                    suffixText.VerticalAlignment = Stimulsoft.Base.Drawing.StiLayoutVerticalAlignment.Center;
                                    if (numberBoxColumn.CurrencyLabelFormat == Stimulsoft.Form.Items.Elements.Categories.StiDisplayCurrencyAs.Default)
                                    {
                                        prefixText.Margin = new StiPadding(0m);
                                    }
                                    else if (numberBoxColumn.CurrencyLabelFormat == Stimulsoft.Form.Items.Elements.Categories.StiDisplayCurrencyAs.Abbrevation)
                                    {
                                        suffixText.Margin = new StiPadding(-4, 0, 0, 0);
                                    }
                                }
                                // The unit-label branch sets the same margins for plain Prefix and
                                // Suffix. For a currency column that also has a unit label,
                                // whichever branch runs last sets the margin.
                                if (numberBoxColumn.UnitLabel.Length > 0 && table.Visible)
                                {
                                    prefixText.VerticalAlignment = Stimulsoft.Base.Drawing.StiLayoutVerticalAlignment.Center;
                                    suffixText.VerticalAlignment = Stimulsoft.Base.Drawing.StiLayoutVerticalAlignment.Center;
                                    if (numberBoxColumn.UnitAlignment == Stimulsoft.Base.Drawing.StiUnitAlignment.Prefix)
                                    {
                                        prefixText.Margin = new StiPadding(0m);
                                    }
                                    else if (numberBoxColumn.UnitAlignment == Stimulsoft.Base.Drawing.StiUnitAlignment.Suffix)
                                    {
                                        suffixText.Margin = new StiPadding(-4, 0, 0, 0);
                                    }
                                }
                                // The value is formatted with "N", using a format from the
                                // column's thousand separator, digit groups of 3 and DecimalDigits
                                // clamped to 0 through 10. A DecimalDigits of 12 becomes 10, and
                                // -1 becomes 0.
                                numberBox.ThousandSeparator = Stimulsoft.Form.Pdf.Export.StiPdfUtils.ToPdfThousandSeparator(numberBoxColumn.ThousandSeparator);
                                var numberFormat = Stimulsoft.Form.Helpers.StiNumberFormatHelper.GetNumberFormatInfo(numberBoxColumn.ThousandSeparator, new[] { 3 }, numberBoxColumn.DecimalDigits.Clamp(0, 10));
                                numberBox.DecimalNumbers = numberBoxColumn.Cells[row].Number;
                                var formattedNumber = string.Format(numberFormat, "{0:N}", numberBoxColumn.Cells[row].Number);
                                numbersText = formattedNumber;
                                // For non-currency columns, the unit label is placed by alignment.
                                // Prefix and Suffix write it into the side texts, and the inside
                                // modes join it to the formatted number, with or without a space.
                                // Example: "kg" with SuffixInsideSpace turns "1,234.50" into
                                // "1,234.50 kg". Any other alignment value throws
                                // NotSupportedException.
                                if (numberBoxColumn.NumberType != Stimulsoft.Form.Items.StiNumberType.Currency && numberBoxColumn.UnitLabel.Length > 0 && table.Visible)
                                {
                                    var unitAlignment = numberBoxColumn.UnitAlignment;
                                    switch (unitAlignment)
                                    {
                                        case Stimulsoft.Base.Drawing.StiUnitAlignment.Prefix: { prefixText.TextLetters = numberBoxColumn.UnitLabel; } break;
                                        case Stimulsoft.Base.Drawing.StiUnitAlignment.PrefixInside: { numbersText = numberBoxColumn.UnitLabel + formattedNumber; } break;
                                        case Stimulsoft.Base.Drawing.StiUnitAlignment.PrefixInsideSpace: { numbersText = numberBoxColumn.UnitLabel + " " + formattedNumber; } break;
                                        case Stimulsoft.Base.Drawing.StiUnitAlignment.Suffix: { suffixText.TextLetters = numberBoxColumn.UnitLabel; } break;
                                        case Stimulsoft.Base.Drawing.StiUnitAlignment.SuffixInside: { numbersText = formattedNumber + numberBoxColumn.UnitLabel; } break;
                                        case Stimulsoft.Base.Drawing.StiUnitAlignment.SuffixInsideSpace: { numbersText = formattedNumber + " " + numberBoxColumn.UnitLabel; } break;
                                        default: throw new System.NotSupportedException($"{nameof(Stimulsoft.Base.Drawing.StiUnitAlignment)} \"{numberBoxColumn.UnitAlignment}\" is not suppported. Was that case missed?");
                                    }
                                }
                                // For currency with a non-empty Currency, Default display uses the
                                // symbol GetSymbol returns for the Currency value, and Abbrevation
                                // uses the Currency text itself. The inside modes also put that
                                // text into SuffixOrPrefixText. Any other display format leaves
                                // numbersText as the bare formatted number.
                                if (numberBoxColumn.NumberType == Stimulsoft.Form.Items.StiNumberType.Currency && numberBoxColumn.Currency.Length > 0 && table.Visible)
                                {
                                    var currencyLabelFormat = numberBoxColumn.CurrencyLabelFormat;
                                    if (currencyLabelFormat == Stimulsoft.Form.Items.Elements.Categories.StiDisplayCurrencyAs.Default)
                                    {
                                        {
                                            var currencySymbol = Stimulsoft.Form.Pdf.Export.StiPdfUtils.GetSymbol(numberBoxColumn.Currency);
                                            var unitAlignment = numberBoxColumn.UnitAlignment;
                                            switch (unitAlignment)
                                            {
                                                case Stimulsoft.Base.Drawing.StiUnitAlignment.Prefix: { prefixText.TextLetters = currencySymbol; } break;
                                                case Stimulsoft.Base.Drawing.StiUnitAlignment.PrefixInside: { numberBox.SuffixOrPrefixText = currencySymbol; numbersText = currencySymbol + formattedNumber; } break;
                                                case Stimulsoft.Base.Drawing.StiUnitAlignment.PrefixInsideSpace: { numberBox.SuffixOrPrefixText = currencySymbol; numbersText = currencySymbol + " " + formattedNumber; } break;
                                                case Stimulsoft.Base.Drawing.StiUnitAlignment.Suffix: { suffixText.TextLetters = currencySymbol; } break;
                                                case Stimulsoft.Base.Drawing.StiUnitAlignment.SuffixInside: { numberBox.SuffixOrPrefixText = currencySymbol; numbersText = formattedNumber + currencySymbol; } break;
                                                case Stimulsoft.Base.Drawing.StiUnitAlignment.SuffixInsideSpace: { numberBox.SuffixOrPrefixText = currencySymbol; numbersText = formattedNumber + " " + currencySymbol; } break;
                                                default: throw new System.NotSupportedException($"{nameof(Stimulsoft.Base.Drawing.StiUnitAlignment)} \"{numberBoxColumn.UnitAlignment}\" is not suppported. Was that case missed?");
                                            }
                                        }
                                    }
                                    else if (currencyLabelFormat == Stimulsoft.Form.Items.Elements.Categories.StiDisplayCurrencyAs.Abbrevation)
                                    {
                                        {
                                            var unitAlignment = numberBoxColumn.UnitAlignment;
                                            switch (unitAlignment)
                                            {
                                                case Stimulsoft.Base.Drawing.StiUnitAlignment.Prefix: { prefixText.TextLetters = numberBoxColumn.Currency; } break;
                                                case Stimulsoft.Base.Drawing.StiUnitAlignment.PrefixInside: { numberBox.SuffixOrPrefixText = numberBoxColumn.Currency; numbersText = numberBoxColumn.Currency + formattedNumber; } break;
                                                case Stimulsoft.Base.Drawing.StiUnitAlignment.PrefixInsideSpace: { numberBox.SuffixOrPrefixText = numberBoxColumn.Currency; numbersText = numberBoxColumn.Currency + " " + formattedNumber; } break;
                                                case Stimulsoft.Base.Drawing.StiUnitAlignment.Suffix: { suffixText.TextLetters = numberBoxColumn.Currency; } break;
                                                case Stimulsoft.Base.Drawing.StiUnitAlignment.SuffixInside: { numberBox.SuffixOrPrefixText = numberBoxColumn.Currency; numbersText = formattedNumber + numberBoxColumn.Currency; } break;
                                                case Stimulsoft.Base.Drawing.StiUnitAlignment.SuffixInsideSpace: { numberBox.SuffixOrPrefixText = numberBoxColumn.Currency; numbersText = formattedNumber + " " + numberBoxColumn.Currency; } break;
                                                default: throw new System.NotSupportedException($"{nameof(Stimulsoft.Base.Drawing.StiUnitAlignment)} \"{numberBoxColumn.UnitAlignment}\" is not suppported. Was that case missed?");
                                            }
                                        }
                                    }
                                }
                                // DecimalDigits and DecimalValue are set for Numeric and Currency
                                // columns only. Because this code runs only for a visible table,
                                // the Visible test adds no restriction.
                                if (numberBoxColumn.NumberType == Stimulsoft.Form.Items.StiNumberType.Numeric || (numberBoxColumn.NumberType == Stimulsoft.Form.Items.StiNumberType.Currency && table.Visible))
                                {
                                    numberBox.DecimalDigits = numberBoxColumn.DecimalDigits;
                                    numberBox.DecimalValue = numberBoxColumn.Cells[row].Number;
                                }
                                // Numbers receives the final display text: the formatted number,
                                // plus any unit or currency joined to it.
                                numberBox.Numbers = numbersText;
                                var cellGrid = new Stimulsoft.Form.Layout.StiGridLayout(1, 3);
                                // StretchItemWithIndex(1) names the middle column, the one holding
                                // the number box.
                                cellGrid.ColumnStretchOptions = Stimulsoft.Form.Layout.StiGridStretchOptions.StretchItemWithIndex(1);
                                cellGrid.Add(prefixText, 0, 0, 1, 1);
                                cellGrid.Add(numberBox, 0, 1, 1, 1);
                                cellGrid.Add(suffixText, 0, 2, 1, 1);
                                tableGrid.Add(cellGrid, row + 1, columnIndex + labelsColumnCount, 1, 1);
                            }
                        }
                    }
                    {
                        // A label column yields one read-only number box per row, with
                        // DrawingOrder taken from the column's EvaluationOrder. The box shows the
                        // cell's stored Value, or an expression that a JavaScript action evaluates
                        // in the PDF.
                        var labelColumn = table.Columns[columnIndex] as Stimulsoft.Form.Items.StiLabelColumnItem;
                        if (labelColumn != null)
                        {
                            for (var row = 0; row < table.RowsCollection.Labels.Count; row++)
                            {
                                var labelBox = new Stimulsoft.Form.Pdf.Export.StiPdfNumberBox(pdfPage);
                                var numbersText = string.Empty;
                                labelBox.DrawingOrder = labelColumn.EvaluationOrder;
                                labelBox.Font = table.Font;
                                labelBox.ISReadOnly = true;
                                labelBox.IsObligatory = false;
                                labelBox.ISMaxLength = false;
                                labelBox.IsVisible = table.Visible;
                                labelBox.IsUnderLine = table.Font.Underline;
                                labelBox.Background = labelColumn.CellBackColor;
                                labelBox.Foreground = labelColumn.CellForeColor;
                                labelBox.BorderColor = labelColumn.CellBackColor;
                                labelBox.VerticalAlignment = Stimulsoft.Base.Drawing.StiLayoutVerticalAlignment.Stretch;
                                labelBox.Margin = new StiPadding(3, 3, 3, 3);
                                // The field name joins the table's full name, the column index and
                                // the row. Example: column 2, row 0 of table T gives
                                // "T.Cell-2-0-Label". It must be set before the script below is
                                // built, because the script finds the field by this name through
                                // getField.
                                labelBox.Name = table.GetFullName() + ".Cell-" + columnIndex + "-" + row + "-Label";
                                labelBox.DecimalDigits = labelColumn.DecimalDigits;
                                labelBox.TextAlignment = labelColumn.CellAlignment;
                                labelBox.ThousandSeparator = Stimulsoft.Form.Pdf.Export.StiPdfUtils.ToPdfThousandSeparator(labelColumn.ThousandSeparator);
                                var numberFormat = Stimulsoft.Form.Helpers.StiNumberFormatHelper.GetNumberFormatInfo(labelColumn.ThousandSeparator, new[] { 3 }, labelColumn.DecimalDigits.Clamp(0, 10));
                                var formattedValue = string.Empty;
                                // Without a stored value, formattedValue stays empty and
                                // DecimalNumbers is left unset.
                                if (labelColumn.Cells[row].HasValue)
                                {
                                    formattedValue = string.Format(numberFormat, "{0:N}", labelColumn.Cells[row].Value);
                                    labelBox.DecimalNumbers = labelColumn.Cells[row].Value;
                                }
                                var tableName = table.GetFullName();
                                var expression = labelColumn.Expression;
                                // With an expression string, the script sets
                                // stiGlobalData.defaultTableName and sets currentRowForColFunction
                                // to the 0-based row. It then assigns the expression result to
                                // this field and sets currentRowForColFunction back to NaN.
                                // expression is replaced by the expression string, which the
                                // fallback further down may display.
                                if (Stimulsoft.Form.Helpers.StiExpressionHelper.TryGetExpressionString(expression, out string expressionString))
                                {
                                    expression = expressionString;
                                    var lineNumber = (row + 1).ToString(System.Globalization.CultureInfo.InvariantCulture);
                                    var jsCode = @"stiGlobalData.defaultTableName = """ + tableName + "\";\r\n" +
                                        "stiGlobalData.currentRowForColFunction = " + row.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";\r\n\r\n" +
                                        "this.getField(\"" + labelBox.Name + "\").value = " + expressionString + ";\r\n\r\n" +
                                        "stiGlobalData.currentRowForColFunction = NaN;";
                                    labelBox.IsJS = true;
                                    // Line is the 1-based row, so row 0 exposes Line as "1". Today
                                    // and Time are also added as local variables of the script.
                                    labelBox.JSCodeString = Stimulsoft.Form.Pdf.Export.StiJsGenerator.AddLocalVariablesToJsCode(jsCode, new[]
                                    {
                                        new Stimulsoft.Form.Pdf.Export.StiJsLocalVariable("Line", lineNumber ?? string.Empty, false),
                                        Stimulsoft.Form.Pdf.Export.StiJsLocalVariable.Today,
                                        Stimulsoft.Form.Pdf.Export.StiJsLocalVariable.Time
                                    });
                                }
                                else
                                {
                                    // Otherwise the expression itself goes through the same "N"
                                    // format and replaces any value formatted from the cell.
                                    formattedValue = string.Format(numberFormat, "{0:N}", expression);
                                }
                                numbersText = formattedValue;
                                // Only the middle column of this 1 by 3 grid is filled, with the
                                // label box.
                                var cellGrid = new Stimulsoft.Form.Layout.StiGridLayout(1, 3);
                                cellGrid.Add(labelBox, 0, 1, 1, 1);
                                // Prefix takes precedence over Suffix, so only one is applied, and
                                // each builds Numbers from formattedValue. Example: prefix "$" and
                                // "12.00" give "$12.00". With neither set and an empty
                                // formattedValue, the box shows the expression text. In every
                                // other case it shows formattedValue.
                                if (!string.IsNullOrEmpty(labelColumn.Prefix))
                                {
                                    numbersText = labelColumn.Prefix + formattedValue;
                                    labelBox.SuffixOrPrefixText = labelColumn.Prefix;
                                    labelBox.IsPrefix = true;
                                    labelBox.Numbers = numbersText;
                                }
                                else if (!string.IsNullOrEmpty(labelColumn.Suffix))
                                {
                                    numbersText = formattedValue + labelColumn.Suffix;
                                    labelBox.SuffixOrPrefixText = labelColumn.Suffix;
                                    labelBox.IsSuffix = true;
                                    labelBox.Numbers = numbersText;
                                }
                                else if (string.IsNullOrEmpty(formattedValue) && string.IsNullOrEmpty(labelColumn.Prefix) && string.IsNullOrEmpty(labelColumn.Suffix))
                                {
                                    labelBox.Numbers = expression.ToString();
                                }
                                else
                                {
                                    labelBox.Numbers = formattedValue;
                                }
                                tableGrid.Add(cellGrid, row + 1, columnIndex + labelsColumnCount, 1, 1);
                            }
                        }
                    }
                }
                // Totals are built only when the totals row is visible and has at least one field.
                // Each field gets a header text in column 1 and a value grid in column 2 of its
                // own row. The totals header is added after the loop.
                if (table.TotalsRow.Visible && table.TotalsRow.Fields.Count > 0)
                {
                    var tableName = table.GetFullName();
                    for (var fieldIndex = 0; fieldIndex < table.TotalsRow.Fields.Count; fieldIndex++)
                    {
                        // Uses the same read-only number-box setup as label cells, with
                        // DrawingOrder taken from the field's EvaluationOrder.
                        var totalBox = new Stimulsoft.Form.Pdf.Export.StiPdfNumberBox(pdfPage);
                        totalBox.DrawingOrder = table.TotalsRow.Fields[fieldIndex].EvaluationOrder;
                        totalBox.Font = table.Font;
                        totalBox.ISReadOnly = true;
                        totalBox.IsObligatory = false;
                        totalBox.ISMaxLength = false;
                        totalBox.IsVisible = table.Visible;
                        totalBox.IsUnderLine = table.Font.Underline;
                        if (table.TotalsRow.Fields[fieldIndex].Value.HasValue)
                        {
                            totalBox.DecimalNumbers = table.TotalsRow.Fields[fieldIndex].Value.Value;
                        }
                        // Fonts of size 24 or more, or below 10, center the value vertically.
                        // Sizes from 10 up to, but not including, 24 align it to the bottom.
                        // Example: 12 gives bottom, 8 gives center, 24 gives center. The field
                        // header below uses the same rule, so header and value line up.
                        if (table.Font.Size >= 24 || table.Font.Size < 10)
                        {
                            totalBox.VerticalAlignment = Stimulsoft.Base.Drawing.StiLayoutVerticalAlignment.Center;
                        }
                        else
                        {
                            totalBox.VerticalAlignment = Stimulsoft.Base.Drawing.StiLayoutVerticalAlignment.Bottom;
                        }
                        totalBox.HorizontalAlignment = Stimulsoft.Base.Drawing.StiLayoutHorizontalAlignment.Stretch;
                        totalBox.Margin = new StiPadding(0, 0, 0, 0);
                        // Transparent fill and border leave only the text, drawn in the field's
                        // HeaderColor.
                        totalBox.Background = System.Drawing.Color.Transparent;
                        totalBox.BorderColor = System.Drawing.Color.Transparent;
                        totalBox.Foreground = table.TotalsRow.Fields[fieldIndex].HeaderColor;
                        totalBox.Name = table.TotalsRow.Fields[fieldIndex].GetFullName();
                        totalBox.DecimalDigits = table.TotalsRow.Fields[fieldIndex].DecimalDigits;
                        var valueAlignment = Stimulsoft.Form.Pdf.Export.StiPdfUtils.HorizontalAlignment(table.TotalsRow.Fields[fieldIndex].ValueAlignment);
                        // Only Left, Center and Right are mapped to a text alignment. Any other
                        // result, such as Stretch, leaves TextAlignment at its default.
                        switch (valueAlignment)
                        {
                            case Stimulsoft.Base.Drawing.StiLayoutHorizontalAlignment.Left: { totalBox.TextAlignment = Stimulsoft.Base.Drawing.StiHorizontalAlignment.Left; } break;
                            case Stimulsoft.Base.Drawing.StiLayoutHorizontalAlignment.Center: { totalBox.TextAlignment = Stimulsoft.Base.Drawing.StiHorizontalAlignment.Center; } break;
                            case Stimulsoft.Base.Drawing.StiLayoutHorizontalAlignment.Right: { totalBox.TextAlignment = Stimulsoft.Base.Drawing.StiHorizontalAlignment.Right; } break;
                        }
                        totalBox.ThousandSeparator = Stimulsoft.Form.Pdf.Export.StiPdfUtils.ToPdfThousandSeparator(table.TotalsRow.Fields[fieldIndex].ThousandSeparator);
                        var numberFormat = Stimulsoft.Form.Helpers.StiNumberFormatHelper.GetNumberFormatInfo(table.TotalsRow.Fields[fieldIndex].ThousandSeparator, new[] { 3 }, table.TotalsRow.Fields[fieldIndex].DecimalDigits.Clamp(0, 10));
                        // Formatting a null Value yields an empty string, so a field without a
                        // value gets empty Numbers and no DecimalNumbers.
                        var formattedValue = string.Format(numberFormat, "{0:N}", table.TotalsRow.Fields[fieldIndex].Value);
                        if (table.TotalsRow.Fields[fieldIndex].Value.HasValue)
                        {
                            totalBox.Numbers = formattedValue;
                            totalBox.DecimalNumbers = table.TotalsRow.Fields[fieldIndex].Value.Value;
                        }
                        else
                        {
                            totalBox.Numbers = string.Empty;
                        }
                        var expression = table.TotalsRow.Fields[fieldIndex].Expression;
                        // With an expression string, a short script sets the default table name
                        // and assigns the expression to this field through getField, using the
                        // name set above. Only Today and Time are added as local variables, with
                        // no Line. Without an expression string, Numbers becomes the formatted
                        // expression, replacing the value text set above.
                        if (Stimulsoft.Form.Helpers.StiExpressionHelper.TryGetExpressionString(expression, out string expressionString))
                        {
                            var jsCode = @"stiGlobalData.defaultTableName = """ + tableName + "\";\r\n" +
                                @"this.getField(""" + totalBox.Name + @""").value = " + expressionString;
                            totalBox.IsJS = true;
                            totalBox.JSCodeString = Stimulsoft.Form.Pdf.Export.StiJsGenerator.AddLocalVariablesToJsCode(jsCode, new[]
                            {
                                Stimulsoft.Form.Pdf.Export.StiJsLocalVariable.Today,
                                Stimulsoft.Form.Pdf.Export.StiJsLocalVariable.Time
                            });
                        }
                        else
                        {
                            totalBox.Numbers = string.Format(numberFormat, "{0:N}", expression);
                        }
                        // Prefix and suffix are checked one after the other, and each builds
                        // Numbers from formattedValue, replacing what the expression step set.
                        // When both are present, the suffix step runs last, so Numbers and
                        // SuffixOrPrefixText end in the suffix form while IsPrefix also stays
                        // true.
                        if (!string.IsNullOrEmpty(table.TotalsRow.Fields[fieldIndex].Prefix))
                        {
                            totalBox.SuffixOrPrefixText = table.TotalsRow.Fields[fieldIndex].Prefix;
                            totalBox.IsPrefix = true;
                            totalBox.Numbers = totalBox.SuffixOrPrefixText + formattedValue;
                        }
                        if (!string.IsNullOrEmpty(table.TotalsRow.Fields[fieldIndex].Suffix))
                        {
                            totalBox.SuffixOrPrefixText = table.TotalsRow.Fields[fieldIndex].Suffix;
                            totalBox.IsSuffix = true;
                            totalBox.Numbers = formattedValue + totalBox.SuffixOrPrefixText;
                        }
                        // The value grid is built like a number cell: the box sits in the middle
                        // column, and that column is the one named to stretch.
                        var valueGrid = new Stimulsoft.Form.Layout.StiGridLayout(1, 3);
                        valueGrid.ColumnStretchOptions = Stimulsoft.Form.Layout.StiGridStretchOptions.StretchItemWithIndex(1);
                        valueGrid.Add(totalBox, 0, 1, 1, 1);
                        var fieldHeaderText = new Stimulsoft.Form.Pdf.Export.StiPdfText(pdfPage);
                        fieldHeaderText.TextLetters = table.TotalsRow.Fields[fieldIndex].Header;
                        fieldHeaderText.Font = table.Font;
                        fieldHeaderText.TextColor = table.TotalsRow.Fields[fieldIndex].HeaderColor;
                        fieldHeaderText.Margin = new StiPadding(3, 4, 3, 1);
                        fieldHeaderText.HorizontalAlignment = Stimulsoft.Form.Pdf.Export.StiPdfUtils.HorizontalAlignment(table.TotalsRow.Fields[fieldIndex].HeaderAlignment);
                        fieldHeaderText.VerticalAlignment = Stimulsoft.Base.Drawing.StiLayoutVerticalAlignment.Center;
                        // Replaces the Center alignment set just above with the same font-size
                        // rule used for the value box.
                        if (table.Font.Size >= 24 || table.Font.Size < 10)
                        {
                            fieldHeaderText.VerticalAlignment = Stimulsoft.Base.Drawing.StiLayoutVerticalAlignment.Center;
                        }
                        else
                        {
                            fieldHeaderText.VerticalAlignment = Stimulsoft.Base.Drawing.StiLayoutVerticalAlignment.Bottom;
                        }
                        // The second padding value grows with the font: 0.45 times the size below
                        // 26, and 0.225 times it from 26 up. Example: size 12 gives 5.4 and size
                        // 30 gives 6.75. This replaces the value of 4 set earlier, while the 3, 3
                        // and 1 stay the same.
                        if (table.Font.Size >= 26)
                        {
                            fieldHeaderText.Margin = new StiPadding(3, (decimal)table.Font.Size * 0.225m, 3, 1);
                        }
                        else
                        {
                            fieldHeaderText.Margin = new StiPadding(3, (decimal)table.Font.Size * 0.45m, 3, 1);
                        }
                        totalsGrid.Add(fieldHeaderText, fieldIndex, 1, 1, 1);
                        totalsGrid.Add(valueGrid, fieldIndex, 2, 1, 1);
                    }
                    // The totals header is a single text in column 0 spanning every field row. Its
                    // alignments come from the totals row's own vertical and horizontal settings.
                    var totalsHeaderText = new Stimulsoft.Form.Pdf.Export.StiPdfText(pdfPage);
                    totalsHeaderText.TextLetters = table.TotalsRow.Header;
                    totalsHeaderText.Font = table.Font;
                    totalsHeaderText.Margin = new StiPadding(0, 4, 0, 1);
                    totalsHeaderText.TextColor = table.TotalsRow.HeaderColor;
                    totalsHeaderText.VerticalAlignment = Stimulsoft.Form.Pdf.Export.StiPdfUtils.VerticalAlignment(table.TotalsRow.HeaderVerticalAlignment);
                    totalsHeaderText.HorizontalAlignment = Stimulsoft.Form.Pdf.Export.StiPdfUtils.HorizontalAlignment(table.TotalsRow.HeaderHorizontalAlignment);
                    totalsGrid.Add(totalsHeaderText, 0, 0, table.TotalsRow.Fields.Count, 1);
                    // This replaces the proportional stretching set when the grid was created, so
                    // column 0 is now the one named to stretch. Columns 1 and 2 get minimum widths
                    // from TotalsHeadersWidth and TotalsValuesWidth, scaled by the coefficient.
                    totalsGrid.ColumnStretchOptions = Stimulsoft.Form.Layout.StiGridStretchOptions.StretchItemWithIndex(0);
                    totalsGrid.SetColumnMinWidth(1, table.TotalsRow.TotalsHeadersWidth * Stimulsoft.Form.Pdf.Export.StiExportToPDF.ScaleCoefficient);
                    totalsGrid.SetColumnMinWidth(2, table.TotalsRow.TotalsValuesWidth * Stimulsoft.Form.Pdf.Export.StiExportToPDF.ScaleCoefficient);
                }
                // Each outer border side is drawn on its own, and only when the pen color has
                // non-zero alpha and the width is positive. The pen width is multiplied by the
                // export coefficient. The left line runs down column 0 across all rows, and the
                // top line runs along row 0 across all columns.
                if (table.Border.DrawLeft)
                {
                    if (table.Border.PenColor.A > 0 && table.Border.PenWidth > 0.0m)
                    {
                        var line = new Stimulsoft.Form.Pdf.Export.StiPdfPathLine(pdfPage);
                        line.IsVertical = true;
                        line.Pen = new Stimulsoft.Form.Pdf.Export.StiPdfPen(table.Border.PenColor, table.Border.PenWidth * Stimulsoft.Form.Pdf.Export.StiExportToPDF.ScaleCoefficient);
                        line.Pen.Style = table.Border.PenStyle;
                        tableGrid.Add(line, 0, 0, rowCount, 1);
                    }
                }
                if (table.Border.DrawTop)
                {
                    if (table.Border.PenColor.A > 0 && table.Border.PenWidth > 0.0m)
                    {
                        var line = new Stimulsoft.Form.Pdf.Export.StiPdfPathLine(pdfPage);
                        line.IsVertical = false;
                        line.Pen = new Stimulsoft.Form.Pdf.Export.StiPdfPen(table.Border.PenColor, table.Border.PenWidth * Stimulsoft.Form.Pdf.Export.StiExportToPDF.ScaleCoefficient);
                        line.Pen.Style = table.Border.PenStyle;
                        tableGrid.Add(line, 0, 0, 1, columnCount);
                    }
                }
                if (table.Border.DrawBottom)
                {
                    if (table.Border.PenColor.A > 0 && table.Border.PenWidth > 0.0m)
                    {
                        var line = new Stimulsoft.Form.Pdf.Export.StiPdfPathLine(pdfPage);
                        line.IsVertical = false;
                        line.Pen = new Stimulsoft.Form.Pdf.Export.StiPdfPen(table.Border.PenColor, table.Border.PenWidth * Stimulsoft.Form.Pdf.Export.StiExportToPDF.ScaleCoefficient);
                        line.Pen.Style = table.Border.PenStyle;
                        tableGrid.Add(line, rowCount, 0, 1, columnCount);
                    }
                }
                // The right line spans the last column over all rows. It is aligned to that cell's
                // right edge, and the -1 right margin moves it one unit further out.
                if (table.Border.DrawRight)
                {
                    if (table.Border.PenColor.A > 0 && table.Border.PenWidth > 0.0m)
                    {
                        var line = new Stimulsoft.Form.Pdf.Export.StiPdfPathLine(pdfPage);
                        line.IsVertical = true;
                        line.Pen = new Stimulsoft.Form.Pdf.Export.StiPdfPen(table.Border.PenColor, table.Border.PenWidth * Stimulsoft.Form.Pdf.Export.StiExportToPDF.ScaleCoefficient);
                        line.HorizontalAlignment = Stimulsoft.Base.Drawing.StiLayoutHorizontalAlignment.Right;
                        line.Margin = new StiPadding(0, 0, -1, 0);
                        line.Pen.Style = table.Border.PenStyle;
                        tableGrid.Add(line, 0, columnCount - 1, rowCount, 1);
                    }
                }
                // Labels border lines use their own pen and span column 0 from row 1 down, so the
                // header cell is left out. The same alpha and width test applies to each side.
                if (table.RowsCollection.LabelsBorder.DrawLeft)
                {
                    if (table.RowsCollection.LabelsBorder.PenColor.A > 0 && table.RowsCollection.LabelsBorder.PenWidth > 0.0m)
                    {
                        var line = new Stimulsoft.Form.Pdf.Export.StiPdfPathLine(pdfPage);
                        line.IsVertical = true;
                        line.Pen = new Stimulsoft.Form.Pdf.Export.StiPdfPen(table.RowsCollection.LabelsBorder.PenColor, table.RowsCollection.LabelsBorder.PenWidth * Stimulsoft.Form.Pdf.Export.StiExportToPDF.ScaleCoefficient);
                        line.Pen.Style = table.RowsCollection.LabelsBorder.PenStyle;
                        tableGrid.Add(line, 1, 0, rowCount - 1, 1);
                    }
                }
                if (table.RowsCollection.LabelsBorder.DrawTop)
                {
                    if (table.RowsCollection.LabelsBorder.PenColor.A > 0 && table.RowsCollection.LabelsBorder.PenWidth > 0.0m)
                    {
                        var line = new Stimulsoft.Form.Pdf.Export.StiPdfPathLine(pdfPage);
                        line.IsVertical = false;
                        line.Pen = new Stimulsoft.Form.Pdf.Export.StiPdfPen(table.RowsCollection.LabelsBorder.PenColor, table.RowsCollection.LabelsBorder.PenWidth * Stimulsoft.Form.Pdf.Export.StiExportToPDF.ScaleCoefficient);
                        line.Pen.Style = table.RowsCollection.LabelsBorder.PenStyle;
                        tableGrid.Add(line, 1, 0, 1, 1);
                    }
                }
                if (table.RowsCollection.LabelsBorder.DrawBottom)
                {
                    if (table.RowsCollection.LabelsBorder.PenColor.A > 0 && table.RowsCollection.LabelsBorder.PenWidth > 0.0m)
                    {
                        var line = new Stimulsoft.Form.Pdf.Export.StiPdfPathLine(pdfPage);
                        line.IsVertical = false;
                        line.Pen = new Stimulsoft.Form.Pdf.Export.StiPdfPen(table.RowsCollection.LabelsBorder.PenColor, table.RowsCollection.LabelsBorder.PenWidth * Stimulsoft.Form.Pdf.Export.StiExportToPDF.ScaleCoefficient);
                        line.Pen.Style = table.RowsCollection.LabelsBorder.PenStyle;
                        tableGrid.Add(line, rowCount, 0, 1, 1);
                    }
                }
                // The right side reuses the left side's span but aligns to the cell's right edge
                // with a -1 right margin, as the table's right edge does.
                if (table.RowsCollection.LabelsBorder.DrawRight)
                {
                    if (table.RowsCollection.LabelsBorder.PenColor.A > 0 && table.RowsCollection.LabelsBorder.PenWidth > 0.0m)
                    {
                        var line = new Stimulsoft.Form.Pdf.Export.StiPdfPathLine(pdfPage);
                        line.IsVertical = true;
                        line.Pen = new Stimulsoft.Form.Pdf.Export.StiPdfPen(table.RowsCollection.LabelsBorder.PenColor, table.RowsCollection.LabelsBorder.PenWidth * Stimulsoft.Form.Pdf.Export.StiExportToPDF.ScaleCoefficient);
                        line.HorizontalAlignment = Stimulsoft.Base.Drawing.StiLayoutHorizontalAlignment.Right;
                        line.Margin = new StiPadding(0, 0, -1, 0);
                        line.Pen.Style = table.RowsCollection.LabelsBorder.PenStyle;
                        tableGrid.Add(line, 1, 0, rowCount - 1, 1);
                    }
                }
                // Header border lines are placed from grid column 1 onward. The top and bottom
                // lines span columnCount - 1 columns, in row 0 and row 1 respectively.
                if (table.ColumnsCollection.HeaderBorder.DrawLeft)
                {
                    if (table.ColumnsCollection.HeaderBorder.PenColor.A > 0 && table.ColumnsCollection.HeaderBorder.PenWidth > 0.0m)
                    {
                        var line = new Stimulsoft.Form.Pdf.Export.StiPdfPathLine(pdfPage);
                        line.IsVertical = true;
                        line.Pen = new Stimulsoft.Form.Pdf.Export.StiPdfPen(table.ColumnsCollection.HeaderBorder.PenColor, table.ColumnsCollection.HeaderBorder.PenWidth * Stimulsoft.Form.Pdf.Export.StiExportToPDF.ScaleCoefficient);
                        line.Pen.Style = table.ColumnsCollection.HeaderBorder.PenStyle;
                        tableGrid.Add(line, 0, 1, 1, 1);
                    }
                }
                if (table.ColumnsCollection.HeaderBorder.DrawTop)
                {
                    if (table.ColumnsCollection.HeaderBorder.PenColor.A > 0 && table.ColumnsCollection.HeaderBorder.PenWidth > 0.0m)
                    {
                        var line = new Stimulsoft.Form.Pdf.Export.StiPdfPathLine(pdfPage);
                        line.IsVertical = false;
                        line.Pen = new Stimulsoft.Form.Pdf.Export.StiPdfPen(table.ColumnsCollection.HeaderBorder.PenColor, table.ColumnsCollection.HeaderBorder.PenWidth * Stimulsoft.Form.Pdf.Export.StiExportToPDF.ScaleCoefficient);
                        line.Pen.Style = table.ColumnsCollection.HeaderBorder.PenStyle;
                        tableGrid.Add(line, 0, 1, 1, columnCount - 1);
                    }
                }
                if (table.ColumnsCollection.HeaderBorder.DrawBottom)
                {
                    if (table.ColumnsCollection.HeaderBorder.PenColor.A > 0 && table.ColumnsCollection.HeaderBorder.PenWidth > 0.0m)
                    {
                        var line = new Stimulsoft.Form.Pdf.Export.StiPdfPathLine(pdfPage);
                        line.IsVertical = false;
                        line.Pen = new Stimulsoft.Form.Pdf.Export.StiPdfPen(table.ColumnsCollection.HeaderBorder.PenColor, table.ColumnsCollection.HeaderBorder.PenWidth * Stimulsoft.Form.Pdf.Export.StiExportToPDF.ScaleCoefficient);
                        line.Pen.Style = table.ColumnsCollection.HeaderBorder.PenStyle;
                        tableGrid.Add(line, 1, 1, 1, columnCount - 1);
                    }
                }
                if (table.ColumnsCollection.HeaderBorder.DrawRight)
                {
                    if (table.ColumnsCollection.HeaderBorder.PenColor.A > 0 && table.ColumnsCollection.HeaderBorder.PenWidth > 0.0m)
                    {
                        var line = new Stimulsoft.Form.Pdf.Export.StiPdfPathLine(pdfPage);
                        line.IsVertical = true;
                        line.Pen = new Stimulsoft.Form.Pdf.Export.StiPdfPen(table.ColumnsCollection.HeaderBorder.PenColor, table.ColumnsCollection.HeaderBorder.PenWidth * Stimulsoft.Form.Pdf.Export.StiExportToPDF.ScaleCoefficient);
                        line.HorizontalAlignment = Stimulsoft.Base.Drawing.StiLayoutHorizontalAlignment.Right;
                        line.Margin = new StiPadding(0, 0, -1, 0);
                        line.Pen.Style = table.ColumnsCollection.HeaderBorder.PenStyle;
                        tableGrid.Add(line, 0, columnCount - 1, 1, 1);
                    }
                }
                // Horizontal grid lines go at grid rows 2 through Labels.Count, one per boundary
                // between data rows, each spanning every column. Example: 3 labels give lines at
                // rows 2 and 3, and a single label gives none.
                if (table.GridLines.DrawHorizontal)
                {
                    if (table.GridLines.PenColor.A > 0 && table.GridLines.PenWidth > 0.0m)
                    {
                        for (var lineIndex = 1; lineIndex < table.RowsCollection.Labels.Count; lineIndex++)
                        {
                            var line = new Stimulsoft.Form.Pdf.Export.StiPdfPathLine(pdfPage);
                            line.IsVertical = false;
                            line.Pen = new Stimulsoft.Form.Pdf.Export.StiPdfPen(table.GridLines.PenColor, table.GridLines.PenWidth * Stimulsoft.Form.Pdf.Export.StiExportToPDF.ScaleCoefficient);
                            line.Pen.Style = table.GridLines.PenStyle;
                            tableGrid.Add(line, lineIndex + 1, 0, 1, columnCount);
                        }
                    }
                }
                // Vertical grid lines go at grid column lineIndex + labelsColumnCount, for each
                // data column after the first, and each spans every row including the header.
                // Example: 3 columns with labels shown give lines at grid columns 2 and 3.
                if (table.GridLines.DrawVertical)
                {
                    if (table.GridLines.PenColor.A > 0 && table.GridLines.PenWidth > 0.0m)
                    {
                        for (var lineIndex = 1; lineIndex < table.Columns.Count; lineIndex++)
                        {
                            var line = new Stimulsoft.Form.Pdf.Export.StiPdfPathLine(pdfPage);
                            line.IsVertical = true;
                            line.Pen = new Stimulsoft.Form.Pdf.Export.StiPdfPen(table.GridLines.PenColor, table.GridLines.PenWidth * Stimulsoft.Form.Pdf.Export.StiExportToPDF.ScaleCoefficient);
                            line.Pen.Style = table.GridLines.PenStyle;
                            tableGrid.Add(line, 0, lineIndex + labelsColumnCount, rowCount, 1);
                        }
                    }
                }
            }
            // The same two-row grid is returned whether or not the table was visible.
            return resultGrid;
        }
    }
}
