/*
 * A Windows Forms editor for the shared service list in StiConfig.Services, shown as a tree with a
 * root node, one node per service category, and one node per service whose Tag holds the
 * StiService. BuildServices rebuilds the tree from a container. Selecting a node fills the
 * property grid and the info panel, and sets which toolbar buttons are enabled. Remove, move up or
 * down, drag-drop, add and synchronize change the tree and the shared container together and set
 * isModified. TestSave runs before New, Open and closing, and cancels them when the user picks
 * Cancel. The form's placement and the property grid width are restored in the constructor and
 * stored again when the form closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Reflection;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Viewer;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.PropertyGrid;

namespace Stimulsoft.Report.Design
{
	/// <summary>
	/// Summary description for StiServicesForm.
	/// </summary>
	public class StiServicesForm : Form
	{
		/// <summary>
		/// Set by tvServices_AfterSelect: true when a category node is selected, so tbRemove_Click
		/// removes every service under it rather than one service.
		/// </summary>
		private bool removeCategory = false;
		private System.ComponentModel.IContainer components;
		private Stimulsoft.Controls.StiTreeView tvServices;
		private Stimulsoft.Controls.StiToolBar stiToolBar1;
		private Stimulsoft.Controls.StiToolButton tbRemove;
		private Stimulsoft.Controls.StiToolButton stiToolButton3;
		private System.Windows.Forms.ToolTip toolTip;
		private Stimulsoft.Controls.StiToolButton tbUp;
		private Stimulsoft.Controls.StiToolButton tbDown;
		private System.Windows.Forms.PictureBox pbBitmap;
		private System.Windows.Forms.Label lbAssembly;
		private System.Windows.Forms.Label lbVersion;
		private Stimulsoft.Controls.StiGroupBox gbService;
		private System.Windows.Forms.TextBox tbServiceInfo;
        public StiReportPropertyGrid PropertyGrid;
		private System.Windows.Forms.Splitter splitter1;
		private Stimulsoft.Controls.StiToolButton tbOpen;
		private Stimulsoft.Controls.StiToolButton tbSave;
		private Stimulsoft.Controls.StiToolButton stiToolButton1;
        private MainMenu mainMenu1;
        private MenuItem menuItem5;
        private MenuItem menuItem4;
        private MenuItem menuItem6;
        private MenuItem menuItem7;
        private MenuItem menuItem8;
        private MenuItem menuItem9;
        private MenuItem miRemove;
        private MenuItem miSynchronize;
        private MenuItem miAddServices;
        private StiToolButton tbNew;
        private MenuItem miNew;
        private MenuItem miFile;
        private MenuItem miEdit;
        private ImageList imageList1;
        private StiDesigner designer;
        /// <summary>
        /// Empty means Save writes through StiConfig.Save() with no path; Open and Save As set it
        /// to the chosen file.
        /// </summary>
        private string filename = "";

        /// <summary>
        /// Set by every edit and by property grid changes, cleared by Open, Save and Save As;
        /// TestSave reads it.
        /// </summary>
        private bool isModified = false;

        /// <summary>
        /// Passes loadServices as false, so the shared service list is cleared and the tree starts
        /// empty.
        /// </summary>
        public StiServicesForm(StiDesigner designer)
            : this(designer, false)
        { 
        }

        /// <summary>
        /// The form as the designer's main menu opens it, without a designer.
        /// </summary>
        public StiServicesForm(bool loadServices)
            : this(null, loadServices)
        {
        }

        /// <summary>
        /// InitializeComponent must run first, because BuildServices and the property grid calls
        /// below use the controls it creates.
        /// </summary>
        public StiServicesForm(StiDesigner designer, bool loadServices)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // False clears the shared StiConfig.Services list; true reloads it through
            // StiConfig.Load() before the tree is built.
            if (!loadServices)
            {
                StiConfig.Services.Clear();
            }
            else
            {
                StiConfig.Load();
            }

            this.designer = designer;
            BuildServices();
            PropertyGrid.SetServicesPropertyTabs();
            PropertyGrid.HelpVisible = StiOptions.Designer.PropertyGrid.ShowDescription;
            tvServices.AllowDrop = true;
            StiSettings.Load();
            StiFormSettings.Load(this);
            // Reads the width stored by StiServicesForm_Closed under "StiServicesForm"/"Spl",
            // falling back to the width InitializeComponent set.
            PropertyGrid.Width = StiSettings.GetInt("StiServicesForm", "Spl", PropertyGrid.Width);

            Icon =  StiAppIcons.GetServiceConfiguratorIcon();        
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StiServicesForm));
            this.tvServices = new Stimulsoft.Controls.StiTreeView();
            this.stiToolBar1 = new Stimulsoft.Controls.StiToolBar();
            this.tbDown = new Stimulsoft.Controls.StiToolButton();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tbUp = new Stimulsoft.Controls.StiToolButton();
            this.stiToolButton3 = new Stimulsoft.Controls.StiToolButton();
            this.tbRemove = new Stimulsoft.Controls.StiToolButton();
            this.stiToolButton1 = new Stimulsoft.Controls.StiToolButton();
            this.tbSave = new Stimulsoft.Controls.StiToolButton();
            this.tbOpen = new Stimulsoft.Controls.StiToolButton();
            this.tbNew = new Stimulsoft.Controls.StiToolButton();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.miFile = new System.Windows.Forms.MenuItem();
            this.miNew = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.menuItem9 = new System.Windows.Forms.MenuItem();
            this.miEdit = new System.Windows.Forms.MenuItem();
            this.miAddServices = new System.Windows.Forms.MenuItem();
            this.miRemove = new System.Windows.Forms.MenuItem();
            this.miSynchronize = new System.Windows.Forms.MenuItem();
            this.gbService = new Stimulsoft.Controls.StiGroupBox();
            this.lbAssembly = new System.Windows.Forms.Label();
            this.lbVersion = new System.Windows.Forms.Label();
            this.pbBitmap = new System.Windows.Forms.PictureBox();
            this.tbServiceInfo = new System.Windows.Forms.TextBox();
            this.PropertyGrid = new Stimulsoft.Report.Design.PropertyGrid.StiReportPropertyGrid();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.stiToolBar1.SuspendLayout();
            this.gbService.SuspendLayout();
            this.SuspendLayout();
            // 
            // tvServices
            // 
            this.tvServices.AllowDrop = true;
            this.tvServices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvServices.HideSelection = false;
            this.tvServices.ImageIndex = -1;
            this.tvServices.Location = new System.Drawing.Point(0, 28);
            this.tvServices.Name = "tvServices";
            this.tvServices.SelectedImageIndex = -1;
            this.tvServices.Size = new System.Drawing.Size(316, 321);
            this.tvServices.TabIndex = 9;
            this.tvServices.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvServices_KeyDown);
            this.tvServices.DragOver += new DragEventHandler(tvServices_DragOver);
            this.tvServices.DragDrop += new DragEventHandler(tvServices_DragDrop);
            this.tvServices.AfterSelect += new TreeViewEventHandler(tvServices_AfterSelect);
            this.tvServices.ItemDrag += new ItemDragEventHandler(tvServices_ItemDrag);
            this.tvServices.DragEnter += new DragEventHandler(tvServices_DragEnter);
            // 
            // stiToolBar1
            // 
            this.stiToolBar1.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.tbDown,
            this.tbUp,
            this.stiToolButton3,
            this.tbRemove,
            this.stiToolButton1,
            this.tbSave,
            this.tbOpen,
            this.tbNew});
            this.stiToolBar1.Dock = DockStyle.Top;
            this.stiToolBar1.DockPadding.Bottom = 3;
            this.stiToolBar1.DockPadding.Left = 12;
            this.stiToolBar1.DockPadding.Right = 3;
            this.stiToolBar1.DockPadding.Top = 3;
            this.stiToolBar1.Name = "stiToolBar1";
            this.stiToolBar1.Size = new System.Drawing.Size(544, 28);
            this.stiToolBar1.TabIndex = 10;
            this.stiToolBar1.Text = "stiToolBar1";
            // 
            // tbDown
            // 
            this.tbDown.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbDown.Draw3DButton = false;
            this.tbDown.DropDownMenu = null;
            this.tbDown.HotDragDrop = false;
            this.tbDown.Image = ((System.Drawing.Image)(resources.GetObject("tbDown.Image")));
            this.tbDown.ImageIndex = 5;
            this.tbDown.ImageList = this.imageList1;
            this.tbDown.Location = new System.Drawing.Point(142, 3);
            this.tbDown.Name = "tbDown";
            this.tbDown.Size = new System.Drawing.Size(22, 22);
            this.tbDown.TabIndex = 6;
            this.tbDown.Click += new System.EventHandler(this.tbDown_Click);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // tbUp
            // 
            this.tbUp.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbUp.Draw3DButton = false;
            this.tbUp.DropDownMenu = null;
            this.tbUp.HotDragDrop = false;
            this.tbUp.Image = ((System.Drawing.Image)(resources.GetObject("tbUp.Image")));
            this.tbUp.ImageIndex = 4;
            this.tbUp.ImageList = this.imageList1;
            this.tbUp.Location = new System.Drawing.Point(120, 3);
            this.tbUp.Name = "tbUp";
            this.tbUp.Size = new System.Drawing.Size(22, 22);
            this.tbUp.TabIndex = 5;
            this.tbUp.Click += new System.EventHandler(this.tbUp_Click);
            // 
            // stiToolButton3
            // 
            this.stiToolButton3.Dock = System.Windows.Forms.DockStyle.Left;
            this.stiToolButton3.Draw3DButton = false;
            this.stiToolButton3.DropDownMenu = null;
            this.stiToolButton3.HotDragDrop = false;
            this.stiToolButton3.Location = new System.Drawing.Point(112, 3);
            this.stiToolButton3.Name = "stiToolButton3";
            this.stiToolButton3.Size = new System.Drawing.Size(8, 22);
            this.stiToolButton3.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.stiToolButton3.TabIndex = 2;
            // 
            // tbRemove
            // 
            this.tbRemove.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbRemove.Draw3DButton = false;
            this.tbRemove.DropDownMenu = null;
            this.tbRemove.HotDragDrop = false;
            this.tbRemove.Image = ((System.Drawing.Image)(resources.GetObject("tbRemove.Image")));
            this.tbRemove.ImageIndex = 3;
            this.tbRemove.ImageList = this.imageList1;
            this.tbRemove.Location = new System.Drawing.Point(90, 3);
            this.tbRemove.Name = "tbRemove";
            this.tbRemove.Size = new System.Drawing.Size(22, 22);
            this.tbRemove.TabIndex = 1;
            this.tbRemove.Click += new System.EventHandler(this.tbRemove_Click);
            // 
            // stiToolButton1
            // 
            this.stiToolButton1.Dock = System.Windows.Forms.DockStyle.Left;
            this.stiToolButton1.Draw3DButton = false;
            this.stiToolButton1.DropDownMenu = null;
            this.stiToolButton1.HotDragDrop = false;
            this.stiToolButton1.Location = new System.Drawing.Point(82, 3);
            this.stiToolButton1.Name = "stiToolButton1";
            this.stiToolButton1.Size = new System.Drawing.Size(8, 22);
            this.stiToolButton1.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.stiToolButton1.TabIndex = 12;
            // 
            // tbSave
            // 
            this.tbSave.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbSave.Draw3DButton = false;
            this.tbSave.DropDownMenu = null;
            this.tbSave.HotDragDrop = false;
            this.tbSave.Image = ((System.Drawing.Image)(resources.GetObject("tbSave.Image")));
            this.tbSave.ImageIndex = 2;
            this.tbSave.ImageList = this.imageList1;
            this.tbSave.Location = new System.Drawing.Point(56, 3);
            this.tbSave.Name = "tbSave";
            this.tbSave.Size = new System.Drawing.Size(26, 22);
            this.tbSave.TabIndex = 10;
            this.tbSave.Click += new System.EventHandler(this.tbSave_Click);
            // 
            // tbOpen
            // 
            this.tbOpen.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbOpen.Draw3DButton = false;
            this.tbOpen.DropDownMenu = null;
            this.tbOpen.HotDragDrop = false;
            this.tbOpen.Image = ((System.Drawing.Image)(resources.GetObject("tbOpen.Image")));
            this.tbOpen.ImageIndex = 1;
            this.tbOpen.ImageList = this.imageList1;
            this.tbOpen.Location = new System.Drawing.Point(34, 3);
            this.tbOpen.Name = "tbOpen";
            this.tbOpen.Size = new System.Drawing.Size(22, 22);
            this.tbOpen.TabIndex = 0;
            this.tbOpen.Click += new System.EventHandler(this.tbOpen_Click);
            // 
            // tbNew
            // 
            this.tbNew.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbNew.Draw3DButton = false;
            this.tbNew.DropDownMenu = null;
            this.tbNew.HotDragDrop = false;
            this.tbNew.Image = ((System.Drawing.Image)(resources.GetObject("tbNew.Image")));
            this.tbNew.ImageIndex = 0;
            this.tbNew.ImageList = this.imageList1;
            this.tbNew.Location = new System.Drawing.Point(12, 3);
            this.tbNew.Name = "tbNew";
            this.tbNew.Size = new System.Drawing.Size(22, 22);
            this.tbNew.TabIndex = 13;
            this.tbNew.Click += new System.EventHandler(this.tbNew_Click);
            // 
            // miFile
            // 
            this.miFile.Index = 0;
            this.miFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miNew,
            this.menuItem5,
            this.menuItem4,
            this.menuItem6,
            this.menuItem7,
            this.menuItem8,
            this.menuItem9});
            this.miFile.Text = "&File";
            // 
            // miNew
            // 
            this.miNew.Index = 0;
            this.miNew.Text = "&New";
            this.miNew.Click += new System.EventHandler(this.tbNew_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 1;
            this.menuItem5.Text = "&Open";
            this.menuItem5.Click += new System.EventHandler(this.tbOpen_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 2;
            this.menuItem4.Text = "-";
            // 
            // menuItem6
            // 
            this.menuItem6.Index = 3;
            this.menuItem6.Text = "&Save";
            this.menuItem6.Click += new System.EventHandler(this.tbSave_Click);
            // 
            // menuItem7
            // 
            this.menuItem7.Index = 4;
            this.menuItem7.Text = "Save &As...";
            this.menuItem7.Click += new System.EventHandler(this.miSaveAs_Click);
            // 
            // menuItem8
            // 
            this.menuItem8.Index = 5;
            this.menuItem8.Text = "-";
            // 
            // menuItem9
            // 
            this.menuItem9.Index = 6;
            this.menuItem9.Text = "E&xit";
            this.menuItem9.Click += new System.EventHandler(this.miExit_Click);
            // 
            // miEdit
            // 
            this.miEdit.Index = 1;
            this.miEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miAddServices,
            this.miRemove,
            this.miSynchronize});
            this.miEdit.Text = "&Edit";
            // 
            // miAddServices
            // 
            this.miAddServices.Index = 0;
            this.miAddServices.Text = "&Add Services";
            this.miAddServices.Click += new System.EventHandler(this.miAddServices_Click);
            // 
            // miRemove
            // 
            this.miRemove.Index = 1;
            this.miRemove.Text = "&Remove Service";
            this.miRemove.Click += new System.EventHandler(this.tbRemove_Click);
            // 
            // miSynchronize
            // 
            this.miSynchronize.Index = 2;
            this.miSynchronize.Text = "&Synchronize";
            this.miSynchronize.Click += new System.EventHandler(this.tbSynchronize_Click);
            // 
            // gbService
            // 
            this.gbService.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.lbAssembly,
            this.lbVersion,
            this.pbBitmap,
            this.tbServiceInfo});
            this.gbService.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gbService.Location = new System.Drawing.Point(0, 349);
            this.gbService.Name = "gbService";
            this.gbService.ResHeight = 0;
            this.gbService.Size = new System.Drawing.Size(316, 120);
            this.gbService.TabIndex = 11;
            this.gbService.TabStop = false;
            this.gbService.Text = "Service";
            // 
            // lbAssembly
            // 
            this.lbAssembly.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbAssembly.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbAssembly.Location = new System.Drawing.Point(40, 16);
            this.lbAssembly.Name = "lbAssembly";
            this.lbAssembly.Size = new System.Drawing.Size(271, 24);
            this.lbAssembly.TabIndex = 4;
            this.lbAssembly.Text = "Assembly:";
            // 
            // lbVersion
            // 
            this.lbVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbVersion.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbVersion.Location = new System.Drawing.Point(40, 40);
            this.lbVersion.Name = "lbVersion";
            this.lbVersion.Size = new System.Drawing.Size(271, 24);
            this.lbVersion.TabIndex = 3;
            this.lbVersion.Text = "Version:";
            // 
            // pbBitmap
            // 
            this.pbBitmap.Location = new System.Drawing.Point(8, 16);
            this.pbBitmap.Name = "pbBitmap";
            this.pbBitmap.Size = new System.Drawing.Size(24, 24);
            this.pbBitmap.TabIndex = 1;
            this.pbBitmap.TabStop = false;
            // 
            // tbServiceInfo
            // 
            this.tbServiceInfo.AutoSize = false;
            this.tbServiceInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbServiceInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tbServiceInfo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbServiceInfo.Location = new System.Drawing.Point(3, 69);
            this.tbServiceInfo.Multiline = true;
            this.tbServiceInfo.Name = "tbServiceInfo";
            this.tbServiceInfo.ReadOnly = true;
            this.tbServiceInfo.Size = new System.Drawing.Size(310, 48);
            this.tbServiceInfo.TabIndex = 0;
            this.tbServiceInfo.Text = "";
            // 
            // PropertyGrid
            // 
            this.PropertyGrid.CommandsVisibleIfAvailable = true;
            this.PropertyGrid.Dock = System.Windows.Forms.DockStyle.Right;
            this.PropertyGrid.LargeButtons = false;
            this.PropertyGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.PropertyGrid.Location = new System.Drawing.Point(320, 28);
            this.PropertyGrid.Name = "PropertyGrid";
            this.PropertyGrid.ScrollOffset = 0;
            this.PropertyGrid.Size = new System.Drawing.Size(224, 441);
            this.PropertyGrid.TabIndex = 14;
            this.PropertyGrid.Text = "stiPropertyGrid1";
            this.PropertyGrid.ViewBackColor = System.Drawing.SystemColors.Window;
            this.PropertyGrid.ViewForeColor = System.Drawing.SystemColors.WindowText;
            this.PropertyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(PropertyGrid_PropertyValueChanged);
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter1.Location = new System.Drawing.Point(316, 28);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(4, 441);
            this.splitter1.TabIndex = 15;
            this.splitter1.TabStop = false;
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miFile,
            this.miEdit});
            // 
            // StiServicesForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(544, 469);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.tvServices,
            this.gbService,
            this.splitter1,
            this.PropertyGrid,
            this.stiToolBar1});
            this.MaximizeBox = false;
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "StiServicesForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Services Configurator";
            this.Closing += new System.ComponentModel.CancelEventHandler(StiServicesForm_Closing);
            this.Closed += new System.EventHandler(this.StiServicesForm_Closed);
            this.stiToolBar1.ResumeLayout(false);
            this.gbService.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		
		/// <summary>
		/// Every edit in this form goes straight to this shared container, so StiConfig.Services
		/// changes at once; Save only writes it out.
		/// </summary>
		private StiServiceContainer Services
		{
			get
			{
				return StiConfig.Services;
			}
		}

		private void BuildServices()
		{
			BuildServices(tvServices, Services);
		}

		/// <summary>
		/// Creates a fresh ImageList on each call. Index 0 is the generic service bitmap used by
		/// the root node, and every service and every new category appends one image. Both image
		/// indexes of a node get the value of imgIndex before the increment. Example: services A
		/// and B in one category get A=1, category=2, B=3. The same method fills the selection
		/// dialog in miAddServices_Click.
		/// </summary>
		internal void BuildServices(StiTreeView StiTreeView, StiServiceContainer serviceContainer)
		{
			ImageList imageList = new ImageList();
            imageList.ColorDepth = ColorDepth.Depth32Bit;
			imageList.TransparentColor = Color.Magenta;
			imageList.Images.Add(StiImageUtils.GetImage("Stimulsoft.Base", "Stimulsoft.Base.Bmp.Service.bmp"));

			TreeNode categoryRoot = new TreeNode("Services", 0, 0);
			categoryRoot.Expand();

            StiTreeView.Nodes.Clear();

			// For an empty container the tree stays empty and AfterSelect is called with nothing
			// selected, which disables the buttons and clears the info panel.
			if (serviceContainer.Count != 0)
			{
				StiTreeView.Nodes.Add(categoryRoot);
                StiTreeView.ImageList = imageList;
                
				int imgIndex = 1;
				foreach (StiService service in serviceContainer)
				{
					Image classImage = StiServiceBitmapAttribute.GetImage(service.GetType());
					Image classCategoryImage = StiServiceCategoryBitmapAttribute.GetImage(service.GetType());
					
					// A service type without its own bitmap falls back to the bitmap of the
					// StiService base type; the category image uses the same fallback.
					if (classImage == null)
						classImage = StiServiceBitmapAttribute.GetImage(typeof(StiService));

					if (classCategoryImage == null)
						classCategoryImage = StiServiceBitmapAttribute.GetImage(typeof(StiService));

					
					imageList.Images.Add(classImage);

					TreeNode classItem = new TreeNode(service.GetType().Name, imgIndex, imgIndex++);
					classItem.Tag = service;
					// For the main tree every service comes from Services, so nodes start
					// unchecked. In the add dialog, services the shared list does not already
					// contain start checked.
					classItem.Checked = !Services.Contains(service);
					
					// Categories are matched by their hint text, so services with equal text share
					// one node, and categories keep the order in which they are first seen.
					string categoryName = StiHint.CreateHint(service.ServiceCategory);
					TreeNode nodeCategory = null;
					foreach (TreeNode node in categoryRoot.Nodes)
					{
						if (node.Text == categoryName)
						{
							nodeCategory = node;
							break;
						}
					}

					if (nodeCategory == null)
					{
						imageList.Images.Add(classCategoryImage);
						nodeCategory = new TreeNode(categoryName, imgIndex, imgIndex++);
						categoryRoot.Nodes.Add(nodeCategory);
					}

					nodeCategory.Nodes.Add(classItem);
				}

				categoryRoot.EnsureVisible();							
			}
			else
			{
				tvServices_AfterSelect(this, null);
			}
		}

		/// <summary>
		/// Also reached through the Edit menu and the Delete key. In category mode every service
		/// under the selected category is removed from the container, then the node is removed.
		/// </summary>
		private void tbRemove_Click(object sender, System.EventArgs e)
		{
			if (removeCategory)
			{
				if (tvServices.SelectedNode != null &&
					MessageBox.Show(StiLocalization.Get("Questions", "qnRemoveServiceCategory"), "Services", MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					foreach (TreeNode node in tvServices.SelectedNode.Nodes)
					{
						Services.Remove((StiService)node.Tag);
					}

					tvServices.SelectedNode.Parent.Nodes.Remove(tvServices.SelectedNode);
					isModified = true;
				}
			}

			else
			{
				// In service mode a node without a Tag (root or category) is ignored.
				if (tvServices.SelectedNode != null &&
					tvServices.SelectedNode.Tag != null && 
					MessageBox.Show(StiLocalization.Get("Questions", "qnRemoveService"), "Services", 
					MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					Services.Remove((StiService)tvServices.SelectedNode.Tag);

					TreeNode parentNode = tvServices.SelectedNode.Parent;
					parentNode.Nodes.Remove(tvServices.SelectedNode);
					// A category left without services is removed, so the tree keeps no empty
					// category nodes.
					if (parentNode.Nodes.Count == 0)
					{
						parentNode.Parent.Nodes.Remove(parentNode);
					}
					isModified = true;
				}
			}
		}

		private void ciExpandAll_Click(object sender, System.EventArgs e)
		{
			tvServices.ExpandAll();		
		}

		private void ciCollapseAll_Click(object sender, System.EventArgs e)
		{
			tvServices.CollapseAll();
		}
		
		/// <summary>
		/// There are three cases: nothing selected, a service node (Tag set), or a root or category
		/// node (Tag null, which also empties the property grid).
		/// </summary>
		private void tvServices_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if (tvServices.SelectedNode == null)
			{
				tbRemove.Enabled = false;
				tbUp.Enabled = false;
				tbDown.Enabled = false;
				gbService.Text = "";
				pbBitmap.Image = null;
				lbAssembly.Text = "";
				lbVersion.Text = "";
				PropertyGrid.SelectedObject = null;
			}
			else
			{
				PropertyGrid.SelectedObject = tvServices.SelectedNode.Tag;

				if (tvServices.SelectedNode.Tag != null)
				{
					toolTip.SetToolTip(tbRemove, StiHint.CreateHint("Remove Service"));
					removeCategory = false;
					tbRemove.Enabled = true;

					// Up and Down depend on the position among siblings. Example: in a category of
					// three services, index 2 enables Up and disables Down.
					if (tvServices.SelectedNode.Index == 0)
					{
						tbUp.Enabled = false;
					}
					else
					{
						tbUp.Enabled = true;
					}

					if (tvServices.SelectedNode.Index == tvServices.SelectedNode.Parent.Nodes.Count - 1)
					{
						tbDown.Enabled = false;
					}
					else
					{
						tbDown.Enabled = true;
					}


					StiService service = tvServices.SelectedNode.Tag as StiService;
					Assembly assembly = service.GetType().Assembly;
					gbService.Text = service.GetType().Name;
					// Shows the same bitmap that BuildServices stored at this node's image index.
					pbBitmap.Image = tvServices.ImageList.Images[tvServices.SelectedNode.ImageIndex];
					lbAssembly.Text = StiLocalization.Get("Report", "nameAssembly") + " : " + assembly.GetName().Name + ".dll";
					lbVersion.Text = StiLocalization.Get("PropertyMain", "Version") + " : " + assembly.GetName().Version.ToString();
					tbServiceInfo.Text = service.ServiceInfo;
				}
				else
				{
					tbUp.Enabled = false;
					tbDown.Enabled = false;

					// The root has no parent and cannot be removed; only category nodes turn on
					// removeCategory.
					if (tvServices.SelectedNode.Parent == null)
					{
						removeCategory = false;
						tbRemove.Enabled = false;
					}
					else
					{
						toolTip.SetToolTip(tbRemove, StiHint.CreateHint("Remove Service Category"));
						removeCategory = true;
						tbRemove.Enabled = true;
					}

					gbService.Text = "";
					pbBitmap.Image = null;
					lbAssembly.Text = "";
					lbVersion.Text = "";
				}
			}
		}

		/// <summary>
		/// Expects a selected service node that is not first among its siblings, which the enabled
		/// state of tbUp enforces. The two services trade their slots in the container, found by
		/// IndexOf, so they need not be adjacent there. Example: with [A, X, B], where A and B
		/// share a category, moving B up gives [B, X, A].
		/// </summary>
		private void tbUp_Click(object sender, System.EventArgs e)
		{
			TreeNode parentNode = tvServices.SelectedNode.Parent;
			int TreeNodeIndex = tvServices.SelectedNode.Index;
			int serviceIndex1 = Services.IndexOf(parentNode.Nodes[TreeNodeIndex].Tag as StiService);
			int serviceIndex2 = Services.IndexOf(parentNode.Nodes[TreeNodeIndex - 1].Tag as StiService);
			
			StiService service = Services[serviceIndex1];
			Services[serviceIndex1] = Services[serviceIndex2];
			Services[serviceIndex2] = service;
			tvServices.BeginUpdate();
			TreeNode selectNode = tvServices.SelectedNode;
			parentNode.Nodes.RemoveAt(TreeNodeIndex);
			parentNode.Nodes.Insert(TreeNodeIndex - 1, selectNode);
			// Removing the node drops the selection; selecting it again raises AfterSelect, which
			// recomputes the Up and Down states for the new index.
			tvServices.SelectedNode = selectNode;
			tvServices.EndUpdate();
			isModified = true;
		}

		/// <summary>
		/// Mirror of tbUp_Click; it requires a selected service node that is not last among its
		/// siblings.
		/// </summary>
		private void tbDown_Click(object sender, System.EventArgs e)
		{
			TreeNode parentNode = tvServices.SelectedNode.Parent;
			int TreeNodeIndex = tvServices.SelectedNode.Index;
			int serviceIndex1 = Services.IndexOf(parentNode.Nodes[TreeNodeIndex].Tag as StiService);
			int serviceIndex2 = Services.IndexOf(parentNode.Nodes[TreeNodeIndex + 1].Tag as StiService);

			StiService service = Services[serviceIndex1];
			Services[serviceIndex1] = Services[serviceIndex2];
			Services[serviceIndex2] = service;
			tvServices.BeginUpdate();
			TreeNode selectNode = tvServices.SelectedNode;
			parentNode.Nodes.RemoveAt(TreeNodeIndex);
			parentNode.Nodes.Insert(TreeNodeIndex + 1, selectNode);
			tvServices.SelectedNode = selectNode;
			tvServices.EndUpdate();
			isModified = true;
		}

		private void tvServices_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
			{
				tbRemove_Click(sender, e);
			}

			// Handled keeps the tree from also moving the selection; the Enabled checks stop moves
			// past either end.
			if (e.Shift && e.KeyCode == Keys.Up && tbUp.Enabled)
			{
				e.Handled = true;
				tbUp_Click(sender, e);
			}

			if (e.Shift && e.KeyCode == Keys.Down && tbDown.Enabled)
			{
				e.Handled = true;
				tbDown_Click(sender, e);
			}
		}

		/// <summary>
		/// The root cannot be dragged; services and categories can.
		/// </summary>
		private void tvServices_ItemDrag(object sender, ItemDragEventArgs e)
		{
			if (e.Item is TreeNode && ((TreeNode)e.Item).Parent != null)
			{
				DoDragDrop(e.Item, DragDropEffects.Move);
			}
		}

		private void tvServices_DragEnter(object sender, DragEventArgs e)
		{
			e.Effect = DragDropEffects.Move;		
		}

		/// <summary>
		/// Selecting a sibling under the cursor marks the drop target; DragDrop later uses
		/// SelectedNode as the target, so drops on nodes that are not siblings use the last valid
		/// sibling hovered.
		/// </summary>
		private void tvServices_DragOver(object sender, DragEventArgs e)
		{
			TreeNode treeNode1 = e.Data.GetData(typeof (TreeNode)) as TreeNode;
			TreeNode treeNode2 = this.tvServices.GetNodeAt(tvServices.PointToClient(Cursor.Position));
			if (treeNode1 != null && treeNode2 != null && treeNode1.Parent == treeNode2.Parent)
			{
				this.tvServices.SelectedNode = treeNode2;
			}
		}

		/// <summary>
		/// Puts the dragged node at the target's tree index, and the dragged service at the
		/// target's former container index. Example: with [A, B, C], dragging A onto C gives index
		/// 2, and removing then inserting gives [B, C, A] in both the tree and the container. When
		/// the target has no service in the list, with an index below zero, only the tree changes.
		/// </summary>
		private void tvServices_DragDrop(object sender, DragEventArgs e)
		{
			TreeNode treeNode1 = e.Data.GetData(typeof (TreeNode)) as TreeNode;
			TreeNode treeNode2 = this.tvServices.SelectedNode;

			if (treeNode1 != null && treeNode2 != null &&
				treeNode1.Parent == treeNode2.Parent && treeNode1 != treeNode2)
			{
				tvServices.BeginUpdate();

				int TreeNodeIndex = treeNode2.Parent.Nodes.IndexOf(treeNode2);
				int serviceIndex1 = Services.IndexOf(treeNode2.Tag as StiService);
				if (serviceIndex1 >= 0) Services.Remove(treeNode1.Tag as StiService);

				treeNode2.Parent.Nodes.Remove(treeNode1);
				treeNode2.Parent.Nodes.Insert(TreeNodeIndex, treeNode1);
				if (serviceIndex1 >= 0) Services.Insert(serviceIndex1, treeNode1.Tag as StiService);

				this.tvServices.SelectedNode = treeNode1;

				tvServices.EndUpdate();
				isModified = true;
			}
		}

		/// <summary>
		/// After confirmation, StiConfig.Synchronize changes the shared list and the tree is
		/// rebuilt from it.
		/// </summary>
		private void tbSynchronize_Click(object sender, System.EventArgs e)
		{
			if (MessageBox.Show(StiLocalization.Get("Questions", "qnSynchronizeServices"), "Services", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				StiConfig.Synchronize();
				BuildServices();
				isModified = true;
			}
		}

		/// <summary>
		/// Counterpart of the restore in the constructor: it stores the form placement and the
		/// property grid width under the same key.
		/// </summary>
		private void StiServicesForm_Closed(object sender, System.EventArgs e)
		{
			StiSettings.Load();
			StiFormSettings.Save(this);
			StiSettings.Set("StiServicesForm", "Spl", PropertyGrid.Width);
			StiSettings.Save();
		}

		private void tbOpen_Click(object sender, System.EventArgs e)
		{
			// TestSave returns true only when the user cancelled, so nothing is opened.
			if (TestSave()) return;
			
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = "Stimulsoft Reports.Net Config files (*.Config)|*.Config";
				dialog.Title = "Services";
				dialog.RestoreDirectory = true;
				if (dialog.ShowDialog() == DialogResult.OK && dialog.FileName != "")
				{
					isModified = false;
					filename = dialog.FileName;
					// Replaces the shared service list with the file's content and remembers the
					// path for later saves.
					StiConfig.Load(filename);
					BuildServices();
				}
			}
		}

		private void tbSave_Click(object sender, System.EventArgs e)
		{
			// With no file chosen yet, the list is written through StiConfig.Save() with no path.
			if (filename.Length == 0)
				StiConfig.Save();
			else
				StiConfig.Save(filename);

			isModified = false;
		}

		private void miSaveAs_Click(object sender, System.EventArgs e)
		{
			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				dialog.Filter = "Stimulsoft Reports.Net Config files (*.Config)|*.Config";
				dialog.Title = "Services";
				dialog.RestoreDirectory = true;
				dialog.FileName = filename;
				dialog.DefaultExt = "Config";
				if (dialog.ShowDialog() == DialogResult.OK && dialog.FileName != "")
				{
					isModified = false;
					filename = dialog.FileName;
					StiConfig.Save(filename);
				}
			}
		}

		/// <summary>
		/// Reads the services in the chosen assembly. A thrown exception is logged, and it shows
		/// the same error as an empty result.
		/// </summary>
		private void miAddServices_Click(object sender, System.EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = "StiServices files (*.dll,*.exe)|*.dll;*.exe";
				dialog.Title = "Services";
				dialog.RestoreDirectory = true;
				if (dialog.ShowDialog() == DialogResult.OK && dialog.FileName != "")
				{	
					bool newCore = false;
					StiServiceContainer services = null;
					try
					{
						services = StiServiceContainer.GetServicesFromAssembly(dialog.FileName);
					}
					catch (Exception ex)
					{
						StiLogService.Write(this.GetType(), "GetServicesFromAssembly...ERROR");
						StiLogService.Write(this.GetType(), ex.Message);
						newCore = true;
					}
											
					if (services == null || services.Count == 0 || newCore)
					{
						MessageBox.Show(string.Format(StiLocalization.Get("Errors", "NoServices"), dialog.FileName));
					}
					else
					{
						StiServiceSelectForm form = new StiServiceSelectForm();
						// The dialog tree is built by BuildServices, so only services missing from
						// the shared list start checked.
						BuildServices(form.tvServices, services);
						if (form.ShowDialog() == DialogResult.OK)
						{
							// Walks root, then categories, then services, and appends each checked
							// service to the shared list.
							TreeNode categoryNode = form.tvServices.Nodes[0];
							foreach (TreeNode requiredCategoryNode in categoryNode.Nodes)
							{
								foreach (TreeNode node in requiredCategoryNode.Nodes)
								{
									if (node.Checked)
									{
										Services.Add(node.Tag as StiService);
									}
								}
							}
							BuildServices();
							tvServices.Nodes[0].Expand();

							isModified = true;
						}
					}
				}
			}		
		}

		private void miExit_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Clears the shared list, lets StiConfig.Restore refill it, and forgets the file name, so
		/// the next Save goes to the default location.
		/// </summary>
		private void tbNew_Click(object sender, System.EventArgs e)
		{
			if (TestSave())return;
			filename = "";
			Services.Clear();
			StiConfig.Restore();
			BuildServices();		
		}

		/// <summary>
		/// Returns true only for Cancel. Yes saves through tbSave_Click and No discards, and both
		/// let the caller go on. With no file name the prompt shows "Configuration".
		/// </summary>
		private bool TestSave()
		{
			if (isModified)
			{
				string filename = this.filename;
				if (filename.Length == 0) filename = "Configuration";

				var result = MessageBox.Show(string.Format(StiLocalization.Get("Questions", "qnSaveChanges"), filename), Text, MessageBoxButtons.YesNoCancel);
				if (result == DialogResult.Cancel)
					return true;

				if (result == DialogResult.Yes)
					tbSave_Click(this, EventArgs.Empty);
			}
			return false;
		}

		/// <summary>
		/// Cancel in the save prompt keeps the form open.
		/// </summary>
		private void StiServicesForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			e.Cancel = TestSave();
		}

        /// <summary>
        /// The grid edits the service object in the shared list directly, so any change counts as a
        /// modification.
        /// </summary>
        private void PropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
			isModified = true;
        }

    }
}
