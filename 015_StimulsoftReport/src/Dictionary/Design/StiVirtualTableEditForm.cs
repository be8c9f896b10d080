/*
 * Dialog that edits the name, alias and column list of a data source supplied by the caller. The
 * constructor stores its arguments, builds the controls, fills the column tree and restores the
 * saved form layout and splitter width. Adding, deleting and editing columns act on
 * dataSource.Columns at once, and each rebuilds the tree; name and alias are written back only
 * when OK passes validation. On close the layout and tree width are saved under the form's Name.
 */
#region using
using System;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.PropertyGrid;
#endregion

namespace Stimulsoft.Report.Dictionary.Design
{
	/// <summary>
	/// Summary description for StiVirtualTableEditForm.
	/// </summary>
	public class StiVirtualTableEditForm : System.Windows.Forms.Form
	{
		#region Designer
        private Stimulsoft.Controls.StiButton btOk;
        private Stimulsoft.Controls.StiButton btCancel;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lbAlias;		
        public Stimulsoft.Controls.StiTextBox tbAlias;
		private System.Windows.Forms.Label lbName;
        public Stimulsoft.Controls.StiTextBox tbName;
		private System.Windows.Forms.ImageList ilButtons;
		#endregion

		StiDictionary dictionary;
		StiDataAdapterService adapter;
		private System.Windows.Forms.ErrorProvider errorProvider;
		private Stimulsoft.Controls.StiToolButton tbColumnDelete;
		private Stimulsoft.Controls.StiToolButton tbColumnNew;
		private Stimulsoft.Controls.StiToolBar stiToolBar1;
		private System.Windows.Forms.Panel panel1;
		private Stimulsoft.Controls.StiMenuProvider stiMenuProvider1;
		private System.Windows.Forms.ToolTip toolTip1;
		private Stimulsoft.Report.Design.PropertyGrid.StiReportPropertyGrid pgColumns;
		private System.Windows.Forms.TreeView tvColumns;
        private Stimulsoft.Controls.StiGroupBox gbColumns;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem ciColumnNew;
		private System.Windows.Forms.MenuItem ciDelete;

		StiDataStoreSource dataSource;

		/// <summary>
		/// Name text captured when tbName gains focus, compared on leave to decide whether the
		/// alias should follow the name.
		/// </summary>
		string oldValue = null;

		#region StiVirtualTableEditForm
		public StiVirtualTableEditForm(StiDictionary dictionary, StiDataAdapterService adapter, StiDataStoreSource dataSource)
		{
			this.dictionary = dictionary;
			this.adapter = adapter;
			this.dataSource = dataSource;
            
			InitializeComponent();

			// Build must run first so the tree has its single root; selecting Nodes[0] selects
			// that root, whose Tag is null.
			Build();
			if (tvColumns.Nodes.Count > 0)
			{
				tvColumns.SelectedNode = tvColumns.Nodes[0];
			}

			pgColumns.SetStandardPropertyTabs();

			Localize();

			tbName.Text = dataSource.Name;
			tbAlias.Text = dataSource.Alias;

			StiFormsConfig.Load(this, this.Name);
			// A value of -1 means no width was saved, so the designer width of 226 is kept.
			int spl = StiFormsConfig.GetSplitter(this.Name, "Spl");
			if (spl != -1)tvColumns.Width = spl;
		}

		/// <summary>
		/// Remembers the selected column, clears the tree, adds one root with a child per column,
		/// and reselects the child holding that same column instance; if that column is gone,
		/// nothing is reselected.
		/// </summary>
		private void Build()
		{
			StiDataColumn column = null;
			if (tvColumns.SelectedNode != null)
			{
				column = tvColumns.SelectedNode.Tag as StiDataColumn;
			}
			tvColumns.Nodes.Clear();
			TreeNode columns = new TreeNode(StiLocalization.PropertyMain.Columns, 0, 0);
			tvColumns.Nodes.Add(columns);
			foreach (StiDataColumn col in dataSource.Columns)
			{
				TreeNode dataItemNode = new TreeNode(col.ToString(), 0, 0);
				dataItemNode.Tag = col;
				columns.Nodes.Add(dataItemNode);
				if (col == column)
				{
					tvColumns.SelectedNode = dataItemNode;
				}
			}
			tvColumns.ExpandAll();
		}

