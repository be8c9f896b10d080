/*
 * Dialog that edits a grid control's column collection directly. A checkbox tree lists the
 * columns, and a property grid shows the selected one. Build refills the tree from
 * gridControl.Columns after every change and keeps the earlier selection when the same column
 * object is still present. Toolbar buttons add an empty column, remove the checked columns after a
 * confirmation, or add one column for each field of the grid's data source. Window placement and
 * the property grid width are loaded when the form is built and saved when it closes.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Report.Design.PropertyGrid;
using Stimulsoft.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using System.Drawing;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Drawing;
using System;
using Stimulsoft.Report.Design.Images;
using System.Collections.Generic;
namespace Stimulsoft.Report.Dialogs.Design
{
    public class StiGridColumnsForm : Stimulsoft.Controls.StiForm
    {
        #region Fields
        /// <summary>
        /// The grid being edited, whose Columns collection is changed in place rather than through
        /// a copy.
        /// </summary>
        StiGridControl gridControl = null;
        #endregion

        #region Controls
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TreeView tvColumns;
        private StiToolButton tbColumnDelete;
        private StiToolButton tbColumnNew;
        private System.Windows.Forms.ToolTip toolTip1;
        public StiToolBar tbTool;
        private StiReportPropertyGrid pgColumns;
        private StiToolButton tbAddAllColumns;
        #endregion

        #region Methods.Localization
        private void Localize()
        {
            this.Text = StiLocalization.Get("PropertyMain", "Columns");
            this.tbAddAllColumns.Text = StiLocalization.Get("Buttons", "AddAllColumns");

            #region Tooltips
            this.toolTip1.SetToolTip(this.tbColumnNew, StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "ColumnNew")));
            this.toolTip1.SetToolTip(this.tbColumnDelete, StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "Delete")));
            #endregion
        }
        #endregion

        private void DoScaling()
        {
            this.tbColumnNew.Image = StiImageResizer.GetImage(this.tbColumnNew.Image, true);
            this.tbColumnDelete.Image = StiReportDesignImages.Actions.Remove(StiImageSize.Small, true);

            var imageList = new ImageList();
            // The icon size follows UI scaling, and this single image is index 0, which every tree
            // node uses.
            imageList.ImageSize = StiScaleUI.I(new Size(16, 16));
            imageList.ColorDepth = ColorDepth.Depth32Bit;
            imageList.Images.Add(StiImageResizer.GetImage(StiDataImages.Get("DataColumn"), false));
            this.tvColumns.ImageList = imageList;
        }

        #region Methods.Constructor
        /// <summary>
        /// At design time the constructor returns before any grid is needed. Otherwise the tree is
        /// built before its first node is selected, which fills the property grid through
        /// AfterSelect.
        /// </summary>
        public StiGridColumnsForm(StiGridControl gridControl)
        {
            StiFormExt.InitializeNetCoreFont(this);
            this.DoubleBuffered = true;
            this.InitializeComponent();
            if (this.DesignMode)
            {
                return;
            }
            this.gridControl = gridControl;
            this.Build();
            this.Localize();
            this.pgColumns.ShowEventsTab = false;
            this.pgColumns.SetStandardPropertyTabs();

            if (this.tvColumns.Nodes.Count > 0)
            {
                this.tvColumns.SelectedNode = this.tvColumns.Nodes[0];
            }

            StiSettings.Load();
            StiFormSettings.Load(this, false);
            // A value of -1 means no saved width, so the designer width of 400 stays.
            int splPos = StiSettings.GetInt("StiGridColumnsForm", "Spl", -1);
            if (splPos != -1)
            {
                this.pgColumns.Width = splPos;
            }

            this.ShowIcon = false;
            this.DoScaling();
        }

        #endregion

        #region Methods
        private void Build()
        {
            // The selected column is kept by reference because clearing the nodes drops the
            // selection.
            StiGridColumn selectedColumn = null;
            if (this.tvColumns.SelectedNode != null)
            {
                selectedColumn = this.tvColumns.SelectedNode.Tag as StiGridColumn;
            }
            this.tvColumns.Nodes.Clear();

            foreach (StiGridColumn column in this.gridControl.Columns)
            {
                TreeNode node = new TreeNode(column.ToString(), 0, 0);
                node.Tag = column;
                this.tvColumns.Nodes.Add(node);
                if (column == selectedColumn)
                {
                    this.tvColumns.SelectedNode = node;
                }
            }
        }
        #endregion

        #region Handlers
        private void TreeViewColumns_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (this.tvColumns.SelectedNode != null)
            {
                this.pgColumns.SelectedObject = this.tvColumns.SelectedNode.Tag;
            }
        }

        private void ButtonColumnNew_Click(object sender, EventArgs e)
        {
            this.gridControl.Columns.Add(new StiGridColumn());
            this.Build();
            // The new column is appended last, so selecting the last node shows it in the property
            // grid.
            this.tvColumns.SelectedNode = tvColumns.Nodes[this.tvColumns.Nodes.Count - 1];
        }

        private void ButtonColumnDelete_Click(object sender, EventArgs e)
        {
            if (StiMessageBox.Show(StiLocalization.Get("Questions", "qnRemove"),
                StiLocalization.Get("FormDictionaryDesigner", "title"), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // Deletes the checked nodes, not the selected one, so nothing is removed when no
                // box is ticked.
                foreach (TreeNode node in this.tvColumns.Nodes)
                {
                    if (node.Checked)
                    {
                        StiGridColumn column = node.Tag as StiGridColumn;
                        this.gridControl.Columns.Remove(column);
                    }
                }
                this.Build();
            }
        }

        private void ButtonAddAllColumns_Click(object sender, EventArgs e)
        {
            if (this.gridControl.DataSource == null)
            {
                return;
            }

            foreach (StiDataColumn column in this.gridControl.DataSource.Columns)
            {
                // DataTextField joins the source name and the field name with a dot, for example
                // "Orders" and "Price" give "Orders.Price", and the header uses the field's alias.
                // Columns already in the grid are not skipped, so a second click adds them again.
                StiGridColumn gridColumn = new StiGridColumn()
                {
                    DataTextField = this.gridControl.DataSourceName + "." + column.Name,
                    HeaderText = column.Alias
                };
                this.gridControl.Columns.Add(gridColumn);
            }
            this.Build();
        }

        private void This_FormClosed(object sender, FormClosedEventArgs e)
        {
            StiFormSettings.Save(this);

            StiSettings.Load();
            // Stored under the same section and key that the constructor reads the splitter width
            // from.
            StiSettings.Set("StiGridColumnsForm", "Spl", this.pgColumns.Width);
            StiSettings.Save();
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so Escape closes the form even while a child control has focus.
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }
        #endregion

        #region Windows Form Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The tree's CheckBoxes setting is what ButtonColumnDelete_Click relies on to choose which
        /// columns to delete.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tvColumns = new System.Windows.Forms.TreeView();
            this.tbColumnDelete = new StiToolButton();
            this.tbColumnNew = new StiToolButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tbAddAllColumns = new StiToolButton();
            this.tbTool = new StiToolBar();
            this.pgColumns = new StiReportPropertyGrid();
            this.tbTool.SuspendLayout();
            this.SuspendLayout();
            // 
            // tvColumns
            // 
            this.tvColumns.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tvColumns.CheckBoxes = true;
            this.tvColumns.HideSelection = false;
            this.tvColumns.ImageIndex = 0;
            this.tvColumns.Location = new System.Drawing.Point(24, 85);
            this.tvColumns.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.tvColumns.Name = "tvColumns";
            this.tvColumns.SelectedImageIndex = 0;
            this.tvColumns.ShowLines = false;
            this.tvColumns.ShowPlusMinus = false;
            this.tvColumns.Size = new System.Drawing.Size(524, 794);
            this.tvColumns.TabIndex = 0;
            this.tvColumns.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeViewColumns_AfterSelect);
            // 
            // tbColumnDelete
            // 
            this.tbColumnDelete.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbColumnDelete.ImageIndex = 2;
            this.tbColumnDelete.Location = new System.Drawing.Point(73, 6);
            this.tbColumnDelete.Name = "tbColumnDelete";
            this.tbColumnDelete.Size = new System.Drawing.Size(67, 52);
            this.tbColumnDelete.TabIndex = 3;
            this.tbColumnDelete.Click += new System.EventHandler(this.ButtonColumnDelete_Click);
            // 
            // tbColumnNew
            // 
            this.tbColumnNew.AutoWidth = true;
            this.tbColumnNew.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbColumnNew.ImageIndex = 1;
            this.tbColumnNew.Location = new System.Drawing.Point(6, 6);
            this.tbColumnNew.Name = "tbColumnNew";
            this.tbColumnNew.Size = new System.Drawing.Size(67, 52);
            this.tbColumnNew.TabIndex = 2;
            this.tbColumnNew.Click += new System.EventHandler(this.ButtonColumnNew_Click);
            // 
            // tbAddAllColumns
            // 
            this.tbAddAllColumns.AutoWidth = true;
            this.tbAddAllColumns.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbAddAllColumns.Location = new System.Drawing.Point(140, 6);
            this.tbAddAllColumns.Name = "tbAddAllColumns";
            this.tbAddAllColumns.Size = new System.Drawing.Size(218, 52);
            this.tbAddAllColumns.TabIndex = 3;
            this.tbAddAllColumns.Text = "Add All Columns";
            this.tbAddAllColumns.Click += new System.EventHandler(this.ButtonAddAllColumns_Click);
            // 
            // tbTool
            // 
            this.tbTool.Controls.Add(this.tbAddAllColumns);
            this.tbTool.Controls.Add(this.tbColumnDelete);
            this.tbTool.Controls.Add(this.tbColumnNew);
            this.tbTool.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbTool.Location = new System.Drawing.Point(0, 0);
            this.tbTool.Name = "tbTool";
            this.tbTool.Size = new System.Drawing.Size(998, 64);
            this.tbTool.TabIndex = 52;
            this.tbTool.Text = "stiToolBar1";
            // 
            // pgColumns
            // 
            this.pgColumns.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pgColumns.Location = new System.Drawing.Point(574, 77);
            this.pgColumns.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.pgColumns.Name = "pgColumns";
            this.pgColumns.Size = new System.Drawing.Size(400, 803);
            this.pgColumns.TabIndex = 1;
            // 
            // StiGridColumnsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(998, 902);
            this.Controls.Add(this.tvColumns);
            this.Controls.Add(this.pgColumns);
            this.Controls.Add(this.tbTool);
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiGridColumnsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "StiGridColumnsForm";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.This_FormClosed);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.This_KeyDown);
            this.tbTool.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
