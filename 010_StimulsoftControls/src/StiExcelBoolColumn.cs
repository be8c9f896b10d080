using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// A column of a StiExcelGrid whose values are True or False, kept as text: a check box
    /// that a click or the space key switches. In a row whose TextEditColumnName cell is checked
    /// the value is typed as text (an expression).
    /// </summary>
    [ToolboxItem(false)]
    public class StiExcelBoolColumn : DataGridViewTextBoxColumn
    {
        #region Properties
        /// <summary>
        /// Gets or sets the column whose checked cell makes the row's value typed as text.
        /// </summary>
        [DefaultValue(null)]
        public string TextEditColumnName { get; set; }
        #endregion

        #region Methods
        public override object Clone()
        {
            var column = (StiExcelBoolColumn)base.Clone();
            column.TextEditColumnName = TextEditColumnName;
            return column;
        }
        #endregion

        #region Cell
        public class Cell : DataGridViewTextBoxCell
        {
            private bool IsTextEdit => !(OwningColumn is StiExcelBoolColumn column) ||
                StiExcelDateTimeColumn.IsTextEditRow(this, column.TextEditColumnName);

            private bool IsChecked => bool.TryParse(Value as string, out var value) && value;

            public override Type EditType => IsTextEdit ? base.EditType : null;

            private void Switch()
            {
                if (IsTextEdit || ReadOnly || DataGridView == null) return;

                Value = IsChecked ? bool.FalseString : bool.TrueString;
                DataGridView.InvalidateCell(this);
            }

            protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
            {
                base.OnMouseClick(e);
                if (e.Button == MouseButtons.Left) Switch();
            }

            protected override void OnKeyDown(KeyEventArgs e, int rowIndex)
            {
                base.OnKeyDown(e, rowIndex);
                if (e.KeyCode == Keys.Space)
                {
                    Switch();
                    e.Handled = true;
                }
            }

            protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
                DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
                DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
            {
                if (IsTextEdit)
                {
                    base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
                    return;
                }

                base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, "", errorText, cellStyle, advancedBorderStyle,
                    paintParts & ~DataGridViewPaintParts.ContentForeground);

                var size = CheckBoxRenderer.GetGlyphSize(graphics, CheckBoxState.UncheckedNormal);
                var location = new Point(cellBounds.X + (cellBounds.Width - size.Width) / 2, cellBounds.Y + (cellBounds.Height - size.Height) / 2);
                var isChecked = bool.TryParse(value as string, out var flag) && flag;
                CheckBoxRenderer.DrawCheckBox(graphics, location, isChecked ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal);
            }
        }
        #endregion

        public StiExcelBoolColumn()
        {
            CellTemplate = new Cell();
        }
    }
}
