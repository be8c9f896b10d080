/*
 * Shows a query's criteria list as an editable grid in virtual mode: the grid keeps no cell values
 * of its own, but reads each cell from the matching CriteriaItem in OnCellValueNeeded and writes
 * edits back in OnCellValuePushed. Edits pass through CanEditCell, which allows or blocks each
 * cell by column and by what the item supports. The drop-down columns are refilled by FillCombobox
 * each time an editor opens, built from the FROM clause's data sources, the order-by list or the
 * item's group-by names. FillList must be called after the list changes, to resize the row count
 * and add condition columns.
 */
using System;
using System.Collections;
using Stimulsoft.Base.Localization;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.SqlParser;
using Stimulsoft.SqlParser.AST.Common;
using Stimulsoft.SqlParser.Interfaces;
using Microsoft.SqlServer.Management.QueryDesigner;

namespace Stimulsoft.Database
{
    [ToolboxItem(false)]
    internal class CriteriaListControl : DataGridView
    {
        #region Canvas
        /// <summary>
        /// The criteria list this grid reads from and writes to; it is the owner passed to the
        /// constructor.
        /// </summary>
        public CriteriaList CriteriaList => fCriteriaList;

        /// <summary>
        /// Taken from the owning list's UnionSubQuery when the control is built.
        /// </summary>
        public DiagramPane DiagramPane => fDiagramPane;
        #endregion Canvas

        #region Fields
        /// <summary>
        /// Column indexes; they must match the order in which the constructor adds the columns.
        /// </summary>
        private const int col_Output = 0;
        private const int col_Expression = 1;
        private const int col_Alias = 2;
        private const int col_SortType = 3;
        private const int col_SortOrder = 4;
        private const int col_GroupBy = 5;
        /// <summary>
        /// Index 6 is the column named "Criteria", so Conditions[e.ColumnIndex - col_Or1] maps
        /// column 6 to Conditions[0], column 7 ("Or1") to Conditions[1], and so on.
        /// </summary>
        private const int col_Or1 = 6;

        private CriteriaList fCriteriaList;
        private DiagramPane fDiagramPane;
        /// <summary>
        /// The constructor argument makes the check box three-state, so it can also show the
        /// Indeterminate value used for items that cannot be output.
        /// </summary>
        private DataGridViewCheckBoxColumn fOutputColumn = new DataGridViewCheckBoxColumn(true);
        private DataGridViewComboBoxColumn fExpressionColumn = new DataGridViewComboBoxColumn();
        private DataGridViewTextBoxColumn fAliasColumn = new DataGridViewTextBoxColumn();
        private DataGridViewComboBoxColumn fSortTypeColumn = new DataGridViewComboBoxColumn();
        private DataGridViewComboBoxColumn fSortOrderColumn = new DataGridViewComboBoxColumn();
        private DataGridViewComboBoxColumn fGroupByColumn = new DataGridViewComboBoxColumn();
        private DataGridViewTextBoxColumn fCriteriaColumn = new DataGridViewTextBoxColumn();
        private DataGridViewTextBoxColumn fOr1Column = new DataGridViewTextBoxColumn();
        private DataGridViewTextBoxColumn fOr2Column = new DataGridViewTextBoxColumn();
        private DataGridViewTextBoxColumn fOr3Column = new DataGridViewTextBoxColumn();
        /// <summary>
        /// Set by Dispose so that FillList does nothing while the control is being torn down.
        /// </summary>
        private bool fIsDisposing;
        #endregion Fields