		private void Localize()
		{
			this.Text = StiLocalization.PropertyMain.DataSource;
			this.btOk.Text = StiLocalization.Buttons.Ok;
			this.btCancel.Text = StiLocalization.Buttons.Cancel;
			this.gbColumns.Text = StiLocalization.PropertyMain.Columns;
			this.lbName.Text = StiLocalization.Report.LabelName;
			this.lbAlias.Text = StiLocalization.Report.LabelAlias;
			this.ciColumnNew.Text = StiLocalization.MainMenu.menuEditColumnNew;
			this.ciDelete.Text = StiLocalization.MainMenu.menuEditDelete;
			toolTip1.SetToolTip(tbColumnNew, StiHint.CreateHint(StiLocalization.MainMenu.menuEditColumnNew));
			toolTip1.SetToolTip(tbColumnDelete, StiHint.CreateHint(StiLocalization.MainMenu.menuEditDelete));
		}
		#endregion


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StiVirtualTableEditForm));
            this.btOk = new Stimulsoft.Controls.StiButton();
            this.btCancel = new Stimulsoft.Controls.StiButton();
            this.lbAlias = new System.Windows.Forms.Label();
            this.tbAlias = new Stimulsoft.Controls.StiTextBox();
            this.lbName = new System.Windows.Forms.Label();
            this.tbName = new Stimulsoft.Controls.StiTextBox();
            this.ilButtons = new System.Windows.Forms.ImageList(this.components);
            this.tvColumns = new System.Windows.Forms.TreeView();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.ciColumnNew = new System.Windows.Forms.MenuItem();
            this.ciDelete = new System.Windows.Forms.MenuItem();
            this.tbColumnDelete = new Stimulsoft.Controls.StiToolButton();
            this.tbColumnNew = new Stimulsoft.Controls.StiToolButton();
            this.pgColumns = new Stimulsoft.Report.Design.PropertyGrid.StiReportPropertyGrid();
            this.errorProvider = new System.Windows.Forms.ErrorProvider();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.stiToolBar1 = new Stimulsoft.Controls.StiToolBar();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbColumns = new Stimulsoft.Controls.StiGroupBox();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.stiMenuProvider1 = new Stimulsoft.Controls.StiMenuProvider();
            this.stiToolBar1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.gbColumns.SuspendLayout();
            this.SuspendLayout();
            // 
            // btOk
            // 
            this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOk.Location = new System.Drawing.Point(334, 446);
            this.btOk.Name = "btOk";
            this.btOk.TabIndex = 3;
            this.btOk.Text = "Ok";
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(414, 446);
            this.btCancel.Name = "btCancel";
            this.btCancel.TabIndex = 4;
            this.btCancel.Text = "Cancel";
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // lbAlias
            // 
            this.lbAlias.Location = new System.Drawing.Point(8, 32);
            this.lbAlias.Name = "lbAlias";
            this.lbAlias.Size = new System.Drawing.Size(128, 20);
            this.lbAlias.TabIndex = 6;
            this.lbAlias.Text = "Alias";
            this.lbAlias.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbAlias
            // 
            this.tbAlias.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.tbAlias.Location = new System.Drawing.Point(136, 32);
            this.tbAlias.Name = "tbAlias";
            this.tbAlias.Size = new System.Drawing.Size(344, 20);
            this.tbAlias.TabIndex = 1;
            this.tbAlias.Text = "";
            // 
            // lbName
            // 
            this.lbName.Location = new System.Drawing.Point(8, 8);
            this.lbName.Name = "lbName";
            this.lbName.Size = new System.Drawing.Size(128, 20);
            this.lbName.TabIndex = 5;
            this.lbName.Text = "Name";
            this.lbName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbName
            // 
            this.tbName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.tbName.Location = new System.Drawing.Point(136, 8);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(344, 20);
            this.tbName.TabIndex = 0;
            this.tbName.Text = "";
            this.tbName.Leave += new System.EventHandler(this.tbName_Leave);
            this.tbName.Enter += new System.EventHandler(this.tbName_Enter);
            // 
            // ilButtons
            // 
            this.ilButtons.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.ilButtons.ImageSize = new System.Drawing.Size(16, 16);
            this.ilButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilButtons.ImageStream")));
            this.ilButtons.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // tvColumns
            // 
            this.tvColumns.CheckBoxes = true;
            this.tvColumns.ContextMenu = this.contextMenu1;
            this.tvColumns.Dock = System.Windows.Forms.DockStyle.Left;
            this.tvColumns.HideSelection = false;
            this.tvColumns.ImageList = this.ilButtons;
            this.tvColumns.Location = new System.Drawing.Point(6, 16);
            this.tvColumns.Name = "tvColumns";
            this.tvColumns.ShowPlusMinus = false;
            this.tvColumns.ShowRootLines = false;
            this.tvColumns.Size = new System.Drawing.Size(226, 326);
            this.tvColumns.TabIndex = 0;
            this.tvColumns.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvColumns_AfterSelect);
            this.tvColumns.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvColumns_BeforeCheck);
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                         this.ciColumnNew,
                                                                                         this.ciDelete});
            // 
            // ciColumnNew
            // 
            this.stiMenuProvider1.SetDraw(this.ciColumnNew, true);
            this.stiMenuProvider1.SetImageIndex(this.ciColumnNew, 1);
            this.stiMenuProvider1.SetImageList(this.ciColumnNew, this.ilButtons);
            this.ciColumnNew.Index = 0;
            this.ciColumnNew.Text = "ColumnNew";
            this.ciColumnNew.Click += new System.EventHandler(this.tbColumnNew_Click);
            // 
            // ciDelete
            // 
            this.stiMenuProvider1.SetDraw(this.ciDelete, true);
            this.stiMenuProvider1.SetImageIndex(this.ciDelete, 2);
            this.stiMenuProvider1.SetImageList(this.ciDelete, this.ilButtons);
            this.ciDelete.Index = 1;
            this.ciDelete.Text = "Delete";
            this.ciDelete.Click += new System.EventHandler(this.tbColumnDelete_Click);
            // 
            // tbColumnDelete
            // 
            this.tbColumnDelete.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbColumnDelete.Draw3DButton = false;
            this.tbColumnDelete.DropDownMenu = null;
            this.tbColumnDelete.HotDragDrop = false;
            this.tbColumnDelete.Image = ((System.Drawing.Bitmap)(resources.GetObject("tbColumnDelete.Image")));
            this.tbColumnDelete.ImageIndex = 2;
            this.tbColumnDelete.ImageList = this.ilButtons;
            this.tbColumnDelete.Location = new System.Drawing.Point(36, 3);
            this.tbColumnDelete.Name = "tbColumnDelete";
            this.tbColumnDelete.Size = new System.Drawing.Size(24, 22);
            this.tbColumnDelete.TabIndex = 3;
            this.tbColumnDelete.Click += new System.EventHandler(this.tbColumnDelete_Click);
            // 
            // tbColumnNew
            // 
            this.tbColumnNew.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbColumnNew.Draw3DButton = false;
            this.tbColumnNew.DropDownMenu = null;
            this.tbColumnNew.HotDragDrop = false;
            this.tbColumnNew.Image = ((System.Drawing.Bitmap)(resources.GetObject("tbColumnNew.Image")));
            this.tbColumnNew.ImageIndex = 1;
            this.tbColumnNew.ImageList = this.ilButtons;
            this.tbColumnNew.Location = new System.Drawing.Point(12, 3);
            this.tbColumnNew.Name = "tbColumnNew";
            this.tbColumnNew.Size = new System.Drawing.Size(24, 22);
            this.tbColumnNew.TabIndex = 2;
            this.tbColumnNew.Click += new System.EventHandler(this.tbColumnNew_Click);
            // 
            // pgColumns
            // 
            this.pgColumns.CommandsVisibleIfAvailable = true;
            this.pgColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pgColumns.LargeButtons = false;
            this.pgColumns.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.pgColumns.Location = new System.Drawing.Point(236, 16);
            this.pgColumns.Name = "pgColumns";
            this.pgColumns.Size = new System.Drawing.Size(238, 326);
            this.pgColumns.TabIndex = 1;
            this.pgColumns.Text = "propertyGrid1";
            this.pgColumns.ViewBackColor = System.Drawing.SystemColors.Window;
            this.pgColumns.ViewForeColor = System.Drawing.SystemColors.WindowText;
            this.pgColumns.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.pgColumns_PropertyValueChanged);
            // 
            // errorProvider
            // 
            this.errorProvider.DataMember = null;
            this.errorProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("errorProvider.Icon")));
            // 
            // stiToolBar1
            // 
            this.stiToolBar1.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                       this.tbColumnDelete,
                                                                                       this.tbColumnNew});
            this.stiToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.stiToolBar1.DockPadding.Bottom = 3;
            this.stiToolBar1.DockPadding.Left = 12;
            this.stiToolBar1.DockPadding.Right = 3;
            this.stiToolBar1.DockPadding.Top = 3;
            this.stiToolBar1.Name = "stiToolBar1";
            this.stiToolBar1.Size = new System.Drawing.Size(480, 28);
            this.stiToolBar1.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                  this.gbColumns,
                                                                                  this.stiToolBar1});
            this.panel1.Location = new System.Drawing.Point(8, 64);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(480, 376);
            this.panel1.TabIndex = 2;
            // 
            // gbColumns
            // 
            this.gbColumns.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                    this.pgColumns,
                                                                                    this.splitter1,
                                                                                    this.tvColumns});
            this.gbColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbColumns.Location = new System.Drawing.Point(0, 28);
            this.gbColumns.Name = "gbColumns";
            this.gbColumns.ResHeight = 0;
            this.gbColumns.Size = new System.Drawing.Size(480, 348);
            this.gbColumns.TabIndex = 7;
            this.gbColumns.Text = "Columns";
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(232, 16);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(4, 326);
            this.splitter1.TabIndex = 9;
            this.splitter1.TabStop = false;
            // 
            // stiMenuProvider1
            // 
            this.stiMenuProvider1.Font = new System.Drawing.Font("Arial", 8F);
            // 
            // StiVirtualTableEditForm
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(496, 477);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.panel1,
                                                                          this.lbAlias,
                                                                          this.tbAlias,
                                                                          this.lbName,
                                                                          this.tbName,
                                                                          this.btCancel,
                                                                          this.btOk});
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiVirtualTableEditForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Edit Data Source";
            this.Closed += new System.EventHandler(this.StiVirtualTableEditForm_Closed);
            this.stiToolBar1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.gbColumns.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Both fields are always checked so both error marks can show at once; when both are
		/// empty, focus ends on tbName because it is checked last.
		/// </summary>
		private void btOk_Click(object sender, System.EventArgs e)
		{			
			bool allOk = true;

			if(tbAlias.Text.Trim().Length == 0)
			{
				this.errorProvider.SetError(tbAlias, string.Format(StiLocalization.Errors.FieldRequire, StiLocalization.PropertyMain.Alias));
				allOk = false;
				tbAlias.Focus();
			}
			else this.errorProvider.SetError(tbAlias, "");

			if(tbName.Text.Trim().Length == 0)
			{
				this.errorProvider.SetError(tbName, string.Format(StiLocalization.Errors.FieldRequire, StiLocalization.PropertyMain.Name));
				allOk = false;
				tbName.Focus();
			}
			else this.errorProvider.SetError(tbName, "");

			if(allOk)
			{
				this.DialogResult = DialogResult.OK;
				SaveParam();
				this.Close();
			}
		}

		private void SaveParam()
		{
			dataSource.Name = tbName.Text;
			dataSource.Alias = tbAlias.Text;
		}

		private void btCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void tbColumnNew_Click(object sender, System.EventArgs e)
		{
			dataSource.Columns.Add(new StiDataColumn());
			Build();
			// Selects the last child of the root, which Build creates for the last entry in
			// Columns.
			tvColumns.SelectedNode = tvColumns.Nodes[0].Nodes[tvColumns.Nodes[0].Nodes.Count - 1];
		}

		private void tbColumnDelete_Click(object sender, System.EventArgs e)
		{
			if (MessageBox.Show(StiLocalization.Questions.qnRemove,
				StiLocalization.FormDictionaryDesigner.title,
				MessageBoxButtons.YesNo) == DialogResult.Yes) 
			{
				// Removes the columns of checked child nodes; the tree itself is only rebuilt
				// after the loop, so the enumeration is not disturbed.
				foreach (TreeNode node in tvColumns.Nodes[0].Nodes)
				{
					if (node.Checked) dataSource.Columns.Remove(node.Tag as StiDataColumn);
				}
				Build();
			}
		}

		private void tvColumns_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if (tvColumns.SelectedNode != null)
			{
				pgColumns.SelectedObject = tvColumns.SelectedNode.Tag;
			}
		}

		private void pgColumns_PropertyValueChanged(object s, System.Windows.Forms.PropertyValueChangedEventArgs e)
		{
			// Rebuilds so a node's text follows col.ToString() after an edit; the edited column
			// stays selected through the instance match in Build.
			Build();
		}

		private void StiVirtualTableEditForm_Closed(object sender, System.EventArgs e)
		{
			// Stores layout and tree width under the same keys the constructor reads.
			StiFormsConfig.Save(this, this.Name);
			StiFormsConfig.SetSplitter(this.Name, "Spl", tvColumns.Width);
		}

		/// <summary>
		/// Recursively gives every descendant of node the same checked state.
		/// </summary>
		private void NodeSetCheck(TreeNode node, bool check)
		{
			foreach (TreeNode tn in node.Nodes)
			{
				tn.Checked = check;
				this.NodeSetCheck(tn, check);					
			}			
		}

		private void tvColumns_BeforeCheck(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			// BeforeCheck runs before the node's own state flips, so descendants receive the state
			// it is about to take; checking the unchecked root checks every column node.
			this.NodeSetCheck(e.Node, !e.Node.Checked);
		}

		private void tbName_Enter(object sender, System.EventArgs e)
		{
			oldValue = tbName.Text;
		}

		private void tbName_Leave(object sender, System.EventArgs e)
		{
			// The alias follows the name only if it matched the name on entry: with name and alias
			// both "Orders", renaming to "Sales" sets the alias to "Sales"; an alias of "Order
			// list" stays as it is.
			if (oldValue == tbAlias.Text) tbAlias.Text = tbName.Text;
		}
	}
}
