using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// A column of a StiExcelGrid whose dates are picked in a date-time picker (PickerFormat,
    /// CustomFormat). In a row whose TextEditColumnName cell is checked the value is typed as text
    /// (an expression). The values are kept as text in the picker's format.
    /// </summary>
    [ToolboxItem(false)]
    public class StiExcelDateTimeColumn : DataGridViewColumn
    {
        #region Properties
        /// <summary>
        /// Gets or sets the column whose checked cell makes the row's value typed as text.
        /// </summary>
        [DefaultValue(null)]
        public string TextEditColumnName { get; set; }

        [DefaultValue(DateTimePickerFormat.Short)]
        public DateTimePickerFormat PickerFormat { get; set; } = DateTimePickerFormat.Short;

        [DefaultValue(null)]
        public string CustomFormat { get; set; }

        internal string ValueFormat => PickerFormat == DateTimePickerFormat.Custom && !string.IsNullOrWhiteSpace(CustomFormat) ? CustomFormat :
            PickerFormat == DateTimePickerFormat.Time ? CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern :
            PickerFormat == DateTimePickerFormat.Long ? CultureInfo.CurrentCulture.DateTimeFormat.LongDatePattern :
            CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
        #endregion

        #region Methods
        internal static bool IsTextEditRow(DataGridViewCell cell, string textEditColumnName)
        {
            if (string.IsNullOrEmpty(textEditColumnName) || cell.RowIndex < 0 || cell.DataGridView == null) return false;
            if (!cell.DataGridView.Columns.Contains(textEditColumnName)) return false;

            var value = cell.DataGridView.Rows[cell.RowIndex].Cells[textEditColumnName].Value;
            return value is bool flag && flag;
        }

        public override object Clone()
        {
            var column = (StiExcelDateTimeColumn)base.Clone();
            column.TextEditColumnName = TextEditColumnName;
            column.PickerFormat = PickerFormat;
            column.CustomFormat = CustomFormat;
            return column;
        }
        #endregion

        #region Cell
        /// <summary>
        /// A cell edited in the picker, or as text in a text-edit row; it draws its text itself.
        /// </summary>
        public class Cell : DataGridViewCell
        {
            private StiExcelDateTimeColumn Column => OwningColumn as StiExcelDateTimeColumn;

            private bool IsTextEdit => Column == null || IsTextEditRow(this, Column.TextEditColumnName);

            public override Type ValueType => typeof(string);

            public override Type FormattedValueType => typeof(string);

            public override Type EditType => IsTextEdit ? typeof(DataGridViewTextBoxEditingControl) : typeof(EditingControl);

            public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
            {
                base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

                if (DataGridView.EditingControl is TextBox textBox)
                {
                    textBox.Text = initialFormattedValue as string ?? "";
                    return;
                }

                if (!(DataGridView.EditingControl is EditingControl picker)) return;

                var column = Column;
                picker.Format = column.PickerFormat;
                picker.CustomFormat = column.CustomFormat;
                picker.ValueFormat = column.ValueFormat;
                var text = Value as string;
                picker.Value = !string.IsNullOrWhiteSpace(text) && DateTime.TryParseExact(text, column.ValueFormat, CultureInfo.CurrentCulture, DateTimeStyles.None, out var date) ||
                    !string.IsNullOrWhiteSpace(text) && DateTime.TryParse(text, out date) ? date : DateTime.Today;
                picker.EditingControlValueChanged = false;
            }

            protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
                DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
                DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
            {
                var selected = (cellState & DataGridViewElementStates.Selected) != 0;
                if ((paintParts & DataGridViewPaintParts.Background) != 0)
                {
                    using (var brush = new SolidBrush(selected ? cellStyle.SelectionBackColor : cellStyle.BackColor))
                        graphics.FillRectangle(brush, cellBounds);
                }

                if ((paintParts & DataGridViewPaintParts.Border) != 0)
                    PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);

                if ((paintParts & DataGridViewPaintParts.ContentForeground) != 0 && formattedValue is string text && text.Length > 0)
                {
                    var rect = new Rectangle(cellBounds.X + 2, cellBounds.Y, cellBounds.Width - 4, cellBounds.Height - 1);
                    TextRenderer.DrawText(graphics, text, cellStyle.Font, rect, selected ? cellStyle.SelectionForeColor : cellStyle.ForeColor,
                        TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
                }
            }
        }

        /// <summary>
        /// The picker that edits a cell; it hands the grid its date as text in the column's format.
        /// </summary>
        public class EditingControl : DateTimePicker, IDataGridViewEditingControl
        {
            internal string ValueFormat { get; set; }

            public DataGridView EditingControlDataGridView { get; set; }

            public object EditingControlFormattedValue
            {
                get
                {
                    return Value.ToString(ValueFormat, CultureInfo.CurrentCulture);
                }
                set
                {
                    if (value is string text && DateTime.TryParse(text, out var date)) Value = date;
                }
            }

            public int EditingControlRowIndex { get; set; }

            public bool EditingControlValueChanged { get; set; }

            public Cursor EditingPanelCursor => base.Cursor;

            public bool RepositionEditingControlOnValueChange => false;

            public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
            {
                Font = dataGridViewCellStyle.Font;
            }

            public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
            {
                switch (keyData & Keys.KeyCode)
                {
                    case Keys.Left:
                    case Keys.Up:
                    case Keys.Down:
                    case Keys.Right:
                    case Keys.Home:
                    case Keys.End:
                    case Keys.PageDown:
                    case Keys.PageUp:
                        return true;
                    default:
                        return !dataGridViewWantsInputKey;
                }
            }

            public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
            {
                return EditingControlFormattedValue;
            }

            public void PrepareEditingControlForEdit(bool selectAll)
            {
            }

            protected override void OnValueChanged(EventArgs eventargs)
            {
                EditingControlValueChanged = true;
                EditingControlDataGridView?.NotifyCurrentCellDirty(true);
                base.OnValueChanged(eventargs);
            }
        }
        #endregion

        public StiExcelDateTimeColumn() : base(new Cell())
        {
        }
    }
}