        #region Methods
        /// <summary>
        /// Throws InvalidCastException if AOwner is not a CriteriaList.
        /// </summary>
        public CriteriaListControl(ControlOwner AOwner)
        {
            SuspendLayout();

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
            // In virtual mode no cell values are stored; every value passes through
            // OnCellValueNeeded and OnCellValuePushed.
            VirtualMode = true;
            EditMode = DataGridViewEditMode.EditOnEnter;

            //Output 
            fOutputColumn.Name = "Output";
            fOutputColumn.HeaderText = StiLocalization.Get("QueryBuilder", "CriteriaOutput");
            fOutputColumn.Width = 50;
            fOutputColumn.FlatStyle = FlatStyle.Standard;
            fOutputColumn.ValueType = typeof(CheckState);
            fOutputColumn.TrueValue = CheckState.Checked;
            fOutputColumn.FalseValue = CheckState.Unchecked;
            fOutputColumn.IndeterminateValue = CheckState.Indeterminate;
            fOutputColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            //Expression 
            fExpressionColumn.Name = "Expression";
            fExpressionColumn.HeaderText = StiLocalization.Get("QueryBuilder", "CriteriaExpression");
            fExpressionColumn.Width = 100;
            // DisplayStyle Nothing makes the combo cells look like plain text until entered;
            // OnCellEnter and OnCellLeave switch the drop-down button on and off.
            fExpressionColumn.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            fExpressionColumn.ValueType = typeof(String);
            //Alias 
            fAliasColumn.Name = "Alias";
            fAliasColumn.HeaderText = StiLocalization.Get("QueryBuilder", "CriteriaAlias");
            fAliasColumn.Width = 70;
            fAliasColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            fAliasColumn.ValueType = typeof(String);
            //Sort Type 
            fSortTypeColumn.Name = "Sort Type";
            fSortTypeColumn.HeaderText = StiLocalization.Get("QueryBuilder", "CriteriaSortType");
            fSortTypeColumn.Width = 90;
            fSortTypeColumn.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            fSortTypeColumn.ValueType = typeof(String);
            //Sort Order
            fSortOrderColumn.Name = "Sort Order";
            fSortOrderColumn.HeaderText = StiLocalization.Get("QueryBuilder", "CriteriaSortOrder");
            fSortOrderColumn.Width = 90;
            fSortOrderColumn.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            fSortOrderColumn.ValueType = typeof(String);
            //Group By
            fGroupByColumn.Name = "Group By";
            fGroupByColumn.HeaderText = StiLocalization.Get("QueryBuilder", "CriteriaGroupBy");
            fGroupByColumn.Width = 90;
            fGroupByColumn.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            fGroupByColumn.ValueType = typeof(String);
            //Criteria
            fCriteriaColumn.Name = "Criteria";
            fCriteriaColumn.HeaderText = StiLocalization.Get("QueryBuilder", "CriteriaCriteria");
            fCriteriaColumn.Width = 90;
            fCriteriaColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            fCriteriaColumn.ValueType = typeof(String);
            //Or1
            fOr1Column.Name = "Or1";
            fOr1Column.HeaderText = StiLocalization.Get("QueryBuilder", "CriteriaOr");
            fOr1Column.Width = 90;
            fOr1Column.SortMode = DataGridViewColumnSortMode.NotSortable;
            fOr1Column.ValueType = typeof(String);
            //Or2
            fOr2Column.Name = "Or2";
            fOr2Column.HeaderText = fOr1Column.HeaderText;
            fOr2Column.Width = 90;
            fOr2Column.SortMode = DataGridViewColumnSortMode.NotSortable;
            fOr2Column.ValueType = typeof(String);
            //Or3
            fOr3Column.Name = "Or3";
            fOr3Column.HeaderText = fOr1Column.HeaderText;
            fOr3Column.Width = 90;
            fOr3Column.SortMode = DataGridViewColumnSortMode.NotSortable;
            fOr3Column.ValueType = typeof(String);

            // Add order fixes the column indexes used by the col_ constants.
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

            // Assigned before RowCount is set, since cell values are read through CriteriaList.
            fCriteriaList = (CriteriaList)AOwner;
            fDiagramPane = CriteriaList.UnionSubQuery.DiagramPane;
            RowCount = 1;

            ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            fIsDisposing = true;

            // Dropping all rows before base disposal keeps the grid from asking for values of
            // items that may be going away.
            RowCount = 0;

            base.Dispose(disposing);
        }

        /// <summary>
        /// Shows the item's own popup menu at the cursor instead of setting e.ContextMenuStrip;
        /// base is not called, and rows with no item get no menu.
        /// </summary>
        protected override void OnCellContextMenuStripNeeded(DataGridViewCellContextMenuStripNeededEventArgs e)
        {
            if (e.RowIndex >= 0 && e.RowIndex < CriteriaList.Items.Count)
            {
                ContextMenuStrip ctx = CriteriaList.Items[e.RowIndex].GetPopupMenu();
                ctx.Show(this, this.PointToClient(Cursor.Position));
            }
        }

        /// <summary>
        /// Leaving out the base call keeps the default error dialog from appearing, for example
        /// when a combo cell holds a value that is not in its list.
        /// </summary>
        protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e)
        {
            // inhibit the dialog box
        }

