/*
 * A WinForms user control that edits an ordered list of grouping levels for a data source. Each
 * level is a StiGroupZoneControl, holding a column picker and a direction combo, inside the
 * zsGroups zone container. SetResults adds one level per string and decodes a DESC or NONE prefix
 * into a direction. GetResults reads the levels back, re-encoding them the same way, and returns
 * an empty string for any level left at the localized placeholder. The toolbar buttons add, remove
 * and reorder levels through the container's focused item, and each picker builds its tree from
 * DataSource whenever it fills.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Controls;
using Stimulsoft.Report.Dialogs;

namespace Stimulsoft.Report.Dictionary.Design
{
    [ToolboxItem(false)]
	internal class StiColumnsGroup : System.Windows.Forms.UserControl
	{
        #region Fields
        /// <summary>
        /// Read by AddLevel to tell prefixes from real column names and by the tree fill; while
        /// null, AddLevel strips every DESC or NONE prefix.
        /// </summary>
        private StiDataSource dataSource;

        private System.ComponentModel.IContainer components;
        public Stimulsoft.Controls.StiToolBar tbTool;
        private Stimulsoft.Controls.StiToolButton tbMoveDown;
        private Stimulsoft.Controls.StiToolButton tbMoveUp;
        private Stimulsoft.Controls.StiToolButton stiToolButton1;
        private Stimulsoft.Report.Controls.StiZoneContainerControl zsGroups;
        private Stimulsoft.Controls.StiToolButton tbRemoveGroup;
        private Stimulsoft.Controls.StiToolButton tbAddGroup;
        private ImageList ilButtons;

        public StiDataSource DataSource
        {
            get
            {
                return this.dataSource;
            }
            set
            {
                this.dataSource = value;
            }
        }
        #endregion

		public StiColumnsGroup()
		{
			InitializeComponent();

			#region Localization
            // In design mode the designer keeps the English texts set in InitializeComponent.
            if (!this.DesignMode) Localize();
			#endregion
		}

        #region Localization
        private void Localize()
        {
            tbAddGroup.Text = StiLocalization.Get("FormBand", "AddGroup");
            tbRemoveGroup.Text = StiLocalization.Get("FormBand", "RemoveGroup");
        }
        #endregion
		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StiColumnsGroup));
            this.ilButtons = new System.Windows.Forms.ImageList(this.components);
            this.zsGroups = new Stimulsoft.Report.Controls.StiZoneContainerControl();
            this.tbTool = new Stimulsoft.Controls.StiToolBar();
            this.tbMoveDown = new Stimulsoft.Controls.StiToolButton();
            this.tbMoveUp = new Stimulsoft.Controls.StiToolButton();
            this.stiToolButton1 = new Stimulsoft.Controls.StiToolButton();
            this.tbRemoveGroup = new Stimulsoft.Controls.StiToolButton();
            this.tbAddGroup = new Stimulsoft.Controls.StiToolButton();
            this.tbTool.SuspendLayout();
            this.SuspendLayout();
            // 
            // ilButtons
            // 
            this.ilButtons.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.ilButtons.ImageSize = new System.Drawing.Size(16, 16);
            this.ilButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilButtons.ImageStream")));
            this.ilButtons.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // zsGroups
            // 
            this.zsGroups.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.zsGroups.AutoScroll = true;
            this.zsGroups.DockPadding.All = 2;
            this.zsGroups.Location = new System.Drawing.Point(0, 32);
            this.zsGroups.Name = "zsGroups";
            this.zsGroups.Size = new System.Drawing.Size(512, 304);
            this.zsGroups.TabIndex = 0;
            // 
            // tbTool
            // 
            this.tbTool.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                 this.tbMoveDown,
                                                                                 this.tbMoveUp,
                                                                                 this.stiToolButton1,
                                                                                 this.tbRemoveGroup,
                                                                                 this.tbAddGroup});
            this.tbTool.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbTool.DockPadding.Bottom = 3;
            this.tbTool.DockPadding.Left = 12;
            this.tbTool.DockPadding.Right = 3;
            this.tbTool.DockPadding.Top = 3;
            this.tbTool.Name = "tbTool";
            this.tbTool.Size = new System.Drawing.Size(512, 28);
            this.tbTool.TabIndex = 57;
            this.tbTool.Text = "stiToolBar1";
            // 
            // tbMoveDown
            // 
            this.tbMoveDown.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbMoveDown.Draw3DButton = false;
            this.tbMoveDown.DropDownMenu = null;
            this.tbMoveDown.HotDragDrop = false;
            this.tbMoveDown.Image = ((System.Drawing.Bitmap)(resources.GetObject("tbMoveDown.Image")));
            this.tbMoveDown.ImageIndex = 3;
            this.tbMoveDown.ImageList = this.ilButtons;
            this.tbMoveDown.Location = new System.Drawing.Point(232, 3);
            this.tbMoveDown.Name = "tbMoveDown";
            this.tbMoveDown.Size = new System.Drawing.Size(22, 22);
            this.tbMoveDown.TabIndex = 7;
            this.tbMoveDown.Click += new System.EventHandler(this.tbMoveDown_Click);
            // 
            // tbMoveUp
            // 
            this.tbMoveUp.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbMoveUp.Draw3DButton = false;
            this.tbMoveUp.DropDownMenu = null;
            this.tbMoveUp.HotDragDrop = false;
            this.tbMoveUp.Image = ((System.Drawing.Bitmap)(resources.GetObject("tbMoveUp.Image")));
            this.tbMoveUp.ImageIndex = 2;
            this.tbMoveUp.ImageList = this.ilButtons;
            this.tbMoveUp.Location = new System.Drawing.Point(210, 3);
            this.tbMoveUp.Name = "tbMoveUp";
            this.tbMoveUp.Size = new System.Drawing.Size(22, 22);
            this.tbMoveUp.TabIndex = 5;
            this.tbMoveUp.Click += new System.EventHandler(this.tbMoveUp_Click);
            // 
            // stiToolButton1
            // 
            this.stiToolButton1.Dock = System.Windows.Forms.DockStyle.Left;
            this.stiToolButton1.Draw3DButton = false;
            this.stiToolButton1.DropDownMenu = null;
            this.stiToolButton1.HotDragDrop = false;
            this.stiToolButton1.Location = new System.Drawing.Point(202, 3);
            this.stiToolButton1.Name = "stiToolButton1";
            this.stiToolButton1.Size = new System.Drawing.Size(8, 22);
            this.stiToolButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            this.stiToolButton1.TabIndex = 6;
            // 
            // tbRemoveGroup
            // 
            this.tbRemoveGroup.AutoSize = true;
            this.tbRemoveGroup.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbRemoveGroup.Draw3DButton = false;
            this.tbRemoveGroup.DropDownMenu = null;
            this.tbRemoveGroup.HotDragDrop = false;
            this.tbRemoveGroup.Image = ((System.Drawing.Bitmap)(resources.GetObject("tbRemoveGroup.Image")));
            this.tbRemoveGroup.ImageIndex = 1;
            this.tbRemoveGroup.ImageList = this.ilButtons;
            this.tbRemoveGroup.Location = new System.Drawing.Point(96, 3);
            this.tbRemoveGroup.Name = "tbRemoveGroup";
            this.tbRemoveGroup.Size = new System.Drawing.Size(106, 22);
            this.tbRemoveGroup.TabIndex = 1;
            this.tbRemoveGroup.Text = "Remove Group";
            this.tbRemoveGroup.Click += new System.EventHandler(this.tbRemoveLevel_Click);
            // 
            // tbAddGroup
            // 
            this.tbAddGroup.AutoSize = true;
            this.tbAddGroup.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbAddGroup.Draw3DButton = false;
            this.tbAddGroup.DropDownMenu = null;
            this.tbAddGroup.HotDragDrop = false;
            this.tbAddGroup.Image = ((System.Drawing.Bitmap)(resources.GetObject("tbAddGroup.Image")));
            this.tbAddGroup.ImageIndex = 0;
            this.tbAddGroup.ImageList = this.ilButtons;
            this.tbAddGroup.Location = new System.Drawing.Point(12, 3);
            this.tbAddGroup.Name = "tbAddGroup";
            this.tbAddGroup.Size = new System.Drawing.Size(84, 22);
            this.tbAddGroup.TabIndex = 0;
            this.tbAddGroup.Text = "Add Group";
            this.tbAddGroup.Click += new System.EventHandler(this.tbAddLevel_Click);
            // 
            // StiColumnsGroup
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.zsGroups,
                                                                          this.tbTool});
            this.Name = "StiColumnsGroup";
            this.Size = new System.Drawing.Size(512, 336);
            this.tbTool.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        #region Methods
        /// <summary>
        /// Bracketed localized word that serves both as the shown text of an empty level and as the
        /// sentinel compared in GetResults and the picker events.
        /// </summary>
        private string No
        {
            get
			{
				return '[' + StiLocalization.Get("Report", "No") + ']';
			}
        }


		#region GetResults
		public string[] GetResults()
		{
            var list = new ArrayList();

			// Walks from the last control to the first, so a Controls collection holding levels A
			// then B yields B first.
			for(int index = this.zsGroups.Controls.Count - 1; index >= 0 ; index--)
			{
				StiGroupZoneControl group = (StiGroupZoneControl)this.zsGroups.Controls[index];

				string sortData = group.comboBoxColumn.Text;

			    // An unset level still adds an entry, keeping one array item per level; AddLevel
			    // turns the empty string back into the placeholder.
			    if (sortData == this.No)
			        list.Add(string.Empty);

			    else
			    {
			        // The direction is matched by its localized display text, and ascending adds
			        // no prefix: column Name set to descending is written as DESCName.
			        if (group.cbOrder.Text == StiLocalization.Get("PropertyEnum", "StiSortDirectionDesc"))
			            sortData = "DESC" + sortData;

			        else if (group.cbOrder.Text == StiLocalization.Get("PropertyEnum", "StiSortDirectionNone"))
                        sortData = "NONE" + sortData;

			        list.Add(sortData);
			    }
			}

            return (string[]) list.ToArray(typeof (string));						
		}
		#endregion

		#region SetResults
		public void SetResults(string[] groups)
		{
			// Appends one level per string in array order; the index advances inside the call
			// argument.
			for (int index = 0; index < groups.Length; ) this.AddLevel(groups[index++]);
        }
        #endregion

        #region SelectNode
        /// <summary>
        /// Descends one tree level per path segment, comparing corrected child names, and returns
        /// the deepest match: for Customer.Name where only Customer is found, the Customer node
        /// comes back.
        /// </summary>
        private TreeNode SelectNode(TreeNode node, string[] strs, int index)
        {
            if (index >= strs.Length) return node;

            TreeNode findNode = null;
            foreach (TreeNode childNode in node.Nodes)
            {
                if (StiNameValidator.CorrectName(childNode.Text) == strs[index])
                {
                    findNode = childNode;
                    break;
                }
            }
            
            if (findNode == null) return node;

            return this.SelectNode(findNode, strs, ++index);
        }
        #endregion
		#endregion

		#region Events
		#region AddLevel
		private void AddLevel()
		{
			this.AddLevel(this.No);
		}
		#endregion

		#region AddLevel (column)
		private void AddLevel(string column)
		{
			if (column == null || column.Length == 0) column = this.No;

			StiGroupZoneControl gzo = new StiGroupZoneControl();
			gzo.cbOrder.Items.Add(StiLocalization.Get("PropertyEnum", "StiSortDirectionAsc"));
			gzo.cbOrder.Items.Add(StiLocalization.Get("PropertyEnum", "StiSortDirectionDesc"));
			gzo.cbOrder.Items.Add(StiLocalization.Get("PropertyEnum", "StiSortDirectionNone"));
			// The item order Asc, Desc, None is what the SelectedIndex values 1 and 2 below rely
			// on.
			gzo.cbOrder.SelectedIndex = 0;

			// Strips the four-character prefix written by GetResults and selects the matching
			// direction; with no prefix, or when the whole name is a column of the data source and
			// the name without the prefix is not, the level stays ascending.
			bool isColumn = column.Length >= 4 && this.DataSource != null && this.DataSource.Columns[column] != null && this.DataSource.Columns[column.Substring(4)] == null;
			if (column.StartsWith("DESC") && !isColumn)
			{
				gzo.cbOrder.SelectedIndex = 1;
				column = column.Substring(4);
			}
            
            else if (column.StartsWith("NONE") && !isColumn)
			{
				gzo.cbOrder.SelectedIndex = 2;
				column = column.Substring(4);
			}

            gzo.comboBoxColumn.Text = column;
            // Each level gets its own handlers, so every picker validates its own value and builds
            // its own tree.
            gzo.comboBoxColumn.ValueChanged += new StiTreeViewBox.ValueChangedEventHandler(this.cbColumn_ValueChanged);
            gzo.comboBoxColumn.TreeNodesFill += new StiTreeViewBox.TreeNodesFillEventHandler(this.cbColumn_TreeNodesFill);

			this.zsGroups.Controls.Add(gzo);
        }
		#endregion

		#region Events
		private void tbAddLevel_Click(object sender, System.EventArgs e)
		{
			this.AddLevel();
		}

		private void tbRemoveLevel_Click(object sender, System.EventArgs e)
		{
			// Acts on whichever level currently has focus.
			this.zsGroups.RemoveFocused();
		}

        private void cbColumn_TreeNodesFill(object sender, StiTreeNodesFillEventArgs e)
		{
            // The placeholder node goes in at index 0 and the data source root at index 1, the
            // positions the selection code below reads.
            TreeNode nodeNo = new TreeNode(this.No);
            nodeNo.ImageIndex = 0;
            nodeNo.SelectedImageIndex = 0;

            e.TreeView.ImageList = StiDataBuilder.Images;
            e.Nodes.Add(nodeNo);

            StiDataBuilder sb = new StiDataBuilder();
            TreeNode root = new TreeNode();
            // root is passed by ref and may be replaced, hence the null check after.
            sb.BuildDataSource(this.DataSource, ref root, false);

            if (root != null && root.Nodes.Count > 0)
            {
                e.Nodes.Add(root);

                StiTreeViewBox zob = sender as StiTreeViewBox;

                if (zob.Text == this.No)
                {
                    e.TreeView.SelectedNode = e.Nodes[0];
                }
                else
                {
                    // The text is a dotted path relative to the data source, as written by
                    // cbColumn_ValueChanged, so the walk starts at the root node at index 1.
                    string[] strs = zob.Text.Split('.');
                    e.TreeView.SelectedNode = this.SelectNode(e.Nodes[1], strs, 0);
                }
            }
        }

        private void cbColumn_ValueChanged(object sender, StiValueChangedEventArgs e)
        {
            if (e.Text == this.No) 
                return;

            if (e.TreeView.SelectedNode == null) 
                e.Text = this.No;

            else
            {
                // Only column nodes are accepted; picking a data source or another node resets the
                // level to the placeholder.
                if (!(e.TreeView.SelectedNode.Tag is StiDataColumn))
                    e.Text = this.No;

                else
                {
                    string dataSourceName = StiDataBuilder.GetColumnPathFromNode(e.TreeView.SelectedNode);
                    int pos = dataSourceName.IndexOf(".");
                    // Drops everything up to the first dot, so Orders.Customer.Name becomes
                    // Customer.Name; with no dot, pos is -1 and the whole path stays.
                    e.Text = dataSourceName.Substring(pos + 1);
                }
            }
        }
		#endregion

		#region Events
		private void tbMoveUp_Click(object sender, System.EventArgs e)
		{
			// Reordering changes the order in which GetResults returns the levels.
			this.zsGroups.MoveUpFocused();
		}

		private void tbMoveDown_Click(object sender, System.EventArgs e)
		{
			this.zsGroups.MoveDownFocused();
		}
		#endregion
		#endregion
	}
}
