/*
 * Shows a maximized window that keeps a tree of categories, reports and connections, saves that
 * tree to Reports.xml in the application directory, and previews the selected report in an
 * embedded viewer. Each tree node gets its meaning from its Tag (a root, category, report or
 * connection item), and the Is...Node helpers test that tag to choose behaviour throughout. Report
 * and connection items hold only file names. Full paths come from joining those names to the
 * Reports or Connections folder, which is created when first needed. Toolbar buttons, label edits,
 * drag and drop and shortcuts change the tree and move or rewrite files, then call SaveTree, which
 * writes only in design mode. Rendering loads a report, attaches the connections visible from its
 * node, and reuses a compiled assembly from CompiledReports when one exists.
 */
#region Using directives
using System;

using System.IO;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Diagnostics;
using System.Xml;
using System.Globalization;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Controls;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Viewer;
#endregion

namespace Stimulsoft.Report
{
	/// <summary>
	/// Hosts the tree on the left (inside panel3) and the viewer on the right, with a painted
	/// 8-pixel border strip between them.
	/// </summary>
	public class StiBrowserForm : System.Windows.Forms.Form
	{
		#region Fields
		private System.Windows.Forms.PictureBox pictureBox1;
		private Stimulsoft.Controls.StiTreeView tvReports;
		private System.Windows.Forms.ImageList imageListBrowser;
		private Stimulsoft.Controls.StiToolButton toolButtonNewCategory;
		private Stimulsoft.Controls.StiToolButton toolButtonNewReport;
		private Stimulsoft.Controls.StiToolButton toolButtonEdit;
		private Stimulsoft.Controls.StiToolButton stiToolButton1;
		private Stimulsoft.Controls.StiToolButton toolButtonMoveUp;
		private Stimulsoft.Controls.StiToolButton toolButtonMoveDown;
		private Stimulsoft.Controls.StiToolButton toolButtonDelete;
		private Stimulsoft.Controls.StiToolButton toolButtonMoveLeft;
		private Stimulsoft.Controls.StiToolButton toolButtonMoveRight;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel panel5;
		private Stimulsoft.Controls.StiToolButton stiToolButton4;
		private Stimulsoft.Controls.StiToolButton toolButtonDesign;
		private Stimulsoft.Controls.StiToolButton toolButtonNewConnection;

		private System.Windows.Forms.ToolTip toolTip1;
		private Stimulsoft.Controls.StiToolButton toolButtonViewTime;
		private Stimulsoft.Controls.StiToolButton toolButtonDesignTime;
		private Stimulsoft.Controls.StiToolBar toolBarItems;
		private Panel panel8;
		private Panel panel9;
		private Panel panel10;
		private StiToolButton toolButtonCloneReport;
        private StiViewerControl viewerControl;
		private LinkLabel linkLabel1;
        private Panel border;
		private System.ComponentModel.IContainer components;
        private Panel separator1;
        private Panel separator2;

		/// <summary>
		/// Set by the splitter MouseDown handler and cleared on MouseUp; while it is set, MouseMove
		/// records the cursor position in lastPosition.
		/// </summary>
		private bool isHorResize = false;
		private Point lastPosition;
		/// <summary>
		/// When true, expanding or collapsing a node saves the tree. LoadTree sets it true while
		/// rebuilding and false when done, and the Load handler sets it true.
		/// </summary>
		private bool allowCollapseSaveTree = false;

		/// <summary>
		/// Node whose description the lbInf handlers store on Leave; textInf is the text restored
		/// when Escape is pressed in that editor.
		/// </summary>
		private TreeNode nodeInf = null;
		private string textInf = string.Empty;

		/// <summary>
		/// Positions in imageListBrowser used for node icons. Root and categories share index 0,
		/// reports use 1 and connections use 11; the toolbar buttons use other positions in the
		/// same list.
		/// </summary>
		private const int imageIndexCategory = 0;
		private const int imageIndexReport = 1;
		private const int imageIndexConnection = 11;

		private bool isDesignTime = false;
		/// <summary>
		/// Re-entrancy guard, so a GlobalGuiStyleChanged raised while ApplyStyle runs cannot start
		/// ApplyStyle again.
		/// </summary>
		private bool blockApplyStyle = false;

		/// <summary>
		/// Chooses what RenderReport does with a report that rendered without being stopped.
		/// </summary>
		private enum ReportAction {Preview, PreviewInWindow, Print}
		#endregion

		#region Methods
		/// <summary>
		/// Builds the controls and seeds the tree with one root node before calling LoadTree. If
		/// Reports.xml exists, LoadTree clears that placeholder and rebuilds the tree from the
		/// file; otherwise the default root stays.
		/// </summary>
		public StiBrowserForm()
		{
			InitializeComponent();

			// At this point no node is selected, so CheckNodes turns off every button that needs a
			// selection.
			CheckNodes();
			TreeNode nodeRoot = new TreeNode("Reports", imageIndexCategory, imageIndexCategory);
			nodeRoot.Tag = new StiRootItem();
			this.tvReports.Nodes.Add(nodeRoot);
			this.tvReports.SelectedNode = nodeRoot;
			// Without AllowDrop the tree would raise none of the DragEnter, DragOver or DragDrop
			// handlers below.
			this.tvReports.AllowDrop = true;
			LoadTree();

			StiSettings.Load();
			// The stored mode defaults to view mode. Assigning through the property rather than
			// the field reloads the tree and updates the mode buttons, the toolbar and label
			// editing.
			IsDesignTime = StiSettings.GetBool(this.Name, "IsDesignTime", false);

            this.viewerControl.View.BorderStyle = BorderStyle.None;
            this.viewerControl.ToolBar.RoundCorners = true;
            this.viewerControl.StatusBar.RoundCorners = true;
            this.viewerControl.FindBar.RoundCorners = true;
            // The viewer's own close request closes the whole form.
            this.viewerControl.Close += viewerControl_Close;
            // When the global GUI style changes, this form's fixed style and background are
            // applied again.
            this.viewerControl.GlobalGuiStyleChanged += (s, e) =>
            {
                ApplyStyle();
            };

            this.ApplyStyle();
		}