        /// <summary>
        /// DataGridView reuses one editing control across cells, so handlers are removed before
        /// being added again to avoid attaching duplicates.
        /// </summary>
        protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
        {
            if (e.Control is DataGridViewComboBoxEditingControl)
            {
                DataGridViewComboBoxEditingControl comboBox = (DataGridViewComboBoxEditingControl)e.Control;
                // DropDown lets the user type free text as well as pick from the list.
                comboBox.DropDownStyle = ComboBoxStyle.DropDown;

                FillCombobox(comboBox);

                // FindStringExact returns -1 when the cell's text is not among the items just
                // filled, which leaves nothing selected.
                comboBox.SelectedIndex = comboBox.FindStringExact((string)this[CurrentCell.ColumnIndex, CurrentCell.RowIndex].Value);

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
        /// Up or Down with a closed list goes to the grid and is marked handled, so the arrows move
        /// between rows instead of changing the combo's selection.
        /// </summary>
        private void comboBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                if (!((ComboBox)sender).DroppedDown)
                {
                    OnKeyDown(e);
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Marking the cell dirty on each keystroke makes typed text count as an edit, so it is
        /// committed and pushed to the item.
        /// </summary>
        private void comboBox_TextChanged(object sender, EventArgs e)
        {
            NotifyCurrentCellDirty(true);
        }

        private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Adds typed text to the column's items before validation ends, because a combo cell whose
        /// value is not in its list raises a data error.
        /// </summary>
        protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
        {
            if (Columns[e.ColumnIndex] is DataGridViewComboBoxColumn)
            {
                string s = e.FormattedValue as string;
                DataGridViewComboBoxColumn col = (DataGridViewComboBoxColumn)Columns[e.ColumnIndex];
                if (!col.Items.Contains(s))
                    col.Items.Add(s);
            }
        }

        protected override void OnCellValidated(DataGridViewCellEventArgs e)
        {
            Rows[e.RowIndex].ErrorText = null;
        }

        /// <summary>
        /// Rows with no matching item return early, without calling base.
        /// </summary>
        protected override void OnCellValueNeeded(DataGridViewCellValueEventArgs e)
        {
            CriteriaItem s = GetSelectItemForRow(e.RowIndex);
            if (s == null) return;
            switch (e.ColumnIndex)
            {
                case col_Output:
                    // Indeterminate marks items with no parsed expression or that cannot be
                    // selected; the value is never stored, only derived here.
                    if (s.astExpression == null || !s.IsCanSelect())
                        e.Value = CheckState.Indeterminate;
                    else if (s.Select) e.Value = CheckState.Checked;
                    else e.Value = CheckState.Unchecked;
                    break;
                case col_Expression:
                    // The value is added to the column's items first, so the combo cell accepts it
                    // even when it is not one of the standard choices.
                    UpdateComboBoxColumnItems(e.ColumnIndex, s.Expression);
                    e.Value = s.Expression;
                    break;
                case col_Alias:
                    e.Value = s.Alias;
                    break;
                case col_SortType:
                    UpdateComboBoxColumnItems(e.ColumnIndex, s.SortTypeName);
                    e.Value = s.SortTypeName;
                    break;
                case col_SortOrder:
                    UpdateComboBoxColumnItems(e.ColumnIndex, s.SortOrderName);
                    e.Value = s.SortOrderName;
                    break;
                case col_GroupBy:
                    UpdateComboBoxColumnItems(e.ColumnIndex, s.GroupByTypeName);
                    e.Value = s.GroupByTypeName;
                    break;
                default:
                    // Covers the Criteria column and every condition column after it, through the
                    // col_Or1 offset.
                    e.Value = s.Conditions[e.ColumnIndex - col_Or1];
                    break;
            }
            base.OnCellValueNeeded(e);
        }

        private void UpdateComboBoxColumnItems(int column, string value)
        {
            if (Columns[column] is DataGridViewComboBoxColumn)
            {
                DataGridViewComboBoxColumn col = (DataGridViewComboBoxColumn)Columns[column];
                if (!col.Items.Contains(value))
                    col.Items.Add(value);
            }
        }

        protected override void OnCellValuePushed(DataGridViewCellValueEventArgs e)
        {
            // Values pushed for rows past the end of the list are dropped.
            if (e.RowIndex < this.CriteriaList.Count)
            {
                CriteriaItem s = GetSelectItemForRow(e.RowIndex);
                switch (e.ColumnIndex)
                {
                    case col_Output:
                        // Only Checked counts as selected; an Indeterminate value sets Select to
                        // false.
                        s.Select = (CheckState)e.Value == CheckState.Checked;
                        break;
                    case col_Expression:
                        s.Expression = (string)e.Value;
                        break;
                    case col_Alias:
                        s.Alias = (string)e.Value;
                        break;
                    case col_SortType:
                        s.SortTypeName = (string)e.Value;
                        break;
                    case col_SortOrder:
                        s.SortOrderName = (string)e.Value;
                        break;
                    case col_GroupBy:
                        s.GroupByTypeName = (string)e.Value;
                        break;
                    default:
                        s.Conditions[e.ColumnIndex - col_Or1] = (string)e.Value;
                        break;
                }
            }
            base.OnCellValuePushed(e);
            // Repaints the row, since other cells such as the Output state may change once the
            // item is updated.
            InvalidateRow(e.RowIndex);
        }

        protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
        {
            // Decides by the current cell rather than by e's indexes.
            e.Cancel = !CanEditCell(CurrentCell.ColumnIndex, CurrentCell.RowIndex);
            base.OnCellBeginEdit(e);
        }

        private CriteriaItem GetSelectItemForRow(int ARow)
        {
            if (ARow < this.CriteriaList.Count)
                return this.CriteriaList[ARow];
            return null;
        }

        /// <summary>
        /// Rows with no item are never editable. Output is never edited in place; OnCellClick
        /// toggles it instead. Condition columns are editable only when the item's astExpression is
        /// a SQLExpressionItem.
        /// </summary>
        protected bool CanEditCell(int AColumn, int ARow)

        {
            CriteriaItem s = GetSelectItemForRow(ARow);
            if (s != null)
            {
                s = fCriteriaList.Items[ARow];
                switch (AColumn)
                {
                    case col_Output:
                        return false;
                    case col_Expression:
                        return true;
                    case col_Alias:
                        // Alias depends on the item; for example, it may be blocked when the item
                        // has no expression that can carry an alias.
                        return s.IsSupportsAlias();
                    case col_SortType:
                        return s.IsCanSort();
                    case col_SortOrder:
                        return s.IsCanSort();
                    case col_GroupBy:
                        return s.astExpression != null;
                    default:
                        return AColumn < col_Or1 || s.astExpression != null && s.astExpression is SQLExpressionItem;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the index of the new row.
        /// </summary>
        public int AddRow()
        {
            return Rows.Add();
        }

        /// <summary>
        /// Adds one more Criteria/Or column at the end and returns its index; the column gets no
        /// Name, and UpdateHeaders does not refresh its header.
        /// </summary>
        public int AddConditionColumn()
        {
            DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
            col.HeaderText = StiLocalization.Get("QueryBuilder", "CriteriaOr");
            col.Width = 90;
            col.SortMode = DataGridViewColumnSortMode.NotSortable;
            col.ValueType = typeof(string);
            return Columns.Add(col);
        }

        public void Clear()
        {
            Rows.Clear();
        }

        /// <summary>
        /// Builds the choices for the current cell's drop-down from scratch; it gives nothing for
        /// rows with no item or for columns that are not combo columns.
        /// </summary>
        public void FillCombobox(DataGridViewComboBoxEditingControl cb)
        {
            string name;
            ArrayList sources;
            DataSource ds;
            int iRow = this.CurrentCell.RowIndex;
            int iColumn = this.CurrentCell.ColumnIndex;
            cb.Items.Clear();

            if (iRow >= this.CriteriaList.Count) return;

            if (iColumn < 0 || iColumn >= this.Columns.Count)
                return;

            CriteriaItem s = GetSelectItemForRow(iRow);
            switch (iColumn)
            {
                case col_Expression:
                    // "*" always comes first, then each data source of the FROM clause.
                    cb.Items.Add("*");
                    sources = new ArrayList();
                    s.fList.UnionSubQuery.FromClause.GetDatasources(sources);
                    for (int i = 0; i < sources.Count; i++)
                    {
                        ds = (DataSource)sources[i];
                        name = ds.Alias;

                        // A data source with an empty alias is named by its database object's
                        // qualified name; sources that are not DataSourceObject are skipped.
                        if (name == "")
                        {
                            if (!(ds is DataSourceObject)) continue;
                            name = ((DataSourceObject)ds).DatabaseObject.QualifiedName;
                        }

                        // "name.*" is offered only when a syntax provider is set and supports
                        // selecting all fields of a table.
                        if (this.CriteriaList.QueryBuilder.SyntaxProvider != null && this.CriteriaList.QueryBuilder.SyntaxProvider.IsSupportAllTableFieldsSelection())
                            cb.Items.Add(name + ".*");
                       
                        // Adds one "name.field" entry per field; for example, alias o with fields
                        // Id and Total gives o.Id and o.Total, quoted when
                        // GetQuoteAllIdentifiersInternal asks for it.
                        for (int j = 0; j < ds.astFromSource.FieldList.Count; j++)
                            cb.Items.Add(name + "." + ds.astFromSource.FieldList[j].Name.SimpleSQLFullName(s.QueryBuilder.GetQuoteAllIdentifiersInternal()));
                    }
                    break;
                case col_SortType:
                    // The empty first entry lets the user clear the sort type.
                    cb.Items.Add("");
                    cb.Items.Add(StiLocalization.Get("FormBand", "Ascending"));
                    cb.Items.Add(StiLocalization.Get("FormBand", "Descending"));
                    break;
                case col_SortOrder:
                    // Offers numbers from 1 up to one less than fOrderByItems.Count; an unsorted
                    // item also gets fOrderByItems.Count + 1.
                    for (int i = 1; i < this.CriteriaList.fOrderByItems.Count; i++)
                        cb.Items.Add(i.ToString());
                    if (s.SortType == SortType.Unsorted)
                        cb.Items.Add((fCriteriaList.fOrderByItems.Count + 1).ToString());
                    break;
                case col_GroupBy:
                    List<string> items = new List<string>();
                    s.GetGroupByNames(items);
                    foreach (String ss in items)
                        cb.Items.Add(ss);
                    break;
            }
        }

        /// <summary>
        /// In virtual mode this is what decides how many rows are shown.
        /// </summary>
        public void SetRowCount(int ACount)
        {
            RowCount = ACount;
        }

        /// <summary>
        /// Keeps the query builder's tree in step with the item of the current row, or clears it
        /// when no cell is current.
        /// </summary>
        protected override void OnCurrentCellChanged(EventArgs e)
        {
            if (CurrentCell != null)
                CriteriaList.QueryBuilder.UpdateTreePosition(this.CriteriaList[CurrentCell.RowIndex]);
            else
                CriteriaList.QueryBuilder.UpdateTreePosition(null);
            base.OnCurrentCellChanged(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Output cells are never edited in place, so a click cycles Checked and Unchecked here;
        /// setting Value in virtual mode goes through OnCellValuePushed to the item's Select.
        /// Indeterminate cells ignore clicks.
        /// </summary>
        protected override void OnCellClick(DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == col_Output)
                if (e.RowIndex >= 0)
                {
                    switch ((CheckState)this[e.ColumnIndex, e.RowIndex].Value)
                    {
                        case CheckState.Unchecked:
                            this[e.ColumnIndex, e.RowIndex].Value = CheckState.Checked;
                            break;
                        case CheckState.Checked:
                            this[e.ColumnIndex, e.RowIndex].Value = CheckState.Unchecked;
                            break;
                        default:
                            break;
                    }
                    // Repaints the whole grid, not just the row, after the toggle.
                    Invalidate();
                }

            base.OnCellClick(e);
        }

        /// <summary>
        /// Shows the drop-down button only on the combo cell being entered; OnCellLeave hides it
        /// again.
        /// </summary>
        protected override void OnCellEnter(DataGridViewCellEventArgs e)
        {
            if (Columns[e.ColumnIndex] is DataGridViewComboBoxColumn)
            {
                DataGridViewComboBoxCell cb = (DataGridViewComboBoxCell)this[e.ColumnIndex, e.RowIndex];
                cb.DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton;
            }

            base.OnCellEnter(e);
        }

        protected override void OnCellLeave(DataGridViewCellEventArgs e)
        {
            if (Columns[e.ColumnIndex] is DataGridViewComboBoxColumn)
            {
                DataGridViewComboBoxCell cb = (DataGridViewComboBoxCell)this[e.ColumnIndex, e.RowIndex];
                cb.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            }

            base.OnCellLeave(e);
        }

        /// <summary>
        /// Matches the row count to the list and makes sure there are enough condition columns.
        /// count ends as the larger of 4 and one more than the highest ConditionCount, so there is
        /// always at least one empty condition column. For example, if the highest ConditionCount
        /// is 5, count is 6, 12 columns are needed, and a 10-column grid gets 2 more.
        /// </summary>
        internal void FillList()
        {
            if (fIsDisposing)
                return;

            SetRowCount(this.CriteriaList.Count);

            // add condition columns
            int inewLength;
            int count = 4;
            for (int i = 0; i < this.CriteriaList.Count; i++)
                if (this.CriteriaList[i].ConditionCount >= count) count = this.CriteriaList[i].ConditionCount + 1;
            inewLength = Columns.Count;
            // Columns are only ever added here, never removed, so the grid keeps any extra
            // condition columns from earlier lists.
            if (inewLength < count + 6)
                for (int i = inewLength; i < count + 6; i++)
                    AddConditionColumn();
        }

        /// <summary>
        /// Reapplies localized headers, for example after the language changes; only the ten
        /// built-in columns are covered.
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
        #endregion Methods
    }
}
