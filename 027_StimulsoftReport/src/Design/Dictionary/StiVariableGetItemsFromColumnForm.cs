/*
 * Lets the user pick two data columns from a report dictionary, one for keys and one for labels,
 * each in a drop-down tree box. When a box fills its tree, Column_TreeNodesFill puts a "[No]"
 * entry first and adds the data tree from the shared StiDataBuilder. It then reselects the node
 * that matches the box's current dotted text. Column_ValueChanged turns the new selection into a
 * column path, or into the "[No]" text. The caller reads both public boxes' Text after the dialog
 * returns OK.
 */
namespace Stimulsoft.Report.Design.Dictionary
{
    #region Using
    using Stimulsoft.Base.Localization;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Dictionary;
    using Stimulsoft.Controls;
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.ComponentModel;

    #endregion

    public class StiVariableGetItemsFromColumnForm : StiForm
    {
        #region Fields
        /// <summary>
        /// This text means no column and is rebuilt from localization on each access, so
        /// comparisons with box text need the same localization.
        /// </summary>
        private string NoColumn
        {
            get
            {
                return "[" + Loc.Get("Report", "No") + "]";
            }
        }
        private StiReport report;

        /// <summary>
        /// Descends one path segment per level, expands each matched child, and returns the deepest
        /// match. For "Orders.Date", if Orders matches but Date does not, the Orders node is
        /// returned.
        /// </summary>
        private TreeNode SelectNode(TreeNode node, string[] strs, int index)
        {
            if (index >= strs.Length)
                return node;

            TreeNode newNode = null;
            foreach (TreeNode subNode in node.Nodes)
            {
                // The child's text is compared after the report's name correction, not as it is
                // displayed.
                if (StiNameValidator.CorrectName(subNode.Text, report, false) == strs[index])
                {
                    newNode = subNode;
                    break;
                }
            }
            if (newNode == null)
                return node;

            if (!newNode.IsExpanded)
                newNode.Expand();

            return SelectNode(newNode, strs, ++index);
        }
        #endregion

        #region Methods
        private void Localize()
        {
            this.Text = Loc.Get("Wizards", "SelectColumns");
            this.labelKeys.Text = Loc.GetMain("Keys");
            this.labelLabels.Text = Loc.GetMain("Labels");
            this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
        }

        /// <summary>
        /// The builder loads children only for TreeNodeEx nodes that carry a Tag.
        /// </summary>
        private void TreeNode_Expand(object sender, TreeViewCancelEventArgs e)
        {
            TreeNodeEx node = e.Node as TreeNodeEx;
            if (node != null && e.Node.Tag != null)
            {
                this.dataBuilder.ExpandedNode(node, true);
            }
        }

        private void Column_TreeNodesFill(object sender, StiTreeNodesFillEventArgs e)
        {
            // Added first, so it is node 0 and can be selected when the box holds no column.
            TreeNode no = new TreeNode(this.NoColumn);
            no.ImageKey = no.SelectedImageKey = "Close";
            e.TreeView.ImageList = StiDataImages.Images;
            e.Nodes.Add(no);
            e.TreeView.BeforeExpand += new TreeViewCancelEventHandler(TreeNode_Expand);

            TreeNodeEx root = new TreeNodeEx();
            this.dataBuilder.BuildDataSource(null, ref root, true, false);
            this.dataBuilder.Build(e.Nodes, this.report.Dictionary, true, true, false);

            // Selection is restored only when the data source root got child nodes.
            if (root != null && root.Nodes.Count > 0)
            {
                e.Nodes.Add(root);

                StiTreeViewBox columnbox = sender as StiTreeViewBox;
                if (columnbox.Text == this.NoColumn)
                {
                    e.TreeView.SelectedNode = e.Nodes[0];

                    return;
                }

                // The dotted path is matched starting from the second top-level node.
                string[] strs = columnbox.Text.Split('.');
                e.TreeView.SelectedNode = SelectNode(e.Nodes[1], strs, 0);
            }
        }

        /// <summary>
        /// A selected node not tagged with StiDataColumn, or no selection at all, resets the text
        /// to "[No]". Text that is already "[No]" is left unchanged.
        /// </summary>
        private void Column_ValueChanged(object sender, StiValueChangedEventArgs e)
        {
            if (e.Text != this.NoColumn)
            {
                TreeNode node = e.TreeView.SelectedNode;
                if (node != null)
                {
                    if (!(node.Tag is StiDataColumn))
                        e.Text = this.NoColumn;
                    else
                        e.Text = StiDataBuilder.GetColumnPathFromNode(node);
                }
                else
                    e.Text = this.NoColumn;
            }
        }

        private void This_OkClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so Escape reaches this handler even when a child control has
            // focus.
            if (e.KeyCode == Keys.Escape)
                this.Close();
        }
        #endregion

