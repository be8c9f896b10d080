/*
 * A WPF window that lists dialog info items in an editable grid for a variable being edited in
 * another window. The constructor stores the designer control, the item list, the variable type
 * and the edit window, then localizes the title and buttons. The grid is filled only when the
 * Loaded event fires. Build makes a DataTable with five columns and adds one row per item. Key
 * cells hold either images or text, and the text form of date values depends on the edit window's
 * date-time setting. Escape closes the window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Extensions;
using ObtaFen;
using Stimulsoft.Report.Dictionary;

namespace ObtaFen.Dictionary
{
    [DesignTimeVisible(false)]
    public sealed partial class StiCloudDialogInfoItemsEditorNew
    {
        private StiDesignerControl designerControl;
        private List<StiDialogInfoItem> items;
        private Type variableType;

        private const string ColumnChecked = "Checked";
        private const string ColumnKey = "Key";
        private const string ColumnKeyTo = "KeyTo";
        private const string ColumnLabel = "Label";
        private const string ColumnExpression = "Expression";

        #region IsImageType
        /// <summary>
        /// True only when the variable type is exactly System.Drawing.Image. It decides both the
        /// Key column type and how key cells are filled.
        /// </summary>
        private bool IsImageType
        {
            get
            {
                return this.variableType == typeof(Image);
            }
        }
        #endregion
        #region IsRangeType
        private bool IsRangeType
        {
            get
            {
                return StiTypeFinder.FindType(this.variableType, typeof(Stimulsoft.Report.Range));
            }
        }
        #endregion

        private StiCloudVariableEditWindow editForm;


        public StiCloudDialogInfoItemsEditorNew(StiDesignerControl designerControl, List<StiDialogInfoItem> items, Type variableType, StiCloudVariableEditWindow editForm)
        {
            this.InitializeComponent();
            // In the designer only InitializeComponent runs, and every field stays unassigned.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.designerControl = designerControl;
            this.items = items;
            this.variableType = variableType;
            this.editForm = editForm;

            this.Localize();

            this.items = items;
            this.variableType = variableType;
        }

        /// <summary>
        /// True only when the edit window does not allow user values.
        /// </summary>
        private bool IsCheckable
        {
            get
            {
                return !this.editForm.VariableAllowUserValues;
            }
        }


        #region Methods.Localization
        public void Localize()
        {
            this.Title = StiLocalization.Get("PropertyMain", "Items");

            // Removing "&" strips access-key markers, so a text of "&Ok" would show as "Ok".
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
        }
        #endregion

        #region Methods
        private void Build()
        {
            this.gridItems.Columns.Clear();

            // The Key column is typed Image for image variables and string otherwise. Checked and
            // Expression are bool.
            var table = new DataTable()
                .AddColumn(ColumnChecked, typeof(bool))
                .AddColumn(ColumnKey, this.IsImageType ? typeof(Image) : typeof(string))
                .AddColumn(ColumnKeyTo, typeof(string))
                .AddColumn(ColumnLabel, typeof(string))
                .AddColumn(ColumnExpression, typeof(bool));

            this.gridItems.SetDataTable(table);


            foreach (var item in this.items)
            {
                // Both expression item classes set the Expression flag. All other item classes
                // clear it.
                var isExpression = (item is StiExpressionDialogInfoItem) || (item is StiExpressionRangeDialogInfoItem);

                var row = table.NewRow();

                row[ColumnChecked] = item.Checked;
                // A key that is not an Image becomes DBNull. This leaves the cell empty rather
                // than assigning an incompatible value to the Image-typed column.
                row[ColumnKey] = this.IsImageType ? this.GetImageFromKeyObject(item) : this.ValueToString(item.KeyObject);
                row[ColumnKeyTo] = this.IsImageType ? item.KeyObjectTo : this.ValueToString(item.KeyObjectTo);
                row[ColumnLabel] = item.Label;
                row[ColumnExpression] = isExpression;

                table.Rows.Add(row);
            }

            // This runs after every item row has been added to the table.
            this.gridItems.AddNewEmptyRowsUpTo(15);
        }

        private object GetImageFromKeyObject(StiDialogInfoItem item)
        {
            if (!(item.KeyObject is Image))
                return DBNull.Value;

            return item.KeyObject;
        }

        /// <summary>
        /// DateAndTime uses the full ToString. Date uses the short date. Any other date-time type
        /// uses the short time. A null value gives an empty string.
        /// </summary>
        private string ValueToString(object value)
        {
            if (value is DateTime)
            {
                var dateTime = (DateTime)value;
                if (this.editForm.VariableDateTimeType == StiDateTimeType.DateAndTime)
                    return value.ToString();

                if (this.editForm.VariableDateTimeType == StiDateTimeType.Date)
                    return dateTime.ToShortDateString();

                return dateTime.ToShortTimeString();
            }

            if (value is DateTimeOffset)
            {
                var dateOffset = (DateTimeOffset)value;
                if (this.editForm.VariableDateTimeType == StiDateTimeType.DateAndTime)
                    return dateOffset.ToString();

                if (this.editForm.VariableDateTimeType == StiDateTimeType.Date)
                    return dateOffset.LocalDateTime.ToShortDateString();

                return dateOffset.LocalDateTime.ToShortTimeString();
            }

            return value?.ToString() ?? "";
        }
        #endregion

        #region Handlers
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing first makes Build run only once, even if Loaded fires again.
            this.Loaded -= this.This_Loaded;

            this.Build();
        }

        private void This_Closed(object sender, EventArgs e)
        {
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marking the key as handled stops Escape from being processed further once the
                // window closes.
                e.Handled = true;
                this.Close();
            }
        }

        private void buttonOKClick(object sender, RoutedEventArgs e)
        {
        }

        private void buttonCancelClick(object sender, RoutedEventArgs e)
        {
        }
        #endregion
    }
}
