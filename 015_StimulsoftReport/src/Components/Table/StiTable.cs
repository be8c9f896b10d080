using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Components.Table
{
    /// <summary>
    /// Describes the table component: a data band whose components are the cells of a grid; its first rows are its
    /// header, its last rows its footer, and the rows between them are printed for each row of its data.
    /// </summary>
    public class StiTable : StiDataBand, IStiTableComponent
    {
        #region Properties
        private int columnCount = 5;
        /// <summary>
        /// Gets or sets the number of the columns: a change adds columns at the right, or removes the last ones, and
        /// the columns share the width of the table.
        /// </summary>
        [StiSerializable]
        [DefaultValue(5)]
        public int ColumnCount
        {
            get
            {
                return columnCount;
            }
            set
            {
                if (value > 0 && value != columnCount && HasCellsOfCounts())
                {
                    var width = Width;
                    if (value > columnCount)
                    {
                        while (columnCount < value)
                            InsertColumn(columnCount, columnCount - 1);
                    }
                    else
                        DeleteColumns(value, columnCount - 1);

                    Width = width;
                    AutoSizeCells();
                }
                columnCount = value;
            }
        }

        private int rowCount = 5;
        /// <summary>
        /// Gets or sets the number of the rows: a change adds rows at the bottom, or removes the last ones, and the rows
        /// share the height of the table.
        /// </summary>
        [StiSerializable]
        [DefaultValue(5)]
        public int RowCount
        {
            get
            {
                return rowCount;
            }
            set
            {
                if (value > 0 && value != rowCount && HasCellsOfCounts())
                {
                    var height = Height;
                    if (value > rowCount)
                    {
                        while (rowCount < value)
                            InsertRow(rowCount, rowCount - 1);
                    }
                    else
                        DeleteRows(value, rowCount - 1);

                    Height = height;
                    AutoSizeCells();
                }
                rowCount = value;
            }
        }

        /// <summary>
        /// Gets or sets the number of the first rows that are the header of the table.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0)]
        public int HeaderRowsCount { get; set; }

        /// <summary>
        /// Gets or sets the number of the last rows that are the footer of the table.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0)]
        public int FooterRowsCount { get; set; }

        /// <summary>
        /// Gets or sets whether the table stands in its container as a band (docked, across its width);
        /// a table that is not dockable keeps its own place and size.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        public bool DockableTable { get; set; } = true;

        /// <summary>
        /// Gets or sets how the table fits its width: not at all, to the page or to its own width.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiTableAutoWidth.None)]
        public StiTableAutoWidth AutoWidth { get; set; } = StiTableAutoWidth.None;

        /// <summary>
        /// Gets or sets which columns change their width when the table fits its width.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiTableAutoWidthType.None)]
        public StiTableAutoWidthType AutoWidthType { get; set; } = StiTableAutoWidthType.None;

        /// <summary>Gets or sets on which pages the header rows print.</summary>
        [StiSerializable]
        [DefaultValue(StiPrintOnType.AllPages)]
        public StiPrintOnType HeaderPrintOn { get; set; } = StiPrintOnType.AllPages;

        /// <summary>Gets or sets whether the header rows can grow.</summary>
        [StiSerializable]
        [DefaultValue(true)]
        public bool HeaderCanGrow { get; set; } = true;

        /// <summary>Gets or sets whether the header rows can shrink.</summary>
        [StiSerializable]
        [DefaultValue(false)]
        public bool HeaderCanShrink { get; set; }

        /// <summary>Gets or sets whether the header rows can break.</summary>
        [StiSerializable]
        [DefaultValue(false)]
        public bool HeaderCanBreak { get; set; }

        /// <summary>Gets or sets whether the header rows print at the bottom of the page.</summary>
        [StiSerializable]
        [DefaultValue(false)]
        public bool HeaderPrintAtBottom { get; set; }

        /// <summary>Gets or sets whether the header rows print when the data source is empty.</summary>
        [StiSerializable]
        [DefaultValue(true)]
        public bool HeaderPrintIfEmpty { get; set; } = true;

        /// <summary>Gets or sets whether the header rows print on all pages.</summary>
        [StiSerializable]
        [DefaultValue(true)]
        public bool HeaderPrintOnAllPages { get; set; } = true;

        /// <summary>Gets or sets whether the header rows print on even and odd pages.</summary>
        [StiSerializable]
        [DefaultValue(false)]
        public bool HeaderPrintOnEvenOddPages { get; set; }

        /// <summary>Gets or sets on which pages the footer rows print.</summary>
        [StiSerializable]
        [DefaultValue(StiPrintOnType.AllPages)]
        public StiPrintOnType FooterPrintOn { get; set; } = StiPrintOnType.AllPages;

        /// <summary>Gets or sets whether the footer rows can grow.</summary>
        [StiSerializable]
        [DefaultValue(true)]
        public bool FooterCanGrow { get; set; } = true;

        /// <summary>Gets or sets whether the footer rows can shrink.</summary>
        [StiSerializable]
        [DefaultValue(false)]
        public bool FooterCanShrink { get; set; }

        /// <summary>Gets or sets whether the footer rows can break.</summary>
        [StiSerializable]
        [DefaultValue(false)]
        public bool FooterCanBreak { get; set; }

        /// <summary>Gets or sets whether the footer rows print at the bottom of the page.</summary>
        [StiSerializable]
        [DefaultValue(false)]
        public bool FooterPrintAtBottom { get; set; }

        /// <summary>Gets or sets whether the footer rows print when the data source is empty.</summary>
        [StiSerializable]
        [DefaultValue(true)]
        public bool FooterPrintIfEmpty { get; set; } = true;

        /// <summary>Gets or sets whether the footer rows print on all pages.</summary>
        [StiSerializable]
        [DefaultValue(false)]
        public bool FooterPrintOnAllPages { get; set; }

        /// <summary>Gets or sets whether the footer rows print on even and odd pages.</summary>
        [StiSerializable]
        [DefaultValue(false)]
        public bool FooterPrintOnEvenOddPages { get; set; }

        private StiTableStyleFX tableStyleFX;
        /// <summary>
        /// Gets or sets the built-in style of the table; set, it gives the table's cells its colors.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        [DefaultValue(null)]
        public StiTableStyleFX TableStyleFX
        {
            get
            {
                return tableStyleFX;
            }
            set
            {
                tableStyleFX = value;
                value?.ApplyColors(this);
            }
        }

        private StiTableStyle tableStyle = StiTableStyle.None;
        /// <summary>
        /// Gets or sets the built-in style of the table that its ribbon offers; set to a style, it colors the table's
        /// cells (when a report is not being loaded: the cells then keep the colors they were saved with).
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiTableStyle.None)]
        [Browsable(false)]
        public StiTableStyle TableStyle
        {
            get
            {
                return tableStyle;
            }
            set
            {
                tableStyle = value;
                if (value != StiTableStyle.None && Report?.IsSerializing != true)
                    GetTableStyleColors(value).SetStyleToComponent(this);
            }
        }

        public override StiComponentId ComponentId => StiComponentId.StiTable;

        public override string LocalizedName => StiLocalization.Get("Components", "StiTable");
        #endregion

        #region Methods
        /// <summary>
        /// Fills the table with text cells: ColumnCount columns and RowCount rows of even sizes.
        /// </summary>
        public void CreateCell()
        {
            Components.Clear();
            var width = Width / ColumnCount;
            var height = Height / RowCount;
            for (var row = 0; row < RowCount; row++)
            {
                for (var col = 0; col < ColumnCount; col++)
                {
                    Components.Add(new StiTableCell(new RectangleD(col * width, row * height, width, height))
                    {
                        Name = $"{Name}_Cell{row * ColumnCount + col + 1}",
                        ID = row * ColumnCount + col,
                        Column = col,
                        Border = new StiBorder(StiBorderSides.All, System.Drawing.Color.Black, 1, StiPenStyle.Solid)
                    });
                }
            }
        }

        /// <summary>
        /// Returns whether the components are the cells of the counts, as a change of a count takes them; a report
        /// being loaded reads its cells from the file.
        /// </summary>
        private bool HasCellsOfCounts()
        {
            return Report?.IsSerializing != true && Components.Count > 0 && Components.Count == columnCount * rowCount;
        }

        /// <summary>
        /// Returns the tops of the rows of cells, from the top.
        /// </summary>
        internal double[] GetRowTops()
        {
            return Components.Cast<StiComponent>().Where(c => c is IStiTableCell && !((IStiTableCell)c).Merged)
                .Select(c => c.Top).Distinct().OrderBy(t => t).ToArray();
        }

        public override StiComponent CreateNew()
        {
            return new StiTable();
        }

        /// <summary>
        /// Takes the colors of a built-in style from the cells: no back and black grid lines.
        /// </summary>
        public void ApplyStyleNone()
        {
            foreach (StiComponent comp in Components)
            {
                if (!(comp is IStiTableCell)) continue;

                if (comp is IStiBrush brush)
                    brush.Brush = new StiEmptyBrush();

                if (comp is IStiBorder border && border.Border != null)
                {
                    border.Border = (StiBorder)border.Border.Clone();
                    border.Border.Color = System.Drawing.Color.Black;
                }
            }
        }

        /// <summary>
        /// The colors of a built-in style: its row of the gallery (light, medium, dark, plain) over one of nine colors.
        /// </summary>
        private static Stimulsoft.Report.StiTableStyle GetTableStyleColors(StiTableStyle style)
        {
            var accents = new[]
            {
                System.Drawing.Color.FromArgb(64, 64, 64), System.Drawing.Color.FromArgb(68, 114, 196),
                System.Drawing.Color.FromArgb(237, 125, 49), System.Drawing.Color.FromArgb(165, 165, 165),
                System.Drawing.Color.FromArgb(255, 192, 0), System.Drawing.Color.FromArgb(91, 155, 213),
                System.Drawing.Color.FromArgb(112, 173, 71), System.Drawing.Color.FromArgb(38, 68, 120),
                System.Drawing.Color.FromArgb(158, 72, 14)
            };
            var number = style.ToString().Substring("Style".Length);
            var accent = accents[number[1] - '1'];
            var light = StiColorUtils.Light(accent, 160);
            var dark = StiColorUtils.Dark(accent, 60);

            switch (number[0])
            {
                case '1':
                    return new Stimulsoft.Report.StiTableStyle { HeaderColor = accent, DataColor = System.Drawing.Color.White, FooterColor = light, GridColor = light };

                case '3':
                    return new Stimulsoft.Report.StiTableStyle { HeaderColor = accent, DataColor = light, FooterColor = accent, GridColor = System.Drawing.Color.White };

                case '4':
                    return new Stimulsoft.Report.StiTableStyle { HeaderColor = dark, DataColor = accent, FooterColor = dark, GridColor = light };

                default:
                    return new Stimulsoft.Report.StiTableStyle { HeaderColor = accent, DataColor = System.Drawing.Color.White, FooterColor = System.Drawing.Color.White, GridColor = accent };
            }
        }

        /// <summary>
        /// Replaces the cell in its table by a cell of the kind, in its place, with its name, number, column, join,
        /// border and back.
        /// </summary>
        internal static void ChangeCellType(StiComponent cell, StiTablceCellType type)
        {
            if (((IStiTableCell)cell).CellType == type || cell.Parent == null) return;

            StiComponent newCell;
            switch (type)
            {
                case StiTablceCellType.Image:
                    newCell = new StiTableCellImage();
                    break;

                case StiTablceCellType.CheckBox:
                    newCell = new StiTableCellCheckBox();
                    break;

                case StiTablceCellType.RichText:
                    newCell = new StiTableCellRichText();
                    break;

                default:
                    newCell = new StiTableCell();
                    break;
            }

            var oldCell = (IStiTableCell)cell;
            var tableCell = (IStiTableCell)newCell;
            newCell.ClientRectangle = cell.ClientRectangle;
            newCell.Name = cell.Name;
            tableCell.ID = oldCell.ID;
            tableCell.Column = oldCell.Column;
            tableCell.Join = oldCell.Join;
            tableCell.Merged = oldCell.Merged;

            if (cell is IStiBorder border && newCell is IStiBorder newBorder && border.Border != null)
                newBorder.Border = (StiBorder)border.Border.Clone();

            if (cell is IStiBrush brush && newCell is IStiBrush newBrush && brush.Brush != null)
                newBrush.Brush = (StiBrush)brush.Brush.Clone();

            var parent = cell.Parent;
            var index = parent.Components.IndexOf(cell);
            parent.Components.RemoveAt(index);
            parent.Components.Insert(index, newCell);
        }

        /// <summary>
        /// Returns the cell of a join at the index. The table keeps no list of the cells a join covers: the joined
        /// cell stands for them.
        /// </summary>
        internal static StiComponent GetJoinComponent(StiComponent cell, int index)
        {
            return cell;
        }
        #endregion

        #region Methods.Edit
        /// <summary>
        /// Inserts a column of new cells to the left of the column: the new column takes its number and the table
        /// grows by the width of the column.
        /// </summary>
        public void InsertColumnToLeft(int column)
        {
            InsertColumn(column, column);
        }

        /// <summary>
        /// Inserts a column of new cells to the right of the column, as wide as it.
        /// </summary>
        public void InsertColumnToRight(int column)
        {
            InsertColumn(column + 1, column);
        }

        /// <summary>
        /// Inserts a row of new cells above the row: the new row takes its number and the table grows by the height
        /// of the row.
        /// </summary>
        public void InsertRowAbove(int row)
        {
            InsertRow(row, row);
        }

        /// <summary>
        /// Inserts a row of new cells at the row given (the row under the lowest selected one), as high as the row
        /// above it.
        /// </summary>
        public void InsertRowBelow(int row)
        {
            InsertRow(row, row - 1);
        }

        /// <summary>
        /// Removes the rows from the first to the last given: the rows under them move up and the table loses their
        /// height. Returns the removed cells.
        /// </summary>
        public StiComponentsCollection DeleteRows(int firstRow, int lastRow)
        {
            var cells = GetCells();
            var top = cells[firstRow][0].Top;
            var bottom = cells[lastRow][0].Bottom;
            var deleted = new StiComponentsCollection();
            for (var row = firstRow; row <= lastRow; row++)
                deleted.AddRange(cells[row].ToArray());

            foreach (StiComponent cell in deleted)
                Components.Remove(cell);
            foreach (StiComponent cell in Components)
            {
                if (cell.Top >= bottom)
                    cell.Top -= bottom - top;
            }

            rowCount -= lastRow - firstRow + 1;
            Height -= bottom - top;
            NumberCells();
            return deleted;
        }

        /// <summary>
        /// Removes the columns from the first to the last given: the columns to their right move left and the table
        /// loses their width. Returns the removed cells.
        /// </summary>
        public StiComponentsCollection DeleteColumns(int firstColumn, int lastColumn)
        {
            var cells = GetCells();
            var left = cells[0][firstColumn].Left;
            var right = cells[0][lastColumn].Right;
            var deleted = new StiComponentsCollection();
            foreach (var row in cells)
                deleted.AddRange(row.GetRange(firstColumn, lastColumn - firstColumn + 1).ToArray());

            foreach (StiComponent cell in deleted)
                Components.Remove(cell);
            foreach (StiComponent cell in Components)
            {
                if (cell.Left >= right)
                    cell.Left -= right - left;
            }

            columnCount -= lastColumn - firstColumn + 1;
            Width -= right - left;
            NumberCells();
            return deleted;
        }

        /// <summary>
        /// Gives all rows the same height: the height of the table shared among them.
        /// </summary>
        public void DistributeRows()
        {
            var height = Height / RowCount;
            var cells = GetCells();
            for (var row = 0; row < RowCount; row++)
            {
                foreach (var cell in cells[row])
                {
                    cell.Top = row * height;
                    cell.Height = height;
                }
            }
        }

        /// <summary>
        /// Gives all columns the same width: the width of the table shared among them.
        /// </summary>
        public void DistributeColumns()
        {
            var width = Width / ColumnCount;
            foreach (var row in GetCells())
            {
                for (var column = 0; column < ColumnCount; column++)
                {
                    row[column].Left = column * width;
                    row[column].Width = width;
                }
            }
        }

        /// <summary>
        /// Fits the cells to the size of the table (after the table took its place, a docked one the width of its
        /// container): the columns share the table's width and the rows its height, each keeping its share of
        /// the sizes the cells had (even shares where they had none).
        /// </summary>
        public void AutoSizeCells()
        {
            var cells = GetCells();
            if (cells.Count == 0 || ColumnCount == 0) return;

            var widths = cells[0].Select(c => c.Width).ToArray();
            var totalWidth = widths.Sum();
            var left = 0d;
            for (var column = 0; column < ColumnCount; column++)
            {
                var width = totalWidth > 0 ? Width * widths[column] / totalWidth : Width / ColumnCount;
                foreach (var row in cells)
                {
                    row[column].Left = left;
                    row[column].Width = width;
                }
                left += width;
            }

            var heights = cells.Select(r => r[0].Height).ToArray();
            var totalHeight = heights.Sum();
            var top = 0d;
            for (var row = 0; row < cells.Count; row++)
            {
                var height = totalHeight > 0 ? Height * heights[row] / totalHeight : Height / cells.Count;
                foreach (var cell in cells[row])
                {
                    cell.Top = top;
                    cell.Height = height;
                }
                top += height;
            }
        }

        /// <summary>
        /// Selects all cells of the table (and nothing else on its page).
        /// </summary>
        public void SelectAll()
        {
            Page?.ResetSelection();
            foreach (StiComponent cell in Components)
                cell.Select();
        }

        /// <summary>
        /// Returns the cells row by row: the components are kept in rows of ColumnCount cells.
        /// </summary>
        private List<List<StiComponent>> GetCells()
        {
            var comps = Components.ToList();
            var cells = new List<List<StiComponent>>();
            for (var index = 0; index + ColumnCount <= comps.Count; index += ColumnCount)
                cells.Add(comps.GetRange(index, ColumnCount));
            return cells;
        }

        private void InsertColumn(int column, int sampleColumn)
        {
            var cells = GetCells();
            var width = cells[0][sampleColumn].Width;
            var left = column < ColumnCount ? cells[0][column].Left : cells[0][ColumnCount - 1].Right;

            foreach (StiComponent cell in Components)
            {
                if (cell.Left >= left)
                    cell.Left += width;
            }
            for (var row = cells.Count - 1; row >= 0; row--)
            {
                var sample = cells[row][sampleColumn];
                Components.Insert(row * ColumnCount + column, NewCell(sample, new RectangleD(left, sample.Top, width, sample.Height)));
            }

            columnCount++;
            Width += width;
            NumberCells();
        }

        private void InsertRow(int row, int sampleRow)
        {
            var cells = GetCells();
            var height = cells[sampleRow][0].Height;
            var top = row < RowCount ? cells[row][0].Top : cells[RowCount - 1][0].Bottom;

            foreach (StiComponent cell in Components)
            {
                if (cell.Top >= top)
                    cell.Top += height;
            }
            for (var column = ColumnCount - 1; column >= 0; column--)
            {
                var sample = cells[sampleRow][column];
                Components.Insert(row * ColumnCount, NewCell(sample, new RectangleD(sample.Left, top, sample.Width, height)));
            }

            rowCount++;
            Height += height;
            NumberCells();
        }

        /// <summary>
        /// Returns a new cell of the kind of the sample, with its border, in the place given.
        /// </summary>
        private StiComponent NewCell(StiComponent sample, RectangleD rect)
        {
            var cell = sample.CreateNew();
            cell.ClientRectangle = rect;
            cell.Name = StiNameCreation.CreateName(Report, $"{Name}_Cell");
            if (cell is IStiBorder border && sample is IStiBorder sampleBorder)
                border.Border = (StiBorder)sampleBorder.Border.Clone();
            return cell;
        }

        /// <summary>
        /// Numbers the cells row by row and gives each its column, after rows or columns changed.
        /// </summary>
        private void NumberCells()
        {
            for (var index = 0; index < Components.Count; index++)
            {
                if (Components[index] is IStiTableCell cell)
                {
                    cell.ID = index;
                    cell.Column = index % ColumnCount;
                }
            }
        }
        #endregion

        #region Json
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);
            jObject.AddPropertyInt(nameof(ColumnCount), ColumnCount, 5);
            jObject.AddPropertyInt(nameof(RowCount), RowCount, 5);
            jObject.AddPropertyInt(nameof(HeaderRowsCount), HeaderRowsCount);
            jObject.AddPropertyInt(nameof(FooterRowsCount), FooterRowsCount);
            jObject.AddPropertyBool(nameof(DockableTable), DockableTable, true);
            jObject.AddPropertyEnum(nameof(TableStyle), TableStyle, StiTableStyle.None);
            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(ColumnCount): ColumnCount = property.DeserializeInt(); break;
                    case nameof(RowCount): RowCount = property.DeserializeInt(); break;
                    case nameof(HeaderRowsCount): HeaderRowsCount = property.DeserializeInt(); break;
                    case nameof(FooterRowsCount): FooterRowsCount = property.DeserializeInt(); break;
                    case nameof(DockableTable): DockableTable = property.DeserializeBool(); break;
                    case nameof(TableStyle): tableStyle = property.DeserializeEnum<StiTableStyle>(); break;
                }
            }
        }
        #endregion

        public StiTable() : this(RectangleD.Empty)
        {
        }

        public StiTable(RectangleD rect) : base(rect)
        {
            CreateCell();
        }
    }
}