        public StiVariableGetItemsFromColumnForm(StiReport report)
        {
            this.InitializeNetCoreFont();
            this.DoubleBuffered = true;

            this.InitializeComponent();
            this.report = report;

            this.Localize();

            this.ShowIcon = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        #region Components
        private void InitializeComponent()
        {
            this.glButtons = new Stimulsoft.Controls.StiButtonPanel();
            this.buttonOk = new Stimulsoft.Controls.StiButton();
            this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
            this.buttonCancel = new Stimulsoft.Controls.StiButton();
            this.labelLabels = new Stimulsoft.Controls.StiLabel();
            this.columnKeys = new Stimulsoft.Controls.StiTreeViewBox();
            this.labelKeys = new Stimulsoft.Controls.StiLabel();
            this.columnLabels = new Stimulsoft.Controls.StiTreeViewBox();
            this.glButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // glButtons
            // 
            this.glButtons.Controls.Add(this.buttonOk);
            this.glButtons.Controls.Add(this.separatorButtons);
            this.glButtons.Controls.Add(this.buttonCancel);
            this.glButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.glButtons.Location = new System.Drawing.Point(0, 85);
            this.glButtons.Name = "glButtons";
            this.glButtons.Size = new System.Drawing.Size(341, 50);
            this.glButtons.TabIndex = 2;
            // 
            // buttonOk
            // 
            this.buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonOk.Location = new System.Drawing.Point(171, 12);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 26);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.This_OkClick);
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(246, 12);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(8, 26);
            this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonCancel.Location = new System.Drawing.Point(254, 12);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 26);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // labelLabels
            // 
            this.labelLabels.Location = new System.Drawing.Point(12, 46);
            this.labelLabels.Name = "labelLabels";
            this.labelLabels.Size = new System.Drawing.Size(119, 21);
            this.labelLabels.TabIndex = 4;
            this.labelLabels.Text = "Labels";
            this.labelLabels.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelLabels.UseCompatibleTextRendering = true;
            // 
            // columnKeys
            // 
            this.columnKeys.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.columnKeys.DropDownWidth = 400;
            this.columnKeys.Location = new System.Drawing.Point(138, 12);
            this.columnKeys.MaxDropDownHeight = 300;
            this.columnKeys.Name = "columnKeys";
            this.columnKeys.Size = new System.Drawing.Size(191, 24);
            this.columnKeys.TabIndex = 0;
            this.columnKeys.ValueChanged += new StiTreeViewBox.ValueChangedEventHandler(this.Column_ValueChanged);
            this.columnKeys.TreeNodesFill += new StiTreeViewBox.TreeNodesFillEventHandler(this.Column_TreeNodesFill);
            // 
            // labelKeys
            // 
            this.labelKeys.Location = new System.Drawing.Point(12, 16);
            this.labelKeys.Name = "labelKeys";
            this.labelKeys.Size = new System.Drawing.Size(118, 17);
            this.labelKeys.TabIndex = 3;
            this.labelKeys.Text = "Keys";
            this.labelKeys.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelKeys.UseCompatibleTextRendering = true;
            // 
            // columnLabels
            // 
            this.columnLabels.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.columnLabels.DropDownWidth = 400;
            this.columnLabels.Location = new System.Drawing.Point(138, 46);
            this.columnLabels.MaxDropDownHeight = 300;
            this.columnLabels.Name = "columnLabels";
            this.columnLabels.Size = new System.Drawing.Size(191, 24);
            this.columnLabels.TabIndex = 1;
            this.columnLabels.ValueChanged += new StiTreeViewBox.ValueChangedEventHandler(this.Column_ValueChanged);
            this.columnLabels.TreeNodesFill += new StiTreeViewBox.TreeNodesFillEventHandler(this.Column_TreeNodesFill);
            // 
            // StiVariableGetItemsFromColumnForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(341, 135);
            this.Controls.Add(this.labelLabels);
            this.Controls.Add(this.columnKeys);
            this.Controls.Add(this.labelKeys);
            this.Controls.Add(this.columnLabels);
            this.Controls.Add(this.glButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiVariableGetItemsFromColumnForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Columns";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.This_KeyDown);
            this.glButtons.ResumeLayout(false);
            this.glButtons.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// One builder serves both tree boxes, including node expansion.
        /// </summary>
        private StiDataBuilder dataBuilder = new StiDataBuilder();
        private System.ComponentModel.IContainer components;
        private Stimulsoft.Controls.StiButtonPanel glButtons;
        private Stimulsoft.Controls.StiButton buttonOk;
        private Stimulsoft.Controls.StiButton buttonCancel;
        private Stimulsoft.Controls.StiLabel labelLabels;
        /// <summary>
        /// The chosen key column path is read from this box's Text.
        /// </summary>
        public Stimulsoft.Controls.StiTreeViewBox columnKeys;
        private Stimulsoft.Controls.StiLabel labelKeys;
        public Stimulsoft.Controls.StiTreeViewBox columnLabels;
        private Stimulsoft.Controls.StiToolButton separatorButtons;
        #endregion
    }
}
