using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.CrossTab.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Stimulsoft.Report.Design.DraleBex.Helpers
{
    /// <summary>
    /// Provides methods for generating and modifying cross-tabular structures (CrossTabs), including adding, removing, and
    /// swapping rows, columns, and summaries within a CrossTab component.
    /// </summary>
    /// <remarks>StiAICrossTabGenerator enables advanced manipulation of cross-tabular data within the Stimulsoft
    /// Report framework. It supports dynamic construction and modification of CrossTab layouts, such as adding new rows,
    /// columns, or summaries, removing existing fields, and swapping rows and columns. All changes are immediately
    /// reflected in the underlying CrossTab component, allowing for interactive and programmatic report design
    /// scenarios. This class is typically used in advanced report design tools or code-based report generation where
    /// user-driven layout changes are required.</remarks>
    internal sealed class StiAICrossTabGenerator
    {
        #region Fields

        private readonly StiCrossTab crossTab;

        private readonly Hashtable createdTotals;
        private readonly List<StiCrossColumn> columns;
        private readonly List<StiCrossRow> rows;
        private readonly List<StiCrossSummary> summaries;
        private readonly List<StiCrossTotal> rowTotals;
        private readonly List<StiCrossTotal> colTotals;
        private readonly List<StiCrossSummaryHeader> sumHeaders;
        #endregion

        #region Properties
        internal StiCrossTab CrossTab => this.crossTab;
        #endregion

        #region Public methods

        /// <summary>
        /// Adds a new column to the cross table with the specified alias and column name.
        /// </summary>
        /// <remarks>The column is added to the end of the table and is immediately included in all
        /// calculations and display logic.</remarks>
        /// <param name="alias">The display name (alias) to assign to the newly created column. If null, an empty
        /// string is used.</param>
        /// <param name="column">The data field or expression that populates the column. If null, an empty
        /// string is used.</param>
        /// <returns>A <see cref="StiCrossColumn"/> object representing the newly created column.</returns>
        public StiCrossColumn AddColumn(string alias, string column)
        {
            var result = new StiCrossColumn();
            // A null alias or field becomes an empty string, so the later joins and prefix checks
            // never receive null.
            result.Alias = alias ?? string.Empty;
            result.DisplayValue.Value = column ?? string.Empty;
            result.Value.Value = column ?? string.Empty;
            crossTab.ApplyFieldStyle(result, true);
            this.columns.Add(result);
            // The right title is removed so that UpdateCrossTab creates it again from the new
            // column aliases.
            this.KillRightTitle();
            this.UpdateCrossTab();
            return result;
        }

        /// <summary>
        /// Adds a new row to the cross table using the specified alias and column value.
        /// </summary>
        /// <remarks>The new row is populated with the specified column value and assigned the provided
        /// alias. This method recalculates and updates the cross table to reflect the added row.</remarks>
        /// <param name="alias">The alias to assign to the newly created row. If null, an empty string is used.</param>
        /// <param name="column">The data field or expression to use as the value for the row's column. If null, an empty
        /// string is used.</param>
        /// <returns>A StiCrossRow object representing the newly added row.</returns>
        public StiCrossRow AddRow(string alias, string column)
        {
            var result = new StiCrossRow();
            result.Alias = alias ?? string.Empty;
            result.DisplayValue.Value = column ?? string.Empty;
            result.Value.Value = column ?? string.Empty;
            crossTab.ApplyFieldStyle(result, true);
            this.rows.Add(result);
            this.KillRightTitle();
            this.UpdateCrossTab();
            return result;
        }

        /// <summary>
        /// Adds a new summary field to the cross table using the specified alias and column value.
        /// </summary>
        /// <remarks>The new summary is added to the end of the collection of summary fields. Changes to
        /// the cross table take effect immediately after the method returns.</remarks>
        /// <param name="alias">The alias to assign to the new summary field. If null, an empty string is used.</param>
        /// <param name="column">The data field or expression to aggregate as a summary value. If null, an empty
        /// string is used.</param>
        /// <returns>A <see cref="StiCrossSummary"/> object representing the newly added summary field.</returns>
        public StiCrossSummary AddSummary(string alias, string column)
        {
            var result = new StiCrossSummary();
            result.Alias = alias ?? string.Empty;
            result.Value.Value = column ?? string.Empty;
            crossTab.ApplyFieldStyle(result, true);
            this.summaries.Add(result);
            this.KillRightTitle();
            this.UpdateCrossTab();
            return result;
        }

        /// <summary>
        /// Removes the column with the specified display name from the cross table.
        /// </summary>
        /// <param name="name">The display name of the column to remove. A null value is treated as an empty string. The comparison is case-sensitive.</param>
        /// <returns>true if the column was found and removed; otherwise, false.</returns>
        public bool RemoveColumn(string name)
        {
            var c = this.FindFieldByDisplayName(this.columns, name);
            if (c == null) return false;

            this.columns.Remove(c);
            this.KillRightTitle();
            this.UpdateCrossTab();
            return true;
        }

        /// <summary>
        /// Removes the row with the specified display name from the table.
        /// </summary>
        /// <param name="name">The display name of the row to remove. A null value is treated as an empty string.</param>
        /// <returns>true if the row was found and removed; otherwise, false.</returns>
        public bool RemoveRow(string name)
        {
            var r = this.FindFieldByDisplayName(this.rows, name);
            if (r == null) return false;

            // Row removal does not call KillRightTitle, because the right title text depends only
            // on column aliases.
            this.rows.Remove(r);
            this.UpdateCrossTab();
            return true;
        }

        /// <summary>
        /// Removes a summary field with the specified display name from the collection and updates the cross tab.
        /// </summary>
        /// <param name="name">The display name of the summary field to remove. A null value is treated as an empty string. The comparison is case-sensitive.</param>
        /// <returns>true if a summary field with the specified name was found and removed; otherwise, false.</returns>
        public bool RemoveSummary(string name)
        {
            var s = this.FindFieldByDisplayName(this.summaries, name);
            if (s == null) return false;

            this.summaries.Remove(s);
            this.UpdateCrossTab();
            return true;
        }

        /// <summary>
        /// Removes all column fields from the cross table and updates the layout accordingly.
        /// </summary>
        /// <remarks>After calling this method, all columns are removed from the cross table, and the
        /// right title is removed. The operation immediately refreshes the cross table to reflect the
        /// changes.</remarks>
        public void RemoveAllColumns()
        {
            this.columns.Clear();
            this.KillRightTitle();
            this.UpdateCrossTab();
        }

        /// <summary>
        /// Removes all rows from the collection and updates the cross tabulation display.
        /// </summary>
        public void RemoveAllRows()
        {
            this.rows.Clear();
            this.UpdateCrossTab();
        }

        /// <summary>
        /// Removes all summary fields from the collection and updates the cross tabulation layout.
        /// </summary>
        /// <remarks>After calling this method, any existing summary fields are removed and the cross
        /// tabulation is refreshed to reflect the change. This method is typically used to reset the summary
        /// configuration in dynamic reports or data analysis scenarios.</remarks>
        public void RemoveAllSummaries()
        {
            this.summaries.Clear();
            this.UpdateCrossTab();
        }

        /// <summary>
        /// Swaps the row and column definitions of the cross table, including all associated totals.
        /// </summary>
        /// <remarks>This method converts all row fields to column fields and all column fields to row
        /// fields, along with their corresponding totals. After calling this method, the cross table layout is
        /// updated to reflect the new row-column configuration. This operation is typically used to change the
        /// orientation of a cross table without losing associated subtotal and grand total information.</remarks>
        public void SwapRowsColumns()
        {
            // Converted columns are collected first and become rows only after the old rows have
            // been turned into columns. This keeps the two lists from feeding into each other
            // during the swap.
            var rws = new List<StiCrossRow>();

            // ToList iterates over a snapshot because ConvertColumnTotal changes the component
            // collection while this loop runs.
            foreach (var col in this.columns.ToList())
            {
                var row = this.CopyColumnToRow(col);
                rws.Add(row);
                this.ConvertColumnTotal(col, row);
            }

            this.columns.Clear();

            foreach (var row in this.rows.ToList())
            {
                var col = this.CopyRowToColumn(row);
                this.columns.Add(col);
                this.ConvertRowTotal(row, col);
            }

            this.rows.Clear();

            foreach (var row in rws)
            {
                this.rows.Add(row);
            }

            this.KillRightTitle();
            this.UpdateCrossTab();
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the StiAICrossTabGenerator class for the specified cross tab component.
        /// </summary>
        /// <remarks>This constructor validates the argument and caches references to the component's
        /// columns, rows, summaries, and summary headers.</remarks>
        /// <param name="crossTab">The cross tab component whose structure will be inspected. Cannot be null.</param>
        public StiAICrossTabGenerator(StiCrossTab crossTab)
        {
            if (crossTab == null)
                throw new ArgumentNullException(nameof(crossTab));

            this.crossTab = crossTab;

            this.createdTotals = new Hashtable();
            this.columns = new List<StiCrossColumn>();
            this.rows = new List<StiCrossRow>();
            this.summaries = new List<StiCrossSummary>();
            this.rowTotals = new List<StiCrossTotal>();
            this.colTotals = new List<StiCrossTotal>();
            this.sumHeaders = new List<StiCrossSummaryHeader>();

            // Only the fields already on the cross tab are collected here. Totals and titles are
            // found through their fields and TypeOfComponent when UpdateCrossTab runs.
            foreach (StiComponent comp in crossTab.Components)
            {
                if (comp is StiCrossColumn col)
                    this.columns.Add(col);
                else if (comp is StiCrossRow row)
                    this.rows.Add(row);
                else if (comp is StiCrossSummary sum)
                    this.summaries.Add(sum);
                else if (comp is StiCrossSummaryHeader header)
                    this.sumHeaders.Add(header);
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Finds the first item in the collection whose display name matches the specified value.
        /// </summary>
        /// <typeparam name="T">The type of items to search for, which must derive from StiCrossField.</typeparam>
        /// <param name="fields">The collection of fields to search through.</param>
        /// <param name="name">The display name to match. Matching is case-sensitive and based on invariant culture comparison.</param>
        /// <returns>The first element of type T whose display name equals the specified value; otherwise, null if no match is found.</returns>
        private T FindFieldByDisplayName<T>(IEnumerable<T> fields, string name) where T : StiCrossField
        {
            var displayName = name ?? string.Empty;

            // Fields are matched on Alias with an ordinal, case-sensitive comparison, and the
            // first match wins when aliases repeat. A null name matches only an empty alias.
            return fields.FirstOrDefault(field => string.Equals(field.Alias, displayName, StringComparison.InvariantCulture));
        }

        /// <summary>
        /// Creates a new StiCrossColumn by copying the properties of the specified StiCrossRow.
        /// </summary>
        /// <remarks>All relevant field properties and the display value are copied from the source row
        /// to the new column. The original row is not modified.</remarks>
        /// <param name="row">The StiCrossRow instance to copy. Its properties are used to initialize the new StiCrossColumn.</param>
        /// <returns>A new StiCrossColumn that contains the copied values from the specified StiCrossRow.</returns>
        private StiCrossColumn CopyRowToColumn(StiCrossRow row)
        {
            var result = new StiCrossColumn();

            this.CopyFieldToField(result, row);
            result.Value.Value = row.Value.Value;
            result.DisplayValue.Value = row.DisplayValue.Value;

            return result;
        }

        /// <summary>
        /// Creates a new StiCrossRow by copying the properties of the specified StiCrossColumn.
        /// </summary>
        /// <param name="column">The StiCrossColumn instance to copy. Cannot be null. The new row receives the column's display value and cell
        /// value.</param>
        /// <returns>A new StiCrossRow object containing the copied values from the specified StiCrossColumn.</returns>
        private StiCrossRow CopyColumnToRow(StiCrossColumn column)
        {
            var result = new StiCrossRow();

            this.CopyFieldToField(result, column);
            result.Value.Value = column.Value.Value;
            result.DisplayValue.Value = column.DisplayValue.Value;

            return result;
        }

        /// <summary>
        /// Creates a new <see cref="StiCrossColumnTotal"/> by copying the properties of the specified <see
        /// cref="StiCrossRowTotal"/>.
        /// </summary>
        /// <param name="row">The <see cref="StiCrossRowTotal"/> instance whose properties are copied to the new column total. Cannot be
        /// null.</param>
        /// <returns>A new <see cref="StiCrossColumnTotal"/> instance containing the copied values from the specified row total.</returns>
        private StiCrossColumnTotal CopyRowTotalToColumnTotal(StiCrossRowTotal row)
        {
            var result = new StiCrossColumnTotal();

            this.CopyFieldToField(result, row);
            result.Text.Value = row.Text.Value;

            return result;
        }

        /// <summary>
        /// Creates a new <see cref="StiCrossRowTotal"/> by copying the properties of the specified <see
        /// cref="StiCrossColumnTotal"/>.
        /// </summary>
        /// <param name="column">The <see cref="StiCrossColumnTotal"/> instance whose values are copied to the new row total. Cannot be null.</param>
        /// <returns>A new <see cref="StiCrossRowTotal"/> instance containing the copied values from the specified column total.</returns>
        private StiCrossRowTotal CopyColumnTotalToRowTotal(StiCrossColumnTotal column)
        {
            var result = new StiCrossRowTotal();

            this.CopyFieldToField(result, column);
            result.Text.Value = column.Text.Value;

            return result;
        }

        /// <summary>
        /// Copies the properties of the specified source field to the destination field.
        /// </summary>
        /// <param name="dest">The destination field that receives the copied properties. Cannot be null.</param>
        /// <param name="source">The source field whose properties are copied to the destination. Cannot be null.</param>
        private void CopyFieldToField(StiCrossField dest, StiCrossField source)
        {
            dest.Name = source.Name;
            dest.Alias = source.Alias;
            // Name, Alias and Guid are copied, so the new field keeps the identity used by alias
            // lookups and total caching until UpdateCrossTab renames it.
            dest.Guid = source.Guid;

            // Styling objects are cloned, so changing the new field does not change the source
            // field.
            dest.Border = (StiBorder)source.Border.Clone();
            dest.Brush = (StiBrush)source.Brush.Clone();
            dest.Font = (Font)source.Font.Clone();
            dest.TextFormat = (Stimulsoft.Report.Components.TextFormats.StiFormatService)source.TextFormat.Clone();
            dest.TextBrush = (StiBrush)source.TextBrush.Clone();
            dest.TextOptions = (StiTextOptions)source.TextOptions.Clone();

            if (source is StiCrossHeader && dest is StiCrossHeader && dest is StiCrossHeader)
            {
                ((StiCrossHeader)dest).ShowTotal = ((StiCrossHeader)source).ShowTotal;
                ((StiCrossHeader)dest).SortDirection = ((StiCrossHeader)source).SortDirection;
                ((StiCrossHeader)dest).SortType = ((StiCrossHeader)source).SortType;
                ((StiCrossHeader)dest).PrintOnAllPages = ((StiCrossHeader)source).PrintOnAllPages;
            }

            dest.HorAlignment = source.HorAlignment;
            dest.VertAlignment = source.VertAlignment;
        }

        /// <summary>
        /// Converts the total associated with a column to a corresponding row total in the cross tabulation structure.
        /// </summary>
        /// <param name="sourceColumn">The source StiCrossColumn whose total is to be converted. Must have an associated TotalGuid.</param>
        /// <param name="destRow">The destination StiCrossRow to which the converted total will be assigned. This parameter must not be null and
        /// must represent a valid row within the cross tabulation.</param>
        private void ConvertColumnTotal(StiCrossColumn sourceColumn, StiCrossRow destRow)
        {
            // Only fields with a TotalGuid are converted. The old total is removed and a copy of
            // the opposite kind is added, and its Guid is linked to the new field.
            if (sourceColumn.TotalGuid != null)
            {
                var total = sourceColumn.Total as StiCrossColumnTotal;
                this.crossTab.Components.Remove(total);
                var newTotal = this.CopyColumnTotalToRowTotal(total);
                this.crossTab.Components.Add(newTotal);
                destRow.TotalGuid = newTotal.Guid;
            }
        }

        /// <summary>
        /// Converts a row total from a cross tab to a column total and assigns its unique identifier to the corresponding
        /// destination column.
        /// </summary>
        /// <remarks>This method moves the cross tab total from the source row to the destination column
        /// by removing it from the original cross tab collection and adding its converted equivalent. The <paramref
        /// name="destColumn"/> will reference the new total's unique identifier after the operation. If the source row
        /// does not have an associated total, no action is performed.</remarks>
        /// <param name="sourceRow">The row whose cross tab total is to be converted to a column total. Must have a defined total to be
        /// processed.</param>
        /// <param name="destColumn">The column that will receive the converted cross tab total. Its TotalGuid property is updated to reference
        /// the new total.</param>
        private void ConvertRowTotal(StiCrossRow sourceRow, StiCrossColumn destColumn)
        {
            if (sourceRow.TotalGuid != null)
            {
                var total = sourceRow.Total as StiCrossRowTotal;
                this.crossTab.Components.Remove(total);
                var newTotal = this.CopyRowTotalToColumnTotal(total);
                this.crossTab.Components.Add(newTotal);
                destColumn.TotalGuid = newTotal.Guid;
            }
        }

        /// <summary>
        /// Updates the layout and contents of the cross tab component based on the current field and title configuration.
        /// </summary>
        /// <remarks>This method adjusts the position and alignment of cross tab fields and titles,
        /// ensures all required titles are present, and recalculates the cross tab layout. It should be called whenever
        /// changes are made to the cross tab's fields or titles to ensure the display reflects the current
        /// configuration.</remarks>
        private void UpdateCrossTab()
        {
            // Without a report or a page there is nothing to build against, so the lists change
            // but the components stay untouched until a later update.
            if (this.crossTab.Report == null || this.crossTab.Page == null)
                return;

            var savedLeft = this.crossTab.Left;
            var savedTop = this.crossTab.Top;

            // The cross tab is moved to the origin during the rebuild so cell rectangles come out
            // relative to it. The finally block restores the saved position even if the build
            // throws.
            this.crossTab.Left = 0;
            this.crossTab.Top = 0;

            try
            {
                // Cached text aliases are cleared because every field, total and title may be
                // renamed below.
                if (crossTab.Report.Designer != null)
                    crossTab.Report.Designer.TextAliasesHash.Clear();

                this.rowTotals.Clear();
                this.colTotals.Clear();

                var tempRowPoints = new List<StiCrossRow>();
                var tempColumnPoints = new List<StiCrossColumn>();
                // This set holds every component that should stay after the rebuild. The sweep
                // near the end removes anything in crossTab.Components that was not recorded here.
                var allComponents = new Hashtable();

                int index = 0;
                foreach (var row in this.rows)
                {
                    // Page is cleared before renaming and set again afterwards. The same order is
                    // used for every field, total and summary header below, so a rename never
                    // happens while the field is attached to the page.
                    row.Page = null;
                    row.Name = $"{crossTab.Name}_Row{index + 1}";
                    row.Page = crossTab.Page;

                    // Removing the row and adding it again puts the components in the same order
                    // as the rows list. The column and summary loops below do the same for their
                    // fields.
                    if (crossTab.Components.Contains(row))
                        crossTab.Components.Remove(row);

                    crossTab.Components.Add(row);

                    allComponents[row] = row;
                    tempRowPoints.Add(row);

                    // A row without a total gets one from CreateRowTotal, which keys its cache by
                    // the row Guid. Removing and re-adding the same row in one session therefore
                    // reuses the same total object.
                    var rowTotal = row.Total;
                    if (rowTotal == null)
                    {
                        rowTotal = this.CreateRowTotal(row.Guid);
                        row.TotalGuid = rowTotal.Guid;
                        crossTab.Components.Add(rowTotal);
                    }
                    allComponents[rowTotal] = rowTotal;
                    this.rowTotals.Add(rowTotal);

                    index++;
                }

                index = 0;
                foreach (var col in this.columns)
                {
                    col.Page = null;
                    col.Name = $"{crossTab.Name}_Column{index + 1}";
                    col.Page = crossTab.Page;

                    if (crossTab.Components.Contains(col))
                        crossTab.Components.Remove(col);

                    crossTab.Components.Add(col);

                    allComponents[col] = col;
                    tempColumnPoints.Add(col);

                    var colTotal = col.Total;
                    if (colTotal == null)
                    {
                        colTotal = this.CreateColTotal(col.Guid);
                        col.TotalGuid = colTotal.Guid;
                        crossTab.Components.Add(colTotal);
                    }
                    allComponents[colTotal] = colTotal;
                    this.colTotals.Add(colTotal);

                    index++;
                }

                // Summary numbering starts at 1 and rows and columns start at index 0 plus one.
                // All three produce one-based names such as <crossTab>_Sum1.
                index = 1;
                foreach (var sum in this.summaries)
                {
                    sum.Page = null;
                    sum.Name = $"{crossTab.Name}_Sum{index}";
                    sum.Page = crossTab.Page;

                    allComponents[sum] = sum;

                    if (crossTab.Components.Contains(sum))
                        crossTab.Components.Remove(sum);

                    crossTab.Components.Add(sum);

                    index++;
                }

                // With zero or one summary, every summary header is removed. With two or more, the
                // header count is trimmed from the end or extended until it equals the summary
                // count.
                if (this.summaries.Count < 2)
                {
                    foreach (var sumHeader in this.sumHeaders)
                    {
                        if (crossTab.Components.Contains(sumHeader))
                        {
                            crossTab.Components.Remove(sumHeader);
                        }
                    }
                    this.sumHeaders.Clear();
                }
                else
                {
                    while (this.sumHeaders.Count > this.summaries.Count)
                    {
                        var sumHeader = this.sumHeaders[this.sumHeaders.Count - 1];
                        if (crossTab.Components.Contains(sumHeader))
                        {
                            crossTab.Components.Remove(sumHeader);
                        }
                        this.sumHeaders.RemoveAt(this.sumHeaders.Count - 1);
                    }

                    // Add if missing,
                    while (this.sumHeaders.Count < this.summaries.Count)
                    {
                        // A new header's text and name number is its position counted from one.
                        // For example, growing from two to three summaries adds a header with text
                        // "3" named <crossTab>_SumHeader3.
                        var sumHeader = new StiCrossSummaryHeader
                        {
                            Text = { Value = (this.sumHeaders.Count + 1).ToString() },
                            Page = null,
                            Name = $"{crossTab.Name}_SumHeader{this.sumHeaders.Count + 1}",
                        };
                        sumHeader.Page = crossTab.Page;
                        this.crossTab.ApplyFieldStyle(sumHeader, true);
                        crossTab.Components.Add(sumHeader);
                        this.sumHeaders.Add(sumHeader);
                    }
                }

                foreach(var sumHeader in this.sumHeaders)
                {
                    allComponents[sumHeader] = sumHeader;
                }

                index = 1;
                foreach (var total in this.rowTotals)
                {
                    total.Page = null;
                    total.Name = $"{crossTab.Name}_RowTotal{index++}";
                    total.Page = crossTab.Page;
                }

                index = 1;
                foreach (var total in this.colTotals)
                {
                    total.Page = null;
                    total.Name = $"{crossTab.Name}_ColTotal{index++}";
                    total.Page = crossTab.Page;
                }

                // The left and right main titles are kept or created only when there is at least
                // one row and at least one column. Otherwise they are not recorded and the sweep
                // removes them.
                bool drawMainTitle = this.columns.Count > 0 && this.rows.Count > 0;

                var colTitles = new List<StiCrossTitle>();
                var rowTitles = new List<StiCrossTitle>();
                StiCrossTitle leftTitle = null;
                StiCrossTitle rightTitle = null;
                StiCrossTitle summaryTitle = null;

                foreach (var cmp in this.crossTab.Components)
                {
                    if (cmp is StiCrossTitle title)
                    {
                        if (title.TypeOfComponent.StartsWith("Col:", StringComparison.InvariantCulture))
                            colTitles.Add(title);

                        if (title.TypeOfComponent.StartsWith("Row:", StringComparison.InvariantCulture))
                            rowTitles.Add(title);

                        if (title.TypeOfComponent.StartsWith("LeftTitle", StringComparison.InvariantCulture))
                            leftTitle = title;

                        if (title.TypeOfComponent.StartsWith("RightTitle", StringComparison.InvariantCulture))
                            rightTitle = title;

                        if (title.TypeOfComponent.StartsWith("SummaryTitle", StringComparison.InvariantCulture))
                            summaryTitle = title;
                    }
                }

                // Column titles are matched or created only when there are no rows. When rows
                // exist, existing "Col:" titles are never recorded, so the sweep removes them.
                if (this.rows.Count == 0)
                {
                    foreach (StiCrossColumn column in tempColumnPoints)
                    {
                        // A title belongs to a field through a TypeOfComponent of the form "Col:"
                        // or "Row:" followed by the field name. Because fields are renamed by
                        // position above, a title follows its position, not the field object.
                        var str = "Col:" + column.Name;
                        var cansel = false;
                        foreach (var title in colTitles.ToList())
                        {
                            if (title.TypeOfComponent == str)
                            {
                                colTitles.Remove(title);
                                cansel = true;
                                allComponents[title] = title;
                                break;
                            }
                        }
                        if (cansel == false)
                        {
                            var title = new StiCrossTitle
                            {
                                Name = column.Name + "_Title",
                                Text = { Value = column.Alias },
                                TypeOfComponent = str
                            };
                            this.crossTab.ApplyFieldStyle(title, true);
                            this.crossTab.Components.Add(title);
                            allComponents[title] = title;
                        }
                    }
                }

                foreach (var row in tempRowPoints)
                {
                    var str = "Row:" + row.Name;
                    bool cansel = false;
                    foreach (var title in rowTitles.ToList())
                    {
                        if (title.TypeOfComponent == str)
                        {
                            rowTitles.Remove(title);
                            cansel = true;
                            allComponents[title] = title;
                            break;
                        }
                    }
                    if (cansel == false)
                    {
                        var title = new StiCrossTitle
                        {
                            Name = row.Name + "_Title",
                            Text = { Value = row.Alias },
                            TypeOfComponent = str
                        };
                        this.crossTab.ApplyFieldStyle(title, true);
                        this.crossTab.Components.Add(title);
                        allComponents[title] = title;
                    }
                }

                if (leftTitle == null)
                {
                    if (drawMainTitle)
                    {
                        leftTitle = new StiCrossTitle
                        {
                            Name = this.crossTab.Name + "_LeftTitle"
                        };

                        if (this.crossTab.DataSource != null)
                        {
                            leftTitle.Text.Value = this.crossTab.DataSource.Name;
                        }
                        else if (this.crossTab.BusinessObject != null)
                        {
                            leftTitle.Text.Value = this.crossTab.BusinessObject.Name;
                        }
                        else
                        {
                            leftTitle.Text.Value = string.Empty;
                        }

                        leftTitle.TypeOfComponent = "LeftTitle";
                        crossTab.ApplyFieldStyle(leftTitle, true);
                        this.crossTab.Components.Add(leftTitle);
                        allComponents[leftTitle] = leftTitle;
                    }
                }
                else
                {
                    if (drawMainTitle == true)
                    {
                        allComponents[leftTitle] = leftTitle;
                    }
                }

                if (rightTitle == null)
                {
                    if (drawMainTitle)
                    {
                        // The right title text is the column aliases joined with ", ". For
                        // example, columns "Year" and "Month" give "Year, Month". The add and
                        // column-removal methods call KillRightTitle first, so this text is
                        // rebuilt after those changes.
                        var colTitlesStr = string.Join(", ", (from c in this.columns select c.Alias).ToArray());
                        rightTitle = new StiCrossTitle
                        {
                            Name = this.crossTab.Name + "_RightTitle",
                            Text = { Value = colTitlesStr },
                            TypeOfComponent = "RightTitle"
                        };
                        this.crossTab.ApplyFieldStyle(rightTitle, true);
                        this.crossTab.Components.Add(rightTitle);
                        allComponents[rightTitle] = rightTitle;
                    }
                }
                else
                {
                    if (drawMainTitle == true)
                    {
                        allComponents[rightTitle] = rightTitle;
                    }
                }

                // The summary title is shown only when the rows or the columns are empty and at
                // least one summary exists. Its text is the summary aliases joined with ", ".
                var drawSummaryTitle = (this.columns.Count == 0 || this.rows.Count == 0) && this.summaries.Count > 0;
                var summaryTitleStr = string.Join(", ", (from s in this.summaries select s.Alias).ToArray());
                if (summaryTitle == null)
                {
                    if (drawSummaryTitle)
                    {
                        summaryTitle = new StiCrossTitle
                        {
                            Name = this.crossTab.Name + "_SummaryTitle",
                            Text = { Value = summaryTitleStr },
                            TypeOfComponent = "SummaryTitle",
                        };
                        this.crossTab.ApplyFieldStyle(summaryTitle, true);
                        this.crossTab.Components.Add(summaryTitle);
                        allComponents[summaryTitle] = summaryTitle;
                    }
                }
                else
                {
                    if (drawSummaryTitle)
                    {
                        // An existing summary title is overwritten only when it is empty, or when
                        // one of the two strings is a prefix of the other. A title whose text does
                        // not match the generated list in this way is left as it is.
                        if (string.IsNullOrEmpty(summaryTitle.Text.Value) ||
                            summaryTitle.Text.Value.StartsWith(summaryTitleStr, StringComparison.InvariantCulture) ||
                            summaryTitleStr.StartsWith(summaryTitle.Text.Value, StringComparison.InvariantCulture))
                        {
                            summaryTitle.Text.Value = summaryTitleStr;
                        }
                        allComponents[summaryTitle] = summaryTitle;
                    }
                }

                // Any component not recorded in allComponents during this pass is removed here,
                // including stale titles, totals of removed fields and surplus summary headers.
                // Anything added above without an allComponents entry would be removed here. The
                // index advances only when nothing is removed, because RemoveAt shifts the next
                // item into the current slot.
                index = 0;
                while (index < this.crossTab.Components.Count)
                {
                    var comp = this.crossTab.Components[index];

                    // Remove redundant,
                    if (allComponents[comp] == null)
                    {
                        this.crossTab.Components.RemoveAt(index);
                        continue;
                    }
                    index++;
                }

                var maxSize = RectangleM.Empty;
                // BuildCross fills CrossTabInfo.Cross.Fields, which maps components to grid
                // points. Components with no entry there get no cell text and no position.
                this.crossTab.BuildCross(true);

                foreach (StiCrossField comp in this.crossTab.Components)
                {
                    var cell = this.crossTab.CrossTabInfo.Cross.Fields[comp];
                    if (cell is Point point)
                    {
                        this.crossTab.CrossTabInfo.Cross.SetTextOfCell(point.X, point.Y, comp.CellText);
                    }
                }

                // The page size limits the automatic sizing of the cells.
                this.crossTab.CrossTabInfo.Cross.MaxWidth = (decimal)this.crossTab.Page.Width;
                this.crossTab.CrossTabInfo.Cross.MaxHeight = (decimal)this.crossTab.Page.Height;
                this.crossTab.CrossTabInfo.Cross.DoAutoSize();

                // Totals of headers whose total is not visible are collected here. They are later
                // given a zero-size rectangle instead of being removed.
                var totalHash = new Hashtable();
                foreach (StiCrossField comp in crossTab.Components)
                {
                    if (comp is StiCrossHeader header && header.IsTotalVisible == false && header.Total != null)
                        totalHash[header.Total] = header.Total;
                }

                // The offsets are two hundredths of an inch in report units. Each area is shifted
                // by 0, one or two of these steps, for example fixedTop * 2 for rows and
                // summaries.
                var fixedLeft = crossTab.Report.Unit.ConvertFromHInches(2m);
                var fixedTop = crossTab.Report.Unit.ConvertFromHInches(2m);

                foreach (StiCrossField comp in this.crossTab.Components)
                {
                    var cell = this.crossTab.CrossTabInfo.Cross.Fields[comp];
                    if (cell is Point point)
                    {
                        // The cell rectangle is converted to hundredths of an inch to update
                        // maxSize, then converted back to report units before it is positioned.
                        var rect = crossTab.Report.Unit.ConvertToHInches(crossTab.GetCellRect(point.X, point.Y));
                        maxSize.Width = Math.Max(maxSize.Width, rect.Right);
                        maxSize.Height = Math.Max(maxSize.Height, rect.Bottom);
                        rect = crossTab.Report.Unit.ConvertFromHInches(rect);

                        if (totalHash[comp] != null)
                        {
                            rect.Width = 0;
                            rect.Height = 0;
                        }

                        decimal left = 0;
                        decimal top = 0;

                        // TypeOfComponent prefixes choose the offset for titles. Field type
                        // chooses it for other components. When both rows and columns are empty,
                        // the SummaryTitle case ends with the column-empty offset because that
                        // check runs second.
                        if (comp is StiCrossTitle crTitle)
                        {
                            if (crTitle.TypeOfComponent.StartsWith("LeftTitle", StringComparison.InvariantCulture))
                            {
                                left = 0;
                                top = 0;
                            }
                            if (crTitle.TypeOfComponent.StartsWith("RightTitle", StringComparison.InvariantCulture))
                            {
                                left = fixedLeft;
                                top = 0;
                            }
                            if (crTitle.TypeOfComponent.StartsWith("SummaryTitle", StringComparison.InvariantCulture))
                            {
                                if (this.rows.Count == 0)
                                {
                                    left = 0;
                                    top = fixedTop * 2;
                                }
                                if (this.columns.Count == 0)
                                {
                                    left = fixedLeft;
                                    top = fixedTop;
                                }
                            }
                            if (crTitle.TypeOfComponent.StartsWith("Row:", StringComparison.InvariantCulture))
                            {
                                left = 0;
                                top = fixedTop;
                            }
                            if (crTitle.TypeOfComponent.StartsWith("Col:", StringComparison.InvariantCulture))
                            {
                                left = 0;
                                top = fixedTop;
                            }
                        }
                        if (comp is StiCrossRow || comp is StiCrossRowTotal)
                        {
                            left = 0;
                            top = fixedTop * 2;
                        }
                        if (comp is StiCrossColumn || comp is StiCrossColumnTotal)
                        {
                            left = fixedLeft;
                            top = fixedTop;
                        }
                        if (comp is StiCrossSummary)
                        {
                            left = fixedLeft;
                            top = fixedTop * 2;
                        }

                        if ((comp is StiCrossSummaryHeader summaryHeader))
                        {
                            // The offset of a summary header depends on the summary direction.
                            // LeftToRight uses the column offset, and any other direction uses the
                            // row offset.
                            if (this.crossTab.SummaryDirection == StiSummaryDirection.LeftToRight)
                            {
                                left = fixedLeft;
                                top = fixedTop;
                            }
                            else
                            {
                                left = 0;
                                top = fixedTop * 2;
                            }
                        }

                        rect.X += left;
                        rect.Y += top;

                        comp.ClientRectangle = rect.ToRectangleD();
                    }
                }

                this.crossTab.UpdateStyles(true);
            }
            finally
            {
                this.crossTab.Left = savedLeft;
                this.crossTab.Top = savedTop;
            }
        }

        /// <summary>
        /// Creates a new total row for the specified row identifier.
        /// </summary>
        /// <remarks>This method retrieves an existing row total from the cache if available; otherwise, it
        /// creates a new row total, applies the cross tab's field style, and caches it for future
        /// use.</remarks>
        /// <param name="rowGuid">The unique identifier of the row for which to create the total.</param>
        /// <returns>A StiCrossRowTotal instance representing the total for the specified row. If a cached object exists for the
        /// given identifier, that instance is returned.</returns>
        private StiCrossRowTotal CreateRowTotal(string rowGuid)
        {
            // The cache is shared with CreateColTotal and keyed by field Guid. The "as" cast
            // returns null when the cached entry is a column total, so a new row total replaces
            // it.
            var newTotal = this.createdTotals[rowGuid] as StiCrossRowTotal;
            if (newTotal == null)
            {
                newTotal = new StiCrossRowTotal();
                this.crossTab.ApplyFieldStyle(newTotal, true);
            }

            this.createdTotals[rowGuid] = newTotal;
            return newTotal;
        }

        /// <summary>
        /// Creates a new column total for the specified column identifier and caches it for reuse.
        /// </summary>
        /// <remarks>If a column total already exists for the specified identifier, the existing instance
        /// is returned. This method ensures that only one instance of a column total is created per unique identifier,
        /// which can improve performance and consistency when generating cross tab structures.</remarks>
        /// <param name="colGuid">The unique identifier of the column for which to create the column total.</param>
        /// <returns>A StiCrossColumnTotal instance representing the total for the specified column. If a column total for the
        /// given identifier already exists, that instance is returned.</returns>
        private StiCrossColumnTotal CreateColTotal(string colGuid)
        {
            var newTotal = this.createdTotals[colGuid] as StiCrossColumnTotal;
            if (newTotal == null)
            {
                newTotal = new StiCrossColumnTotal();
                this.crossTab.ApplyFieldStyle(newTotal, true);
            }

            this.createdTotals[colGuid] = newTotal;
            return newTotal;
        }

        /// <summary>
        /// Removes the right title component from the cross tab if it exists.
        /// </summary>
        /// <remarks>This method searches the components of the cross tab for a StiCrossTitle whose type
        /// starts with "RightTitle" and removes the first match it finds. If no such component exists, no action is
        /// taken. The operation is performed in place on the cross tab's component collection.</remarks>
        private void KillRightTitle()
        {
            // Only the first title whose TypeOfComponent starts with "RightTitle" is removed. The
            // method returns right after removing it, so the shifted index is never read.
            for (int index = 0; index < this.crossTab.Components.Count; index++)
            {
                var title = this.crossTab.Components[index] as StiCrossTitle;
                if ((title != null) && title.TypeOfComponent.StartsWith("RightTitle", StringComparison.InvariantCulture))
                {
                    this.crossTab.Components.RemoveAt(index);
                    return;
                }
            }
        }
        #endregion
    }
}
