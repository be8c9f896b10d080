/*
 * Shows each column picked in a wizard tree as a grid row with a read-only name and an editable
 * aggregate function, and keeps Totals as the list of picked functions in row order. Assigning
 * SelectedColumns runs Build, which adds rows for new columns with the no-function default, drops
 * rows for columns no longer in the tree, keeps earlier picks, and then rebuilds Totals. The grid
 * is bound to a one-table DataSet, so committed edits land in the DataTable rows that Build and
 * CreateTotals read. Picking a function in the combo commits the edit and rebuilds Totals at once.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Design.Wizards
{
    [ToolboxItem(false)]
    public class StiColumnsTotals : UserControl, IStiVisualThemeControl
    {
        #region Fields
        /// <summary>
        /// Backing rows for the grid, one per column, holding ColumnName and the chosen Function
        /// text; the table lives across repeated Build calls, which is what lets earlier picks
        /// survive a rebuild.
        /// </summary>
        private DataTable table;
        private DataSet dataSet = new DataSet();

        #endregion Fields


        #region Methods
        public void RefreshThemeColors()
        {
            this.dgTotals.BackgroundColor = StiUX.Background;
        }
        #endregion Methods

        #region Properties
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TreeView SelectedColumns
        {
            get
            {
                return this.selectedColumns;
            }
            set
            {
                this.selectedColumns = value;
                // A null tree is stored but not built, so the grid and Totals keep their previous
                // contents.
                if (value != null)
                {
                    this.Build();
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiDataSource DataSource { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiBusinessObject BusinessObject { get; set; }

        /// <summary>
        /// Null until the first Build; afterwards it holds one function string per grid row in row
        /// order, so index i matches row i.
        /// </summary>
        public List<string> Totals { get; private set; }
        #endregion Properties

        #region Constructor
        public StiColumnsTotals()
        {
            this.InitializeComponent();
            this.table = new DataTable("Totals");
            this.table.Columns.Add("ColumnName");
            this.table.Columns.Add("Function");
            this.dataSet.Tables.Add(this.table);
            // Binding through the DataSet and DataMember makes committed grid edits write straight
            // into the table rows.
            this.dgTotals.DataSource = this.dataSet;
            this.dgTotals.DataMember = "Totals";
            this.DoScaling();
            var column = new DataGridViewTextBoxColumn { Name = "ColumnName", HeaderText = StiLocalization.Get("PropertyMain", "Column"), DataPropertyName = "ColumnName", ReadOnly = true };
            var newColumn = new StiAggregateFunctionsDataGridViewComboBoxColumn { Width = StiScaleUI.XXI(120), DropDownWidth = StiScaleUI.XXI(120), Name = "Function", HeaderText = StiLocalization.Get("PropertyMain", "Function"), DataPropertyName = "Function", ReadOnly = false };
            this.dgTotals.Columns.Add(column);
            this.dgTotals.Columns.Add(newColumn);
            this.dgTotals.CellFormatting += this.DgTotals_CellFormatting;
            this.dgTotals.EditingControlShowing += this.DgTotals_EditingControlShowing;
            this.RefreshThemeColors();
        }
        #endregion Constructor

        private void DoScaling()
        {
            this.dgTotals.ColumnHeadersHeight = StiScaleUI.YYI(20);
            this.dgTotals.RowTemplate.Height = StiScaleUI.YYI(20);
        }

        private void Build()
        {
            var nodes = this.SelectedColumns.Nodes;

            // When the first root has children, the tree is read as grouped by source: the
            // children of the root named like DataSource or BusinessObject become the column list,
            // and if no root matches, the roots themselves stay the list.
            if (nodes.Count > 0 && nodes[0].Nodes.Count > 0)
            {
                foreach (TreeNode node in nodes)
                {
                    if ((this.DataSource != null && node.Text == this.DataSource.Name) || (this.BusinessObject != null && node.Text == this.BusinessObject.Name))
                    {
                        nodes = node.Nodes;
                        break;
                    }
                }
            }

            foreach (TreeNode column in nodes)
            {
                bool found = false;

                // A column that already has a row keeps it and its chosen function, so a rebuild
                // does not reset picks.
                foreach (DataRow row in this.table.Rows)
                {
                    string columnName = row["ColumnName"] as string;
                    
                    if (columnName == column.Text)
                    {
                        found = true;

                        break;
                    }
                }

                if (!found)
                {
                    DataRow newRow = this.table.NewRow();

                    newRow["ColumnName"] = column.Text;
                    // New rows start with the localized no-function text.
                    newRow["Function"] = StiLocalization.Get("Wizards", "NoFunction");
                    this.table.Rows.Add(newRow);
                }
            }

            // Removes rows whose name matches no node; index advances only for kept rows, because
            // removing a row shifts the next one into the current index. Example: rows A, B, C
            // with nodes A, C: A is kept (index becomes 1), B is removed, C moves to index 1 and
            // is kept.
            int index = 0;
            while (index < this.table.Rows.Count)
            {
                DataRow row = this.table.Rows[index];
                bool deleted = false;

                // The flag is set when a node with the row's name exists, and a set flag means the
                // row stays.
                foreach (TreeNode node in nodes)
                {
                    string columnName = row["ColumnName"] as string;

                    if (columnName == node.Text)
                    {
                        deleted = true;
                        break;
                    }
                }

                if (!deleted)
                {
                    this.table.Rows.Remove(row);
                }
                else
                {
                    index++;
                }
            }

            this.CreateTotals();
            this.AutoWidth();
        }

        private void CreateTotals()
        {
            this.Totals = new List<string>();

            foreach (DataRow row in this.table.Rows)
            {
                // Item 1 is the Function column; a DBNull value becomes null through the as cast.
                this.Totals.Add(row.ItemArray[1] as string);
            }	
        }

        private void AutoWidth()
        {
            // Only the name column is fitted to its contents.
            this.dgTotals.AutoResizeColumn(0);
        }

        #region Event handlers
        private void DgTotals_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex == 1)
            {
                DataGridViewCell cell = this.dgTotals[e.ColumnIndex, e.RowIndex];

                // Runs on every format pass for Function cells, keeping them editable.
                cell.ReadOnly = false;
            }
        }

        private void DgTotals_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            ComboBox combo = e.Control as ComboBox;

            if (combo != null)
            {
                // The grid can reuse one combo editing control across edits, so detaching before
                // attaching keeps a single subscription and stops CreateTotals from running more
                // than once per pick.
                combo.SelectedIndexChanged -= this.Combo_SelectedIndexChanged;
                combo.SelectedIndexChanged += this.Combo_SelectedIndexChanged;
            }
        }

        /// <summary>
        /// Refreshes Totals as soon as the user picks a function in the combo (the pick goes into the row first:
        /// Totals is read from the rows, and Finish on this page reads no more).
        /// </summary>
        private void Combo_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.dgTotals.CommitEdit(DataGridViewDataErrorContexts.Commit);
            this.CreateTotals();
        }
        #endregion Event handlers

        #region Dispose 
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.dataSet.Dispose();
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Dispose

        #region InitializeComponent
        private void InitializeComponent()
        {
            this.dgTotals = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dgTotals)).BeginInit();
            this.SuspendLayout();
            // 
            // dgTotals
            // 
            this.dgTotals.AllowUserToAddRows = false;
            this.dgTotals.AllowUserToDeleteRows = false;
            this.dgTotals.AllowUserToResizeColumns = false;
            this.dgTotals.AllowUserToResizeRows = false;
            this.dgTotals.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgTotals.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgTotals.ColumnHeadersHeight = 16;
            this.dgTotals.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgTotals.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgTotals.Location = new System.Drawing.Point(0, 0);
            this.dgTotals.Name = "dgTotals";
            this.dgTotals.RowHeadersVisible = false;
            this.dgTotals.Size = new System.Drawing.Size(344, 304);
            this.dgTotals.TabIndex = 0;
            // 
            // StiColumnsTotals
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dgTotals);
            this.Name = "StiColumnsTotals";
            this.Size = new System.Drawing.Size(344, 304);
            ((System.ComponentModel.ISupportInitialize)(this.dgTotals)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion InitializeComponent
        private System.Windows.Forms.TreeView selectedColumns;
        private System.ComponentModel.IContainer components;
        private DataGridView dgTotals;
    }
}
