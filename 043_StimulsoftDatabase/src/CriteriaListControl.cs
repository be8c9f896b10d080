/*
 * Shows a query builder's criteria list as an editable virtual-mode grid, with one row per
 * CriteriaItem and a fixed column layout: output checkbox, expression, alias, sort type, sort
 * order, group by, then condition columns. The grid stores no cell values itself;
 * OnCellValueNeeded reads each cell from the matching CriteriaItem, and OnCellValuePushed writes
 * edits back to it. FillList must run whenever the list changes, to resync the row count and add
 * condition columns. Combo box columns get their choices in FillCombobox when editing starts.
 * Header cells are custom painted with hover and selection highlighting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;

namespace Stimulsoft.Database
{
    [ToolboxItem(false)]
    internal class CriteriaListControl : StiDataGridView
    {
        #region Fields
        /// <summary>
        /// The owning criteria list; row N of the grid maps to item N of this list.
        /// </summary>
        private CriteriaList fCriteriaList;
        private DiagramPane fDiagramPane;
        /// <summary>
        /// Column 0 uses a three-state checkbox, where Indeterminate marks items that cannot be
        /// output.
        /// </summary>
        private DataGridViewCheckBoxColumn fOutputColumn = new DataGridViewCheckBoxColumn(true);
        private DataGridViewComboBoxColumn fExpressionColumn = new DataGridViewComboBoxColumn();
        private DataGridViewTextBoxColumn fAliasColumn = new DataGridViewTextBoxColumn();
        private DataGridViewComboBoxColumn fSortTypeColumn = new DataGridViewComboBoxColumn();
        private DataGridViewComboBoxColumn fSortOrderColumn = new DataGridViewComboBoxColumn();
        private DataGridViewComboBoxColumn fGroupByColumn = new DataGridViewComboBoxColumn();
        /// <summary>
        /// Columns 6 and up map to CriteriaItem.Conditions by index minus 6; this column is
        /// Conditions[0] and the three Or columns are Conditions[1] to Conditions[3].
        /// </summary>
        private DataGridViewTextBoxColumn fCriteriaColumn = new DataGridViewTextBoxColumn();
        private DataGridViewTextBoxColumn fOr1Column = new DataGridViewTextBoxColumn();
        private DataGridViewTextBoxColumn fOr2Column = new DataGridViewTextBoxColumn();
        private DataGridViewTextBoxColumn fOr3Column = new DataGridViewTextBoxColumn();
        /// <summary>
        /// Set at the start of Dispose so that FillList does nothing while the grid is being torn
        /// down.
        /// </summary>
        private bool fIsDisposing;

        /// <summary>
        /// Row headers are hidden by the constructor, so this stays false unless RowHeadersVisible
        /// is turned on later.
        /// </summary>
        private bool IsRowHeader(DataGridViewCellPaintingEventArgs e)
        {
            return e.ColumnIndex == -1 && e.RowIndex != -1 && RowHeadersVisible;
        }

        /// <summary>
        /// Sends both row header cells and column header cells (RowIndex -1) to the custom header
        /// painter instead of the default drawing.
        /// </summary>
        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            base.OnCellPainting(e);
            if (IsRowHeader(e))
            {
                DrawHeaderCell(e);
            }
            else if (e.RowIndex == -1)
            {
                DrawHeaderCell(e);
            }
        }

        /// <summary>
        /// Copies the selection into a list so the painting code can run several LINQ queries over
        /// it, and returns an empty list when there is no selection collection.
        /// </summary>
        private List<DataGridViewCell> SelectedCellsList
        {
            get
            {
                if(SelectedCells == null) return new List<DataGridViewCell>();

                return SelectedCells.Cast<DataGridViewCell>().ToList();
            }
        }

        /// <summary>
        /// Marks the paint as handled, then draws the header background in one of three colors: the
        /// hover color while the cursor is over the cell, otherwise the selected color when any
        /// selected cell shares this header's row or column, otherwise the normal header color.
        /// </summary>
        private void DrawHeaderCell(DataGridViewCellPaintingEventArgs e)
        {
            Graphics g = e.Graphics;

            e.Handled = true;

            //BackColor Fix
            e.Paint(
                e.CellBounds,
                DataGridViewPaintParts.Background |
                DataGridViewPaintParts.ContentBackground |
                DataGridViewPaintParts.Focus |
                DataGridViewPaintParts.SelectionBackground
            );

            // The cursor position is converted to grid client coordinates so it can be compared
            // with the cell bounds.
            Point mouse = PointToClient(Cursor.Position);
            bool isMouseOver = e.CellBounds.Contains(mouse);

            Color backColor = StiUX.GridHeaderBackground;
            if (isMouseOver) backColor = StiUX.GridHeaderBackgroundActiveMouseOver;
            else
            {
                //Check, Selected Row or Column
                bool isSelected = SelectedCellsList.Any(c =>
                    c.RowIndex == e.RowIndex ||
                    c.ColumnIndex == e.ColumnIndex
                );

                if (isSelected) backColor = StiUX.GridHeaderBackgroundSelected;
            }

            // The fill covers the whole cell, so the border and text must be drawn after it or
            // they would be painted over.
            StiDrawing.FillRectangle(g, backColor, e.CellBounds);

            DrawBorder(e);
            DrawHeaderText(e);
        }


        /// <summary>
        /// Row headers show a 1-based row number (row index 0 shows "1"); column headers show their
        /// formatted header text. Blank text draws nothing.
        /// </summary>
        public void DrawHeaderText(DataGridViewCellPaintingEventArgs e)
        {
            Rectangle rect = e.CellBounds;

            string text = IsRowHeader(e) ? (e.RowIndex + 1).ToString() : e.FormattedValue?.ToString();
            if (string.IsNullOrWhiteSpace(text)) return;

            using (StringFormat sf = new StringFormat())
            {
                sf.LineAlignment = StringAlignment.Center;
                sf.Alignment = StringAlignment.Center;
                sf.Trimming = StringTrimming.EllipsisCharacter;
                sf.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.NoWrap;


                Point mouse = PointToClient(Cursor.Position);
                bool isMouseOver = e.CellBounds.Contains(mouse);
                // Text under the mouse uses the active foreground color so it stands out on the
                // hover background.
                var foreColor = isMouseOver ?  StiUX.GridForegroundActiveSelected : StiUX.GridForeground;

                StiDrawing.DrawString(e.Graphics, text, this.Font, foreColor, rect, sf);
            }
        }

        /// <summary>
        /// Draws a separator on the right edge of every header cell and a separator along the
        /// bottom edge. It also draws a thin accent strip, StiScaleUI.I2 wide, on the side facing
        /// the data when the selection touches that header.
        /// </summary>
        private void DrawBorder(DataGridViewCellPaintingEventArgs e)
        {
            Rectangle rectangle = e.CellBounds;

            StiDrawing.DrawLine(e.Graphics, StiUX.GridSeparator, rectangle.Right - 1, rectangle.Top, rectangle.Right - 1, rectangle.Bottom);
            if (IsRowHeader(e) && e.ColumnIndex == -1)
            {
                StiDrawing.DrawLine(e.Graphics, StiUX.GridSeparator, rectangle.Left, rectangle.Bottom - 1, rectangle.Right, rectangle.Bottom - 1);
                //Set InActivesSelected Cell (Active 00)
                bool isSelected = SelectedCellsList.All(c => c.ColumnIndex != 1) && SelectedCellsList.Any(c => c.RowIndex == e.RowIndex);
                if (isSelected)
                {
                    StiDrawing.FillRectangle(e.Graphics, StiUX.GridBackgroundSelected, rectangle.Right - StiScaleUI.I2, rectangle.Y, StiScaleUI.I2, rectangle.Height);
                }

            }
            else if (e.RowIndex == -1)
            {
                StiDrawing.DrawLine(e.Graphics, StiUX.GridSeparator, rectangle.Left, rectangle.Bottom - 1, rectangle.Right, rectangle.Bottom - 1);
                //Set InActivesSelected Cell (Active 00)
                bool isSelected = SelectedCellsList.All(c => c.RowIndex != 0) && SelectedCellsList.Any(c => c.ColumnIndex == e.ColumnIndex);
                if (isSelected)
                {
                    // The strip sits along the bottom edge of the column header.
                    StiDrawing.FillRectangle(e.Graphics, StiUX.GridBackgroundSelected, rectangle.X, rectangle.Bottom - StiScaleUI.I2, rectangle.Width, StiScaleUI.I2);
                }
            }
        }

        public CriteriaList CriteriaList
        {
            get
            {
                return fCriteriaList;
            }
        }

        public DiagramPane DiagramPane
        {
            get
            {
                return fDiagramPane;
            }
        }
        #endregion

        #region Handlers
        /// <summary>
        /// The owner must be a CriteriaList, because it is cast without a check. The diagram pane
        /// is taken from that list's union subquery. Layout is suspended while the ten fixed
        /// columns are built and styled.
        /// </summary>
        public CriteriaListControl(ControlOwner AOwner)
        {
            this.SuspendLayout();

            InitGridColors();
            ColumnHeadersHeight = StiScaleUI.I(22);
            RowHeadersWidth = StiScaleUI.I(30);
            RowTemplate.Height = StiScaleUI.I(22);

            Dock = DockStyle.Fill;
            BorderStyle = BorderStyle.Fixed3D;
            DoubleBuffered = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            RowHeadersVisible = false;
            ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
            SelectionMode = DataGridViewSelectionMode.CellSelect;
            // In virtual mode the grid asks for every cell value through OnCellValueNeeded and
            // reports edits through OnCellValuePushed.
            VirtualMode = true;
            // Editing starts as soon as a cell is entered, so combo cells open their editing
            // control straight away and FillCombobox runs.
            EditMode = DataGridViewEditMode.EditOnEnter;
            fOutputColumn.Name = "Output";
            fOutputColumn.HeaderText = StiLocalization.Get("QueryBuilder", "CriteriaOutput");
            fOutputColumn.Width = StiScaleUI.I(50);
            fOutputColumn.FlatStyle = FlatStyle.Standard;
            fOutputColumn.ValueType = typeof(CheckState);
            fOutputColumn.TrueValue = CheckState.Checked;
            fOutputColumn.FalseValue = CheckState.Unchecked;
            fOutputColumn.IndeterminateValue = CheckState.Indeterminate;
            fOutputColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            fExpressionColumn.Name = "Expression";
            fExpressionColumn.HeaderText = StiLocalization.Get("QueryBuilder", "CriteriaExpression");
            fExpressionColumn.Width = StiScaleUI.I(100);
            fExpressionColumn.DropDownWidth = StiScaleUI.I(200);
            // Combo columns show plain text until a cell is entered; OnCellEnter and OnCellLeave
            // switch the drop-down button on and off.
            fExpressionColumn.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            fExpressionColumn.ValueType = typeof(string);
            fAliasColumn.Name = "Alias";
            fAliasColumn.HeaderText = StiLocalization.Get("QueryBuilder", "CriteriaAlias");
            fAliasColumn.Width = StiScaleUI.I(70);
            fAliasColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            fAliasColumn.ValueType = typeof(string);
            fSortTypeColumn.Name = "Sort Type";
            fSortTypeColumn.HeaderText = StiLocalization.Get("QueryBuilder", "CriteriaSortType");
            fSortTypeColumn.Width = StiScaleUI.I(90);
            fSortTypeColumn.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            fSortTypeColumn.ValueType = typeof(string);
            fSortOrderColumn.Name = "Sort Order";
            fSortOrderColumn.HeaderText = StiLocalization.Get("QueryBuilder", "CriteriaSortOrder");
            fSortOrderColumn.Width = StiScaleUI.I(90);
            fSortOrderColumn.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            fSortOrderColumn.ValueType = typeof(string);
            fGroupByColumn.Name = "Group By";
            fGroupByColumn.HeaderText = StiLocalization.Get("QueryBuilder", "CriteriaGroupBy");
            fGroupByColumn.Width = StiScaleUI.I(90);
            fGroupByColumn.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            fGroupByColumn.ValueType = typeof(string);
            fCriteriaColumn.Name = "Criteria";
            fCriteriaColumn.HeaderText = StiLocalization.Get("QueryBuilder", "CriteriaCriteria");
            fCriteriaColumn.Width = StiScaleUI.I(90);
            fCriteriaColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            fCriteriaColumn.ValueType = typeof(string);
            fOr1Column.Name = "Or1";
            fOr1Column.HeaderText = StiLocalization.Get("QueryBuilder", "CriteriaOr");
            fOr1Column.Width = StiScaleUI.I(90);
            fOr1Column.SortMode = DataGridViewColumnSortMode.NotSortable;
            fOr1Column.ValueType = typeof(string);
            fOr2Column.Name = "Or2";
            // The Or columns all share the single localized "Or" header text.
            fOr2Column.HeaderText = fOr1Column.HeaderText;
            fOr2Column.Width = StiScaleUI.I(90);
            fOr2Column.SortMode = DataGridViewColumnSortMode.NotSortable;
            fOr2Column.ValueType = typeof(string);
            fOr3Column.Name = "Or3";
            fOr3Column.HeaderText = fOr1Column.HeaderText;
            fOr3Column.Width = StiScaleUI.I(90);
            fOr3Column.SortMode = DataGridViewColumnSortMode.NotSortable;
            fOr3Column.ValueType = typeof(string);
            Columns.Add(fOutputColumn);
            Columns.Add(fExpressionColumn);
            Columns.Add(fAliasColumn);
            Columns.Add(fSortTypeColumn);
            Columns.Add(fSortOrderColumn);
            Columns.Add(fGroupByColumn);
            Columns.Add(fCriteriaColumn);
            Columns.Add(fOr1Column);
            Columns.Add(fOr2Column);
            Columns.Add(fOr3Column);
            fCriteriaList = (CriteriaList)AOwner;
            fDiagramPane = this.CriteriaList.UnionSubQuery.DiagramPane;
            // Starts with one row; FillList later sets the real count from the criteria list.
            base.RowCount = 1;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Zeroing the row count before the base dispose stops the grid from asking for more cell
        /// values, and the flag makes any later FillList call return at once.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            this.fIsDisposing = true;
            this.RowCount = 0;

            base.Dispose(disposing);
        }

        /// <summary>
        /// Shows the clicked item's own popup menu at the mouse position. Clicks outside the list's
        /// rows show nothing, and the base handler is not called.
        /// </summary>
        protected override void OnCellContextMenuStripNeeded(DataGridViewCellContextMenuStripNeededEventArgs e)
        {
            if (e.RowIndex >= 0 && e.RowIndex < this.CriteriaList.Items.Count)
                this.CriteriaList.Items[e.RowIndex].GetPopupMenu().Show(this, this.PointToClient(Control.MousePosition));
        }
        #endregion

        #region Event handling

        // overriden to just get rid of error dialogs.
        protected override void OnDataError(bool displayErrorDialogIfNoHandler,
            DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// The combo editing control is reused between cells. That is why each handler is removed
        /// before it is added again, so it is attached only once. DropDown style lets the user type
        /// values that are not in the list.
        /// </summary>
        protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
        {
            if (e.Control is DataGridViewComboBoxEditingControl)
            {
                DataGridViewComboBoxEditingControl comboBox = (DataGridViewComboBoxEditingControl)e.Control;
                comboBox.DropDownStyle = ComboBoxStyle.DropDown;
                FillCombobox(comboBox);
                // FindStringExact returns -1 when the current value is not among the freshly
                // filled items, which leaves no item selected while the typed text stays in place.
                comboBox.SelectedIndex = comboBox.FindStringExact((string)this[this.CurrentCell.ColumnIndex, this.CurrentCell.RowIndex].Value);
                comboBox.TextChanged -= new EventHandler(comboBox_TextChanged);
                comboBox.SelectedIndexChanged -= new EventHandler(comboBox_SelectedIndexChanged);
                comboBox.KeyDown -= new KeyEventHandler(comboBox_KeyDown);
                comboBox.TextChanged += new EventHandler(comboBox_TextChanged);
                comboBox.SelectedIndexChanged += new EventHandler(comboBox_SelectedIndexChanged);
                comboBox.KeyDown += new KeyEventHandler(comboBox_KeyDown);
            }
            base.OnEditingControlShowing(e);
        }

        /// <summary>
        /// While the drop-down is closed, Up and Down go to the grid so the user moves between rows
        /// instead of changing the combo selection.
        /// </summary>
        private void comboBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
                if (!((ComboBox)sender).DroppedDown)
                {
                    this.OnKeyDown(e);
                    e.Handled = true;
                }
        }

        /// <summary>
        /// Typing marks the cell dirty so the typed text is committed and pushed to the item, even
        /// when it matches no list item.
        /// </summary>
        private void comboBox_TextChanged(object sender, EventArgs e)
        {
            this.NotifyCurrentCellDirty(true);
        }

        private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// DataGridView rejects a combo cell value that is not in the column's Items. Adding the
        /// typed text here lets a free-typed expression or name pass validation.
        /// </summary>
        protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
        {
            if (Columns[e.ColumnIndex] is DataGridViewComboBoxColumn)
            {
                string str = e.FormattedValue as string;
                DataGridViewComboBoxColumn cell = (DataGridViewComboBoxColumn)Columns[e.ColumnIndex];
                if (!cell.Items.Contains(str))
                    cell.Items.Add(str);
            }
        }

        protected override void OnCellValidated(DataGridViewCellEventArgs e)
        {
            Rows[e.RowIndex].ErrorText = null;
        }

        // returns values on request 
        protected override void OnCellValueNeeded(DataGridViewCellValueEventArgs e)
        {
            CriteriaItem selectItem = GetSelectItemForRow(e.RowIndex);
            if (selectItem == null)
            {
                base.OnCellValueNeeded(e);
                return;
            }
            switch (e.ColumnIndex)
            {
                case 0:
                    // Indeterminate covers both items without a parsed expression and items that
                    // report they cannot be selected; Checked and Unchecked follow the Select
                    // flag.
                    if (selectItem.astExpression == null || !selectItem.IsCanSelect())
                        e.Value = CheckState.Indeterminate;
                    else if (selectItem.Select)
                        e.Value = CheckState.Checked;
                    else
                        e.Value = CheckState.Unchecked;
                    break;
                case 1:
                    UpdateComboBoxColumnItems(e.ColumnIndex, selectItem.Expression);
                    e.Value = selectItem.Expression;
                    break;
                case 2:
                    e.Value = selectItem.Alias;
                    break;
                case 3:
                    UpdateComboBoxColumnItems(e.ColumnIndex, selectItem.SortTypeName);
                    e.Value = selectItem.SortTypeName;
                    break;
                case 4:
                    UpdateComboBoxColumnItems(e.ColumnIndex, selectItem.SortOrderName);
                    e.Value = selectItem.SortOrderName;
                    break;
                case 5:
                    UpdateComboBoxColumnItems(e.ColumnIndex, selectItem.GroupByTypeName);
                    e.Value = selectItem.GroupByTypeName;
                    break;
                default:
                    // For example, column 7 reads Conditions[1].
                    e.Value = selectItem.Conditions[e.ColumnIndex - 6];
                    break;
            }
            base.OnCellValueNeeded(e);
        }

        /// <summary>
        /// Adds a value to a combo column's shared item list if it is missing; it does nothing for
        /// other column types. The list only grows.
        /// </summary>
        private void UpdateComboBoxColumnItems(int column, string value)
        {
            if (Columns[column] is DataGridViewComboBoxColumn)
            {
                DataGridViewComboBoxColumn col = (DataGridViewComboBoxColumn)Columns[column];
                if (!col.Items.Contains(value))
                    col.Items.Add(value);
            }
        }

        // stores users input values
        protected override void OnCellValuePushed(DataGridViewCellValueEventArgs e)
        {
            // Edits on rows past the end of the list are not stored, but the row is still
            // repainted.
            if (e.RowIndex < CriteriaList.Count)
            {
                CriteriaItem selectItem = GetSelectItemForRow(e.RowIndex);
                switch (e.ColumnIndex)
                {
                    case 0:
                        // The checkbox value arrives as a CheckState; only Checked sets Select to
                        // true, so Indeterminate counts as not selected.
                        selectItem.Select = (CheckState)e.Value == CheckState.Checked;
                        break;
                    case 1:
                        selectItem.Expression = (string)e.Value;
                        break;
                    case 2:
                        selectItem.Alias = (string)e.Value;
                        break;
                    case 3:
                        selectItem.SortTypeName = (string)e.Value;
                        break;
                    case 4:
                        selectItem.SortOrderName = (string)e.Value;
                        break;
                    case 5:
                        selectItem.GroupByTypeName = (string)e.Value;
                        break;
                    default:
                        selectItem.Conditions[e.ColumnIndex - 6] = (string)e.Value;
                        break;
                }
            }
            base.OnCellValuePushed(e);
            // Repainting the row makes its other cells query their values and state again after
            // the item has changed.
            InvalidateRow(e.RowIndex);
        }

        protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
        {
            // Whether editing may start is decided for the current cell, using the item's
            // capabilities.
            e.Cancel = !CanEditCell(CurrentCell.ColumnIndex, CurrentCell.RowIndex);
            base.OnCellBeginEdit(e);
        }
        #endregion

        #region private functions
        /// <summary>
        /// Returns null for rows at or beyond the list count, which callers use to tell the spare
        /// rows apart from real items.
        /// </summary>
        private CriteriaItem GetSelectItemForRow(int ARow)
        {
            if (ARow < CriteriaList.Count)
                return CriteriaList[ARow];
            else
                return null;
        }

        /// <summary>
        /// Column 0 is never edited directly, because OnCellClick toggles it instead. Alias and
        /// sort cells depend on what the item supports, group by needs a parsed expression, and
        /// condition columns from 6 up need the parsed expression to be an SQLExpressionItem.
        /// </summary>
        protected bool CanEditCell(int AColumn, int ARow)
        {
            CriteriaItem selectItem = GetSelectItemForRow(ARow);
            if (selectItem != null)
            {
                selectItem = fCriteriaList.Items[ARow];
                switch (AColumn)
                {
                    case 0:
                        return false;
                    case 1:
                        return true;
                    case 2:
                        return selectItem.IsSupportsAlias();
                    case 3:
                        return selectItem.IsCanSort();
                    case 4:
                        return selectItem.IsCanSort();
                    case 5:
                        return selectItem.astExpression != null;
                    default:
                        return AColumn < 6 || (selectItem.astExpression != null && selectItem.astExpression is SQLExpressionItem);
                }
            }
            else
                return false;
        }

        public int AddRow()
        {
            return this.Rows.Add();
        }

        /// <summary>
        /// Adds one more condition column after the existing ones and returns its index; FillList
        /// calls it until the column count covers every item's conditions.
        /// </summary>
        public int AddConditionColumn()
        {
            DataGridViewTextBoxColumn fOutputColumn = new DataGridViewTextBoxColumn();
            fOutputColumn.HeaderText = StiLocalization.Get("QueryBuilder", "CriteriaOr");
            fOutputColumn.Width = 90;
            fOutputColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            fOutputColumn.ValueType = typeof(string);
            return Columns.Add(fOutputColumn);
        }

        public void Clear()
        {
            Rows.Clear();
        }

        /// <summary>
        /// Rebuilds the drop-down list for the current cell from scratch. Rows outside the criteria
        /// list and out-of-range columns get an empty list. Only columns 1, 3, 4 and 5 get entries.
        /// </summary>
        public void FillCombobox(DataGridViewComboBoxEditingControl cb)
        {
            string str;
            ArrayList dataSources;
            DataSource dataSource;
            int CurrentRow = CurrentCell.RowIndex;
            int CurrentCol = CurrentCell.ColumnIndex;

            cb.Items.Clear();
            if (CurrentRow >= CriteriaList.Count)
                return;
            if ((CurrentCol < 0) || (CurrentCol >= Columns.Count))
                return;

            CriteriaItem selectItem = GetSelectItemForRow(CurrentRow);
            if (CurrentCol == 1)
            {		// Expression
                // The expression list starts with "*", then lists the fields of every data source
                // in the FROM clause.
                cb.Items.Add("*");
                dataSources = new ArrayList();
                selectItem.fList.UnionSubQuery.FromClause.GetDatasources(dataSources);
                for (int i = 0; i < dataSources.Count; i++)
                {
                    dataSource = (DataSource)dataSources[i];
                    str = dataSource.Alias;
                    // A source with an empty alias is listed under its qualified database name;
                    // sources with no alias that are not database objects are skipped.
                    if ((str == "") && !(dataSource is DataSourceObject))
                        continue;
                    if (str == "")
                        str = ((DataSourceObject)dataSource).DatabaseObject.QualifiedName;

                    // For example, alias "o" with fields id and name gives "o.*" (when the syntax
                    // provider allows selecting all fields of a table), then "o.id" and "o.name",
                    // quoted according to the builder's quoting setting.
                    if (this.CriteriaList.QueryBuilder.SyntaxProvider != null && this.CriteriaList.QueryBuilder.SyntaxProvider.IsSupportAllTableFieldsSelection())
                        cb.Items.Add(str + ".*");

                    for (int j = 0; j < dataSource.astFromSource.FieldList.Count; j++)
                        cb.Items.Add(str + "." +
                            dataSource.astFromSource.FieldList[j].Name.SimpleSQLFullName(selectItem.QueryBuilder.GetQuoteAllIdentifiersInternal()));
                }
            }
            else if (CurrentCol == 3)
            {	//SortType
                // The empty first entry lets the user clear the sort type.
                cb.Items.Add("");
                cb.Items.Add(StiLocalization.Get("FormBand", "Ascending"));
                cb.Items.Add(StiLocalization.Get("FormBand", "Descending"));
            }
            else if (CurrentCol == 4)
            {	//SortOrder
                // Offers positions 1 to Count-1 of the existing ORDER BY items; an unsorted item
                // also gets Count+1. With three ORDER BY items, an unsorted row sees "1", "2" and
                // "4".
                for (int i = 1; i < CriteriaList.fOrderByItems.Count; i++)
                    cb.Items.Add(i.ToString());
                if (selectItem.SortType == ItemSortType.None)
                    cb.Items.Add((fCriteriaList.fOrderByItems.Count + 1).ToString());
            }
            else if (CurrentCol == 5)
            {	//GroupBy
                // Group-by choices come from the item itself.
                var groups = new List<string>();
                selectItem.GetGroupByNames(groups);
                foreach (var groupName in groups)
                {
                    cb.Items.Add(groupName);
                }
            }
        }

        public void SetRowCount(int ACount)
        {
            base.RowCount = ACount;
        }

        /// <summary>
        /// Keeps the query builder's tree selection in step with the grid by passing the current
        /// row's item, or null when no cell is current.
        /// </summary>
        protected override void OnCurrentCellChanged(EventArgs e)
        {
            if (CurrentCell != null)
                this.CriteriaList.QueryBuilder.UpdateTreePosition(this.CriteriaList[CurrentCell.RowIndex]);
            else
                this.CriteriaList.QueryBuilder.UpdateTreePosition(null);
            base.OnCurrentCellChanged(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Clicks on the output column toggle between Checked and Unchecked by setting the cell
        /// value. In virtual mode this goes through OnCellValuePushed into the item's Select flag.
        /// Indeterminate cells are left as they are.
        /// </summary>
        protected override void OnCellClick(DataGridViewCellEventArgs e)
        {
            if ((e.ColumnIndex == 0) && (e.RowIndex >= 0))
            {		// click on output column
                switch ((CheckState)this[e.ColumnIndex, e.RowIndex].Value)
                {
                    case CheckState.Checked:
                        this[e.ColumnIndex, e.RowIndex].Value = CheckState.Unchecked;
                        break;
                    case CheckState.Unchecked:
                        this[e.ColumnIndex, e.RowIndex].Value = CheckState.Checked;
                        break;
                    case CheckState.Indeterminate:
                        break;
                }
                this.Invalidate();
            }
            base.OnCellClick(e);
        }

        /// <summary>
        /// Shows the drop-down button only on the combo cell being entered; OnCellLeave returns it
        /// to plain text.
        /// </summary>
        protected override void OnCellEnter(DataGridViewCellEventArgs e)
        {
            if (Columns[e.ColumnIndex] is DataGridViewComboBoxColumn)
            {
                DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)this[e.ColumnIndex, e.RowIndex];
                cell.DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton;
            }
            base.OnCellEnter(e);
        }

        protected override void OnCellLeave(DataGridViewCellEventArgs e)
        {
            if (Columns[e.ColumnIndex] is DataGridViewComboBoxColumn)
            {
                DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)this[e.ColumnIndex, e.RowIndex];
                cell.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            }
            base.OnCellLeave(e);
        }
        #endregion

        #region internal functions
        /// <summary>
        /// Sets the row count to the list size and makes sure there is at least one spare condition
        /// column beyond the largest ConditionCount. For example, the count starts at 4; an item
        /// with 5 conditions raises it to 6, so 12 columns are needed and 2 are added to the
        /// initial 10.
        /// </summary>
        internal void FillList()
        {
            if (this.fIsDisposing) return;

            SetRowCount(CriteriaList.Count);
            int ConditionCount = 4;
            for (int i = 0; i < CriteriaList.Count; i++)
            {
                if (CriteriaList[i].ConditionCount >= ConditionCount)
                    ConditionCount = CriteriaList[i].ConditionCount + 1;
            }
            int ColumnCount = Columns.Count;
            if (ColumnCount < ConditionCount + 6)
            {
                for (int i = ColumnCount; i < ConditionCount + 6; i++)
                    AddConditionColumn();
            }
        }

        /// <summary>
        /// Reloads the localized header texts of the ten fixed columns.
        /// </summary>
        internal void UpdateHeaders()
        {
            fOutputColumn.HeaderText = StiLocalization.Get("QueryBuilder", "CriteriaOutput");
            fExpressionColumn.HeaderText = StiLocalization.Get("QueryBuilder", "CriteriaExpression");
            fAliasColumn.HeaderText = StiLocalization.Get("QueryBuilder", "CriteriaAlias");
            fSortTypeColumn.HeaderText = StiLocalization.Get("QueryBuilder", "CriteriaSortType");
            fSortOrderColumn.HeaderText = StiLocalization.Get("QueryBuilder", "CriteriaSortOrder");
            fGroupByColumn.HeaderText = StiLocalization.Get("QueryBuilder", "CriteriaGroupBy");
            fCriteriaColumn.HeaderText = StiLocalization.Get("QueryBuilder", "CriteriaCriteria");
            fOr1Column.HeaderText = StiLocalization.Get("QueryBuilder", "CriteriaOr");
            fOr2Column.HeaderText = fOr1Column.HeaderText;
            fOr3Column.HeaderText = fOr1Column.HeaderText;
        }
        #endregion
    }
}
