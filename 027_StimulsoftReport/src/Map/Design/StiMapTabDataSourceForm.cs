/*
 * Lets the user bind a map's key, name, value, group and color to data columns from the report
 * dictionary. The constructor fills each of the five drop-down boxes with the map's current column
 * path, or the bracketed "none" text when that path is empty, and hooks all five to one shared
 * tree-fill handler. When a box fills its tree, the handler rebuilds the dictionary tree and walks
 * the dot-separated path in the box text to preselect the matching node, loading lazy children
 * along the way. Choosing a data column writes its path back into the box. The five texts are
 * copied to the map on close only when DialogResult is OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Maps;
using Stimulsoft.Controls;
using Stimulsoft.Report;

namespace Stimulsoft.Report.Map.Design
{
    public class StiMapTabDataSourceForm : Form
	{
		#region Fields
		/// <summary>
		/// One builder serves all five boxes. It creates the dictionary nodes and later loads the
		/// children of nodes as they are expanded.
		/// </summary>
		private StiDataBuilder dataBuilder = new StiDataBuilder();
        private StiMapDesignerForm designerForm;
        private StiMap map;
		#endregion

		#region Properties
        /// <summary>
        /// The localized "none" text in brackets. The constructor, the fill handler and the closing
        /// handler all compare box text against it to mean "no column".
        /// </summary>
        private string No
        {
            get
            {
                return "[" + StiLocalization.Get("Report", "No") + "]";
            }
        }
		#endregion 

        #region Methods
        private void Localize()
        {
            this.Text = StiLocalization.Get("Map", "LinkDataForm");

            this.labelColumnKey.Text = StiLocalization.Get("PropertyMain", "Key") + ":";
            this.labelColumnName.Text = StiLocalization.Get("Report", "LabelName");
            this.labelColumnValue.Text = StiLocalization.Get("Report", "LabelValue");
            this.labelColumnGroup.Text = StiLocalization.Get("FormTitles", "GroupConditionForm") + ":";
            this.labelColumnColor.Text = StiLocalization.Get("Report", "LabelColor");

            this.groupBoxColumns.Text = StiLocalization.Get("FormCrossTabDesigner", "Columns");
            this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
        }
        
        /// <summary>
        /// Only TreeNodeEx nodes with a Tag are passed to the builder. The plain "none" node and
        /// any untagged node are left as they are.
        /// </summary>
        private void ExpandTreeNode(TreeNode node)
        {
            var treeNodeEx = node as TreeNodeEx;
            if (treeNodeEx != null && node.Tag != null)
            {
                this.dataBuilder.ExpandedNode(treeNodeEx, true);
            }			
        }

        /// <summary>
        /// Recursive path walk in which strs[index] is matched against the names at this level. A
        /// relation node is compared by its relation name and any other node by its text, after
        /// CorrectName with the map's report. A leaf matches only as the last segment. For example,
        /// with "Orders.City" and index 1, a leaf "City" is selected because 1 == 2 - 1. Only the
        /// first name that matches is followed, and its result is returned without trying its
        /// siblings.
        /// </summary>
        private bool SelectNode(string[] strs, int index, TreeNodeCollection nodes, TreeView view)
        {
            if (strs.Length <= index)
                return false;
            var name = strs[index];

            foreach (TreeNode node in nodes)
            {
                string nodeName;
                if (node.Tag is StiDataRelation)
                {
                    nodeName = ((StiDataRelation)node.Tag).Name;
                }
                else
                {                    
                    nodeName = node.Text;
                }
                nodeName = StiNameValidator.CorrectName(nodeName, map?.Report);
                if (nodeName == name)
                {
                    if (node.Nodes.Count == 0)
                    {
                        if (strs.Length - 1 != index)
                            return false;

                        view.SelectedNode = node;
                        return true;
                    }
                    // A single "Loading" child marks children that are not built yet. They are
                    // loaded and expanded before the walk goes one level deeper.
                    if (node.Nodes.Count == 1 && node.Nodes[0].Text == "Loading")
                    {
                        this.ExpandTreeNode(node);
                        node.Expand();
                    }

                    return SelectNode(strs, index + 1, node.Nodes, view);
                }
            }
            return false;
        }

        /// <summary>
        /// Exact text match that returns the first hit or null. Unlike SelectNode, it applies no
        /// name correction.
        /// </summary>
        private TreeNode FindNode(TreeNodeCollection nodes, string text)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Text == text)
                    return node;
            }
            return null;
        }
        #endregion

		#region Handlers
        /// <summary>
        /// KeyPreview lets the form see Escape first. Closing here leaves DialogResult other than
        /// OK, so the map is not changed.
        /// </summary>
        private void OnFormKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

		private void OnColumnsTreeNodesFill(object sender, StiTreeNodesFillEventArgs e)
		{
			var collection = (StiTreeViewMultiBox)sender;

			// Removing the handler before adding it keeps a single subscription, even though this
			// handler runs on every fill.
			collection.ValueChanged -= this.OnColumnsValueChanged;
			collection.ValueChanged += this.OnColumnsValueChanged;

			e.TreeView.BeforeExpand -= this.OnNodeExpand;
			e.TreeView.BeforeExpand += this.OnNodeExpand;
			e.TreeView.ImageList = StiDataBuilder.Images;
			// The "none" node goes in first, so it always sits at index 0 and serves as the
			// fallback selection.
			e.TreeView.Nodes.Clear();
            var no = new TreeNode(this.No);
            no.ImageKey = no.SelectedImageKey = "Close";
            e.Nodes.Add(no);
		    this.dataBuilder.Build(e.Nodes, this.map.Report.Dictionary, false, false);
			var ctr = sender as StiTreeViewBox;
			if (ctr.Text == this.No)
			{
				e.TreeView.SelectedNode = e.Nodes[0];
				return;
			}

            // The first segment is looked up at the top level. The rest is walked from index 1. A
            // one-segment text such as "Products" makes SelectNode return false at once, so the
            // "none" node is selected.
            var texts = ctr.Text.Split(new[] { '.' });
            var node = FindNode(e.Nodes, texts[0]);
            // Loads the lazy children so SelectNode can search them. Unlike inside SelectNode, the
            // node is not expanded here.
            if (node != null && node.Nodes.Count == 1 && node.Nodes[0].Text == "Loading")
            {
                this.ExpandTreeNode(node);
            }

            if (node == null || !this.SelectNode(texts, 1, node.Nodes, e.TreeView))
            {
                e.TreeView.SelectedNode = e.Nodes[0];
            }
        }

		private void OnColumnsValueChanged(object sender, StiValueChangedEventArgs e)
		{
			var collection = (StiTreeViewMultiBox)sender;
            // Only a data column gives a path. Any other selection, such as the "none" node or a
            // data source, gives an empty string.
            e.Text = collection.SelectedItem is StiDataColumn ? ((StiDataColumn)collection.SelectedItem).GetColumnPath() : string.Empty;
		}

		/// <summary>
		/// Runs before a node opens, so its children are built before they are shown.
		/// </summary>
		private void OnNodeExpand(object sender, TreeViewCancelEventArgs e)
		{
			this.ExpandTreeNode(e.Node);
		}

		private void OnCancelClick(object sender, EventArgs e)
		{
			this.Close();
		}

		private void OnOkClick(object sender, EventArgs e)
		{
			// OnFormClosed checks this value before writing to the map.
			this.DialogResult = DialogResult.OK;
		}

		private void OnFormClosed(object sender, FormClosedEventArgs e)
		{
			// Cancel, Escape and the close box leave DialogResult other than OK, so the map stays
			// unchanged. A box left at the "none" text gives an empty column, as the constructor
			// reads it back.
			if (this.DialogResult == DialogResult.OK)
            {
                this.map.KeyDataColumn = this.dropButtonColumnKey.Text == No ? string.Empty : this.dropButtonColumnKey.Text;
                this.map.NameDataColumn = this.dropButtonColumnName.Text == No ? string.Empty : this.dropButtonColumnName.Text;
                this.map.ValueDataColumn = this.dropButtonColumnValue.Text == No ? string.Empty : this.dropButtonColumnValue.Text;
                this.map.GroupDataColumn = this.dropButtonColumnGroup.Text == No ? string.Empty : this.dropButtonColumnGroup.Text;
                this.map.ColorDataColumn = this.dropButtonColumnColor.Text == No ? string.Empty : this.dropButtonColumnColor.Text;
            }
		}
		#endregion

		public StiMapTabDataSourceForm(StiMapDesignerForm designerForm, StiMap map)
		{
			this.InitializeComponent();
            // When the form is open in the designer, map and handlers stay unset, and only the
            // layout is built.
            if (this.DesignMode)
                return;

            this.designerForm = designerForm;
            this.map = map;

            this.Localize();

            this.dropButtonColumnKey.TreeNodesFill += this.OnColumnsTreeNodesFill;
            this.dropButtonColumnName.TreeNodesFill += this.OnColumnsTreeNodesFill;
            this.dropButtonColumnValue.TreeNodesFill += this.OnColumnsTreeNodesFill;
            this.dropButtonColumnGroup.TreeNodesFill += this.OnColumnsTreeNodesFill;
            this.dropButtonColumnColor.TreeNodesFill += this.OnColumnsTreeNodesFill;

            // A null or empty column is shown as the "none" text. OnFormClosed turns that text
            // back into an empty string, so an unchanged box round-trips.
            this.dropButtonColumnKey.Text = string.IsNullOrEmpty(this.map.KeyDataColumn) ? No : this.map.KeyDataColumn;
            this.dropButtonColumnName.Text = string.IsNullOrEmpty(this.map.NameDataColumn) ? No : this.map.NameDataColumn;
            this.dropButtonColumnValue.Text = string.IsNullOrEmpty(this.map.ValueDataColumn) ? No : this.map.ValueDataColumn;
            this.dropButtonColumnGroup.Text = string.IsNullOrEmpty(this.map.GroupDataColumn) ? No : this.map.GroupDataColumn;
            this.dropButtonColumnColor.Text = string.IsNullOrEmpty(this.map.ColorDataColumn) ? No : this.map.ColorDataColumn;

            this.ShowIcon = false;
		}
        
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private System.ComponentModel.IContainer components;
        private Stimulsoft.Controls.StiGroupLine stiGroupLine1;
        private System.Windows.Forms.Button btOk;
        private System.Windows.Forms.Button btCancel;
        private Stimulsoft.Controls.StiOffice2013GroupBox groupBoxColumns;
        private System.Windows.Forms.Label labelColumnKey;
        private System.Windows.Forms.Label labelColumnValue;
        private System.Windows.Forms.Label labelColumnName;
        public Stimulsoft.Controls.StiTreeViewMultiBox dropButtonColumnKey;
        private System.Windows.Forms.Label labelColumnColor;
        private System.Windows.Forms.Label labelColumnGroup;
        public Stimulsoft.Controls.StiTreeViewMultiBox dropButtonColumnColor;
        public Stimulsoft.Controls.StiTreeViewMultiBox dropButtonColumnGroup;
        public Stimulsoft.Controls.StiTreeViewMultiBox dropButtonColumnValue;
        public Stimulsoft.Controls.StiTreeViewMultiBox dropButtonColumnName;

		/// <summary>
		/// Designer-built layout. The five boxes share one size and drop-down settings, and the
		/// Cancel button carries DialogResult.Cancel. KeyPreview and the FormClosed and KeyDown
		/// hooks set here are what the handlers above rely on.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StiMapTabDataSourceForm));
            this.stiGroupLine1 = new Stimulsoft.Controls.StiGroupLine();
            this.btOk = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.groupBoxColumns = new Stimulsoft.Controls.StiOffice2013GroupBox();
            this.dropButtonColumnColor = new Stimulsoft.Controls.StiTreeViewMultiBox();
            this.dropButtonColumnGroup = new Stimulsoft.Controls.StiTreeViewMultiBox();
            this.dropButtonColumnValue = new Stimulsoft.Controls.StiTreeViewMultiBox();
            this.dropButtonColumnName = new Stimulsoft.Controls.StiTreeViewMultiBox();
            this.labelColumnColor = new System.Windows.Forms.Label();
            this.labelColumnGroup = new System.Windows.Forms.Label();
            this.dropButtonColumnKey = new Stimulsoft.Controls.StiTreeViewMultiBox();
            this.labelColumnKey = new System.Windows.Forms.Label();
            this.labelColumnValue = new System.Windows.Forms.Label();
            this.labelColumnName = new System.Windows.Forms.Label();
            this.stiGroupLine1.SuspendLayout();
            this.groupBoxColumns.SuspendLayout();
            this.SuspendLayout();
            // 
            // stiGroupLine1
            // 
            this.stiGroupLine1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.stiGroupLine1.Controls.Add(this.btOk);
            this.stiGroupLine1.Controls.Add(this.btCancel);
            this.stiGroupLine1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.stiGroupLine1.LinePosition = Stimulsoft.Controls.StiLinePosition.Top;
            this.stiGroupLine1.LineStyle = Stimulsoft.Controls.StiLineStyle.Panel;
            this.stiGroupLine1.Location = new System.Drawing.Point(0, 523);
            this.stiGroupLine1.Name = "stiGroupLine1";
            this.stiGroupLine1.Size = new System.Drawing.Size(524, 38);
            this.stiGroupLine1.TabIndex = 6;
            // 
            // btOk
            // 
            this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOk.Location = new System.Drawing.Point(362, 8);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(75, 23);
            this.btOk.TabIndex = 4;
            this.btOk.Text = "Ok";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.OnOkClick);
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(442, 8);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.TabIndex = 5;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.OnCancelClick);
            // 
            // groupBoxColumns
            // 
            this.groupBoxColumns.Controls.Add(this.dropButtonColumnColor);
            this.groupBoxColumns.Controls.Add(this.dropButtonColumnGroup);
            this.groupBoxColumns.Controls.Add(this.dropButtonColumnValue);
            this.groupBoxColumns.Controls.Add(this.dropButtonColumnName);
            this.groupBoxColumns.Controls.Add(this.labelColumnColor);
            this.groupBoxColumns.Controls.Add(this.labelColumnGroup);
            this.groupBoxColumns.Controls.Add(this.dropButtonColumnKey);
            this.groupBoxColumns.Controls.Add(this.labelColumnKey);
            this.groupBoxColumns.Controls.Add(this.labelColumnValue);
            this.groupBoxColumns.Controls.Add(this.labelColumnName);
            this.groupBoxColumns.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBoxColumns.HeaderHeight = 24;
            this.groupBoxColumns.Location = new System.Drawing.Point(0, 0);
            this.groupBoxColumns.Name = "groupBoxColumns";
            this.groupBoxColumns.Size = new System.Drawing.Size(524, 170);
            this.groupBoxColumns.TabIndex = 7;
            this.groupBoxColumns.TabStop = false;
            this.groupBoxColumns.Text = "Columns";
            // 
            // dropButtonColumnColor
            // 
            this.dropButtonColumnColor.BackColor = System.Drawing.SystemColors.Window;
            this.dropButtonColumnColor.ButtonBitmap2 = ((System.Drawing.Image)(resources.GetObject("dropButtonColumnColor.ButtonBitmap2")));
            this.dropButtonColumnColor.DropDownWidth = 400;
            this.dropButtonColumnColor.Flat = false;
            this.dropButtonColumnColor.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dropButtonColumnColor.Location = new System.Drawing.Point(175, 140);
            this.dropButtonColumnColor.MaxDropDownHeight = 300;
            this.dropButtonColumnColor.Name = "dropButtonColumnColor";
            this.dropButtonColumnColor.ShowButton2 = false;
            this.dropButtonColumnColor.Size = new System.Drawing.Size(342, 22);
            this.dropButtonColumnColor.TabIndex = 18;
            this.dropButtonColumnColor.Text = "Color";
            // 
            // dropButtonColumnGroup
            // 
            this.dropButtonColumnGroup.BackColor = System.Drawing.SystemColors.Window;
            this.dropButtonColumnGroup.ButtonBitmap2 = ((System.Drawing.Image)(resources.GetObject("dropButtonColumnGroup.ButtonBitmap2")));
            this.dropButtonColumnGroup.DropDownWidth = 400;
            this.dropButtonColumnGroup.Flat = false;
            this.dropButtonColumnGroup.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dropButtonColumnGroup.Location = new System.Drawing.Point(175, 112);
            this.dropButtonColumnGroup.MaxDropDownHeight = 300;
            this.dropButtonColumnGroup.Name = "dropButtonColumnGroup";
            this.dropButtonColumnGroup.ShowButton2 = false;
            this.dropButtonColumnGroup.Size = new System.Drawing.Size(342, 22);
            this.dropButtonColumnGroup.TabIndex = 17;
            this.dropButtonColumnGroup.Text = "Group";
            // 
            // dropButtonColumnValue
            // 
            this.dropButtonColumnValue.BackColor = System.Drawing.SystemColors.Window;
            this.dropButtonColumnValue.ButtonBitmap2 = ((System.Drawing.Image)(resources.GetObject("dropButtonColumnValue.ButtonBitmap2")));
            this.dropButtonColumnValue.DropDownWidth = 400;
            this.dropButtonColumnValue.Flat = false;
            this.dropButtonColumnValue.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dropButtonColumnValue.Location = new System.Drawing.Point(175, 86);
            this.dropButtonColumnValue.MaxDropDownHeight = 300;
            this.dropButtonColumnValue.Name = "dropButtonColumnValue";
            this.dropButtonColumnValue.ShowButton2 = false;
            this.dropButtonColumnValue.Size = new System.Drawing.Size(342, 22);
            this.dropButtonColumnValue.TabIndex = 16;
            this.dropButtonColumnValue.Text = "Value";
            // 
            // dropButtonColumnName
            // 
            this.dropButtonColumnName.BackColor = System.Drawing.SystemColors.Window;
            this.dropButtonColumnName.ButtonBitmap2 = ((System.Drawing.Image)(resources.GetObject("dropButtonColumnName.ButtonBitmap2")));
            this.dropButtonColumnName.DropDownWidth = 400;
            this.dropButtonColumnName.Flat = false;
            this.dropButtonColumnName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dropButtonColumnName.Location = new System.Drawing.Point(175, 58);
            this.dropButtonColumnName.MaxDropDownHeight = 300;
            this.dropButtonColumnName.Name = "dropButtonColumnName";
            this.dropButtonColumnName.ShowButton2 = false;
            this.dropButtonColumnName.Size = new System.Drawing.Size(342, 22);
            this.dropButtonColumnName.TabIndex = 15;
            this.dropButtonColumnName.Text = "Name";
            // 
            // labelColumnColor
            // 
            this.labelColumnColor.BackColor = System.Drawing.Color.White;
            this.labelColumnColor.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelColumnColor.Location = new System.Drawing.Point(12, 142);
            this.labelColumnColor.Name = "labelColumnColor";
            this.labelColumnColor.Size = new System.Drawing.Size(157, 20);
            this.labelColumnColor.TabIndex = 14;
            this.labelColumnColor.Text = "Color:";
            this.labelColumnColor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelColumnGroup
            // 
            this.labelColumnGroup.BackColor = System.Drawing.Color.White;
            this.labelColumnGroup.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelColumnGroup.Location = new System.Drawing.Point(11, 112);
            this.labelColumnGroup.Name = "labelColumnGroup";
            this.labelColumnGroup.Size = new System.Drawing.Size(158, 20);
            this.labelColumnGroup.TabIndex = 13;
            this.labelColumnGroup.Text = "Group:";
            this.labelColumnGroup.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dropButtonColumnKey
            // 
            this.dropButtonColumnKey.BackColor = System.Drawing.SystemColors.Window;
            this.dropButtonColumnKey.ButtonBitmap2 = ((System.Drawing.Image)(resources.GetObject("dropButtonColumnKey.ButtonBitmap2")));
            this.dropButtonColumnKey.DropDownWidth = 400;
            this.dropButtonColumnKey.Flat = false;
            this.dropButtonColumnKey.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dropButtonColumnKey.Location = new System.Drawing.Point(175, 30);
            this.dropButtonColumnKey.MaxDropDownHeight = 300;
            this.dropButtonColumnKey.Name = "dropButtonColumnKey";
            this.dropButtonColumnKey.ShowButton2 = false;
            this.dropButtonColumnKey.Size = new System.Drawing.Size(342, 22);
            this.dropButtonColumnKey.TabIndex = 12;
            this.dropButtonColumnKey.Text = "Key";
            // 
            // labelColumnKey
            // 
            this.labelColumnKey.BackColor = System.Drawing.Color.White;
            this.labelColumnKey.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelColumnKey.Location = new System.Drawing.Point(11, 31);
            this.labelColumnKey.Name = "labelColumnKey";
            this.labelColumnKey.Size = new System.Drawing.Size(158, 21);
            this.labelColumnKey.TabIndex = 9;
            this.labelColumnKey.Text = "Key:";
            this.labelColumnKey.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelColumnValue
            // 
            this.labelColumnValue.BackColor = System.Drawing.Color.White;
            this.labelColumnValue.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelColumnValue.Location = new System.Drawing.Point(11, 83);
            this.labelColumnValue.Name = "labelColumnValue";
            this.labelColumnValue.Size = new System.Drawing.Size(158, 20);
            this.labelColumnValue.TabIndex = 11;
            this.labelColumnValue.Text = "Value:";
            this.labelColumnValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelColumnName
            // 
            this.labelColumnName.BackColor = System.Drawing.Color.White;
            this.labelColumnName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelColumnName.Location = new System.Drawing.Point(11, 57);
            this.labelColumnName.Name = "labelColumnName";
            this.labelColumnName.Size = new System.Drawing.Size(158, 20);
            this.labelColumnName.TabIndex = 10;
            this.labelColumnName.Text = "Name:";
            this.labelColumnName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // StiMapTabDataSourceForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(524, 208);
            this.Controls.Add(this.groupBoxColumns);
            this.Controls.Add(this.stiGroupLine1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiMapTabDataSourceForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "StiMapTabDataSourceForm";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OnFormClosed);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnFormKeyDown);
            this.stiGroupLine1.ResumeLayout(false);
            this.groupBoxColumns.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
    }
}
