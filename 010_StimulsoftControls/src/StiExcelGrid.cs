using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// A grid edited like a sheet over a DataTable (DataSource): columns are added by kind (text,
    /// check box, bool, date and time, image); a right click on a row offers inserting a row above
    /// or below, moving it up or down and deleting it, and on an image cell loading or removing its
    /// picture. A row is empty while all its EmptyKeys columns are empty; the grid keeps one empty
    /// row at its end to type into.
    /// </summary>
    [ToolboxItem(false)]
    public class StiExcelGrid : StiDataGridView
    {
        #region Fields
        private readonly ContextMenuStrip rowMenu = new ContextMenuStrip();
        private int menuRowIndex = -1;
        private int menuColumnIndex = -1;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the table the grid edits.
        /// </summary>
        [Browsable(false)]
        public DataTable DataTable => DataSource as DataTable;

        /// <summary>
        /// Gets or sets the columns that tell an empty row: a row is empty while all of them are.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string[] EmptyKeys { get; set; } = new string[0];

        [DefaultValue("Images|*.bmp;*.gif;*.jpg;*.jpeg;*.png")]
        public string LocalizationOfFileImageFilter { get; set; } = "Images|*.bmp;*.gif;*.jpg;*.jpeg;*.png";

        [DefaultValue("Load Image")]
        public string LocalizationOfItemLoadImage { get; set; } = "Load Image";

        [DefaultValue("Remove")]
        public string LocalizationOfItemRemoveImage { get; set; } = "Remove";

        [DefaultValue("Insert Row Above")]
        public string LocalizationOfItemInsertRowAbove { get; set; } = "Insert Row Above";

        [DefaultValue("Insert Row Below")]
        public string LocalizationOfItemInsertRowBelow { get; set; } = "Insert Row Below";

        [DefaultValue("Move Up")]
        public string LocalizationOfItemMoveRowUp { get; set; } = "Move Up";

        [DefaultValue("Move Down")]
        public string LocalizationOfItemMoveRowDown { get; set; } = "Move Down";

        [DefaultValue("Delete")]
        public string LocalizationOfItemDeleteRow { get; set; } = "Delete";
        #endregion

        #region Methods.Columns
        private T AddColumn<T>(T column, string name, string headerText, int width, DataGridViewContentAlignment alignment) where T : DataGridViewColumn
        {
            column.Name = name;
            column.DataPropertyName = name;
            column.HeaderText = headerText;
            column.Width = width;
            column.SortMode = DataGridViewColumnSortMode.NotSortable;
            column.DefaultCellStyle.Alignment = alignment;
            Columns.Add(column);
            return column;
        }

        public DataGridViewTextBoxColumn AddTextBoxColumn(string name, string headerText, int width, DataGridViewContentAlignment alignment)
        {
            return AddColumn(new DataGridViewTextBoxColumn(), name, headerText, width, alignment);
        }

        public DataGridViewCheckBoxColumn AddCheckBoxColumn(string name, string headerText, int width, DataGridViewContentAlignment alignment)
        {
            return AddColumn(new DataGridViewCheckBoxColumn(), name, headerText, width, alignment);
        }

        public StiExcelBoolColumn AddBoolColumn(string name, string headerText, int width, DataGridViewContentAlignment alignment)
        {
            return AddColumn(new StiExcelBoolColumn(), name, headerText, width, alignment);
        }

        public StiExcelDateTimeColumn AddDateTimeColumn(string name, string headerText, int width, DataGridViewContentAlignment alignment)
        {
            return AddColumn(new StiExcelDateTimeColumn(), name, headerText, width, alignment);
        }

        public StiExcelImageColumn AddImageColumn(string name, string headerText, int width, DataGridViewContentAlignment alignment)
        {
            var column = AddColumn(new StiExcelImageColumn(), name, headerText, width, alignment);
            column.ImageLayout = DataGridViewImageCellLayout.Zoom;
            return column;
        }

        /// <summary>
        /// The alignment of values of the type: numbers to the right, booleans in the middle, the
        /// rest to the left.
        /// </summary>
        public DataGridViewContentAlignment GetAlignment(Type type)
        {
            if (type == typeof(bool))
                return DataGridViewContentAlignment.MiddleCenter;

            var code = Type.GetTypeCode(type);
            return code >= TypeCode.SByte && code <= TypeCode.Decimal ? DataGridViewContentAlignment.MiddleRight : DataGridViewContentAlignment.MiddleLeft;
        }

        /// <summary>
        /// The width of a header with the text, in the font of the headers.
        /// </summary>
        public int MeasureHeader(string text)
        {
            var font = ColumnHeadersDefaultCellStyle.Font ?? Font;
            return TextRenderer.MeasureText(text ?? "", font).Width + 8;
        }

        public new void InitGridColors()
        {
            base.InitGridColors();
        }
        #endregion

        #region Methods.Rows
        private bool IsEmptyRow(DataRow row)
        {
            foreach (var key in EmptyKeys)
            {
                if (!row.Table.Columns.Contains(key)) continue;
                var value = row[key];
                if (value != null && value != DBNull.Value && !(value is string text && text.Length == 0))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Adds empty rows to the table until it has the count of rows.
        /// </summary>
        public void AddNewEmptyRowsUpTo(int count)
        {
            var table = DataTable;
            if (table == null) return;

            while (table.Rows.Count < count)
                table.Rows.Add(table.NewRow());
        }

        private void KeepEmptyRowAtEnd()
        {
            var table = DataTable;
            if (table == null || EmptyKeys.Length == 0) return;

            if (table.Rows.Count == 0 || !IsEmptyRow(table.Rows[table.Rows.Count - 1]))
                table.Rows.Add(table.NewRow());
        }

        private void InsertRow(int index)
        {
            var table = DataTable;
            if (table == null) return;

            table.Rows.InsertAt(table.NewRow(), Math.Max(0, Math.Min(index, table.Rows.Count)));
        }

        private void MoveRow(int index, int offset)
        {
            var table = DataTable;
            var target = index + offset;
            if (table == null || index < 0 || index >= table.Rows.Count || target < 0 || target >= table.Rows.Count) return;

            var values = table.Rows[index].ItemArray;
            table.Rows.RemoveAt(index);
            var row = table.NewRow();
            row.ItemArray = values;
            table.Rows.InsertAt(row, target);
            CurrentCell = Rows[target].Cells[Math.Max(0, menuColumnIndex)];
        }

        private void DeleteRow(int index)
        {
            var table = DataTable;
            if (table == null || index < 0 || index >= table.Rows.Count) return;

            table.Rows.RemoveAt(index);
            KeepEmptyRowAtEnd();
        }

        private void LoadImage(int rowIndex, int columnIndex)
        {
            using (var dialog = new OpenFileDialog { Filter = LocalizationOfFileImageFilter })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK) return;

                // The picture is read into memory, so the file is not held open.
                Image image;
                using (var stream = new MemoryStream(File.ReadAllBytes(dialog.FileName)))
                using (var fileImage = Image.FromStream(stream))
                    image = new Bitmap(fileImage);

                Rows[rowIndex].Cells[columnIndex].Value = image;
                KeepEmptyRowAtEnd();
            }
        }
        #endregion

        #region Methods.Override
        protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
        {
            base.OnCellValueChanged(e);
            if (e.RowIndex < 0) return;

            // The row is added after the grid has finished committing the value.
            if (IsHandleCreated) BeginInvoke((MethodInvoker)KeepEmptyRowAtEnd);
            else KeepEmptyRowAtEnd();
        }

        protected override void OnCellMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseClick(e);
            if (e.Button != MouseButtons.Right || e.RowIndex < 0 || DataTable == null) return;

            menuRowIndex = e.RowIndex;
            menuColumnIndex = e.ColumnIndex;
            if (e.ColumnIndex >= 0)
                CurrentCell = Rows[e.RowIndex].Cells[e.ColumnIndex];

            rowMenu.Items.Clear();
            if (e.ColumnIndex >= 0 && Columns[e.ColumnIndex] is DataGridViewImageColumn)
            {
                rowMenu.Items.Add(LocalizationOfItemLoadImage, null, (s, a) => LoadImage(menuRowIndex, menuColumnIndex));
                rowMenu.Items.Add(LocalizationOfItemRemoveImage, null, (s, a) => Rows[menuRowIndex].Cells[menuColumnIndex].Value = DBNull.Value);
                rowMenu.Items.Add(new ToolStripSeparator());
            }
            rowMenu.Items.Add(LocalizationOfItemInsertRowAbove, null, (s, a) => InsertRow(menuRowIndex));
            rowMenu.Items.Add(LocalizationOfItemInsertRowBelow, null, (s, a) => InsertRow(menuRowIndex + 1));
            rowMenu.Items.Add(new ToolStripSeparator());
            rowMenu.Items.Add(LocalizationOfItemMoveRowUp, null, (s, a) => MoveRow(menuRowIndex, -1)).Enabled = menuRowIndex > 0;
            rowMenu.Items.Add(LocalizationOfItemMoveRowDown, null, (s, a) => MoveRow(menuRowIndex, 1)).Enabled = menuRowIndex < DataTable.Rows.Count - 1;
            rowMenu.Items.Add(new ToolStripSeparator());
            rowMenu.Items.Add(LocalizationOfItemDeleteRow, null, (s, a) => DeleteRow(menuRowIndex));

            var bounds = GetCellDisplayRectangle(Math.Max(0, e.ColumnIndex), e.RowIndex, false);
            rowMenu.Show(this, new Point(bounds.X + e.X, bounds.Y + e.Y));
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Delete clears the selected cells, as a sheet does; whole rows go through the menu.
            if (e.KeyCode == Keys.Delete && !IsCurrentCellInEditMode && DataTable != null)
            {
                foreach (DataGridViewCell cell in SelectedCells.Cast<DataGridViewCell>().Where(c => !c.ReadOnly && c.RowIndex >= 0).ToList())
                    cell.Value = cell is DataGridViewCheckBoxCell ? false : DBNull.Value;
                e.Handled = true;
                return;
            }
            base.OnKeyDown(e);
        }

        protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e)
        {
            // A value the cell cannot take is dropped rather than shown in a message box.
            e.ThrowException = false;
            base.OnDataError(false, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) rowMenu.Dispose();
            base.Dispose(disposing);
        }
        #endregion

        public StiExcelGrid()
        {
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            RowHeadersVisible = false;
            EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
        }
    }
}
