/*
 * Shows a grid where the user edits the list of dialog items for a report variable, then turns the
 * edited rows back into typed items. The constructor stores the item list, the variable type and
 * the edit window, then calls Build, which hides columns that do not fit the type and fills the
 * grid with one RowItem per item. Context-menu handlers reorder, insert or delete rows in that
 * same RowItem list, and the column button can replace all rows with values read from data
 * columns. GetItems walks the rows and, for each row that is not blank, creates an expression item
 * or calls NewDialogInfoItem to parse the text into the item class that matches the variable type.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Localization;
using ObtaFen.Helpers;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Help;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ObtaFen.Dictionary;

[DesignTimeVisible(false)]
public sealed partial class StiDialogInfoItemsEditor
{
    #region Class RowItem
    /// <summary>
    /// One editable grid row. Every value is kept as text or as an image object, so the grid can
    /// edit it without knowing the variable type; parsing waits until GetItems.
    /// </summary>
    private class RowItem
    {
        /// <summary>
        /// One-based position shown in the grid. The row handlers renumber it after each insert,
        /// move or delete.
        /// </summary>
        public int Index { get; set; }

        public bool Checked { get; set; }

        /// <summary>
        /// Text form of the item key. ValueToString fills it when the grid is built, and
        /// NewDialogInfoItem parses it when items are made.
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// Image key, filled only when the variable type is System.Drawing.Image; Key stays null in
        /// that case.
        /// </summary>
        public object  KeyImage { get; set; }

        /// <summary>
        /// Upper bound of a range item, read only when IsRangeType is true.
        /// </summary>
        public string KeyTo { get; set; }

        public object KeyToImage { get; set; }

        public string Label { get; set; }

        /// <summary>
        /// When set, the row becomes an expression item and its Key, KeyTo and Label text is stored
        /// without parsing.
        /// </summary>
        public bool Expression { get; set; }
    }
    #endregion

    #region Fields
    /// <summary>
    /// Supplies the report whose dictionary holds the data columns, and the owner window for the
    /// column picker.
    /// </summary>
    private StiDesignerControl designerControl;

    /// <summary>
    /// The list passed to the constructor. Build reads it, and the column import clears it in
    /// place.
    /// </summary>
    private List<StiDialogInfoItem> items;

    /// <summary>
    /// Picks which columns are visible and which item class NewDialogInfoItem creates.
    /// </summary>
    private Type variableType;

    /// <summary>
    /// Read for its date/time display mode when keys are turned into text.
    /// </summary>
    private StiVariableEditWindow editForm;

    private StiTypeMode typeMode;

    /// <summary>
    /// When false, the Checked column is shown so the user can mark items.
    /// </summary>
    private bool allowUserValues;
    #endregion

    #region Properties
    /// <summary>
    /// True only when the type is exactly System.Drawing.Image. It switches rows between the image
    /// columns and the text columns.
    /// </summary>
    private bool IsImageType =>
        variableType == typeof(System.Drawing.Image);

    /// <summary>
    /// Asks StiTypeFinder whether variableType matches Stimulsoft.Report.Range. When true, the
    /// KeyTo column stays visible and GetItems treats KeyTo as data.
    /// </summary>
    private bool IsRangeType =>
        StiTypeFinder.FindType(variableType, typeof(Stimulsoft.Report.Range));

    private bool IsCheckable =>
        (editForm.VariableAllowUserValues == false) && (typeMode == StiTypeMode.List);
    #endregion

    #region Methods
    /// <summary>
    /// Sets captions from the localization tables. Ampersands are removed from the OK and Cancel
    /// captions.
    /// </summary>
    public void Localize()
    {
        Title = StiLocalization.Get("PropertyMain", "Items");
        itemInsertRowAbove.Header = StiLocalization.Get("MainMenu", "menuInsertRowAbove");
        itemInsertRowBelow.Header = StiLocalization.Get("MainMenu", "menuInsertRowBelow");
        itemMoveUp.Header = StiLocalization.Get("QueryBuilder", "MoveUp");
        itemMoveDown.Header = StiLocalization.Get("QueryBuilder", "MoveDown");
        itemDelete.Header = StiLocalization.Get("Buttons", "Delete");
        buttonSelectColumns.Content = StiHint.CreateHint(StiLocalization.Get("Wizards", "SelectColumns"));
        buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
        buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
    }

    /// <summary>
    /// Returns null when the key object is not a System.Drawing.Image, so a row with a non-image
    /// key shows an empty image cell.
    /// </summary>
    private object GetImageFromKeyObject(StiDialogInfoItem item)
    {
        return item.KeyObject as System.Drawing.Image;
    }

    /// <summary>
    /// Formats a key for display in the grid. DateTime and DateTimeOffset follow the variable's
    /// date/time mode: DateAndTime uses the full default string, Date shows only the short date,
    /// and any other mode shows only the short time. A DateTimeOffset is first moved to local time
    /// for the date-only and time-only modes. Null becomes an empty string.
    /// </summary>
    private string ValueToString(object value)
    {
        if (value is DateTime time)
        {
            if (editForm.VariableDateTimeType == StiDateTimeType.DateAndTime)
                return value.ToString();
            if (editForm.VariableDateTimeType == StiDateTimeType.Date)
                return time.ToShortDateString();

            return time.ToShortTimeString();
        }
        else if (value is DateTimeOffset offset)
        {
            if (editForm.VariableDateTimeType == StiDateTimeType.DateAndTime)
                return value.ToString();
            if (editForm.VariableDateTimeType == StiDateTimeType.Date)
                return offset.LocalDateTime.ToShortDateString();

            return offset.LocalDateTime.ToShortTimeString();
        }

        return value?.ToString() ?? "";
    }

    /// <summary>
    /// Fills the grid from items. It must run after variableType, editForm and allowUserValues are
    /// set, because the column visibility and the text formatting read them.
    /// </summary>
    private void Build()
    {
        if (!IsImageType)
        {
            columnKeyImage.Visibility = System.Windows.Visibility.Collapsed;
            columnKeyToImage.Visibility = System.Windows.Visibility.Collapsed;
        }

        if (!IsRangeType)
            columnKeyTo.Visibility = System.Windows.Visibility.Collapsed;

        // The Checked column appears only when user values are not allowed.
        columnChecked.Visibility = !allowUserValues ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

        var rowItems = new List<RowItem>();
        var index = 1;

        // A null list gives only blank rows.
        if (items != null)
            foreach (var item in items)
            {
                // Expression items of either kind are marked so that GetItems rebuilds them as
                // expressions and not as typed values.
                var expression = item is StiExpressionDialogInfoItem || item is StiExpressionRangeDialogInfoItem;

                var rowItem = new RowItem { Label = item.Label, Expression = expression, Checked = item.Checked, Index = index };
                index++;

                rowItems.Add(rowItem);

                // Image types fill only the image cells; all other types fill the text cells, so
                // Key stays null for image rows.
                if (IsImageType)
                    rowItem.KeyImage = GetImageFromKeyObject(item);
                else
                    rowItem.Key = ValueToString(item.KeyObject);

                if (IsImageType)
                    rowItem.KeyToImage = item.KeyObjectTo;
                else
                    rowItem.KeyTo = ValueToString(item.KeyObjectTo);
            }

        // Pads the grid to at least 15 rows so there are blank rows to type into. For example, 3
        // items give rows 1 to 3 with data and rows 4 to 15 blank. With 15 or more items, no rows
        // are added.
        while (rowItems.Count < 15)
        {
            rowItems.Add(new RowItem { Index = index });
            index++;
        }

        // The list becomes the grid's DataContext, and every other handler reads it back from
        // there with a cast.
        dataGridData.DataContext = rowItems;
    }

    /// <summary>
    /// Creates the item class that matches variableType and, when row is not null, copies Checked
    /// and Label and parses Key with the StiValueHelper converter for that type. The single-value
    /// branches and the range branches are two separate if chains, so a range type falls through
    /// the first chain and is set by the second. When no branch matches, the method returns null.
    /// </summary>
    private StiDialogInfoItem NewDialogInfoItem(RowItem row)
    {
        StiDialogInfoItem item = null;

        #region Single
        // All integer kinds, their nullable forms and the integer list types share the long item,
        // so a byte or short variable stores its key as a long.
        if (variableType == typeof(sbyte) || variableType == typeof(ushort) || variableType == typeof(uint) || variableType == typeof(ulong) ||
            variableType == typeof(byte) || variableType == typeof(short) || variableType == typeof(int) || variableType == typeof(long) ||
            variableType == typeof(sbyte?) || variableType == typeof(ushort?) || variableType == typeof(uint?) || variableType == typeof(ulong?) ||
            variableType == typeof(byte?) || variableType == typeof(short?) || variableType == typeof(int?) || variableType == typeof(long?) ||
            variableType == typeof(ByteList) || variableType == typeof(ShortList) || variableType == typeof(IntList) || variableType == typeof(LongList))
        {
            item = new StiLongDialogInfoItem();
            if (row != null)
            {
                item.Checked = row.Checked;
                item.KeyObject = StiValueHelper.TryToLong(row.Key);
                item.Label = row.Label;
            }
        }
        else if (variableType == typeof(string) || variableType == typeof(StringList))
        {
            item = new StiStringDialogInfoItem();
            if (row != null)
            {
                item.Checked = row.Checked;
                item.KeyObject = row.Key;
                item.Label = row.Label;
            }
        }
        else if (variableType == typeof(double) || variableType == typeof(float) ||
            variableType == typeof(double?) || variableType == typeof(float?) || variableType == typeof(FloatList) || variableType == typeof(DoubleList))
        {
            item = new StiDoubleDialogInfoItem();
            if (row != null)
            {
                item.Checked = row.Checked;
                item.KeyObject = StiValueHelper.TryToDouble(row.Key);
                item.Label = row.Label;
            }
        }
        else if (variableType == typeof(decimal) || variableType == typeof(decimal?) || variableType == typeof(DecimalList))
        {
            item = new StiDecimalDialogInfoItem();
            if (row != null)
            {
                item.Checked = row.Checked;
                item.KeyObject = StiValueHelper.TryToDecimal(row.Key);
                item.Label = row.Label;
            }
        }
        else if (variableType == typeof(DateTime) || variableType == typeof(DateTimeOffset) || variableType == typeof(DateTimeList) || variableType == typeof(DateTime?) || variableType == typeof(DateTimeOffset?))
        {
            item = new StiDateTimeDialogInfoItem();
            if (row != null)
            {
                item.Checked = row.Checked;
                item.KeyObject = StiValueHelper.TryToDateTime(row.Key);
                item.Label = row.Label;
            }
        }
        else if (variableType == typeof(TimeSpan) || variableType == typeof(TimeSpanList) || variableType == typeof(TimeSpan?))
        {
            item = new StiTimeSpanDialogInfoItem();
            if (row != null)
            {
                item.Checked = row.Checked;
                item.KeyObject = StiValueHelper.TryToTimeSpan(row.Key);
                item.Label = row.Label;
            }
        }
        else if (variableType == typeof(TimeOnly) || variableType == typeof(TimeOnly?))
        {
            item = new StiTimeOnlyDialogInfoItem();
            if (row != null)
            {
                item.Checked = row.Checked;
                item.KeyObject = StiValueHelper.TryToTimeOnly(row.Key);
                item.Label = row.Label;
            }
        }
        else if (variableType == typeof(bool) || variableType == typeof(bool?) || variableType == typeof(BoolList))
        {
            item = new StiBoolDialogInfoItem();
            if (row != null)
            {
                item.Checked = row.Checked;
                item.KeyObject = StiValueHelper.TryToBool(row.Key);
                item.Label = row.Label;
            }
        }
        else if (variableType == typeof(char) || variableType == typeof(char?) || variableType == typeof(CharList))
        {
            item = new StiCharDialogInfoItem();
            if (row != null)
            {
                item.Checked = row.Checked;
                item.KeyObject = StiValueHelper.TryToChar(row.Key);
                item.Label = row.Label;
            }
        }
        else if (variableType == typeof(Guid) || variableType == typeof(Guid?) || variableType == typeof(GuidList))
        {
            item = new StiGuidDialogInfoItem();
            if (row != null)
            {
                item.Checked = row.Checked;
                item.KeyObject = StiValueHelper.TryToGuid(row.Key);
                item.Label = row.Label;
            }
        }

        else if (variableType == typeof(System.Drawing.Image))
        {
            item = new StiImageDialogInfoItem();
            if (row != null)
            {
                item.Checked = row.Checked;
                item.KeyObject = row.KeyImage as System.Drawing.Image;
                item.Label = row.Label;
            }
        }
        #endregion

        #region Range
        // Range branches also parse KeyTo into KeyObjectTo with the same converter as Key. For
        // example, an IntRange row with Key "1" and KeyTo "10" becomes a long range item from 1 to
        // 10.
        if (variableType == typeof(ByteRange) || variableType == typeof(ShortRange) || variableType == typeof(IntRange) || variableType == typeof(LongRange))
        {
            item = new StiLongRangeDialogInfoItem();
            if (row != null)
            {
                var itm = item as StiLongRangeDialogInfoItem;
                itm.Checked = row.Checked;
                itm.KeyObject = StiValueHelper.TryToLong(row.Key);
                itm.KeyObjectTo = StiValueHelper.TryToLong(row.KeyTo);
                itm.Label = row.Label;
            }
        }
        else if (variableType == typeof(StringRange))
        {
            item = new StiStringRangeDialogInfoItem();
            if (row != null)
            {
                var itm = item as StiStringRangeDialogInfoItem;
                itm.Checked = row.Checked;
                itm.KeyObject = row.Key;
                itm.KeyObjectTo = row.KeyTo;
                itm.Label = row.Label;
            }
        }
        else if (variableType == typeof(DoubleRange) || variableType == typeof(FloatRange))
        {
            item = new StiDoubleRangeDialogInfoItem();
            if (row != null)
            {
                var itm = item as StiDoubleRangeDialogInfoItem;
                itm.Checked = row.Checked;
                itm.KeyObject = StiValueHelper.TryToDouble(row.Key);
                itm.KeyObjectTo = StiValueHelper.TryToDouble(row.KeyTo);
                itm.Label = row.Label;
            }
        }
        else if (variableType == typeof(DecimalRange))
        {
            item = new StiDecimalRangeDialogInfoItem();
            if (row != null)
            {
                var itm = item as StiDecimalRangeDialogInfoItem;
                itm.Checked = row.Checked;
                itm.KeyObject = StiValueHelper.TryToDecimal(row.Key);
                itm.KeyObjectTo = StiValueHelper.TryToDecimal(row.KeyTo);
                itm.Label = row.Label;
            }
        }
        else if (variableType == typeof(DateTimeRange))
        {
            item = new StiDateTimeRangeDialogInfoItem();
            if (row != null)
            {
                var itm = item as StiDateTimeRangeDialogInfoItem;
                itm.Checked = row.Checked;
                itm.KeyObject = StiValueHelper.TryToDateTime(row.Key);
                itm.KeyObjectTo = StiValueHelper.TryToDateTime(row.KeyTo);
                itm.Label = row.Label;
            }
        }
        else if (variableType == typeof(TimeSpanRange))
        {
            item = new StiTimeSpanRangeDialogInfoItem();
            if (row != null)
            {
                var itm = item as StiTimeSpanRangeDialogInfoItem;
                itm.Checked = row.Checked;
                itm.KeyObject = StiValueHelper.TryToTimeSpan(row.Key);
                itm.KeyObjectTo = StiValueHelper.TryToTimeSpan(row.KeyTo);
                itm.Label = row.Label;
            }
        }
        else if (variableType == typeof(CharRange))
        {
            item = new StiCharRangeDialogInfoItem();
            if (row != null)
            {
                var itm = item as StiCharRangeDialogInfoItem;
                itm.Checked = row.Checked;
                itm.KeyObject = StiValueHelper.TryToChar(row.Key);
                itm.KeyObjectTo = StiValueHelper.TryToChar(row.KeyTo);
                itm.Label = row.Label;
            }
        }
        else if (variableType == typeof(GuidRange))
        {
            item = new StiGuidRangeDialogInfoItem();
            if (row != null)
            {
                var itm = item as StiGuidRangeDialogInfoItem;
                itm.Checked = row.Checked;
                itm.KeyObject = StiValueHelper.TryToGuid(row.Key);
                itm.KeyObjectTo = StiValueHelper.TryToGuid(row.KeyTo);
                itm.Label = row.Label;
            }
        }
        else if (variableType == typeof(byte[]))
        {
            item = new StiByteArrayRangeDialogInfoItem();
            if (row != null)
            {
                var itm = item as StiByteArrayRangeDialogInfoItem;
                itm.Checked = row.Checked;
                itm.Label = row.Label;
            }
        }
        #endregion

        return item;
    }

    /// <summary>
    /// Builds the result list from the grid rows in their shown order. A row is kept when its key,
    /// its upper key (for range types only) or its label has text other than whitespace, so the
    /// blank padding rows from Build are dropped.
    /// </summary>
    internal List<StiDialogInfoItem> GetItems()
    {
        var items = new List<StiDialogInfoItem>();

        var rowItems = (List<RowItem>)dataGridData.DataContext;
        foreach (var row in rowItems)
        {
            var keyEmpty = IsImageType ? row.KeyImage == null : string.IsNullOrWhiteSpace(row.Key);
            // For non-range types KeyTo always counts as empty. A row whose only text is in the
            // hidden KeyTo cell is therefore skipped.
            var keyToEmpty = !IsRangeType || string.IsNullOrWhiteSpace(row.KeyTo);
            var labelEmpty = string.IsNullOrWhiteSpace(row.Label);

            if (!keyEmpty || !keyToEmpty || !labelEmpty)
            {
                var expr = row.Expression;
                // Expression rows keep the raw text as the key objects. The range form also
                // carries KeyTo.
                if (expr && IsRangeType)
                {
                    items.Add(new StiExpressionRangeDialogInfoItem
                    {
                        Checked = row.Checked,
                        KeyObject = row.Key,
                        KeyObjectTo = row.KeyTo,
                        Label = row.Label
                    });
                }
                else if (expr && !IsRangeType)
                {
                    items.Add(new StiExpressionDialogInfoItem
                    {
                        Checked = row.Checked,
                        KeyObject = row.Key,
                        Label = row.Label
                    });
                }
                else
                    items.Add(NewDialogInfoItem(row));
            }
        }
        return items;
    }

    /// <summary>
    /// Escape closes the window without setting DialogResult, so it acts like Cancel.
    /// </summary>
    private void This_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Escape)
        {
            e.Handled = true;
            Close();
        }
    }

    private void ButtonOK_Click(object sender, RoutedEventArgs e)
    {

        e.Handled = true;

        // In WPF, setting DialogResult on a modal window closes it and makes ShowDialog return
        // true.
        DialogResult = true;
    }

    private void ButtonCancel_Click(object sender, RoutedEventArgs e)
    {

        e.Handled = true;
        Close();
    }
    #endregion

    /// <summary>
    /// Replaces every row with values read from two data columns picked in a second dialog: the key
    /// column gives Key and the value column gives Label.
    /// </summary>
    private void ButtonSelectColumns_Click(object sender, RoutedEventArgs e)
    {

        e.Handled = true;

        try
        {
            StiReport report = designerControl.Report;

            var winSelectColumns = new StiDialogInfoGetItemsFromColumnWindow(designerControl, report) { Owner = designerControl.Parameters.OwnerWindow };
            // Nothing changes when the picker is cancelled.
            if (winSelectColumns.ShowDialog() != true) return;

            bool isEmptyData = false;
            var dataSourceKeys = StiDataColumn.GetDataSourceFromDataColumn(report.Dictionary, winSelectColumns.textBoxColumnKeys.Text);
            var dataSourceValues = StiDataColumn.GetDataSourceFromDataColumn(report.Dictionary, winSelectColumns.textBoxColumnValues.Text);
            // Each test is true only when the data source exists and reports IsEmpty. A null
            // source never starts a connection. If either source is empty, the dictionary is
            // connected so that column values can be read.
            if ((!(dataSourceKeys?.IsEmpty != true) || !(dataSourceValues?.IsEmpty != true)))
            {
                isEmptyData = true;
                if (dataSourceKeys != null)
                    dataSourceKeys.Dictionary.Connect(true, null, true);
                else if (dataSourceValues != null)
                    dataSourceValues.Dictionary.Connect(true, null, true);
            }

            object[] keys = StiDataColumn.GetDatasFromDataColumn(report.Dictionary, winSelectColumns.textBoxColumnKeys.Text);
            object[] values = StiDataColumn.GetDatasFromDataColumn(report.Dictionary, winSelectColumns.textBoxColumnValues.Text);

            // A column that returns no data is treated as an empty array, so the loop below still
            // runs over the other column.
            if (keys == null) keys = new object[0];
            if (values == null) values = new object[0];

            // Clears the caller's list in place, not a copy. The new rows exist only in the grid
            // until GetItems is called.
            items.Clear();

            var rowItems = new List<RowItem>();

            // The row count follows the longer column, and the shorter one supplies null. For
            // example, 3 keys and 5 labels give 5 rows, and rows 4 and 5 get a null key.
            int maxIndex = Math.Max(keys.Length, values.Length);
            for (int index = 0; index < maxIndex; index++)
            {
                var key = index < keys.Length ? keys[index] : null;
                var value = index < values.Length ? values[index] : null;
                // The key is converted to the variable type and back to text, so it is in the same
                // form the parsers in NewDialogInfoItem expect. The label is converted to string.
                var rowItem = new RowItem { Index = index + 1, Key = Stimulsoft.Base.StiConvert.ChangeType(key, variableType).ToString(), Label = Stimulsoft.Base.StiConvert.ChangeType(value, typeof(string)) as string };
                rowItems.Add(rowItem);
            }

            // Pads to 15 rows as Build does, numbering from the current count.
            while (rowItems.Count < 15)
            {
                rowItems.Add(new RowItem { Index = rowItems.Count + 1 });
            }

            dataGridData.DataContext = rowItems;

            // Disconnects only when the code above connected, and uses the same dictionary that
            // was connected.
            if (isEmptyData)
            {
                if (dataSourceKeys != null)
                    dataSourceKeys.Dictionary.Disconnect();
                else if (dataSourceValues != null)
                    dataSourceValues.Dictionary.Disconnect();
            }
        }
        catch (Exception ex)
        {
            // Errors from the picker or the data access are shown in a message and not rethrown.
            StiExceptionProvider.Show(ex, false, null);
        }
    }

    /// <summary>
    /// Inserts a blank row at the first selected cell's row, so the selected row moves down by one.
    /// The renumbering afterwards keeps Index one-based and in order.
    /// </summary>
    private void ItemInsertRowAbove_Click(object sender, RoutedEventArgs e)
    {
        e.Handled = true;

        if (dataGridData.SelectedCells.Count > 0)
        {
            var rowItems = (List<RowItem>)dataGridData.DataContext;
            int index = rowItems.IndexOf((RowItem)dataGridData.SelectedCells[0].Item);
            rowItems.Insert(index, new RowItem());

            int itemIndex = 1;
            foreach (var rowItem in rowItems)
            {
                rowItem.Index = itemIndex;
                itemIndex++;
            }

            // RowItem raises no change events and the list is a plain List, so clearing and
            // resetting DataContext makes the grid show the new order and numbers.
            dataGridData.DataContext = null;
            dataGridData.DataContext = rowItems;
        }
    }

    /// <summary>
    /// Same as the insert above, but the blank row goes after the selected row.
    /// </summary>
    private void ItemInsertRowBelow_Click(object sender, RoutedEventArgs e)
    {
        e.Handled = true;

        if (dataGridData.SelectedCells.Count > 0)
        {
            var rowItems = (List<RowItem>)dataGridData.DataContext;
            int index = rowItems.IndexOf((RowItem)dataGridData.SelectedCells[0].Item);
            rowItems.Insert(index + 1, new RowItem());

            int itemIndex = 1;
            foreach (var rowItem in rowItems)
            {
                rowItem.Index = itemIndex;
                itemIndex++;
            }

            dataGridData.DataContext = null;
            dataGridData.DataContext = rowItems;
        }
    }

    /// <summary>
    /// Swaps the selected row with the one above it. The top row (index 0) is left where it is.
    /// </summary>
    private void ItemMoveUp_Click(object sender, RoutedEventArgs e)
    {
        e.Handled = true;

        if (dataGridData.SelectedCells.Count > 0)
        {
            var rowItems = (List<RowItem>)dataGridData.DataContext;
            int index = rowItems.IndexOf((RowItem)dataGridData.SelectedCells[0].Item);

            if (index > 0)
            {
                var rowItem = rowItems[index];

                rowItems.RemoveAt(index);
                rowItems.Insert(index - 1, rowItem);

                int itemIndex = 1;
                foreach (var row in rowItems)
                {
                    row.Index = itemIndex;
                    itemIndex++;
                }

                dataGridData.DataContext = null;
                dataGridData.DataContext = rowItems;
            }
        }
    }

    /// <summary>
    /// Moves the selected row one place down. The context menu enables this item only when the
    /// selected row is not the last one.
    /// </summary>
    private void ItemMoveDown_Click(object sender, RoutedEventArgs e)
    {
        e.Handled = true;

        if (dataGridData.SelectedCells.Count > 0)
        {
            var rowItems = (List<RowItem>)dataGridData.DataContext;
            int index = rowItems.IndexOf((RowItem)dataGridData.SelectedCells[0].Item);

            if (index >= 0)
            {
                var rowItem = rowItems[index];

                rowItems.RemoveAt(index);
                rowItems.Insert(index + 1, rowItem);

                int itemIndex = 1;
                foreach (var row in rowItems)
                {
                    row.Index = itemIndex;
                    itemIndex++;
                }

                dataGridData.DataContext = null;
                dataGridData.DataContext = rowItems;
            }
        }
    }

    /// <summary>
    /// Deletes the selected row. The list can become shorter than 15 rows; blank rows are not added
    /// back.
    /// </summary>
    private void ItemDelete_Click(object sender, RoutedEventArgs e)
    {
        e.Handled = true;

        if (dataGridData.SelectedCells.Count > 0)
        {
            var rowItems = (List<RowItem>)dataGridData.DataContext;
            int index = rowItems.IndexOf((RowItem)dataGridData.SelectedCells[0].Item);

            if (index >= 0)
            {
                rowItems.RemoveAt(index);

                int itemIndex = 1;
                foreach (var row in rowItems)
                {
                    row.Index = itemIndex;
                    itemIndex++;
                }

                dataGridData.DataContext = null;
                dataGridData.DataContext = rowItems;
            }
        }
    }

    /// <summary>
    /// Enables the row commands for the first selected cell before the menu opens. Move up is
    /// enabled only below the first row, move down only above the last row, and with no selection
    /// every command is disabled.
    /// </summary>
    private void DataGridData_ContextMenuOpening(object sender, ContextMenuEventArgs e)
    {
        if (dataGridData.SelectedCells.Count > 0)
        {
            var rowItems = (List<RowItem>)dataGridData.DataContext;
            int index = rowItems.IndexOf((RowItem)dataGridData.SelectedCells[0].Item);

            itemInsertRowAbove.IsEnabled = true;
            itemInsertRowBelow.IsEnabled = true;

            itemMoveUp.IsEnabled = index > 0;
            itemMoveDown.IsEnabled = index < rowItems.Count - 1;

            itemDelete.IsEnabled = true;
        }
        else
        {
            itemInsertRowAbove.IsEnabled = false;
            itemInsertRowBelow.IsEnabled = false;

            itemMoveUp.IsEnabled = false;
            itemMoveDown.IsEnabled = false;

            itemDelete.IsEnabled = false;
        }
    }

    #region Constructors
    /// <summary>
    /// Stores the inputs and builds the grid. In the designer it returns right after
    /// InitializeComponent, so the fields stay unset and Build does not run.
    /// </summary>
    public StiDialogInfoItemsEditor(StiDesignerControl designerControl, List<StiDialogInfoItem> items, Type variableType, StiVariableEditWindow editForm, bool allowUserValues)
    {
        InitializeComponent();

        if (DesignerProperties.GetIsInDesignMode(this))
            return;

        Icon = StiDesignerIconHelper.Get();

        this.designerControl = designerControl;
        this.allowUserValues = allowUserValues;

        HelpUrl = StiHelpProvider.Designer.DictionaryVariablesItems;

        // editForm must be set before Build, because ValueToString reads its date/time mode.
        this.editForm = editForm;

        Localize();

        this.items = items;
        this.variableType = variableType;

        // Both checkbox columns use the themed checkbox cell style.
        columnChecked.ElementStyle = StiWpfV3ThemeHelper.Resources.DataGridV2CheckBoxCellStyle();
        columnExpression.ElementStyle = StiWpfV3ThemeHelper.Resources.DataGridV2CheckBoxCellStyle();

        Build();
    }
    #endregion
}
