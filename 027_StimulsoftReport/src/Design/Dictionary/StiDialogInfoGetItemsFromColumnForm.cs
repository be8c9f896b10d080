/*
 * Shows a modal dialog where the user picks two data columns from the report's dictionary, one for
 * keys and one for labels, each through a tree drop-down box. When a box opens,
 * Column_TreeNodesFill puts a bracketed "No" placeholder first, adds the data tree built by the
 * shared StiDataBuilder, and preselects the node that matches the box's current dotted path. When
 * the user picks something, Column_ValueChanged turns it into a column path or resets it to the
 * placeholder. OK sets DialogResult, and Escape closes the form.
 */
#region Usings
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Controls;
#endregion Usings

namespace Stimulsoft.Report.Design.Dictionary
{
    public class StiDialogInfoGetItemsFromColumnForm : StiForm
    {
        #region Methods
        private string NoColumn => "[" + Loc.Get("Report", "No") + "]";

        /// <summary>
        /// Walks down one tree level per path part and returns the deepest node matched. For
        /// example, "Orders.Id" splits into ["Orders","Id"]: if Orders is found, it is expanded and
        /// searched for Id, and if Id is missing, Orders is returned.
        /// </summary>
        private TreeNode SelectNode(TreeNode node, string[] strs, int index)
        {
            if (index >= strs.Length) return node;

            TreeNode newNode = null;
            foreach (TreeNode subNode in node.Nodes)
            {
                // Node text goes through the name validator before the comparison, so the match is
                // made against the corrected form of each name.
                if (Report.StiNameValidator.CorrectName(subNode.Text, report, false) == strs[index])
                {
                    newNode = subNode;
                    break;
                }
            }

            if (newNode == null) return node;

            // Expanding raises BeforeExpand, which reaches TreeNode_Expand, so the builder handles
            // the node before its children are searched at the next level.
            if (!newNode.IsExpanded) newNode.Expand();

            // The next call returns this node once every path part has been matched.
            return SelectNode(newNode, strs, ++index);
        }

        private void Localize()
        {
            Text = Loc.Get("Wizards", "SelectColumns");
            this.labelKeys.Text = Loc.GetMain("Keys");
            this.labelLabels.Text = Loc.GetMain("Labels");
            this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
        }
        #endregion

        #region Handlers
        private void TreeNode_Expand(object sender, TreeViewCancelEventArgs e)
        {
            var node = e.Node as Report.Dictionary.TreeNodeEx;
            // Only TreeNodeEx nodes that carry a Tag are passed to the builder.
            if (node != null && e.Node.Tag != null)
                this.dataBuilder.ExpandedNode(node, true);
        }

        private void Column_TreeNodesFill(object sender, StiTreeNodesFillEventArgs e)
        {
            // The placeholder is added first, so it sits at index 0 and can be selected directly
            // below.
            TreeNode noneNode = new TreeNode(this.NoColumn);
            noneNode.ImageKey = noneNode.SelectedImageKey = "Close";
            e.TreeView.ImageList = StiDataImages.Images;
            e.Nodes.Add(noneNode);

            e.TreeView.BeforeExpand += TreeNode_Expand;

            TreeNodeEx parent = new TreeNodeEx();
            // BuildDataSource gets the parent node by ref and may replace it, which is why it is
            // checked for null below.
            this.dataBuilder.BuildDataSource(null, ref parent, true);
            this.dataBuilder.Build(e.Nodes, this.report.Dictionary, true, true);

            // No node is preselected when the data-source node ends up empty.
            if (parent != null && parent.Nodes.Count > 0)
            {
                e.Nodes.Add(parent);

                StiTreeViewBox column = sender as StiTreeViewBox;
                if (column.Text == this.NoColumn)
                {
                    e.TreeView.SelectedNode = e.Nodes[0];
                }
                else
                {
                    string[] strs = column.Text.Split(new char[] { '.' });
                    // The search starts at the second root, just after the placeholder.
                    e.TreeView.SelectedNode = this.SelectNode(e.Nodes[1], strs, 0);
                }
            }
        }

        private void Column_ValueChanged(object sender, StiValueChangedEventArgs e)
        {
            if (e.Text != this.NoColumn)
            {
                TreeNode node = e.TreeView.SelectedNode;
                if (node != null)
                {
                    // Data sources and other nodes that are not columns fall back to the
                    // placeholder, so the box only ever holds a column path or "No".
                    if (!(node.Tag is StiDataColumn))
                    {
                        e.Text = NoColumn;
                        return;
                    }
                    e.Text = StiDataBuilder.GetColumnPathFromNode(node);
                }
                else
                {
                    e.Text = this.NoColumn;
                }
            }
        }

        void This_OkClick(object sender, EventArgs e)
        {
            // Cancel needs no handler, because buttonCancel carries DialogResult.Cancel and is set
            // as the form's CancelButton.
            this.DialogResult = DialogResult.OK;
        }

