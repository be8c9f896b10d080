/*
 * Shows data sources and business objects as a checkbox tree so the user can tick the columns to
 * use. Setting any of the four data properties, or calling either internal setter, stores the
 * value and calls Build, which fills tvColumns from the checked collections when either is
 * non-null and otherwise from the single selected data source and business object. Node contents
 * come from the shared StiDataBuilder, which also fills nodes lazily when they expand. AfterCheck
 * copies a node's check state onto its leaf children, and ColumnIsSelect walks the whole tree to
 * report whether any column is ticked.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design;
using Stimulsoft.Controls;

#region Designers

namespace Stimulsoft.Report.Design.Wizards
{
	[ToolboxItem(false)]
    public class StiColumnsSelection : UserControl
    {
        #region class Fields
        /// <summary>
        /// Shared by the Build path and the BeforeExpand handler, so nodes are filled and later
        /// expanded by the same builder instance.
        /// </summary>
        private StiDataBuilder dataBuilder = new StiDataBuilder();

        /// <summary>
        /// When this or checkedBusinessObjects is non-null, Build ignores selectedDataSource and
        /// selectedBusinessObject.
        /// </summary>
        private Stimulsoft.Report.Dictionary.StiDataSourcesCollection checkedDataSources;
        
        private StiDataSource selectedDataSource;
        
        private StiBusinessObject selectedBusinessObject;
        
        private StiBusinessObjectsCollection checkedBusinessObjects;

        private IContainer components;

        public StiTreeViewUX tvColumns;

        private StiButton btMarkAll;

        private StiButton btReset;

        private StiPanelBox panelContainer;

        private StiToolButton separatorButtons;

        private StiGroupLine groupLine;
		#endregion

		#region Properties
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiDataSource SelectedDataSource
        {
            get
            {
                return this.selectedDataSource;
            }
            set
            {
                // A null value is stored but triggers no rebuild, so the tree keeps its old nodes
                // until Build runs again.
                this.selectedDataSource = value;
                if (value != null)
                {
                    Build();
                }
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiBusinessObject SelectedBusinessObject
        {
            get
            {
                return this.selectedBusinessObject;
            }
            set
            {
                this.selectedBusinessObject = value;
                if (value != null)
                {
                    Build();
                }
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiDataSourcesCollection CheckedDataSources
        {
            get
            {
                return this.checkedDataSources;
            }
            set
            {
                this.checkedDataSources = value;
                if (value != null)
                {
                    Build();
                }
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiBusinessObjectsCollection CheckedBusinessObjects
        {
            get
            {
                return this.checkedBusinessObjects;
            }
            set
            {
                this.checkedBusinessObjects = value;
                if (value != null)
                {
                    Build();
                }
            }
        }

        /// <summary>
        /// Exposes the tree as a plain TreeView so callers can read the checked nodes.
        /// </summary>
        public TreeView Columns
        {
            get
            {
                return this.tvColumns;
            }
        }

        #endregion

        public StiColumnsSelection()
        {            
            InitializeComponent();
            // Localized text and the width fitting below are skipped when DesignMode is true.
            if (!DesignMode)
                Localize();
        }

        private void Localize()
        {
            this.btMarkAll.Text = StiLocalization.Get("Wizards", "MarkAll");
            this.btReset.Text = StiLocalization.Get("Wizards", "Reset");

            // Each width is the measured text plus StiScaleUI.I12 of padding; both buttons then
            // take the larger width, never below StiScaleUI.I(100). If I12 is 12 and I(100) is
            // 100, texts measuring 70 and 40 give 82 and 52, so both buttons become 100 wide.
            int newWidthMarkAll = TextRenderer.MeasureText(btMarkAll.Text, btMarkAll.Font).Width + StiScaleUI.I12;
            int newWidthReset = TextRenderer.MeasureText(btReset.Text, btReset.Font).Width + StiScaleUI.I12;

            int newWidth = Math.Max(StiScaleUI.I(100), Math.Max(newWidthMarkAll, newWidthReset));

            btMarkAll.Width = newWidth;
            btReset.Width = newWidth;

            // Reset sits at the right edge with an I12 gap, and Mark All sits one gap to its left.
            this.btReset.Left = Width - this.btReset.Width - StiScaleUI.I12;
            this.btMarkAll.Left = this.btReset.Left - this.btMarkAll.Width - StiScaleUI.I12;
        }

        /// <summary>
        /// Sets both collections before a single Build; if both are null the tree is left as it
        /// was.
        /// </summary>
        internal void SetCheckedDataSourcesOrBusinessObject(StiDataSourcesCollection ds, StiBusinessObjectsCollection bo)
        {
            this.checkedDataSources = ds;
            this.checkedBusinessObjects = bo;
            if (ds != null || bo != null)
            {
                Build();
            }

        }
        /// <summary>
        /// These values only reach the tree when both checked collections are null at Build time.
        /// </summary>
        internal void SetDataSourcesOrBusinessObject( StiDataSource ds, StiBusinessObject bo)
        {
            this.selectedDataSource = ds;
            this.selectedBusinessObject = bo;
            if (ds != null || bo != null)
            {
                Build(); 
            }

        }
        public void Build()
        {
            this.tvColumns.CheckBoxes = true;
            this.tvColumns.ImageList = StiDataImages.Images;

            if (this.checkedDataSources != null || this.checkedBusinessObjects != null)
            {
                // Maps each current root node's Tag to the node, so a data source that is still
                // checked gets its old node back, along with that node's check and expansion
                // state.
                var hash = new System.Collections.Hashtable();
                foreach (TreeNode node in this.tvColumns.Nodes)
                {
                    hash[node.Tag] = node;
                }
                this.tvColumns.Nodes.Clear();

                // Data sources are added first and business objects after them, each in collection
                // order.
                if (this.checkedDataSources != null)
                {
                    foreach (StiDataSource ds in this.checkedDataSources)
                    {
                        var node = hash[ds] as TreeNode;
                        if (node != null)
                        {
                            this.tvColumns.Nodes.Add(node);
                            node.Expand();
                        }
                        else
                            BuildDataSource(ds);
                    }

                }
                if (this.checkedBusinessObjects != null)
                {
                    // Business objects are not looked up in the map, so each one gets a fresh node
                    // and loses its previous check state.
                    foreach (StiBusinessObject ds in this.checkedBusinessObjects)
                    {
                        BuildDataSource(ds);
                    }
                }
            }
            else
            {
                this.tvColumns.Nodes.Clear();
                // With both set, the business object becomes the first root, ahead of the data
                // source.
                if (this.selectedBusinessObject != null)
                {
                    BuildDataSource(this.selectedBusinessObject);

                }
                if (this.selectedDataSource != null)
                {
                    BuildDataSource(this.selectedDataSource);
                }
            }

            // Scrolls the tree so the first root is in view.
            if (this.tvColumns.Nodes.Count > 0)
            {
                this.tvColumns.Nodes[0].EnsureVisible();
            }

        }

        /// <summary>
        /// The builder fills a TreeNodeEx, which lets the BeforeExpand handler expand it later.
        /// Every root is then expanded, including roots added earlier.
        /// </summary>
        public void BuildDataSource(StiDataSource dataSource)
        {
            TreeNodeEx nodeData = new TreeNodeEx();
            dataBuilder.BuildDataSource(dataSource, ref nodeData, true, false);
            
            this.tvColumns.Nodes.Add(nodeData);

            foreach (TreeNode node in this.tvColumns.Nodes)
            {
                node.Expand();
            }
            if (this.tvColumns.Nodes.Count > 0)
            {
                this.tvColumns.Nodes[0].EnsureVisible();
            }

        }
        public void BuildDataSource(StiBusinessObject dataSource)
        {
            // A plain TreeNode, not a TreeNodeEx, so the BeforeExpand handler never passes it to
            // the builder.
            TreeNode nodeData = new TreeNode()
            {
                ImageKey = "BusinessObject",
                SelectedImageKey = "BusinessObject",
                Tag = dataSource
            };

            // For example, Name "Orders" with Alias "Sales Orders" shows "Orders [Sales Orders]",
            // while an empty alias or one equal to the name shows just "Orders".
            if (!string.IsNullOrEmpty(dataSource.Alias) && dataSource.Alias != dataSource.Name)
            {
                nodeData.Text = string.Format("{0} [{1}]", dataSource.Name, dataSource.Alias);
            }
            else
            {
                nodeData.Text = dataSource.Name;
            }

            dataBuilder.BuildBusinessObject(dataSource, nodeData, true, true);

            this.tvColumns.Nodes.Add(nodeData);

            foreach (TreeNode node in this.tvColumns.Nodes)
            {
                node.Expand();
            }
            if (this.tvColumns.Nodes.Count > 0)
            {
                this.tvColumns.Nodes[0].EnsureVisible();
            }

        }
        /// <summary>
        /// Depth-first search that stops at the first checked node whose Tag is a StiDataColumn. A
        /// checked node of any other kind does not count, but its children are still searched.
        /// </summary>
        private bool ColumnsIsSelected(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Tag is StiDataColumn)
                {
                    if (node.Checked)
                        return true;
                }

                bool result = ColumnsIsSelected(node.Nodes);
                if (result)
                    return true;
            }
            return false;
        }

        public bool ColumnIsSelect()
        {
            return ColumnsIsSelected(this.tvColumns.Nodes);
        }
        
        /// <summary>
        /// Draws a gray dotted line down the right edge at x = width - 1, the last column inside
        /// the client area.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;

            using (var pen = new Pen(System.Drawing.Color.FromArgb(170, 170, 170)))
            {
                // One pixel drawn, then two pixels skipped.
                pen.DashPattern = new[] { 1f, 2f };

                System.Drawing.Size clientSize = ClientSize;
                var topPoint = new Point(clientSize.Width - 1, 0);
                var bottomPoint = new Point(clientSize.Width - 1, clientSize.Height);

                g.DrawLine(pen, topPoint, bottomPoint);
            }
        }

        #region Event handling
        private void TreeViewColumns_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            var node = e.Node as TreeNodeEx;
            // Only TreeNodeEx nodes that carry a Tag are handed to the builder for expansion.
            if ((node != null) && (e.Node.Tag != null))
            {
                dataBuilder.ExpandedNode(node, true);
            }
        }

        private void TreeViewColumns_AfterCheck(object sender, TreeViewEventArgs e)
        {
            TreeNode node = e.Node;
            // A lone "Loading" child is a placeholder. Expanding the node first replaces it with
            // real children, so the loop below has something to check.
            if ((node.Nodes.Count == 1) && (node.Nodes[0].Text == "Loading"))
            {
                node.Expand();
            }
            // Only leaf children take the parent's state. Setting Checked raises AfterCheck again
            // for each child, and that call ends quickly because a leaf has no children.
            foreach (TreeNode childNode in node.Nodes)
            {
                if (childNode.Nodes.Count == 0)
                    childNode.Checked = node.Checked;
            }
        }
        
        private void ButtonMarkAll_Click(object sender, EventArgs e)
        {
            // Only roots are set here; AfterCheck then carries the state down to their leaf
            // children.
            foreach (TreeNode node in this.tvColumns.Nodes)
            {
                node.Checked = true;
            }
        }

        private void ButtonReset_Click(object sender, EventArgs e)
        {
            foreach (TreeNode node in this.tvColumns.Nodes)
            {
                node.Checked = false;
            }
        }
		#endregion

		#region Methods
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
            if (disposing && (components != null))
            {
                // The tree's link to the image list set in Build is cleared before the container's
                // components are disposed.
                this.tvColumns.ImageList = null;
                components.Dispose();
            }            
			base.Dispose(disposing);
		}

        /// <summary>
        /// The panel fills the control. Inside it the tree fills the space above the bottom-docked
        /// groupLine, whose right-docked buttons and separator form the button row.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelContainer = new StiPanelBox();
            this.tvColumns = new StiTreeViewUX();
            this.groupLine = new StiGroupLine();
            this.btMarkAll = new StiButton();
            this.separatorButtons = new StiToolButton();
            this.btReset = new StiButton();
            this.panelContainer.SuspendLayout();
            this.groupLine.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelContainer
            // 
            this.panelContainer.Controls.Add(this.tvColumns);
            this.panelContainer.Controls.Add(this.groupLine);
            this.panelContainer.Dock = DockStyle.Fill;
            this.panelContainer.Location = new Point(0, 0);
            this.panelContainer.Margin = new Padding(2);
            this.panelContainer.Name = "panelContainer";
            this.panelContainer.Padding = new Padding(6);
            this.panelContainer.Size = new Size(290, 319);
            this.panelContainer.TabIndex = 3;
            // 
            // tvColumns
            // 
            this.tvColumns.BorderStyle = BorderStyle.None;
            this.tvColumns.Dock = DockStyle.Fill;
            this.tvColumns.Location = new Point(6, 6);
            this.tvColumns.Name = "tvColumns";
            this.tvColumns.Size = new Size(278, 265);
            this.tvColumns.TabIndex = 0;
            this.tvColumns.AfterCheck += TreeViewColumns_AfterCheck;
            this.tvColumns.BeforeExpand += TreeViewColumns_BeforeExpand;
            // 
            // groupLine
            // 
            this.groupLine.Controls.Add(this.btMarkAll);
            this.groupLine.Controls.Add(separatorButtons);
            this.groupLine.Controls.Add(this.btReset);
            this.groupLine.Dock = DockStyle.Bottom;
            this.groupLine.LinePosition = StiLinePosition.Top;
            this.groupLine.Location = new Point(6, 271);
            this.groupLine.Name = "groupLine";
            this.groupLine.Padding = new Padding(0, 8, 5, 8);
            this.groupLine.Size = new Size(278, 42);
            this.groupLine.TabIndex = 2;
            // 
            // btMarkAll
            // 
            btMarkAll.AutoWidth = true;
            this.btMarkAll.Dock = DockStyle.Right;
            this.btMarkAll.Location = new Point(105, 8);
            btMarkAll.MinAutoWidth = 80;
            this.btMarkAll.Name = "btMarkAll";
            this.btMarkAll.Size = new Size(80, 26);
            this.btMarkAll.TabIndex = 1;
            this.btMarkAll.Text = "Mark All";
            this.btMarkAll.UseVisualStyleBackColor = true;
            this.btMarkAll.Click += this.ButtonMarkAll_Click;
            // 
            // separatorButtons
            // 
            separatorButtons.Dock = DockStyle.Right;
            separatorButtons.Location = new System.Drawing.Point(185, 8);
            separatorButtons.Name = "separatorButtons";
            separatorButtons.Size = new System.Drawing.Size(8, 26);
            separatorButtons.Style = StiToolBarButtonStyle.Separator;
            separatorButtons.TabIndex = 11;
            // 
            // btReset
            // 
            btReset.AutoWidth = true;
            this.btReset.Dock = DockStyle.Right;
            this.btReset.Location = new Point(193, 8);
            btReset.MinAutoWidth = 80;
            this.btReset.Name = "btReset";
            this.btReset.Size = new Size(80, 26);
            this.btReset.TabIndex = 1;
            this.btReset.Text = "Reset";
            this.btReset.UseVisualStyleBackColor = true;
            this.btReset.Click += this.ButtonReset_Click;
            // 
            // StiColumnsSelection
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panelContainer);
            this.Name = "StiColumnsSelection";
            this.Size = new Size(290, 319);
            this.panelContainer.ResumeLayout(false);
            this.groupLine.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion
    }
}
#endregion
