/*
 * A user control that lists a report's data sources, grouped under category nodes, and its
 * business objects, with nested child objects, in one tree so a wizard can pick a single item or
 * tick several. Build fills the tree, and the selection and checked-state properties read it back.
 * When checkboxes are on, ticking a leaf moves it into the group of ticked nodes at the front of
 * its siblings. Ticked nodes can also be dragged to reorder them among ticked siblings. DragOver
 * records the drop target in SelectedNode, and DragDrop reads it from there.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Design.Panels;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Design.Wizards
{
    [ToolboxItem(false)]
    public class StiDataSourcePanel : UserControl
    {
        /// <summary>
        /// Assigned only by Build. The New Data Source click handler uses it to reach the designer
        /// and rebuild the tree.
        /// </summary>
        private StiReport report;

        #region Designer generated code
        private IContainer components = null;
        public Stimulsoft.Controls.StiGroupPanel panelDataSource;
        private Stimulsoft.Controls.StiButton tbNewDataSource;
        private Stimulsoft.Controls.StiPanelBox panelBoxDataSources;
        private Stimulsoft.Report.Design.Controls.StiNothingControl nothingDataSources;
        public Stimulsoft.Controls.StiTreeViewUX tvDataSources;
        /// <summary>
        /// These four panels form the margins around the list box: 12 pixels on the left, 10 on the
        /// right, and 12 at the top and bottom, as sized in InitializeComponent.
        /// </summary>
        private StiGroupPanel stiGroupPanel1;
        private StiGroupPanel stiGroupPanel2;
        private StiGroupPanel stiGroupPanel3;
        private StiGroupPanel stiGroupPanel4;

        public StiDataSourcePanel()
        {
            InitializeComponent();
            if (DesignMode)
                return;

            Localize();

            StiDictionaryPanelService service = StiDictionaryPanelService.GetService();
            // Because && binds tighter than ||, the button panel is hidden when the global option
            // turns the button off. It is also hidden when no dictionary panel service is found
            // while a report with a designer is set.
            if (service == null && report?.Designer != null || !StiOptions.Designer.Wizards.ShowNewDataSourceButton)
                panelDataSource.Visible = false;

            // This image list supplies the "DataSource", "Database" and "BusinessObject" keys that
            // the Build overloads assign to nodes.
            tvDataSources.ImageList = Stimulsoft.Report.Dictionary.StiDataImages.Images;

            DoScaling();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// WinForms docks controls in reverse order of addition, so panelBoxDataSources is added
        /// first and fills whatever the top panel and the four margin panels leave.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelDataSource = new Stimulsoft.Controls.StiGroupPanel();
            this.tbNewDataSource = new Stimulsoft.Controls.StiButton();
            this.panelBoxDataSources = new Stimulsoft.Controls.StiPanelBox();
            this.nothingDataSources = new Stimulsoft.Report.Design.Controls.StiNothingControl();
            this.tvDataSources = new Stimulsoft.Controls.StiTreeViewUX();
            this.stiGroupPanel1 = new Stimulsoft.Controls.StiGroupPanel();
            this.stiGroupPanel2 = new Stimulsoft.Controls.StiGroupPanel();
            this.stiGroupPanel3 = new Stimulsoft.Controls.StiGroupPanel();
            this.stiGroupPanel4 = new Stimulsoft.Controls.StiGroupPanel();
            this.panelDataSource.SuspendLayout();
            this.panelBoxDataSources.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelDataSource
            // 
            this.panelDataSource.Controls.Add(this.tbNewDataSource);
            this.panelDataSource.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelDataSource.LinePosition = Stimulsoft.Controls.StiLinePosition.Bottom;
            this.panelDataSource.Location = new System.Drawing.Point(0, 0);
            this.panelDataSource.Margin = new System.Windows.Forms.Padding(2);
            this.panelDataSource.Name = "panelDataSource";
            this.panelDataSource.Padding = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.panelDataSource.Size = new System.Drawing.Size(392, 39);
            this.panelDataSource.TabIndex = 4;
            // 
            // tbNewDataSource
            // 
            this.tbNewDataSource.AutoWidth = true;
            this.tbNewDataSource.FixedHeight = true;
            this.tbNewDataSource.HotFocus = false;
            this.tbNewDataSource.Location = new System.Drawing.Point(12, 12);
            this.tbNewDataSource.Margin = new System.Windows.Forms.Padding(2);
            this.tbNewDataSource.Name = "tbNewDataSource";
            this.tbNewDataSource.Size = new System.Drawing.Size(116, 26);
            this.tbNewDataSource.TabIndex = 0;
            this.tbNewDataSource.Text = "New Data Source";
            this.tbNewDataSource.UseVisualStyleBackColor = false;
            this.tbNewDataSource.Click += new System.EventHandler(TbNewDataSource_Click);
            // 
            // panelBoxDataSources
            // 
            this.panelBoxDataSources.Controls.Add(this.nothingDataSources);
            this.panelBoxDataSources.Controls.Add(this.tvDataSources);
            this.panelBoxDataSources.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBoxDataSources.Location = new System.Drawing.Point(12, 51);
            this.panelBoxDataSources.Margin = new System.Windows.Forms.Padding(2);
            this.panelBoxDataSources.Name = "panelBoxDataSources";
            this.panelBoxDataSources.Padding = new System.Windows.Forms.Padding(6);
            this.panelBoxDataSources.Size = new System.Drawing.Size(370, 370);
            this.panelBoxDataSources.TabIndex = 5;
            // 
            // nothingDataSources
            // 
            this.nothingDataSources.BackFill = Stimulsoft.Controls.StiFill.WhiteFill;
            this.nothingDataSources.Location = new System.Drawing.Point(82, 116);
            this.nothingDataSources.Name = "nothingDataSources";
            this.nothingDataSources.Size = new System.Drawing.Size(194, 98);
            this.nothingDataSources.TabIndex = 1;
            // 
            // tvDataSources
            // 
            this.tvDataSources.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tvDataSources.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvDataSources.HideSelection = false;
            this.tvDataSources.Location = new System.Drawing.Point(6, 6);
            this.tvDataSources.Margin = new System.Windows.Forms.Padding(2);
            this.tvDataSources.Name = "tvDataSources";
            this.tvDataSources.Size = new System.Drawing.Size(358, 358);
            this.tvDataSources.TabIndex = 0;
            this.tvDataSources.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(TvDataSources_AfterCheck);
            this.tvDataSources.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(TvDataSources_ItemDrag);
            this.tvDataSources.SizeChanged += new System.EventHandler(TreeViewDataSources_SizeChanged);
            this.tvDataSources.DragDrop += new System.Windows.Forms.DragEventHandler(TvDataSources_DragDrop);
            this.tvDataSources.DragEnter += new System.Windows.Forms.DragEventHandler(TvDataSources_DragEnter);
            this.tvDataSources.DragOver += new System.Windows.Forms.DragEventHandler(TvDataSources_DragOver);
            // 
            // stiGroupPanel1
            // 
            this.stiGroupPanel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.stiGroupPanel1.LinePosition = Stimulsoft.Controls.StiLinePosition.Bottom;
            this.stiGroupPanel1.Location = new System.Drawing.Point(0, 39);
            this.stiGroupPanel1.Margin = new System.Windows.Forms.Padding(2);
            this.stiGroupPanel1.Name = "stiGroupPanel1";
            this.stiGroupPanel1.Size = new System.Drawing.Size(12, 394);
            this.stiGroupPanel1.TabIndex = 6;
            // 
            // stiGroupPanel2
            // 
            this.stiGroupPanel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.stiGroupPanel2.LinePosition = Stimulsoft.Controls.StiLinePosition.Bottom;
            this.stiGroupPanel2.Location = new System.Drawing.Point(382, 39);
            this.stiGroupPanel2.Margin = new System.Windows.Forms.Padding(2);
            this.stiGroupPanel2.Name = "stiGroupPanel2";
            this.stiGroupPanel2.Size = new System.Drawing.Size(10, 394);
            this.stiGroupPanel2.TabIndex = 7;
            // 
            // stiGroupPanel3
            // 
            this.stiGroupPanel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.stiGroupPanel3.LinePosition = Stimulsoft.Controls.StiLinePosition.Bottom;
            this.stiGroupPanel3.Location = new System.Drawing.Point(12, 39);
            this.stiGroupPanel3.Margin = new System.Windows.Forms.Padding(2);
            this.stiGroupPanel3.Name = "stiGroupPanel3";
            this.stiGroupPanel3.Size = new System.Drawing.Size(370, 12);
            this.stiGroupPanel3.TabIndex = 8;
            // 
            // stiGroupPanel4
            // 
            this.stiGroupPanel4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.stiGroupPanel4.LinePosition = Stimulsoft.Controls.StiLinePosition.Bottom;
            this.stiGroupPanel4.Location = new System.Drawing.Point(12, 421);
            this.stiGroupPanel4.Margin = new System.Windows.Forms.Padding(2);
            this.stiGroupPanel4.Name = "stiGroupPanel4";
            this.stiGroupPanel4.Size = new System.Drawing.Size(370, 12);
            this.stiGroupPanel4.TabIndex = 9;
            // 
            // StiDataSourcePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelBoxDataSources);
            this.Controls.Add(this.stiGroupPanel4);
            this.Controls.Add(this.stiGroupPanel3);
            this.Controls.Add(this.stiGroupPanel2);
            this.Controls.Add(this.stiGroupPanel1);
            this.Controls.Add(this.panelDataSource);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "StiDataSourcePanel";
            this.Size = new System.Drawing.Size(392, 433);
            this.panelDataSource.ResumeLayout(false);
            this.panelBoxDataSources.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Gets or sets the visibility of panel with the New Data Source button.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool DataSourcePanelVisibility
        {
            get
            {
                return panelDataSource.Visible;
            }
            set
            {
                panelDataSource.Visible = value;
            }
        }

        /// <summary>
        /// Gets a value indicating that the selected data source (with or without the business object) exists in the register.
        /// </summary>
        public bool SelectedDataSourceOrBusinessObject
        {
            get
            {
                // Category nodes created by Build carry no Tag, so selecting a category gives
                // false here.
                TreeNode node = tvDataSources.SelectedNode;
                if (node == null) return false;
                return node.Tag is StiDataSource || node.Tag is StiBusinessObject;
            }
        }

        /// <summary>
        /// Gets the selected data source, if one is found, or null if nothing found.
        /// </summary>
        public StiDataSource SelectedDataSource
        {
            get
            {
                // Returns null when the selected node is a category or a business object.
                return tvDataSources.SelectedNode == null ? null : tvDataSources.SelectedNode.Tag as StiDataSource;
            }
        }

        /// <summary>
        /// Gets the selected business object, if one is found, or null if nothing found.
        /// </summary>
        public StiBusinessObject SelectedBusinessObject
        {
            get
            {
                return tvDataSources.SelectedNode == null ? null : tvDataSources.SelectedNode.Tag as StiBusinessObject;
            }
        }

        /// <summary>
        /// Gets a value indicating that the checked data sources (with or without the business object) exists in the register.
        /// </summary>
        public bool CheckedDataSourcesOrBusinessObject
        {
            get
            {
                // Checks each root node and then its descendants at any depth, stopping at the
                // first ticked data source or business object. A ticked category with no ticked
                // children does not count, because its Tag is null.
                if (!tvDataSources.CheckBoxes) return false;
                foreach (TreeNode catNode in tvDataSources.Nodes)
                {
                    if ((catNode.Checked && catNode.Tag is StiDataSource) || CheckDataSources(catNode))
                        return true;
                    
                    if ((catNode.Checked && catNode.Tag is StiBusinessObject) || CheckBusinessObjects(catNode))
                        return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Gets the collection of the checked data sources or null if nothing found.
        /// </summary>
        public StiDataSourcesCollection CheckedDataSources
        {
            get
            {
                if (!tvDataSources.CheckBoxes) return null;
                // Looks only two levels deep, categories and their direct children, which is where
                // Build places data sources. The result follows tree order, so it reflects any
                // reordering by ticking or dragging, and it is null rather than empty when nothing
                // is ticked.
                StiDataSourcesCollection datas = new StiDataSourcesCollection(null);

                foreach (TreeNode catNode in tvDataSources.Nodes)
                {
                    foreach (TreeNode node in catNode.Nodes)
                    {
                        if (node.Checked && node.Tag is StiDataSource)
                            datas.Add((StiDataSource)node.Tag);
                    }
                }
                return datas.Count == 0 ? null : datas;
            }
        }

        /// <summary>
        /// Gets the collection of the checked business objects or null if nothing found.
        /// </summary>
        public StiBusinessObjectsCollection CheckedBusinessObjects
        {
            get
            {
                if (!tvDataSources.CheckBoxes) return null;
                // Business objects sit at the root, so the walk starts there. It descends only
                // through objects that have nested BusinessObjects, adding each parent before its
                // children. The result is null when nothing is ticked.
                StiBusinessObjectsCollection datas = new StiBusinessObjectsCollection(null, null);

                foreach (TreeNode node in tvDataSources.Nodes)
                {
                    StiBusinessObject businessObject = node.Tag as StiBusinessObject;
                    if (businessObject != null)
                    {
                        if (node.Checked)
                            datas.Add(businessObject);
                        if (businessObject.BusinessObjects != null && businessObject.BusinessObjects.Count > 0)
                            CheckBusinessObjects(node, ref datas);
                    }
                }
                return datas.Count == 0 ? null : datas;
            }
        }


        private void DoScaling()
        {
            // Gives the empty-list placeholder the large dictionary image.
            this.nothingDataSources.EmptyImage = StiReportDesignImages.Actions.Dictionary(StiImageSize.Large, false);
        }
        
        private void Localize()
        {
            // Replaces the designer-time English texts with localized ones.
            this.tbNewDataSource.Text = StiLocalization.Get("FormDictionaryDesigner", "DataSourceNew");
            nothingDataSources.EmptyText = Loc.GetMain("NoElements");
        }

        /// <summary>
        /// Adds ticked business objects depth-first, in the same parent-before-children order as
        /// CheckedBusinessObjects, and recurses only where an object has nested ones.
        /// </summary>
        private void CheckBusinessObjects(TreeNode parentNode, ref StiBusinessObjectsCollection datas)
        {
            foreach (TreeNode node in parentNode.Nodes)
            {
                StiBusinessObject businessObject = node.Tag as StiBusinessObject;
                if (businessObject != null)
                {
                    if (node.Checked)
                        datas.Add(businessObject);
                    if (businessObject.BusinessObjects != null && businessObject.BusinessObjects.Count > 0)
                        CheckBusinessObjects(node, ref datas);
                }
            }
        }

        /// <summary>
        /// True at the first ticked data source found anywhere below parentNode, searching each
        /// child before moving to the next sibling.
        /// </summary>
        private bool CheckDataSources(TreeNode parentNode)
        {
            foreach (TreeNode node in parentNode.Nodes)
            {
                if ((node.Checked && node.Tag is StiDataSource) ||
                    (node.Nodes.Count > 0 && CheckDataSources(node)))
                        return true;
            }
            return false;
        }

        /// <summary>
        /// Same search as CheckDataSources, but for ticked business objects.
        /// </summary>
        private bool CheckBusinessObjects(TreeNode parentNode)
        {
            foreach (TreeNode node in parentNode.Nodes)
            {
                if ((node.Checked && node.Tag is StiBusinessObject) ||
                    (node.Nodes.Count > 0 && CheckBusinessObjects(node)))
                        return true;
            }
            return false;
        }

        /// <summary>
        /// Builds a tree of data sources.
        /// </summary>
        /// <param name="dataSources">Current data sources.</param>
        public void Build(StiDataSourcesCollection dataSources, StiReport report)
        {
            // Passes no skipped source and no name, so no node is selected by name.
            Build(dataSources, report, null, null);
        }

        /// <summary>
        /// Builds a tree of data sources.
        /// </summary>
        /// <param name="dataSources">Current data sources.</param>
        /// <param name="skipDataSource">Skipped data source in the selected dictionary. This is necessary if the data source in the selected dictionary is selected.</param>
        /// <param name="dataSourceName">The name of the data source that will be selected when the tree is built.</param>
        public void Build(StiDataSourcesCollection dataSources, StiReport report, StiDataSource skipDataSource, string dataSourceName)
        {
            // The click handler dereferences this.report, so the button is enabled only when a
            // report is given.
            this.tbNewDataSource.Enabled = report != null;
            this.report = report;

            // Clearing also removes any business-object nodes added earlier. To show both kinds,
            // call this overload first and then the business-object overload with clear set to
            // false, as TbNewDataSource_Click does.
            tvDataSources.Nodes.Clear();
            string imageKey = "DataSource";
            string imageKeyDatabase = "Database";
            foreach (StiDataSource data in dataSources)
            {
                if (data == skipDataSource) continue;
                TreeNode node = new TreeNode(data.ToString());
                node.ImageKey = imageKey;
                node.SelectedImageKey = imageKey;
                node.Tag = data;

                // Categories are found by a linear text match among root nodes. For categories
                // "A", "B", "A" the tree gets two roots, and A has two children.
                string category = data.GetCategoryName();

                TreeNode nodeCategory = null;
                foreach (TreeNode catNode in tvDataSources.Nodes)
                {
                    if (catNode.Text == category)
                    {
                        nodeCategory = catNode;
                        break;
                    }
                }

                if (nodeCategory == null)
                {
                    nodeCategory = new TreeNode(category);

                    nodeCategory.ImageKey = imageKeyDatabase;
                    nodeCategory.SelectedImageKey = imageKeyDatabase;

                    tvDataSources.Nodes.Add(nodeCategory);
                }
                nodeCategory.Nodes.Add(node);

                // If several sources share dataSourceName, the last one built stays selected.
                if (data.Name == dataSourceName)
                    tvDataSources.SelectedNode = node;
            }

            tvDataSources.ExpandAll();
            // Only this overload updates the placeholder. It reflects the tree as built here,
            // before any business objects are appended.
            nothingDataSources.Visible = tvDataSources.Nodes.Count == 0;
        }

        /// <summary>
        /// Builds a tree of business objects.
        /// </summary>
        /// <param name="coll"> Business objects.</param>
        /// <param name="clear">Indicates the need to clear tvDataSources.</param>
        public void Build(StiBusinessObjectsCollection coll, bool clear)
        {
            // With clear false, business objects are appended as root nodes after any existing
            // data-source categories.
            if (clear) tvDataSources.Nodes.Clear();
            string imageKey = "BusinessObject";
            foreach (StiBusinessObject business in coll)
            {
                TreeNode node = new TreeNode(business.ToString());

                node.ImageKey = imageKey;
                node.SelectedImageKey = imageKey;
                node.Tag = business;
                if (business.BusinessObjects != null && business.BusinessObjects.Count > 0)
                    BuildBusinessObject(business.BusinessObjects, node);
                tvDataSources.Nodes.Add(node);
                node.ExpandAll();
            }
        }

        private void BuildBusinessObject(StiBusinessObjectsCollection coll, TreeNode parentNode)
        {
            // Nested business-object nodes take image index 8. Root nodes use the "BusinessObject"
            // key instead.
            int index = 8;

            foreach (StiBusinessObject business in coll)
            {
                var businessNode = new TreeNode(business.ToString(), index, index)
                {
                    Tag = business
                };
                if (business.BusinessObjects != null && business.BusinessObjects.Count > 0)
                    BuildBusinessObject(business.BusinessObjects, businessNode);
                parentNode.Nodes.Add(businessNode);
            }
        }

        private void TvDataSources_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Only leaves are reordered. Ticking a category or a business object that has children
            // leaves the order as it is.
            if (e.Node.Nodes.Count > 0) return;

            TreeNodeCollection col = this.tvDataSources.Nodes;
            if (e.Node.Parent != null) col = e.Node.Parent.Nodes;

            // The node is moved just after the run of ticked siblings at the front. Example: from
            // [A✓, B✓, C, D], ticking D removes it, the count stops at C with index 2, and the
            // result is [A✓, B✓, D✓, C]. Unticking B from there gives [A✓, D✓, B, C].
            col.Remove(e.Node);
            int index = 0;
            foreach (TreeNode node in col)
            {
                if (!node.Checked) break;
                index++;
            }

            col.Insert(index, e.Node);
            // Reselects the moved node so the highlight follows it after the remove and insert.
            this.tvDataSources.SelectedNode = e.Node;
        }

        private void TvDataSources_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Only ticked nodes start a drag. The TreeNode itself is the drag data that DragOver
            // and DragDrop read back.
            if (e.Item is TreeNode && ((TreeNode)e.Item).Checked)
                DoDragDrop(e.Item, DragDropEffects.Move);
        }

        private void TvDataSources_DragDrop(object sender, DragEventArgs e)
        {
            TreeNode sourceNode = e.Data.GetData(typeof(TreeNode)) as TreeNode;
            if (sourceNode == null) return;
            // The destination is the node that DragOver last selected, not the node under the drop
            // point.
            TreeNode destinationNode = tvDataSources.SelectedNode;

            TreeNodeCollection col = tvDataSources.Nodes;
            if (sourceNode.Parent != null) col = sourceNode.Parent.Nodes;

            // The move happens only within the dragged node's own sibling collection and only onto
            // a different node.
            if (!ReferenceEquals(sourceNode, destinationNode) && destinationNode != null && col.Contains(destinationNode))
            {
                // BeginUpdate and EndUpdate keep the tree from repainting between the remove and
                // the insert.
                tvDataSources.BeginUpdate();

                // The index is taken before the removal. From [A, B, C], dropping A on C gives
                // index 2, so removal leaves [B, C] and insertion gives [B, C, A]. Dropping C on A
                // gives [C, A, B].
                int index = col.IndexOf(destinationNode);

                col.Remove(sourceNode);
                col.Insert(index, sourceNode);

                tvDataSources.SelectedNode = sourceNode;

                tvDataSources.EndUpdate();
            }
        }

        private void TvDataSources_DragEnter(object sender, DragEventArgs e)
        {
            // Move is always allowed here. DragDrop ignores data that is not a TreeNode.
            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// SelectedNode doubles as the drop-target marker. It is the hovered node when that is a
        /// ticked sibling of the dragged node, and the dragged node itself otherwise. The drop
        /// handler reads this selection as its destination, and a drop on the dragged node moves
        /// nothing.
        /// </summary>
        private void TvDataSources_DragOver(object sender, DragEventArgs e)
        {
            TreeNode sourceNode = e.Data.GetData(typeof(TreeNode)) as TreeNode;
            // Cursor.Position is in screen coordinates, and GetNodeAt expects client coordinates
            // of the tree.
            TreeNode node = this.tvDataSources.GetNodeAt(this.tvDataSources.PointToClient(Cursor.Position));
            if (node != null)
            {
                if (sourceNode == null || sourceNode.Parent != node.Parent || !node.Checked)
                    node = null;
            }
            // The tree is not left without a selection during the drag: Mono's tree view reads the
            // selected node on the mouse moves and the button release that end the drag.
            this.tvDataSources.SelectedNode = node ?? sourceNode;
        }

        private void TbNewDataSource_Click(object sender, System.EventArgs e)
        {
            if (this.report.Designer != null)
            {
                // Asks the dictionary panel service of the current designer to run the
                // new-connection flow. The tree is then rebuilt from the report so new entries
                // appear.
                var service = StiDictionaryPanelService.GetService(this.report.Designer.DesignerControl as StiDesignerControl);
                service.InvokeConnectionNew();
                // The data-source Build clears the tree first, and the business objects are then
                // appended with clear false. No earlier selection is restored.
                Build(this.report.DataSources, this.report);
                Build(this.report.Dictionary.BusinessObjects, false);
            }
        }

        private void TreeViewDataSources_SizeChanged(object sender, System.EventArgs e)
        {
            // Centers the placeholder on the tree's size. For a 358 by 358 tree and the 194 by 98
            // placeholder, Left is 82 and Top is 130.
            nothingDataSources.Left = (tvDataSources.Width - nothingDataSources.Width) / 2;
            nothingDataSources.Top = (tvDataSources.Height - nothingDataSources.Height) / 2;
        }
    }
}