        private void viewerControl_Close(object sender, EventArgs e)
        {
            this.Close();
        }									   
		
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
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Designer layout: a 300-pixel left column (logo, tree panel, link label and two 1-pixel
		/// separators), the border strip at x=300, and the viewer from x=308 to the right edge.
		/// Both separators share the separator1_Paint handler.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StiBrowserForm));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.imageListBrowser = new System.Windows.Forms.ImageList(this.components);
			this.panel3 = new System.Windows.Forms.Panel();
			this.panel5 = new System.Windows.Forms.Panel();
			this.tvReports = new Stimulsoft.Controls.StiTreeView();
			this.panel10 = new System.Windows.Forms.Panel();
			this.panel9 = new System.Windows.Forms.Panel();
			this.toolButtonViewTime = new Stimulsoft.Controls.StiToolButton();
			this.toolButtonDesignTime = new Stimulsoft.Controls.StiToolButton();
			this.toolBarItems = new Stimulsoft.Controls.StiToolBar();
			this.toolButtonMoveRight = new Stimulsoft.Controls.StiToolButton();
			this.toolButtonMoveLeft = new Stimulsoft.Controls.StiToolButton();
			this.toolButtonMoveDown = new Stimulsoft.Controls.StiToolButton();
			this.toolButtonMoveUp = new Stimulsoft.Controls.StiToolButton();
			this.stiToolButton1 = new Stimulsoft.Controls.StiToolButton();
			this.toolButtonCloneReport = new Stimulsoft.Controls.StiToolButton();
			this.toolButtonDelete = new Stimulsoft.Controls.StiToolButton();
			this.toolButtonEdit = new Stimulsoft.Controls.StiToolButton();
			this.toolButtonDesign = new Stimulsoft.Controls.StiToolButton();
			this.stiToolButton4 = new Stimulsoft.Controls.StiToolButton();
			this.toolButtonNewReport = new Stimulsoft.Controls.StiToolButton();
			this.toolButtonNewConnection = new Stimulsoft.Controls.StiToolButton();
			this.toolButtonNewCategory = new Stimulsoft.Controls.StiToolButton();
			this.panel8 = new System.Windows.Forms.Panel();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.border = new System.Windows.Forms.Panel();
			this.viewerControl = new Stimulsoft.Report.Viewer.StiViewerControl();
			this.separator1 = new System.Windows.Forms.Panel();
			this.separator2 = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.panel3.SuspendLayout();
			this.panel5.SuspendLayout();
			this.panel9.SuspendLayout();
			this.toolBarItems.SuspendLayout();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(300, 85);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBox1.TabIndex = 32;
			this.pictureBox1.TabStop = false;
			// 
			// imageListBrowser
			// 
			this.imageListBrowser.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBrowser.ImageStream")));
			this.imageListBrowser.TransparentColor = System.Drawing.Color.Magenta;
			this.imageListBrowser.Images.SetKeyName(0, "");
			this.imageListBrowser.Images.SetKeyName(1, "");
			this.imageListBrowser.Images.SetKeyName(2, "");
			this.imageListBrowser.Images.SetKeyName(3, "");
			this.imageListBrowser.Images.SetKeyName(4, "");
			this.imageListBrowser.Images.SetKeyName(5, "");
			this.imageListBrowser.Images.SetKeyName(6, "");
			this.imageListBrowser.Images.SetKeyName(7, "");
			this.imageListBrowser.Images.SetKeyName(8, "");
			this.imageListBrowser.Images.SetKeyName(9, "");
			this.imageListBrowser.Images.SetKeyName(10, "");
			this.imageListBrowser.Images.SetKeyName(11, "");
			this.imageListBrowser.Images.SetKeyName(12, "");
			this.imageListBrowser.Images.SetKeyName(13, "");
			this.imageListBrowser.Images.SetKeyName(14, "");
			// 
			// panel3
			// 
			this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.panel3.Controls.Add(this.panel5);
			this.panel3.Location = new System.Drawing.Point(0, 88);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(300, 423);
			this.panel3.TabIndex = 47;
			// 
			// panel5
			// 
			this.panel5.Controls.Add(this.tvReports);
			this.panel5.Controls.Add(this.panel10);
			this.panel5.Controls.Add(this.panel9);
			this.panel5.Controls.Add(this.toolBarItems);
			this.panel5.Controls.Add(this.panel8);
			this.panel5.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel5.Location = new System.Drawing.Point(0, 0);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(300, 423);
			this.panel5.TabIndex = 0;
			// 
			// tvReports
			// 
			this.tvReports.BackColor = System.Drawing.Color.White;
			this.tvReports.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tvReports.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tvReports.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.tvReports.HideSelection = false;
			this.tvReports.ImageIndex = 0;
			this.tvReports.ImageList = this.imageListBrowser;
			this.tvReports.LabelEdit = true;
			this.tvReports.Location = new System.Drawing.Point(0, 32);
			this.tvReports.Name = "tvReports";
			this.tvReports.SelectedImageIndex = 0;
			this.tvReports.Size = new System.Drawing.Size(300, 359);
			this.tvReports.TabIndex = 0;
			this.tvReports.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.tvReports_AfterLabelEdit);
			this.tvReports.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.tvReports_AfterCollapse);
			this.tvReports.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.tvReports_AfterExpand);
			this.tvReports.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.tvReports_ItemDrag);
			this.tvReports.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvReports_AfterSelect);
			this.tvReports.DragDrop += new System.Windows.Forms.DragEventHandler(this.tvReports_DragDrop);
			this.tvReports.DragEnter += new System.Windows.Forms.DragEventHandler(this.tvReports_DragEnter);
			this.tvReports.DragOver += new System.Windows.Forms.DragEventHandler(this.tvReports_DragOver);
			this.tvReports.DoubleClick += new System.EventHandler(this.tvReports_DoubleClick);
			this.tvReports.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvReports_KeyDown);
			// 
			// panel10
			// 
			this.panel10.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel10.Location = new System.Drawing.Point(0, 28);
			this.panel10.Name = "panel10";
			this.panel10.Size = new System.Drawing.Size(300, 4);
			this.panel10.TabIndex = 11;
			// 
			// panel9
			// 
			this.panel9.Controls.Add(this.toolButtonViewTime);
			this.panel9.Controls.Add(this.toolButtonDesignTime);
			this.panel9.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel9.Location = new System.Drawing.Point(0, 391);
			this.panel9.Name = "panel9";
			this.panel9.Size = new System.Drawing.Size(300, 32);
			this.panel9.TabIndex = 10;
			// 
			// toolButtonViewTime
			// 
			this.toolButtonViewTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.toolButtonViewTime.Draw3DButton = false;
			this.toolButtonViewTime.DropDownMenu = null;
			this.toolButtonViewTime.HotDragDrop = false;
			this.toolButtonViewTime.ImageIndex = 7;
			this.toolButtonViewTime.Location = new System.Drawing.Point(92, 4);
			this.toolButtonViewTime.Name = "toolButtonViewTime";
			this.toolButtonViewTime.Size = new System.Drawing.Size(80, 22);
			this.toolButtonViewTime.Style = StiToolBarButtonStyle.PushButton;
			this.toolButtonViewTime.TabIndex = 8;
			this.toolButtonViewTime.Text = "View";
			this.toolTip1.SetToolTip(this.toolButtonViewTime, "View Mode");
			this.toolButtonViewTime.UseVisualStyleBackColor = false;
			this.toolButtonViewTime.Click += new System.EventHandler(this.toolButtonViewTime_Click);
			// 
			// toolButtonDesignTime
			// 
			this.toolButtonDesignTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.toolButtonDesignTime.Draw3DButton = false;
			this.toolButtonDesignTime.DropDownMenu = null;
			this.toolButtonDesignTime.HotDragDrop = false;
			this.toolButtonDesignTime.ImageIndex = 6;
			this.toolButtonDesignTime.Location = new System.Drawing.Point(4, 4);
			this.toolButtonDesignTime.Name = "toolButtonDesignTime";
			this.toolButtonDesignTime.Size = new System.Drawing.Size(80, 22);
			this.toolButtonDesignTime.Style = StiToolBarButtonStyle.PushButton;
			this.toolButtonDesignTime.TabIndex = 7;
			this.toolButtonDesignTime.Text = "Design";
			this.toolTip1.SetToolTip(this.toolButtonDesignTime, "Design Mode");
			this.toolButtonDesignTime.UseVisualStyleBackColor = false;
			this.toolButtonDesignTime.Click += new System.EventHandler(this.toolButtonDesignTime_Click);
			// 
			// toolBarItems
			// 
			this.toolBarItems.Controls.Add(this.toolButtonMoveRight);
			this.toolBarItems.Controls.Add(this.toolButtonMoveLeft);
			this.toolBarItems.Controls.Add(this.toolButtonMoveDown);
			this.toolBarItems.Controls.Add(this.toolButtonMoveUp);
			this.toolBarItems.Controls.Add(this.stiToolButton1);
			this.toolBarItems.Controls.Add(this.toolButtonCloneReport);
			this.toolBarItems.Controls.Add(this.toolButtonDelete);
			this.toolBarItems.Controls.Add(this.toolButtonEdit);
			this.toolBarItems.Controls.Add(this.toolButtonDesign);
			this.toolBarItems.Controls.Add(this.stiToolButton4);
			this.toolBarItems.Controls.Add(this.toolButtonNewReport);
			this.toolBarItems.Controls.Add(this.toolButtonNewConnection);
			this.toolBarItems.Controls.Add(this.toolButtonNewCategory);
			this.toolBarItems.Dock = System.Windows.Forms.DockStyle.Top;
			this.toolBarItems.Location = new System.Drawing.Point(0, 0);
			this.toolBarItems.Name = "toolBarItems";
			this.toolBarItems.Padding = new System.Windows.Forms.Padding(12, 3, 3, 3);
			this.toolBarItems.Size = new System.Drawing.Size(300, 28);
			this.toolBarItems.TabIndex = 0;
			// 
			// toolButtonMoveRight
			// 
			this.toolButtonMoveRight.Dock = System.Windows.Forms.DockStyle.Left;
			this.toolButtonMoveRight.Draw3DButton = false;
			this.toolButtonMoveRight.DropDownMenu = null;
			this.toolButtonMoveRight.HotDragDrop = false;
			this.toolButtonMoveRight.ImageIndex = 9;
			this.toolButtonMoveRight.ImageList = this.imageListBrowser;
			this.toolButtonMoveRight.Location = new System.Drawing.Point(248, 3);
			this.toolButtonMoveRight.Name = "toolButtonMoveRight";
			this.toolButtonMoveRight.Size = new System.Drawing.Size(22, 22);
			this.toolButtonMoveRight.TabIndex = 9;
			this.toolTip1.SetToolTip(this.toolButtonMoveRight, "Move Item Level Down");
			this.toolButtonMoveRight.UseVisualStyleBackColor = false;
			this.toolButtonMoveRight.Click += new System.EventHandler(this.toolButtonMoveRight_Click);
			// 
			// toolButtonMoveLeft
			// 
			this.toolButtonMoveLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.toolButtonMoveLeft.Draw3DButton = false;
			this.toolButtonMoveLeft.DropDownMenu = null;
			this.toolButtonMoveLeft.HotDragDrop = false;
			this.toolButtonMoveLeft.ImageIndex = 8;
			this.toolButtonMoveLeft.ImageList = this.imageListBrowser;
			this.toolButtonMoveLeft.Location = new System.Drawing.Point(226, 3);
			this.toolButtonMoveLeft.Name = "toolButtonMoveLeft";
			this.toolButtonMoveLeft.Size = new System.Drawing.Size(22, 22);
			this.toolButtonMoveLeft.TabIndex = 8;
			this.toolTip1.SetToolTip(this.toolButtonMoveLeft, "Move Item Level Up");
			this.toolButtonMoveLeft.UseVisualStyleBackColor = false;
			this.toolButtonMoveLeft.Click += new System.EventHandler(this.toolButtonMoveLeft_Click);
			// 
			// toolButtonMoveDown
			// 
			this.toolButtonMoveDown.Dock = System.Windows.Forms.DockStyle.Left;
			this.toolButtonMoveDown.Draw3DButton = false;
			this.toolButtonMoveDown.DropDownMenu = null;
			this.toolButtonMoveDown.HotDragDrop = false;
			this.toolButtonMoveDown.ImageIndex = 7;
			this.toolButtonMoveDown.ImageList = this.imageListBrowser;
			this.toolButtonMoveDown.Location = new System.Drawing.Point(204, 3);
			this.toolButtonMoveDown.Name = "toolButtonMoveDown";
			this.toolButtonMoveDown.Size = new System.Drawing.Size(22, 22);
			this.toolButtonMoveDown.TabIndex = 6;
			this.toolTip1.SetToolTip(this.toolButtonMoveDown, "Move Item Down");
			this.toolButtonMoveDown.UseVisualStyleBackColor = false;
			this.toolButtonMoveDown.Click += new System.EventHandler(this.toolButtonMoveDown_Click);
			// 
			// toolButtonMoveUp
			// 
			this.toolButtonMoveUp.Dock = System.Windows.Forms.DockStyle.Left;
			this.toolButtonMoveUp.Draw3DButton = false;
			this.toolButtonMoveUp.DropDownMenu = null;
			this.toolButtonMoveUp.HotDragDrop = false;
			this.toolButtonMoveUp.ImageIndex = 6;
			this.toolButtonMoveUp.ImageList = this.imageListBrowser;
			this.toolButtonMoveUp.Location = new System.Drawing.Point(182, 3);
			this.toolButtonMoveUp.Name = "toolButtonMoveUp";
			this.toolButtonMoveUp.Size = new System.Drawing.Size(22, 22);
			this.toolButtonMoveUp.TabIndex = 5;
			this.toolTip1.SetToolTip(this.toolButtonMoveUp, "Move Item Up");
			this.toolButtonMoveUp.UseVisualStyleBackColor = false;
			this.toolButtonMoveUp.Click += new System.EventHandler(this.toolButtonMoveUp_Click);
			// 
			// stiToolButton1
			// 
			this.stiToolButton1.Dock = System.Windows.Forms.DockStyle.Left;
			this.stiToolButton1.Draw3DButton = false;
			this.stiToolButton1.DropDownMenu = null;
			this.stiToolButton1.HotDragDrop = false;
			this.stiToolButton1.Location = new System.Drawing.Point(174, 3);
			this.stiToolButton1.Name = "stiToolButton1";
			this.stiToolButton1.Size = new System.Drawing.Size(8, 22);
			this.stiToolButton1.Style = StiToolBarButtonStyle.Separator;
			this.stiToolButton1.TabIndex = 4;
			this.stiToolButton1.UseVisualStyleBackColor = false;
			// 
			// toolButtonCloneReport
			// 
			this.toolButtonCloneReport.Dock = System.Windows.Forms.DockStyle.Left;
			this.toolButtonCloneReport.Draw3DButton = false;
			this.toolButtonCloneReport.DropDownMenu = null;
			this.toolButtonCloneReport.HotDragDrop = false;
			this.toolButtonCloneReport.ImageIndex = 14;
			this.toolButtonCloneReport.ImageList = this.imageListBrowser;
			this.toolButtonCloneReport.Location = new System.Drawing.Point(152, 3);
			this.toolButtonCloneReport.Name = "toolButtonCloneReport";
			this.toolButtonCloneReport.Size = new System.Drawing.Size(22, 22);
			this.toolButtonCloneReport.TabIndex = 15;
			this.toolTip1.SetToolTip(this.toolButtonCloneReport, "Clone Selected Report");
			this.toolButtonCloneReport.UseVisualStyleBackColor = false;
			this.toolButtonCloneReport.Click += new System.EventHandler(this.toolButtonCloneReport_Click);
			// 
			// toolButtonDelete
			// 
			this.toolButtonDelete.Dock = System.Windows.Forms.DockStyle.Left;
			this.toolButtonDelete.Draw3DButton = false;
			this.toolButtonDelete.DropDownMenu = null;
			this.toolButtonDelete.HotDragDrop = false;
			this.toolButtonDelete.ImageIndex = 5;
			this.toolButtonDelete.ImageList = this.imageListBrowser;
			this.toolButtonDelete.Location = new System.Drawing.Point(130, 3);
			this.toolButtonDelete.Name = "toolButtonDelete";
			this.toolButtonDelete.Size = new System.Drawing.Size(22, 22);
			this.toolButtonDelete.TabIndex = 7;
			this.toolTip1.SetToolTip(this.toolButtonDelete, "Remove Selected Item");
			this.toolButtonDelete.UseVisualStyleBackColor = false;
			this.toolButtonDelete.Click += new System.EventHandler(this.toolButtonDelete_Click);
			// 
			// toolButtonEdit
			// 
			this.toolButtonEdit.Dock = System.Windows.Forms.DockStyle.Left;
			this.toolButtonEdit.Draw3DButton = false;
			this.toolButtonEdit.DropDownMenu = null;
			this.toolButtonEdit.HotDragDrop = false;
			this.toolButtonEdit.ImageIndex = 4;
			this.toolButtonEdit.ImageList = this.imageListBrowser;
			this.toolButtonEdit.Location = new System.Drawing.Point(108, 3);
			this.toolButtonEdit.Name = "toolButtonEdit";
			this.toolButtonEdit.Size = new System.Drawing.Size(22, 22);
			this.toolButtonEdit.TabIndex = 2;
			this.toolTip1.SetToolTip(this.toolButtonEdit, "Edit Selected Item");
			this.toolButtonEdit.UseVisualStyleBackColor = false;
			this.toolButtonEdit.Click += new System.EventHandler(this.toolButtonEdit_Click);
			// 
			// toolButtonDesign
			// 
			this.toolButtonDesign.Dock = System.Windows.Forms.DockStyle.Left;
			this.toolButtonDesign.Draw3DButton = false;
			this.toolButtonDesign.DropDownMenu = null;
			this.toolButtonDesign.HotDragDrop = false;
			this.toolButtonDesign.ImageIndex = 13;
			this.toolButtonDesign.ImageList = this.imageListBrowser;
			this.toolButtonDesign.Location = new System.Drawing.Point(86, 3);
			this.toolButtonDesign.Name = "toolButtonDesign";
			this.toolButtonDesign.Size = new System.Drawing.Size(22, 22);
			this.toolButtonDesign.TabIndex = 14;
			this.toolTip1.SetToolTip(this.toolButtonDesign, "Design Selected Report");
			this.toolButtonDesign.UseVisualStyleBackColor = false;
			this.toolButtonDesign.Click += new System.EventHandler(this.toolButtonDesign_Click);
			// 
			// stiToolButton4
			// 
			this.stiToolButton4.Dock = System.Windows.Forms.DockStyle.Left;
			this.stiToolButton4.Draw3DButton = false;
			this.stiToolButton4.DropDownMenu = null;
			this.stiToolButton4.HotDragDrop = false;
			this.stiToolButton4.Location = new System.Drawing.Point(78, 3);
			this.stiToolButton4.Name = "stiToolButton4";
			this.stiToolButton4.Size = new System.Drawing.Size(8, 22);
			this.stiToolButton4.Style = StiToolBarButtonStyle.Separator;
			this.stiToolButton4.TabIndex = 13;
			this.stiToolButton4.UseVisualStyleBackColor = false;
			// 
			// toolButtonNewReport
			// 
			this.toolButtonNewReport.Dock = System.Windows.Forms.DockStyle.Left;
			this.toolButtonNewReport.Draw3DButton = false;
			this.toolButtonNewReport.DropDownMenu = null;
			this.toolButtonNewReport.HotDragDrop = false;
			this.toolButtonNewReport.ImageIndex = 3;
			this.toolButtonNewReport.ImageList = this.imageListBrowser;
			this.toolButtonNewReport.Location = new System.Drawing.Point(56, 3);
			this.toolButtonNewReport.Name = "toolButtonNewReport";
			this.toolButtonNewReport.Size = new System.Drawing.Size(22, 22);
			this.toolButtonNewReport.TabIndex = 2;
			this.toolTip1.SetToolTip(this.toolButtonNewReport, "Create New Report");
			this.toolButtonNewReport.UseVisualStyleBackColor = false;
			this.toolButtonNewReport.Click += new System.EventHandler(this.toolButtonNewReport_Click);
			// 
			// toolButtonNewConnection
			// 
			this.toolButtonNewConnection.Dock = System.Windows.Forms.DockStyle.Left;
			this.toolButtonNewConnection.Draw3DButton = false;
			this.toolButtonNewConnection.DropDownMenu = null;
			this.toolButtonNewConnection.HotDragDrop = false;
			this.toolButtonNewConnection.ImageIndex = 12;
			this.toolButtonNewConnection.ImageList = this.imageListBrowser;
			this.toolButtonNewConnection.Location = new System.Drawing.Point(34, 3);
			this.toolButtonNewConnection.Name = "toolButtonNewConnection";
			this.toolButtonNewConnection.Size = new System.Drawing.Size(22, 22);
			this.toolButtonNewConnection.TabIndex = 1;
			this.toolTip1.SetToolTip(this.toolButtonNewConnection, "Create New Connection");
			this.toolButtonNewConnection.UseVisualStyleBackColor = false;
			this.toolButtonNewConnection.Click += new System.EventHandler(this.toolButtonNewConnection_Click);
			// 
			// toolButtonNewCategory
			// 
			this.toolButtonNewCategory.Dock = System.Windows.Forms.DockStyle.Left;
			this.toolButtonNewCategory.Draw3DButton = false;
			this.toolButtonNewCategory.DropDownMenu = null;
			this.toolButtonNewCategory.HotDragDrop = false;
			this.toolButtonNewCategory.ImageIndex = 2;
			this.toolButtonNewCategory.ImageList = this.imageListBrowser;
			this.toolButtonNewCategory.Location = new System.Drawing.Point(12, 3);
			this.toolButtonNewCategory.Name = "toolButtonNewCategory";
			this.toolButtonNewCategory.Size = new System.Drawing.Size(22, 22);
			this.toolButtonNewCategory.TabIndex = 0;
			this.toolTip1.SetToolTip(this.toolButtonNewCategory, "Create New Category");
			this.toolButtonNewCategory.UseVisualStyleBackColor = false;
			this.toolButtonNewCategory.Click += new System.EventHandler(this.toolButtonNewCategory_Click);
			// 
			// panel8
			// 
			this.panel8.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel8.Location = new System.Drawing.Point(0, 0);
			this.panel8.Name = "panel8";
			this.panel8.Size = new System.Drawing.Size(300, 423);
			this.panel8.TabIndex = 9;
			// 
			// linkLabel1
			// 
			this.linkLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.linkLabel1.Cursor = System.Windows.Forms.Cursors.Hand;
			this.linkLabel1.Image = ((System.Drawing.Image)(resources.GetObject("linkLabel1.Image")));
			this.linkLabel1.Location = new System.Drawing.Point(0, 523);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(288, 29);
			this.linkLabel1.TabIndex = 48;
			this.linkLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.linkLabel1.Click += new System.EventHandler(this.linkLabel1_Click);
			// 
			// border
			// 
			this.border.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.border.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
			this.border.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
			this.border.Location = new System.Drawing.Point(300, 0);
			this.border.Name = "border";
			this.border.Size = new System.Drawing.Size(8, 550);
			this.border.TabIndex = 49;
			this.border.Paint += new System.Windows.Forms.PaintEventHandler(this.border_Paint);
			// 
			// viewerControl
			// 
			this.viewerControl.AllowDrop = true;
			this.viewerControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.viewerControl.ForeColor = System.Drawing.SystemColors.ControlText;
			this.viewerControl.Location = new System.Drawing.Point(308, 0);
			this.viewerControl.Name = "viewerControl";
			this.viewerControl.PageViewMode = Stimulsoft.Report.Viewer.StiPageViewMode.Continuous;
			this.viewerControl.Report = null;
			this.viewerControl.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.viewerControl.ShowCloseButton = false;
			this.viewerControl.ShowZoom = true;
			this.viewerControl.Size = new System.Drawing.Size(539, 550);
			this.viewerControl.TabIndex = 0;
			// 
			// separator1
			// 
			this.separator1.Location = new System.Drawing.Point(0, 86);
			this.separator1.Name = "separator1";
			this.separator1.Size = new System.Drawing.Size(300, 1);
			this.separator1.TabIndex = 50;
			this.separator1.Paint += new System.Windows.Forms.PaintEventHandler(this.separator1_Paint);
			// 
			// separator2
			// 
			this.separator2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.separator2.Location = new System.Drawing.Point(0, 522);
			this.separator2.Name = "separator2";
			this.separator2.Size = new System.Drawing.Size(300, 1);
			this.separator2.TabIndex = 51;
			this.separator2.Paint += new System.Windows.Forms.PaintEventHandler(this.separator1_Paint);
			// 
			// StiBrowserForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(848, 550);
			this.Controls.Add(this.separator2);
			this.Controls.Add(this.separator1);
			this.Controls.Add(this.border);
			this.Controls.Add(this.linkLabel1);
			this.Controls.Add(this.viewerControl);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.panel3);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "StiBrowserForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Reports Browser";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Closed += new System.EventHandler(this.StiBrowserForm_Closed);
			this.Load += new System.EventHandler(this.StiBrowserForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.panel3.ResumeLayout(false);
			this.panel5.ResumeLayout(false);
			this.panel9.ResumeLayout(false);
			this.toolBarItems.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		/// <summary>
		/// Windows Forms drag and drop goes through OLE, which needs the single-threaded apartment
		/// that STAThread sets.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new StiBrowserForm());
		}

		/// <summary>
		/// Switches between design mode and view mode. Design mode shows the item toolbar, allows
		/// label editing and lets SaveTree write. Every assignment reloads the tree from disk, even
		/// when the value does not change.
		/// </summary>
		public bool IsDesignTime
		{
			get
			{
				return isDesignTime;
			}
			set
			{
				this.isDesignTime = value;

				// Reloading replaces any in-memory state that was never written, such as
				// expansions made in view mode, with the file's state.
				LoadTree();
                this.toolButtonDesignTime.Pushed = value;
                this.toolButtonViewTime.Pushed = !value;
                this.toolBarItems.Visible = value;
                this.tvReports.LabelEdit = value;
            }
		}

		#region Methods.Tree
		/// <summary>
		/// In view mode nothing is written, so changes such as expanding nodes stay in memory only.
		/// </summary>
		private void SaveTree()
		{
			if (!IsDesignTime) return;

			SaveTree(GetReportsTreePath());
		}

		/// <summary>
		/// Switches the application culture to en-US for the write and restores the caller's
		/// culture in finally, even when writing throws. The root element carries version and
		/// application attributes; LoadTree checks only the element's name.
		/// </summary>
		private void SaveTree(string path)
		{
			CultureInfo currentCulture = Application.CurrentCulture;
			try
			{
				Application.CurrentCulture = new CultureInfo("en-US", false);
				XmlTextWriter xmlWriter = new XmlTextWriter(path, Encoding.UTF8);
				xmlWriter.Formatting = System.Xml.Formatting.Indented;
				// The true argument writes standalone="yes" in the XML declaration, which
				// LoadTree's first Read then steps onto.
				xmlWriter.WriteStartDocument(true);
				xmlWriter.WriteStartElement("StiSerializer");
				xmlWriter.WriteAttributeString("version", "1.0");
				xmlWriter.WriteAttributeString("application", "reports.Browser");

				SaveTree(this.tvReports.Nodes, xmlWriter);

				xmlWriter.WriteEndElement();
				xmlWriter.Flush();
				xmlWriter.Close();
			}
			finally
			{
				Application.CurrentCulture = currentCulture;
			}
		}

		/// <summary>
		/// Writes one Item element per node and nests its children inside it, so the XML follows
		/// the tree depth-first. Flags are written only when true. File names and info text pass
		/// through XmlConvert.EncodeName, which escapes characters not allowed in XML names (a
		/// space becomes _x0020_). LoadTree reverses this with DecodeName.
		/// </summary>
		private void SaveTree(TreeNodeCollection nodes, XmlTextWriter xmlWriter)
		{
			foreach (TreeNode node in nodes)
			{
				xmlWriter.WriteStartElement("Item");
				xmlWriter.WriteAttributeString("name", node.Text);

				// When the attribute is absent, LoadTree reads the node as collapsed.
				if (node.IsExpanded)
					xmlWriter.WriteAttributeString("isExpanded", "True");

				if (IsCategoryNode(node))
				{
					StiCategoryItem categoryItem = node.Tag as StiCategoryItem;
					xmlWriter.WriteAttributeString("isCategory", "True");
					// A null Info writes no attribute; on load GetAttribute returns null, and
					// DecodeName passes the null through.
					if (categoryItem.Info != null)
						xmlWriter.WriteAttributeString("info", XmlConvert.EncodeName(categoryItem.Info));
				}

				if (IsReportNode(node))
				{
					StiReportItem reportItem = node.Tag as StiReportItem;
					xmlWriter.WriteAttributeString("isReport", "True");
					xmlWriter.WriteAttributeString("reportFile", XmlConvert.EncodeName(reportItem.ReportFile));
					if (reportItem.Info != null)
						xmlWriter.WriteAttributeString("info", XmlConvert.EncodeName(reportItem.Info));
				}

				// The root item holds no data of its own, so a flag is all that marks it.
				if (IsRootNode(node))
					xmlWriter.WriteAttributeString("isRoot", "True");

				if (IsConnectionNode(node))
				{
					StiConnectionItem connectionItem = node.Tag as StiConnectionItem;
					xmlWriter.WriteAttributeString("isConnection", "True");
					xmlWriter.WriteAttributeString("connectionFile", XmlConvert.EncodeName(connectionItem.ConnectionFile));
					xmlWriter.WriteAttributeString("connectionType", XmlConvert.EncodeName(connectionItem.ConnectionType));
					if (connectionItem.Info != null)
						xmlWriter.WriteAttributeString("info", XmlConvert.EncodeName(connectionItem.Info));
				}

				SaveTree(node.Nodes, xmlWriter);
				xmlWriter.WriteEndElement();
			}
		}

		/// <summary>
		/// When Reports.xml is missing, the current nodes stay as they are; at startup that is the
		/// placeholder root.
		/// </summary>
		private void LoadTree()
		{
            if (File.Exists(GetReportsTreePath()))
            {
                LoadTree(GetReportsTreePath());
            }
		}

		/// <summary>
		/// Rebuilds the tree using a stack of TreeNodeCollection. Each non-empty start element
		/// pushes the current collection and moves into the new node's children; each end element
		/// pops back. Example: &lt;Item isRoot&gt;&lt;Item isCategory/&gt;&lt;/Item&gt; adds the
		/// root to tvReports.Nodes and moves into root.Nodes. The category is empty, so the
		/// collection does not change. The root's end tag pops back to tvReports.Nodes, and the
		/// final StiSerializer end tag pops the collection pushed before parsing.
		/// </summary>
		private void LoadTree(string path)
		{
            this.allowCollapseSaveTree = true;
			// Stops the tree from repainting while nodes are cleared and added; EndUpdate at the
			// end resumes painting.
			this.tvReports.BeginUpdate();
            this.tvReports.Nodes.Clear();

			// Expansion waits until the whole tree is built, so that each node has its children
			// before Expand is called.
			ArrayList expandedNodes = new ArrayList();
            Stack collectionStack = new Stack();
            TreeNodeCollection collection = this.tvReports.Nodes;
			collectionStack.Push(collection);

			CultureInfo currentCulture = Application.CurrentCulture;
			try
			{
				Application.CurrentCulture = new CultureInfo("en-US", false);
				XmlTextReader xmlReader = new XmlTextReader(path);
				// With no resolver, the reader loads no external resources such as DTDs.
				xmlReader.XmlResolver = null;

				// The first Read lands on the XML declaration that SaveTree writes. IsStartElement
				// then calls MoveToContent, which skips whitespace, so the check lands on the
				// first element.
				xmlReader.Read();
				xmlReader.Read();
				// Only a StiSerializer root element is parsed; any other root adds no nodes.
				if (xmlReader.IsStartElement() && (xmlReader.Name == "StiSerializer"))
				{
					xmlReader.Read();                    
				
					while (!xmlReader.EOF)
					{ 
						// Because MoveToContent runs inside IsStartElement, whitespace between
						// elements never becomes a tree node.
						if (xmlReader.IsStartElement())
						{
							string text = xmlReader.GetAttribute("name");
							string isExpandedStr = xmlReader.GetAttribute("isExpanded");
							string isCategoryStr = xmlReader.GetAttribute("isCategory");
							string isRootStr = xmlReader.GetAttribute("isRoot");
							string isReportStr = xmlReader.GetAttribute("isReport");
							string isConnectionStr = xmlReader.GetAttribute("isConnection");

							// Each flag counts as true only when it matches "true" ignoring case;
							// a missing attribute counts as false.
							bool isExpanded = isExpandedStr != null && isExpandedStr.ToLower(CultureInfo.InvariantCulture) == "true";
							bool isCategory = isCategoryStr != null && isCategoryStr.ToLower(CultureInfo.InvariantCulture) == "true";
							bool isRoot = isRootStr != null && isRootStr.ToLower(CultureInfo.InvariantCulture) == "true";
							bool isReport = isReportStr != null && isReportStr.ToLower(CultureInfo.InvariantCulture) == "true";
							bool isConnection = isConnectionStr != null && isConnectionStr.ToLower(CultureInfo.InvariantCulture) == "true";

							TreeNode newElement = new TreeNode(text);

							// The root flag is checked first, so an element with several flags
							// gets the first tag that matches. An element with no flag becomes a
							// node with a null Tag, which every Is...Node test rejects.
							if (isRoot)
							{
                                newElement.ImageIndex = newElement.SelectedImageIndex = imageIndexCategory;
                                newElement.Tag = new StiRootItem();
							}
							else if (isCategory)
							{
								string info = XmlConvert.DecodeName(xmlReader.GetAttribute("info"));
                                newElement.ImageIndex = newElement.SelectedImageIndex = imageIndexCategory;
                                newElement.Tag = new StiCategoryItem(info);
							}
							else if (isReport)
							{
								string reportFile = XmlConvert.DecodeName(xmlReader.GetAttribute("reportFile"));
								string info = XmlConvert.DecodeName(xmlReader.GetAttribute("info"));
                                newElement.ImageIndex = newElement.SelectedImageIndex = imageIndexReport;
                                newElement.Tag = new StiReportItem(reportFile, info);
							}
							else if (isConnection)
							{
								string connectionFile = XmlConvert.DecodeName(xmlReader.GetAttribute("connectionFile"));
								string connectionType = XmlConvert.DecodeName(xmlReader.GetAttribute("connectionType"));
								string info = XmlConvert.DecodeName(xmlReader.GetAttribute("info"));
                                newElement.ImageIndex = newElement.SelectedImageIndex = imageIndexConnection;
                                newElement.Tag = new StiConnectionItem(connectionFile, connectionType, info);
							}

                            // The node joins the current level before the reader decides whether
                            // to move into its children.
                            collection.Add(newElement);
							
							if (isExpanded)expandedNodes.Add(newElement);

                            // A self-closing <Item/> has no end element. Pushing for it would nest
                            // every following sibling under it and unbalance the stack.
                            if (!xmlReader.IsEmptyElement)
							{
                                collectionStack.Push(collection);
                                collection = newElement.Nodes;
							}
						}

						// This check comes after the start-element branch because MoveToContent
						// inside IsStartElement may already have moved onto an end element.
						if (xmlReader.NodeType == XmlNodeType.EndElement)
                            collection = collectionStack.Pop() as TreeNodeCollection;

						xmlReader.Read();
					}
				}
                xmlReader.Close();
			}
			finally
			{
				Application.CurrentCulture = currentCulture;
			}

			// Selects the first top-level node, which is the root in files written by SaveTree.
			this.tvReports.SelectedNode = this.tvReports.Nodes[0];

			foreach (TreeNode node in expandedNodes)node.Expand();
            this.tvReports.EndUpdate();
            // Clears the flag set at the start, so expand and collapse events stop saving.
            this.allowCollapseSaveTree = false;
		}

		/// <summary>
		/// Returns the first free name in the Reports folder: baseName.mrt, then baseName_2.mrt,
		/// baseName_3.mrt and so on. Example: with Sales.mrt and Sales_2.mrt on disk, Sales gives
		/// Sales_3.mrt. Only the file name is returned; GetFullReportFileName adds the folder.
		/// </summary>
		private string GetReportFileName(string baseName)
		{
			string path = GetReportsFolder();
			int index = 1;
			
			while (true)
			{
				string str = null;
				if (index == 1)
					str = baseName + ".mrt";
				else
					str = string.Format("{0}_{1}.mrt", baseName, index);
			
				if (!File.Exists(Path.Combine(path, str)))
					return str;
			
				index++;
			}
		}
		
		/// <summary>
		/// Requires a node tagged with a StiReportItem. For any other tag, the as-cast gives null
		/// and reading ReportFile throws.
		/// </summary>
		private string GetReportFileNameFromNode(TreeNode node)
		{
			return (node.Tag as StiReportItem).ReportFile;
		}
		
		private string GetFullReportFileName(string reportFileName)
		{
			return Path.Combine(GetReportsFolder(), reportFileName);
		}
		
		private string GetFullReportFileNameFromNode(TreeNode node)
		{
			StiReportItem item = node.Tag as StiReportItem;
			string reportFile = item.ReportFile;
			return GetFullReportFileName(reportFile);
		}
		
		/// <summary>
		/// Same numbering rule as GetReportFileName, but with the .mcn extension in the Connections
		/// folder.
		/// </summary>
		private string GetConnectionFileName(string baseName)
		{
			string path = GetConnectionsFolder();
			int index = 1;
			
			while (true)
			{
				string str = null;
				if (index == 1)
					str = baseName + ".mcn";
				else
					str = string.Format("{0}_{1}.mcn", baseName, index);
			
				if (!File.Exists(Path.Combine(path, str)))
					return str;
			
				index++;
			}
		}
		
		private string GetConnectionFileNameFromNode(TreeNode node)
		{
			return (node.Tag as StiConnectionItem).ConnectionFile;
		}
		
		private string GetFullConnectionFileName(string connectionFileName)
		{
			return Path.Combine(GetConnectionsFolder(), connectionFileName);
		}
		
		private string GetFullConnectionFileNameFromNode(TreeNode node)
		{
			StiConnectionItem item = node.Tag as StiConnectionItem;
			string reportFile = item.ConnectionFile;
			return GetFullConnectionFileName(reportFile);
		}
		
		/// <summary>
		/// The tree file sits next to the Reports, Connections and CompiledReports folders under
		/// the application directory.
		/// </summary>
		private string GetReportsTreePath()
		{
			return Path.Combine(StiOptions.Configuration.ApplicationDirectory, "Reports.xml");
		}

		/// <summary>
		/// Each folder getter creates its folder on every call where it is missing, so callers can
		/// write into the returned path directly.
		/// </summary>
		private string GetCompiledReportsFolder()
		{
			string path = Path.Combine(StiOptions.Configuration.ApplicationDirectory, "CompiledReports");
			if (!Directory.Exists(path))
				Directory.CreateDirectory(path);
			return path;
		}

		private string GetReportsFolder()
		{
			string path = Path.Combine(StiOptions.Configuration.ApplicationDirectory, "Reports");
			if (!Directory.Exists(path))
				Directory.CreateDirectory(path);
			return path;
		}

		private string GetConnectionsFolder()
		{
			string path = Path.Combine(StiOptions.Configuration.ApplicationDirectory, "Connections");
			if (!Directory.Exists(path))
				Directory.CreateDirectory(path);
			return path;
		}

		/// <summary>
		/// The four Is...Node tests accept null and identify a node only by the runtime type of its
		/// Tag, never by its icon or text.
		/// </summary>
		private bool IsCategoryNode(TreeNode node)
		{
			return (node != null) && (node.Tag is StiCategoryItem);
		}

		private bool IsReportNode(TreeNode node)
		{
			return (node != null) && (node.Tag is StiReportItem);
		}
		
		private bool IsConnectionNode(TreeNode node)
		{
			return (node != null) && (node.Tag is StiConnectionItem);
		}
		
		private bool IsRootNode(TreeNode node)
		{
			return (node != null) && (node.Tag is StiRootItem);
		}
		
		/// <summary>
		/// Gathers report nodes depth-first, going down only through category children. DeleteClick
		/// uses the result to remove every report file under a category before the category node
		/// goes.
		/// </summary>
		private ArrayList GetAllReportNodesFromCategoryNode(TreeNode node)
		{
			ArrayList list = new ArrayList();
			
			foreach (TreeNode child in node.Nodes)
			{
				if (IsReportNode(child))
					list.Add(child);
			
				if (IsCategoryNode(child))
					list.AddRange(GetAllReportNodesFromCategoryNode(child));
			}
			
			return list;
		}
		
		private ArrayList GetAllConnectionNodesFromCategoryNode(TreeNode node)
		{
			ArrayList list = new ArrayList();
			
			foreach (TreeNode child in node.Nodes)
			{
				if (IsConnectionNode(child))
					list.Add(child);
			
				if (IsCategoryNode(child))
					list.AddRange(GetAllConnectionNodesFromCategoryNode(child));
			}
			
			return list;
		}
		
		/// <summary>
		/// SaveConnection and LoadConnection use the same converter and the same "Reports
		/// Connection" string, so a file written by one is read by the other. Loading fills the
		/// passed object in place.
		/// </summary>
		private void SaveConnection(PriviVel connection, string path)
		{
			new StiSerializing(new StiReportObjectStringConverter()).Serialize(connection, path, "Reports Connection");
		}
		
		private void LoadConnection(PriviVel connection, string path)
		{
			new StiSerializing(new StiReportObjectStringConverter()).Deserialize(connection, path, "Reports Connection");
		}

		/// <summary>
		/// Adds the node under the selection when that is a category or the root. When a report or
		/// connection is selected, it adds the node next to it, under the same parent; with nothing
		/// selected it adds at top level. Selecting the new node raises AfterSelect, which
		/// refreshes the buttons.
		/// </summary>
		private void AddTreeNode(TreeNode node)
		{
			if (IsCategoryNode(this.tvReports.SelectedNode) || IsRootNode(this.tvReports.SelectedNode))
			{
				this.tvReports.SelectedNode.Nodes.Add(node);
			}
			else if (this.tvReports.SelectedNode != null)
			{
				this.tvReports.SelectedNode.Parent.Nodes.Add(node);
			}
			else
			{
				this.tvReports.Nodes.Add(node);
			}

			this.tvReports.SelectedNode = node;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns true when parentNode is a strict ancestor of node, and also when node is null; a
        /// node is not its own ancestor. For Root/A/B, ExistInParent(B, A) is true and
        /// ExistInParent(A, B) is false. DragOver uses this to refuse drops into the dragged node's
        /// own subtree and over empty space.
        /// </summary>
        private bool ExistInParent(TreeNode node, TreeNode parentNode)
		{
			if (node == null) return true;

			node = node.Parent;
			while (node != null)
			{
				if (node == parentNode) return true;
				node = node.Parent;
			}
			return false;
		}
		
		/// <summary>
		/// Design and Clone need a report node. Edit, Delete, Up and Down need a node with a
		/// parent, which rules out the root. Up is off for the first child and Down for the last.
		/// Left is on only when the parent has a parent. Right is on only when the previous sibling
		/// is a category, because MoveRight appends to that sibling. Example: under Root with [Cat,
		/// Rep], selecting Rep enables Up and Right and disables Down and Left.
		/// </summary>
		private void CheckNodes()
		{
			toolButtonDesign.Enabled = toolButtonCloneReport.Enabled = IsReportNode(this.tvReports.SelectedNode);

			bool issCategoryOrReport = ((this.tvReports.SelectedNode != null) && (this.tvReports.SelectedNode.Parent != null));

			this.toolButtonEdit.Enabled = this.toolButtonDelete.Enabled = this.toolButtonMoveUp.Enabled = this.toolButtonMoveDown.Enabled = issCategoryOrReport;

			if (this.tvReports.SelectedNode == null || (this.tvReports.SelectedNode != null && this.tvReports.SelectedNode.Parent == null))
			{
				this.toolButtonMoveUp.Enabled = false;
				this.toolButtonMoveDown.Enabled = false;
				this.toolButtonMoveLeft.Enabled = false;
				this.toolButtonMoveRight.Enabled = false;
				return;
			}
			
			if (this.tvReports.SelectedNode.Index == 0)
			{
				this.toolButtonMoveUp.Enabled = false;
			}
			else
			{
				this.toolButtonMoveUp.Enabled = true;
			}
			
			if (this.tvReports.SelectedNode.Index == this.tvReports.SelectedNode.Parent.Nodes.Count - 1)
			{
				this.toolButtonMoveDown.Enabled = false;
			}
			else
			{
				this.toolButtonMoveDown.Enabled = true;
			}
			
			this.toolButtonMoveLeft.Enabled = this.tvReports.SelectedNode.Parent.Parent != null;
			this.toolButtonMoveRight.Enabled = 
				(this.tvReports.SelectedNode.Index > 0) && 
				IsCategoryNode(this.tvReports.SelectedNode.Parent.Nodes[this.tvReports.SelectedNode.Index - 1]);
		}
		
		/// <summary>
		/// Creates an object of the type named in ConnectionType through StiActivator, then fills
		/// it from the .mcn file if there is one. Without the file, the object keeps its newly
		/// created state. The type name comes from GetType().ToString() in
		/// toolButtonNewConnection_Click.
		/// </summary>
		private PriviVel GetConnectionFromNode(TreeNode node)
		{
            PriviVel connection = StiActivator.CreateObject((node.Tag as StiConnectionItem).ConnectionType) as PriviVel;
			string fullConnectionFileNameFromNode = GetFullConnectionFileNameFromNode(node);

			if (File.Exists(fullConnectionFileNameFromNode))
			{
				LoadConnection(connection, fullConnectionFileNameFromNode);
			}

			return connection;
		}
		
		/// <summary>
		/// Walks from the report upward and collects every connection among the siblings at each
		/// level, stopping before the top-level collection. For Root/[Conn1, Cat/[Conn2, Rep]], Rep
		/// gets Conn2 then Conn1. Connections inside sibling categories are not included, and each
		/// one is loaded from its file again on every call.
		/// </summary>
		private ArrayList GetConnectionsForReportNode(TreeNode reportNode)
		{
			ArrayList list = new ArrayList();
			
			while (reportNode.Parent != null)
			{
				foreach (TreeNode node in reportNode.Parent.Nodes)
				{
					if (IsConnectionNode(node))
					{
						PriviVel connection = GetConnectionFromNode(node);
						list.Add(connection);
					}
				}
			
				reportNode = reportNode.Parent;
			}
			
			return list;
		}
		
		/// <summary>
		/// Loads the node's report file, registers the connections visible from the node, and then
		/// calls Dictionary.Synchronize. When the file is missing, it first saves a new empty
		/// report named after the node, so even Edit, Design or Clone create a file on disk.
		/// </summary>
		private StiReport GetReportFromNode(TreeNode node)
		{
			string nodeText = node.Text;
		
			StiReport report = new StiReport();
			string fullReportFileName = GetFullReportFileNameFromNode(node);
			
			if (!File.Exists(fullReportFileName))
			{
				report.ReportName = nodeText;
				report.ReportAlias = nodeText;
				report.Save(fullReportFileName);
			}
			else
			{
                report.Load(fullReportFileName);
			}
			
			// Register all needed data in the report
			RegData(report, node);
			report.Dictionary.Synchronize();
			
			return report;
		}
		
		/// <summary>
		/// Clearing first removes databases that came from the file or an earlier registration, so
		/// the dictionary holds only the connections found by GetConnectionsForReportNode, in their
		/// order.
		/// </summary>
		private void RegData(StiReport report, TreeNode node)
		{
			report.Dictionary.Databases.Clear();

			ArrayList connections = GetConnectionsForReportNode(node);

			foreach (PriviVel connection in connections)
				report.Dictionary.Databases.Add(connection);
		}
		#endregion

		#region Methods.Render
		/// <summary>
		/// Render report and show preview.
		/// </summary>
		/// <param name="reportAction">Action with render report.</param>
		private void RenderReport(ReportAction reportAction)
		{
			// Does nothing unless a report node is selected and its file exists. The assembly
			// cache name serves as the key: when an assembly with that name exists in
			// CompiledReports, it is loaded instead of compiling again.
			if (IsReportNode(this.tvReports.SelectedNode) && File.Exists(this.GetFullReportFileNameFromNode(this.tvReports.SelectedNode)))
			{
				StiReport report = GetReportFromNode(this.tvReports.SelectedNode);
				string compiledPath = Path.Combine(GetCompiledReportsFolder(), report.GetReportAssemblyCacheName());

				if (File.Exists(compiledPath))
				{
					// Each DoEvents handles pending window messages, so the form can repaint
					// between the long load and compile steps.
					Application.DoEvents();
					report = StiReport.GetReportFromAssembly(compiledPath, true);
					Application.DoEvents();
					report.Rendering += new EventHandler(OnRendering);
					// The report taken from the assembly is a new object, so the connections
					// registered by GetReportFromNode must be added to it again.
					RegData(report, this.tvReports.SelectedNode);
					report.Render(false);
				}
				else
				{
					Application.DoEvents();
					Application.DoEvents();
					// Compiling writes the assembly to compiledPath, so the next call for this
					// report takes the cached branch above. The Rendering handler then goes on the
					// compiled report.
					report.Compile(compiledPath);
					Application.DoEvents();
					report.CompiledReport.Rendering += new EventHandler(OnRendering);
					report.Render(false);
				}

				// A stopped render produces no preview and no print.
				if (!report.IsStopped)
				{
					if (reportAction == ReportAction.PreviewInWindow)
					{
						report.Show();
						return;
					}

					if (reportAction == ReportAction.Preview)
					{
						// Preview puts the result in the embedded viewer at page one;
						// PreviewInWindow opens a separate window instead.
						viewerControl.Report = report;
						viewerControl.FirstPage();
						return;
					}

					if (reportAction == ReportAction.Print)
						report.Print();
				}
			}
		}
		
		/// <summary>
		/// Update status of panels.
		/// </summary>
		private void UpdateStatus()
		{
			CheckNodes();
		}
		
		/// <summary>
		/// Compile all reports.
		/// </summary>
		private void CompileAllReports(TreeNodeCollection nodes)
		{
			foreach (TreeNode node in nodes)
			{
				// Setting SelectedNode raises AfterSelect, so the tree selection and the button
				// states follow the walk node by node.
				this.tvReports.SelectedNode = node;
			
				if (IsReportNode(node))
				{
					StiReport report = GetReportFromNode(node);
					Application.DoEvents();
					string fullPath = Path.Combine(GetCompiledReportsFolder(), report.GetReportAssemblyCacheName());
			
					if (!File.Exists(fullPath))
						report.Compile(fullPath);
				}
			
				if (IsCategoryNode(node) || IsRootNode(node))
					CompileAllReports(node.Nodes);
			}
		}
		#endregion
		#endregion
		
		#region Handlers.ToolBar
		/// <summary>
		/// ToolBar: Create new category.
		/// </summary>
		private void toolButtonNewCategory_Click(object sender, System.EventArgs e)
		{
            // Add folder
	        TreeNode node = new TreeNode("Category", 0, 0);
	        node.Tag = new StiCategoryItem();
	        // The node goes under the selected category or root, or next to a selected report or
	        // connection.
	        this.AddTreeNode(node);
	        // The default name is saved first. The name typed in the inline editor is saved later
	        // by tvReports_AfterLabelEdit.
	        this.SaveTree();
	        // Begin work for edit folder's name
	        node.BeginEdit();
        }
		
		/// <summary>
		/// ToolBar: Create new report.
		/// </summary>
		private void toolButtonNewReport_Click(object sender, System.EventArgs e)
        {
	        TreeNode node = new TreeNode("Report", 1, 1);
	        StiReport report = new StiReport();
	        report.ReportName = "Report";
	        report.ReportAlias = "Report";
	
	        using (StiReportEditForm form = new StiReportEditForm(report))
	        {
		        // The report file and node are created only when the dialog returns OK; cancelling
		        // leaves nothing on disk.
		        if (form.ShowDialog() == DialogResult.OK)
		        {
			        // The file name follows the name chosen in the dialog. With the default name
			        // and Report.mrt already present, the file becomes Report_2.mrt.
			        string name = GetReportFileName(report.ReportName);
			        node.Tag = new StiReportItem(name, string.Empty);
			        node.Text = report.ReportName;
                    report.Save(GetFullReportFileName(name));
			        this.AddTreeNode(node);
                    this.SaveTree();
		        }
	        }
		}

        private void toolButtonNewConnection_Click(object sender, System.EventArgs e)
        {
	        // Create new connection
	        var dialogResult = StiReportNewConnection.CreateNewConnection();
	        // A null result means no connection was created, so no node or file is added.
	        if (dialogResult == null) return;
	
	        TreeNode node = new TreeNode("Connection", imageIndexConnection, imageIndexConnection);

	        // The stored full type name lets GetConnectionFromNode recreate an object of the same
	        // type through StiActivator.
	        StiConnectionItem connectionItem = new StiConnectionItem(dialogResult.Database.GetType().ToString());
	        connectionItem.ConnectionFile = GetConnectionFileName(dialogResult.Database.Name);
	        node.Tag = connectionItem;
	        node.Text = dialogResult.Database.Name;
	
	        // The node is added and the tree saved before the .mcn file is written, so
	        // SaveConnection runs last.
	        this.AddTreeNode(node);
	        this.SaveTree();
				
	        // Save connection
	        string path = GetFullConnectionFileNameFromNode(node);
	        this.SaveConnection(dialogResult.Database, path);
		}
		
		/// <summary>
		/// Attached to Rendering by RenderReport; its body is empty.
		/// </summary>
		private void OnRendering(object sender, EventArgs e)
		{
		}
		#endregion
		
		#region Handlers.Other
		/// <summary>
		/// Execute in browser this link when user click on label.
		/// </summary>
		private void linkLabel1_Click(object sender, System.EventArgs e)
		{
			System.Diagnostics.Process.Start("http://www.reporting.example");
		}
		
		private void StiBrowserForm_Load(object sender, System.EventArgs e)
		{
			// From here on, expanding or collapsing a node saves the tree (in design mode).
			this.allowCollapseSaveTree = true;
		}

		/// <summary>
		/// ToolBar: Remove selected item.
		/// </summary>
		private void toolButtonDelete_Click(object sender, System.EventArgs e)
		{
            // For a category, deletes the files of every report and connection anywhere beneath
            // it, going through subcategories, before the node is removed. For a report or
            // connection, deletes its single file. Files missing on disk are skipped.
            if (IsCategoryNode(this.tvReports.SelectedNode))
			{
				// Category - remove files of all reports and connections inside
				foreach (TreeNode reportNode in GetAllReportNodesFromCategoryNode(this.tvReports.SelectedNode))
				{
					StiReportItem reportItem = reportNode.Tag as StiReportItem;
					if (reportItem != null)
					{
						string path = GetFullReportFileName(reportItem.ReportFile);
						if (File.Exists(path)) File.Delete(path);
					}
				}

				foreach (TreeNode connectionNode in GetAllConnectionNodesFromCategoryNode(this.tvReports.SelectedNode))
				{
					StiConnectionItem connectionItem = connectionNode.Tag as StiConnectionItem;
					if (connectionItem != null)
					{
						string path = GetFullConnectionFileName(connectionItem.ConnectionFile);
						if (File.Exists(path)) File.Delete(path);
					}
				}
			}
			else if (IsReportNode(this.tvReports.SelectedNode))
			{
				// Report - remove file
				if (this.tvReports.SelectedNode.Tag is StiReportItem)
				{
					string path = GetFullReportFileNameFromNode(tvReports.SelectedNode);
					if (File.Exists(path)) File.Delete(path);
				}
			}
			else if (IsConnectionNode(this.tvReports.SelectedNode))
			{
				// Connection - remove file
				if (this.tvReports.SelectedNode.Tag is StiConnectionItem)
				{
					string path = GetFullConnectionFileNameFromNode(tvReports.SelectedNode);
					if (File.Exists(path)) File.Delete(path);
				}
			}
			
			// Removing from the parent's list needs a parent; CheckNodes keeps Delete disabled for
			// the root, and the Delete key checks that state.
			this.tvReports.SelectedNode.Parent.Nodes.Remove(this.tvReports.SelectedNode);
			this.CheckNodes();
			this.SaveTree();
        }

		/// <summary>
		/// ToolBar: Edit selected item.
		/// </summary>
		private void toolButtonEdit_Click(object sender, System.EventArgs e)
		{
            // Reports: on OK, saves to the current file and then, if the name changed, renames the
            // node and moves the file to a new unique name. Example: renaming Sales (Sales.mrt) to
            // Orders when Orders.mrt exists moves the file to Orders_2.mrt. Connections follow the
            // same pattern. Categories start inline label editing, and AfterLabelEdit stores the
            // result.
            if (IsReportNode(this.tvReports.SelectedNode))
			{
				StiReport report = GetReportFromNode(this.tvReports.SelectedNode);
				string currentReportName = report.ReportName;

                using (StiReportEditForm form = new StiReportEditForm(report))
                {
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        StiReportItem item = (this.tvReports.SelectedNode.Tag as StiReportItem);
                        // Saving before the move means the moved file already holds the edited
                        // content.
                        report.Save(GetFullReportFileNameFromNode(this.tvReports.SelectedNode));

                        if (report.ReportName != currentReportName)
                        {
                            string oldReportFile = GetFullReportFileNameFromNode(this.tvReports.SelectedNode);
                            this.tvReports.SelectedNode.Text = report.ReportName;
                            item.ReportFile = GetReportFileName(this.tvReports.SelectedNode.Text);

                            string newReportFile = GetFullReportFileName(item.ReportFile);
                            File.Move(oldReportFile, newReportFile);
                        }

                        // The description is kept in the item too, so Reports.xml carries it
                        // without opening the report.
                        item.Info = report.ReportDescription;
                        SaveTree();
                    }
                }
			}
			else if (IsConnectionNode(this.tvReports.SelectedNode))
			{
				// Edit connection
				PriviVel connection = GetConnectionFromNode(this.tvReports.SelectedNode);
				string oldConnectionName = connection.Name;

                // For connections, the tree is saved only inside the rename branch below, since an
                // edit that keeps the name changes nothing in Reports.xml.
                if (connection.Edit(null, false) == DialogResult.OK)
				{
					SaveConnection(connection, GetFullConnectionFileNameFromNode(this.tvReports.SelectedNode));
					
					if (connection.Name != oldConnectionName)
					{
						string oldConnectionFile = GetFullConnectionFileNameFromNode(this.tvReports.SelectedNode);
						this.tvReports.SelectedNode.Text = connection.Name;
						StiConnectionItem item = (this.tvReports.SelectedNode.Tag as StiConnectionItem);
						item.ConnectionFile = GetConnectionFileName(this.tvReports.SelectedNode.Text);
	
						string newConnectionFile = GetFullConnectionFileName(item.ConnectionFile);
	
						File.Move(oldConnectionFile, newConnectionFile);
                        SaveTree();
                    }
                }
			}
			else if (IsCategoryNode(this.tvReports.SelectedNode))
			{
				// Edit folder
				this.tvReports.SelectedNode.BeginEdit();
			}
			
			UpdateStatus();
        }
		
		/// <summary>
		/// ToolBar: Move selected item up.
		/// </summary>
		private void toolButtonMoveUp_Click(object sender, System.EventArgs e)
		{
            tvReports.BeginUpdate();

            // The node is recorded in StiNodeMemory before it is detached, then loaded back once
            // it is reinserted and selected, so the recorded state is reapplied to the moved node.
            StiNodeMemory nodeMemory = new StiNodeMemory();
            nodeMemory.SaveNode(tvReports.SelectedNode);

            TreeNode parentNode = this.tvReports.SelectedNode.Parent;

            int index = this.tvReports.SelectedNode.Index;
            TreeNode treeNode = this.tvReports.SelectedNode;

            // Remove, then insert one place earlier: for [A,B,C] with B at index 1, removal leaves
            // [A,C] and inserting at 0 gives [B,A,C]. CheckNodes keeps Up disabled at index 0.
            parentNode.Nodes.RemoveAt(index);
            parentNode.Nodes.Insert(index - 1, treeNode);
                
            tvReports.SelectedNode = treeNode;
            nodeMemory.LoadNode(tvReports.SelectedNode);
            nodeMemory.Clear();

            this.tvReports.EndUpdate();

            SaveTree();
		}

		/// <summary>
		/// ToolBar: Move selected item down.
		/// </summary>
		private void toolButtonMoveDown_Click(object sender, System.EventArgs e)
		{
            tvReports.BeginUpdate();

            StiNodeMemory nodeMemory = new StiNodeMemory();
            nodeMemory.SaveNode(tvReports.SelectedNode);

            TreeNode parentNode = this.tvReports.SelectedNode.Parent;

            int index = this.tvReports.SelectedNode.Index;
            TreeNode treeNode = this.tvReports.SelectedNode;

            parentNode.Nodes.RemoveAt(index);
            // After removal the list is one shorter, so index+1 lands just after the former next
            // sibling: [A,B,C] with B at 1 becomes [A,C], then [A,C,B]. Down is disabled for the
            // last child.
            parentNode.Nodes.Insert(index + 1, treeNode);
                
            tvReports.SelectedNode = treeNode;
            nodeMemory.LoadNode(tvReports.SelectedNode);
            nodeMemory.Clear();

            this.tvReports.EndUpdate();
            SaveTree();
		}
		

		/// <summary>
		/// ToolBar: Move selected item left (up one level).
		/// </summary>
		private void toolButtonMoveLeft_Click(object sender, System.EventArgs e)
		{
            tvReports.BeginUpdate();

            StiNodeMemory nodeMemory = new StiNodeMemory();
            nodeMemory.SaveNode(tvReports.SelectedNode);

            TreeNode treeNode = this.tvReports.SelectedNode;
            TreeNode parentNode = this.tvReports.SelectedNode.Parent;
            // The node is inserted into the grandparent's list right after its old parent. For
            // Root/[Cat/[R], X], moving R gives Root/[Cat, R, X]. Left is enabled only when the
            // parent has a parent, which this dereferences.
            int index = parentNode.Index;

            parentNode.Nodes.Remove(treeNode);
            parentNode.Parent.Nodes.Insert(index + 1, treeNode);
                
            tvReports.SelectedNode = treeNode;
            nodeMemory.LoadNode(tvReports.SelectedNode);
            nodeMemory.Clear();

            this.tvReports.EndUpdate();
            SaveTree();
		}

		/// <summary>
		/// ToolBar: Move selected item right (down one level).
		/// </summary>
		private void toolButtonMoveRight_Click(object sender, System.EventArgs e)
		{
            tvReports.BeginUpdate();

            StiNodeMemory nodeMemory = new StiNodeMemory();
            nodeMemory.SaveNode(tvReports.SelectedNode);

            TreeNode treeNode = this.tvReports.SelectedNode;
            // The previous sibling, read before removal shifts the indices, becomes the new
            // parent, and the node is appended as its last child. CheckNodes allows this only when
            // that sibling is a category.
            TreeNode parentNode = this.tvReports.SelectedNode.Parent.Nodes[this.tvReports.SelectedNode.Index - 1];

            treeNode.Parent.Nodes.Remove(treeNode);
            parentNode.Nodes.Add(treeNode);

            tvReports.SelectedNode = treeNode;
            nodeMemory.LoadNode(tvReports.SelectedNode);
            nodeMemory.Clear();

            this.tvReports.EndUpdate();
            SaveTree();
		}
		
		/// <summary>
		/// Form Closed.
		/// </summary>
		private void StiBrowserForm_Closed(object sender, System.EventArgs e)
		{
			// Save settings
			StiSettings.Load();
			// Stores the left panel width and the current mode. The constructor reads IsDesignTime
			// back on the next start.
			StiSettings.Set(this.Name, "HorSplitter", this.panel5.Width);
			StiSettings.Set(this.Name, "IsDesignTime", IsDesignTime);
            StiSettings.Save();
		}

		/// <summary>
		/// ToolBar: Design select report.
		/// </summary>
		private void toolButtonDesign_Click(object sender, System.EventArgs e)
		{
			// Opens the designer for the selected report. When Design returns with a changed
			// ReportName, renames the node and moves the file to a new unique name. The
			// description is copied to the item and the tree saved either way.
			if (IsReportNode(this.tvReports.SelectedNode))
			{
				StiReportItem item = this.tvReports.SelectedNode.Tag as StiReportItem;
				if (item != null)
				{
					StiReport report = GetReportFromNode(this.tvReports.SelectedNode);
					
					string currentReportName = report.ReportName;
					
					report.Design();
					
					if (report.ReportName != currentReportName)
					{
						string oldReportFile = GetFullReportFileNameFromNode(tvReports.SelectedNode);
						this.tvReports.SelectedNode.Text = report.ReportName;
						item.ReportFile = GetReportFileName(this.tvReports.SelectedNode.Text);

						string newReportFile = GetFullReportFileName(item.ReportFile);
						File.Move(oldReportFile, newReportFile);
					}
					
					item.Info = report.ReportDescription;
					SaveTree();
					UpdateStatus();
				}
			}
		}
		
		private void btCompileAll_Click(object sender, System.EventArgs e)
		{
			// Starts from the top-level collection, so every report under the root is checked.
			CompileAllReports(this.tvReports.Nodes);
		}

		private void btPreviewInWindow_Click(object sender, System.EventArgs e)
		{
			RenderReport(ReportAction.PreviewInWindow);
		}

		private void btPreview_Click(object sender, System.EventArgs e)
		{
			RenderReport(ReportAction.Preview);
		}

		private void btClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// ToolBar: Set at design time mode.
		/// </summary>
		private void toolButtonDesignTime_Click(object sender, System.EventArgs e)
		{
			// Setting the mode reloads the tree from disk; see IsDesignTime.
			IsDesignTime = true;
		}

		/// <summary>
		/// ToolBar: Set at view time mode.
		/// </summary>
		private void toolButtonViewTime_Click(object sender, System.EventArgs e)
		{
			IsDesignTime = false;
		}
		
		/// <summary>
		/// Clone report.
		/// </summary>
		private void toolButtonCloneReport_Click(object sender, System.EventArgs e)
        {
            // Loads the selected report, creating its file if missing, and renames the in-memory
            // copy to "<name> Copy". On OK, saves it under a new unique file; this handler does
            // not rewrite the source file. Because a report is selected, AddTreeNode places the
            // clone next to the source.
            StiReport report = GetReportFromNode(this.tvReports.SelectedNode);

		    TreeNode node = new TreeNode(report.ReportName + " Copy", 1, 1);
		    report.ReportName = node.Text;
		    report.ReportAlias = node.Text;
		
		    using (StiReportEditForm form = new StiReportEditForm(report))
		    {
			    if (form.ShowDialog() == DialogResult.OK)
			    {
				    string name = GetReportFileName(report.ReportName);
				    node.Tag = new StiReportItem(name, string.Empty);
				    node.Text = report.ReportName;
                    report.Save(GetFullReportFileName(name));
				    this.AddTreeNode(node);
                    SaveTree();
			    }
		    }
        }
		#endregion
		
		#region Handlers.TreeView
		/// <summary>
		/// TreeView: Double click plays report.
		/// </summary>
		private void tvReports_DoubleClick(object sender, System.EventArgs e)
		{
			// RenderReport does nothing unless the selected node is a report with an existing
			// file.
			RenderReport(ReportAction.Preview);
		}
		
		/// <summary>
		/// TreeView: Label Edit rename node.
		/// </summary>
		private void tvReports_AfterLabelEdit(object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
		{
			// e.Label is null when the edit is cancelled, and then no file is renamed. For a
			// report, the file moves to a unique name built from the new label. The report is then
			// loaded, given the label as name and alias, and saved back, so the file matches the
			// node.
			StiReportItem reportItem = e.Node.Tag as StiReportItem;
			if (reportItem != null)
			{
				if (e.Label != null)
				{
					string oldReportFile = this.GetFullReportFileNameFromNode(e.Node);
					e.Node.Text = e.Label;
					reportItem.ReportFile = GetReportFileName(e.Node.Text);
					string newReportFile = GetFullReportFileName(reportItem.ReportFile);
					File.Move(oldReportFile, newReportFile);

					StiReport report = new StiReport();
					report.Load(newReportFile);
					report.ReportName = e.Label;
					report.ReportAlias = e.Label;
					report.Save(newReportFile);
				}                
			}
			
			StiConnectionItem connectionItem = e.Node.Tag as StiConnectionItem;
			if (connectionItem != null)
			{
				if (e.Label != null)
				{
					string oldConnectionFile = this.GetFullConnectionFileNameFromNode(e.Node);
					e.Node.Text = e.Label;
					connectionItem.ConnectionFile = GetConnectionFileName(e.Node.Text);
					string newConnectionFile = this.GetFullConnectionFileName(connectionItem.ConnectionFile);
					File.Move(oldConnectionFile, newConnectionFile);
					
					PriviVel connection = GetConnectionFromNode(e.Node);
					// Example: Name "Sales" and Alias "Sales" renamed to "Orders" both become
					// "Orders". If Alias was "Sales DB", only Name changes.
					if (connection.Name == connection.Alias)			
						connection.Name = connection.Alias = e.Label;
					else
                        connection.Name = e.Label;
                    
                    SaveConnection(connection, newConnectionFile);
				}
			}
			
			// Categories reach only this step: their new text is saved in Reports.xml and nothing
			// on disk moves.
			if (e.Label != null)
			{
				e.Node.Text = e.Label;
				this.SaveTree();
			}
			
			UpdateStatus();
		}

		/// <summary>
		/// TreeView: Refresh status of buttons.
		/// </summary>
		private void tvReports_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			UpdateStatus();
		}
		
		/// <summary>
		/// TreeView: KeyDown.
		/// </summary>
		private void tvReports_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Every shortcut works only in design mode.
			if (!IsDesignTime) return;
			
			// F5 rebuilds the report's file name from the node text and moves the file. A node
			// titled Orders whose file is Sales.mrt gets Orders.mrt, or Orders_2.mrt when that
			// name is taken.
			if (e.KeyCode == Keys.F5)
			{
				TreeNode node = this.tvReports.SelectedNode;
				StiReportItem item = node.Tag as StiReportItem;
				if (item != null)
				{
					string oldReportFile = GetFullReportFileNameFromNode(node);

					item.ReportFile = this.GetReportFileName(node.Text);

					string newReportFile = this.GetFullReportFileName(item.ReportFile);
					File.Move(oldReportFile, newReportFile);
					SaveTree();
					UpdateStatus();
                }
			}
			
			// Delete and the Ctrl+arrow moves check the buttons' Enabled state, so the CheckNodes
			// rules also apply to the keyboard.
			if (e.KeyCode == Keys.Delete && this.toolButtonDelete.Enabled)
			{
				this.toolButtonDelete_Click(sender, e);
			}
			
			if (e.Control)
			{
				if (e.KeyCode == Keys.Up && this.toolButtonMoveUp.Enabled)
				{
					// Marking the key handled keeps the tree's own Ctrl+arrow navigation from
					// running as well.
					e.Handled = true;
					this.toolButtonMoveUp_Click(sender, e);
				}
				else if (e.KeyCode == Keys.Down && this.toolButtonMoveDown.Enabled)
				{
					e.Handled = true;
					this.toolButtonMoveDown_Click(sender, e);
				}
				else if (e.KeyCode == Keys.Left && this.toolButtonMoveLeft.Enabled)
				{
					e.Handled = true;
					this.toolButtonMoveLeft_Click(sender, e);
				}
				else if (e.KeyCode == Keys.Right && this.toolButtonMoveRight.Enabled)
				{
					e.Handled = true;
					this.toolButtonMoveRight_Click(sender, e);
				}
			}
			
			// Alt+F4 is left alone so it can close the window; a plain F4 opens the editor for the
			// selected item.
			if (e.KeyCode == Keys.F4 && !e.Alt)
			{
				e.Handled = true;
				this.toolButtonEdit_Click(sender, e);
			}
			
			if (e.KeyCode == Keys.Enter && IsReportNode(this.tvReports.SelectedNode))
			{
				e.Handled = true;
				RenderReport(ReportAction.Preview);
			}
		}

		/// <summary>
		/// TreeView: After collapse event.
		/// </summary>
		private void tvReports_AfterCollapse(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// SaveTree writes nothing in view mode, so this only stores expansion state in design
			// mode.
			if (allowCollapseSaveTree)
				this.SaveTree();
		}

		/// <summary>
		/// TreeView: After expand event.
		/// </summary>
		private void tvReports_AfterExpand(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
            if (allowCollapseSaveTree)
                this.SaveTree();
        }

		/// <summary>
		/// TreeView: Initialize drag and drop for a node.
		/// </summary>
		private void tvReports_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
		{
            // The root cannot be dragged, and nothing can be dragged in view mode. The node itself
            // is the drag data, which DragDrop reads back with GetData(typeof(TreeNode)).
            if (!(e.Item is TreeNode) || ((e.Item as TreeNode).Parent == null) || !IsDesignTime)return;
			
			this.DoDragDrop(e.Item, DragDropEffects.Move);
		}

		/// <summary>
		/// TreeView: Drop item.
		/// </summary>
		private void tvReports_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// The drop target is the node DragOver last selected. On a category or the root, the
			// dragged node becomes its last child; on a report or connection, it goes into the
			// target's parent at the target's index. Files dropped from outside are imported as
			// reports instead.
			TreeNode dragNode = e.Data.GetData(typeof(TreeNode)) as TreeNode;
			if (dragNode != null)
			{
				TreeNode dropNode = this.tvReports.SelectedNode;
				if (dragNode != dropNode)
				{
					this.tvReports.BeginUpdate();

                    StiNodeMemory nodeMemory = new StiNodeMemory();
                    nodeMemory.SaveNode(this.tvReports.SelectedNode);

                    if (IsCategoryNode(dropNode) || IsRootNode(dropNode))
					{
                        dragNode.Parent.Nodes.Remove(dragNode);
                        dropNode.Nodes.Add(dragNode);
					}
					else
					{
						// The index is taken before removal. Dragging A onto C in [A,B,C] gives
						// index 2, removal leaves [B,C], and the insert produces [B,C,A].
						int index = dropNode.Parent.Nodes.IndexOf(dropNode);
						
						dragNode.Parent.Nodes.Remove(dragNode);
						dropNode.Parent.Nodes.Insert(index, dragNode);                        
					}

                    tvReports.SelectedNode = dragNode;
					nodeMemory.LoadNode(this.tvReports.SelectedNode);
                    nodeMemory.Clear();
                    this.tvReports.EndUpdate();
                    SaveTree();					
				}
			}
			else
			{
				string[] stringData = e.Data.GetData(DataFormats.FileDrop, true) as string[];
				if (stringData != null)
				{
					// New reports go relative to the node under the cursor: into it when it is a
					// category or the root, otherwise next to it.
					TreeNode node = this.tvReports.GetNodeAt(this.tvReports.PointToClient( Cursor.Position ) );
					if (node != null)
					{
						this.tvReports.SelectedNode = node;
						foreach (string fileName in stringData)
						{
							try
							{
								StiReport report = new StiReport();
								report.Load(fileName);
								
								// The file name is taken before a default "Report" name is
								// replaced. Dropping Invoice.mrt whose ReportName is "Report"
								// gives file Report.mrt (or Report_2.mrt) and node text "Invoice".
								string name = GetReportFileName(report.ReportName);
								if (report.ReportName == "Report")report.ReportName = System.IO.Path.GetFileNameWithoutExtension(fileName);
								TreeNode reportNode = new TreeNode(report.ReportName, 1, 1);
								reportNode.Tag = new StiReportItem(name, report.ReportDescription);
								reportNode.Text = report.ReportName;
								report.Save(GetFullReportFileName(name));
								
								AddTreeNode(reportNode);
								Application.DoEvents();
							}
							catch (Exception ex)
							{
								// A file that fails to load or save is reported and skipped; the
								// remaining files are still imported.
								StiExceptionProvider.Show(ex);
							}
						}
						
						SaveTree();
					}
					return;
				}
			}
		}

		/// <summary>
		/// TreeView: Drag Enter.
		/// </summary>
		private void tvReports_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Any drag entering the tree is accepted as a move at first; DragOver then narrows
			// this as the cursor moves.
			e.Effect = System.Windows.Forms.DragDropEffects.Move;
		}

		/// <summary>
		/// TreeView: Drag Over.
		/// </summary>
		private void tvReports_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (!IsDesignTime)
			{
				e.Effect = DragDropEffects.None;
				return;
			}

			TreeNode node = e.Data.GetData(typeof(TreeNode)) as TreeNode;
			if (node != null)
			{
				TreeNode selectedNode = this.tvReports.GetNodeAt(this.tvReports.PointToClient( Cursor.Position ) );
				// A node drag is allowed over the dragged node itself or any node outside its
				// subtree. Over empty space GetNodeAt returns null, ExistInParent returns true,
				// and the effect becomes None. The selection follows the cursor because DragDrop
				// uses it as the target.
				if ((selectedNode == node) || !ExistInParent(selectedNode, node))
				{
					this.tvReports.SelectedNode = selectedNode;
					e.Effect = DragDropEffects.Move;
				}
				else
				{
					e.Effect = DragDropEffects.None;
				}
			}
			else if (e.Data.GetData(DataFormats.FileDrop, true) is string[])
			{
				// File drops need a node under the cursor, which becomes the selection that
				// AddTreeNode places the imported reports against.
				TreeNode selectedNode = this.tvReports.GetNodeAt(this.tvReports.PointToClient( Cursor.Position ) );
				if (selectedNode != null)
				{
					this.tvReports.SelectedNode = selectedNode;
					e.Effect = DragDropEffects.Move;
				}
				else
				{
					e.Effect = DragDropEffects.None;
				}
			}
		}
		#endregion

		#region Handlers.Splitters
		/// <summary>
		/// HorSplitter: Mouse Down.
		/// </summary>
		private void horSplitter_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Remembers where the drag started; MouseMove updates the position while isHorResize
			// stays set.
			this.lastPosition = Cursor.Position;
			isHorResize = true;
		}

		/// <summary>
		/// HorSplitter: Mouse Move.
		/// </summary>
		private void horSplitter_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Cursor.Current = System.Windows.Forms.Cursors.SizeWE;
			if (isHorResize)
			{
                lastPosition = Cursor.Position;
            }
		}

		/// <summary>
		/// HorSplitter: Mouse Up.
		/// </summary>
		private void horSplitter_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.isHorResize = false;
		}
		#endregion

		#region Handlers.lbInf
		/// <summary>
		/// Stores the editor's text as nodeInf's description when the TextBox loses focus. For a
		/// report, the text is written into the report file and cached in the item; for categories
		/// and connections only the item's Info changes. Tags are exclusive, so at most one branch
		/// runs before the text box is hidden and removed.
		/// </summary>
		private void lbInf_Leave(object sender, System.EventArgs e)
		{
			TextBox textBox = sender as TextBox;

			if (IsReportNode(nodeInf))
			{
				StiReport report = GetReportFromNode(nodeInf);
				report.ReportDescription = textBox.Text;
				string pathReport = GetFullReportFileNameFromNode(nodeInf);
				report.Save(pathReport);
				(nodeInf.Tag as StiReportItem).Info = report.ReportDescription;
				SaveTree();
			}

			if (IsCategoryNode(nodeInf))
			{
				(nodeInf.Tag as StiCategoryItem).Info = textBox.Text;
				SaveTree();
			}

			if (IsConnectionNode(nodeInf))
			{
				(nodeInf.Tag as StiConnectionItem).Info = textBox.Text;
				SaveTree();
			}

			textBox.Visible = false;
			this.Controls.Remove(textBox);
		}

		private void lbInf_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Restores the original text and moves focus to the tree. That raises Leave, which
			// stores the restored text.
			if (e.KeyCode == Keys.Escape) 
			{
				(sender as TextBox).Text = textInf;
				tvReports.Focus();
			}
		}
		#endregion

        #region Handlers.StiSkinStyle
        /// <summary>
        /// Applies the Office2016White style to the viewer and then overrides the view and viewer
        /// background, so the fixed color wins over the style's own. The guard stops a style-change
        /// event raised meanwhile from running this again.
        /// </summary>
        private void ApplyStyle()
        {
            if (this.blockApplyStyle) return;

            this.blockApplyStyle = true;

            this.viewerControl.ApplyStyle(StiGlobalGuiStyle.Office2016White);

            this.viewerControl.View.BackColor = this.viewerControl.BackColor = Color.FromArgb(255, 220, 226, 232);

            this.blockApplyStyle = false;
        }

        /// <summary>
        /// Draws a dashed 300-pixel line along the top of the 1-pixel-high panel; both separators
        /// use this handler.
        /// </summary>
        private void separator1_Paint(object sender, PaintEventArgs e)
        {
            using (Pen pen = new Pen(Color.FromArgb(170, 183, 187, 191), 1))
            {
                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

                e.Graphics.DrawLine(pen, 0, 0, 300, 0);
            }                
        }

        /// <summary>
        /// Paints the right 4 of the strip's 8 pixels (x from 4 to 8): first a solid fill in the
        /// viewer's background color, then a horizontal gradient (angle 0) from semi-transparent
        /// gray to semi-transparent background. The left 4 pixels keep the panel's gray BackColor.
        /// </summary>
        private void border_Paint(object sender, PaintEventArgs e)
        {
            var rectGrad = new Rectangle(4, 0, 4, this.border.Height);

            using (SolidBrush brush = new SolidBrush(Color.FromArgb(255, 220, 226, 232)))
            {
                e.Graphics.FillRectangle(brush, rectGrad);
            }

            using (LinearGradientBrush brush = new LinearGradientBrush(rectGrad, Color.FromArgb(153, 183, 187, 191), Color.FromArgb(153, 220, 226, 232), 0F))
            {
                e.Graphics.FillRectangle(brush, rectGrad);
            }
        }
        #endregion
    }
}