        void This_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so the form sees Escape even when a child control has focus.
            if (e.KeyCode == Keys.Escape) this.Close();
        }
        #endregion


        #region Fields
        /// <summary>
        /// One builder serves both tree boxes.
        /// </summary>
        StiDataBuilder dataBuilder = new StiDataBuilder();
        private System.ComponentModel.IContainer components;
        private Stimulsoft.Controls.StiButtonPanel glButtons;
        private Stimulsoft.Controls.StiButton buttonOk;
        private Stimulsoft.Controls.StiButton buttonCancel;
        private Stimulsoft.Controls.StiLabel labelLabels;
        public Stimulsoft.Controls.StiTreeViewBox columnKeys;
        private Stimulsoft.Controls.StiLabel labelKeys;
        public Stimulsoft.Controls.StiTreeViewBox columnLabels;
        private Stimulsoft.Controls.StiToolButton separatorButtons;
        #endregion


        StiReport report;

        public StiDialogInfoGetItemsFromColumnForm(StiReport report)
        {
            Stimulsoft.Controls.StiFormExt.InitializeNetCoreFont(this);

            this.DoubleBuffered = true;
            this.InitializeComponent();
            // The report must be set before either box fills its tree, because the fill reads
            // report.Dictionary.
            this.report = report;
            this.Localize();
            this.ShowIcon = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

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
            this.glButtons.LinePosition = Stimulsoft.Controls.StiLinePosition.Top;
            this.glButtons.Location = new System.Drawing.Point(0, 159);
            this.glButtons.Margin = new System.Windows.Forms.Padding(6);
            this.glButtons.Name = "glButtons";
            this.glButtons.Size = new System.Drawing.Size(682, 100);
            this.glButtons.TabIndex = 2;
            // 
            // buttonOk
            // 
            this.buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonOk.Location = new System.Drawing.Point(342, 24);
            this.buttonOk.Margin = new System.Windows.Forms.Padding(6);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(150, 52);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.This_OkClick);
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.DropDownMenu = null;
            this.separatorButtons.Location = new System.Drawing.Point(492, 24);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(16, 52);
            this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonCancel.Location = new System.Drawing.Point(508, 24);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(6);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(150, 52);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // labelLabels
            // 
            this.labelLabels.Location = new System.Drawing.Point(24, 89);
            this.labelLabels.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelLabels.Name = "labelLabels";
            this.labelLabels.Size = new System.Drawing.Size(238, 40);
            this.labelLabels.TabIndex = 4;
            this.labelLabels.Text = "Labels";
            this.labelLabels.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelLabels.UseCompatibleTextRendering = true;
            // 
            // columnKeys
            // 
            this.columnKeys.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right))));
            this.columnKeys.DropDownWidth = 400;
            this.columnKeys.Location = new System.Drawing.Point(276, 24);
            this.columnKeys.Margin = new System.Windows.Forms.Padding(6);
            this.columnKeys.MaxDropDownHeight = 300;
            this.columnKeys.Name = "columnKeys";
            this.columnKeys.Size = new System.Drawing.Size(382, 48);
            this.columnKeys.TabIndex = 0;
            this.columnKeys.ValueChanged += this.Column_ValueChanged;
            this.columnKeys.TreeNodesFill += this.Column_TreeNodesFill;
            // 
            // labelKeys
            // 
            this.labelKeys.Location = new System.Drawing.Point(24, 30);
            this.labelKeys.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelKeys.Name = "labelKeys";
            this.labelKeys.Size = new System.Drawing.Size(236, 33);
            this.labelKeys.TabIndex = 3;
            this.labelKeys.Text = "Keys";
            this.labelKeys.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelKeys.UseCompatibleTextRendering = true;
            // 
            // columnLabels
            // 
            this.columnLabels.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right))));
            this.columnLabels.DropDownWidth = 400;
            this.columnLabels.Location = new System.Drawing.Point(276, 88);
            this.columnLabels.Margin = new System.Windows.Forms.Padding(6);
            this.columnLabels.MaxDropDownHeight = 300;
            this.columnLabels.Name = "columnLabels";
            this.columnLabels.Size = new System.Drawing.Size(382, 48);
            this.columnLabels.TabIndex = 1;
            this.columnLabels.ValueChanged += this.Column_ValueChanged;
            this.columnLabels.TreeNodesFill += this.Column_TreeNodesFill;
            // 
            // StiDialogInfoGetItemsFromColumnForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(682, 259);
            this.Controls.Add(this.labelLabels);
            this.Controls.Add(this.columnKeys);
            this.Controls.Add(this.labelKeys);
            this.Controls.Add(this.columnLabels);
            this.Controls.Add(this.glButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiDialogInfoGetItemsFromColumnForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Columns";
            this.KeyDown += this.This_KeyDown;
            this.glButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
