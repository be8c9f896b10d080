/*
 * A modal dialog that edits the image sources of a StiImage. These sources are a loaded picture,
 * an image-data expression, an image URL expression, a data column and a file path. The
 * constructor copies each source into its own tab and picks the tab to open on. Nothing is written
 * back until OK, which copies every tab's value back at once, not just the active tab's. Escape,
 * Cancel or closing the window leave the image untouched. Window placement is restored on open and
 * saved on close through StiFormSettings.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Resources;
using System.ComponentModel;

using Stimulsoft.Base.Serializing;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.Components.Design
{
	public class StiImageEditorForm : System.Windows.Forms.Form
	{
		public enum StartTab
		{
			None,
			Image,
			ImageData,
			ImageURL,
			DataColumn,
            File
		}

		private StiImage image;
		private System.Windows.Forms.ImageList ilData;
		public Stimulsoft.Controls.StiToolBar tbTool;
		private Stimulsoft.Controls.StiToolButton tbOpen;
		private Stimulsoft.Controls.StiToolButton tbRemove;
		private Stimulsoft.Controls.StiTabulator TabControl;
		private Stimulsoft.Editor.SyntaxEdit syntaxEdit1;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonCancel;
		private Stimulsoft.Editor.SyntaxEdit syntaxEdit2;
		private Stimulsoft.Editor.SyntaxEdit syntaxEdit3;
		private Stimulsoft.Report.Design.Editors.StiCodeEditor codeEditorImageData;
		private Stimulsoft.Report.Design.Editors.StiCodeEditor codeEditorImageURL;
        private PictureBox pictureBoxImage;
        private TreeView treeViewDataColumn;
        private Stimulsoft.Controls.StiTabulatorPage pageImage;
        private Stimulsoft.Controls.StiTabulatorPage pageImageURL;
        private Stimulsoft.Controls.StiTabulatorPage pageImageData;
        private Stimulsoft.Controls.StiTabulatorPage pageDataColumn;
        private Stimulsoft.Controls.StiTabulatorPage pageFile;
        private Stimulsoft.Controls.StiButtonEdit buttonEditFilePath;
		private System.ComponentModel.IContainer components;

		public StiImageEditorForm(StiImage image):this(image, StartTab.None)
		{
		}

		/// <summary>
		/// Fills every tab from the image, then chooses the opening tab. It must run after
		/// InitializeComponent, because all the controls it touches are created there.
		/// </summary>
		public StiImageEditorForm(StiImage image, StartTab startTab)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.image = image;
			pictureBoxImage.Image	= image.Image;
			codeEditorImageData.Text	= image.ImageData.Value;
			codeEditorImageURL.Text	= image.ImageURL.Value;
            buttonEditFilePath.Text = image.File;
			// Both editors are bound to the image's report in expression mode, so their text is
			// edited as report expressions rather than plain strings.
			codeEditorImageData.Init(image.Report, StiCodeEditorMode.EditorExpression);
			codeEditorImageURL.Init(image.Report, StiCodeEditorMode.EditorExpression);

			if (!this.DesignMode) Localize();

			// Must come after this.image is assigned, because the tree is built from
			// image.Report.Dictionary.
			BuildDataColumn();

			StiSettings.Load();
			StiFormSettings.Load(this);

			// With no explicit tab, the first non-empty source wins in this order: picture, data
			// column, image data, URL, file. For example, an image with both a data column and a
			// URL opens on the data column. If every source is empty, the tab control keeps its
			// default selection.
			if (startTab == StartTab.None)
			{
				if (image.Image != null)TabControl.SelectedTab = pageImage;
				else if ((image.DataColumn != null) && (image.DataColumn.Trim().Length > 0))TabControl.SelectedTab = pageDataColumn;
				else if ((image.ImageData != null) && (image.ImageData.Value.Trim().Length > 0))TabControl.SelectedTab = pageImageData;
				else if ((image.ImageURL != null) && (image.ImageURL.Value.Trim().Length > 0))TabControl.SelectedTab = pageImageURL;
                else if ((image.File != null) && (image.File.Trim().Length > 0)) TabControl.SelectedTab = pageFile;
			}
			else
			if (startTab == StartTab.Image)TabControl.SelectedTab = pageImage;
			else if (startTab == StartTab.ImageURL)TabControl.SelectedTab = pageImageURL;
			else if (startTab == StartTab.ImageData)TabControl.SelectedTab = pageImageData;
			else if (startTab == StartTab.DataColumn)TabControl.SelectedTab = pageDataColumn;
            else if (startTab == StartTab.File) TabControl.SelectedTab = pageFile;

            if (!this.DesignMode) this.Icon = StiAppIcons.GetDesignerIcon();

			// Page visibility comes from global designer options and is applied after the tab
			// choice, whatever that choice was.
			pageImage.Invisible = !StiOptions.Designer.Editors.ImageEditor.ShowImageTabPage;
			pageDataColumn.Invisible = !StiOptions.Designer.Editors.ImageEditor.ShowDataColumnTabPage;
			pageImageData.Invisible = !StiOptions.Designer.Editors.ImageEditor.ShowImageDataTabPage;
			pageImageURL.Invisible = !StiOptions.Designer.Editors.ImageEditor.ShowImageURLTabPage;
            pageFile.Invisible = !StiOptions.Designer.Editors.ImageEditor.ShowFileTabPage;
        }

		private void Localize()
		{
			this.Text							= StiLocalization.Get("PropertyMain", "Image");
			this.tbOpen.Text					= StiLocalization.Get("Buttons", "Open");
			this.tbRemove.Text					= StiLocalization.Get("Buttons", "Remove");
			this.buttonOk.Text					= StiLocalization.Get("Buttons", "Ok");
			this.buttonCancel.Text				= StiLocalization.Get("Buttons", "Cancel");
			this.pageDataColumn.Text			= StiLocalization.Get("PropertyMain", "DataColumn");
            this.pageImage.Text					= StiLocalization.Get("PropertyMain", "Image");
            this.pageImageURL.Text				= StiLocalization.Get("PropertyMain", "ImageURL");
            this.pageImageData.Text				= StiLocalization.Get("PropertyMain", "ImageData");
            this.pageFile.Text                  = StiLocalization.Get("PropertyMain", "File");
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// The tree's image list is the shared StiDataBuilder.Images, not one held in
				// components. It is detached here so the disposed tree no longer refers to it.
				this.treeViewDataColumn.ImageList = null;
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StiImageEditorForm));
            this.ilData = new System.Windows.Forms.ImageList(this.components);
            this.pictureBoxImage = new System.Windows.Forms.PictureBox();
            this.tbTool = new Stimulsoft.Controls.StiToolBar();
            this.tbRemove = new Stimulsoft.Controls.StiToolButton();
            this.tbOpen = new Stimulsoft.Controls.StiToolButton();
            this.TabControl = new Stimulsoft.Controls.StiTabulator();
            this.pageImage = new Stimulsoft.Controls.StiTabulatorPage();
            this.pageDataColumn = new Stimulsoft.Controls.StiTabulatorPage();
            this.treeViewDataColumn = new System.Windows.Forms.TreeView();
            this.pageImageData = new Stimulsoft.Controls.StiTabulatorPage();
            this.codeEditorImageData = new Stimulsoft.Report.Design.Editors.StiCodeEditor();
            this.syntaxEdit1 = new Stimulsoft.Editor.SyntaxEdit(this.components);
            this.pageImageURL = new Stimulsoft.Controls.StiTabulatorPage();
            this.codeEditorImageURL = new Stimulsoft.Report.Design.Editors.StiCodeEditor();
            this.syntaxEdit2 = new Stimulsoft.Editor.SyntaxEdit(this.components);
            this.syntaxEdit3 = new Stimulsoft.Editor.SyntaxEdit(this.components);
            this.pageFile = new Stimulsoft.Controls.StiTabulatorPage();
            this.buttonEditFilePath = new Stimulsoft.Controls.StiButtonEdit();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.tbTool.SuspendLayout();
            this.TabControl.SuspendLayout();
            this.pageImage.SuspendLayout();
            this.pageDataColumn.SuspendLayout();
            this.pageImageData.SuspendLayout();
            this.codeEditorImageData.SuspendLayout();
            this.pageImageURL.SuspendLayout();
            this.codeEditorImageURL.SuspendLayout();
            this.pageFile.SuspendLayout();
            this.SuspendLayout();
            // 
            // ilData
            // 
            this.ilData.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.ilData.ImageSize = new System.Drawing.Size(16, 16);
            this.ilData.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilData.ImageStream")));
            this.ilData.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // pictureBoxImage
            // 
            this.pictureBoxImage.BackColor = System.Drawing.SystemColors.Window;
            this.pictureBoxImage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxImage.Location = new System.Drawing.Point(4, 32);
            this.pictureBoxImage.Name = "pictureBoxImage";
            this.pictureBoxImage.Size = new System.Drawing.Size(540, 288);
            this.pictureBoxImage.TabIndex = 3;
            this.pictureBoxImage.TabStop = false;
            // 
            // tbTool
            // 
            this.tbTool.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                  this.tbRemove,
                                                                                  this.tbOpen});
            this.tbTool.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbTool.DockPadding.Bottom = 3;
            this.tbTool.DockPadding.Left = 12;
            this.tbTool.DockPadding.Right = 3;
            this.tbTool.DockPadding.Top = 3;
            this.tbTool.Location = new System.Drawing.Point(4, 4);
            this.tbTool.Name = "tbTool";
            this.tbTool.Size = new System.Drawing.Size(540, 28);
            this.tbTool.TabIndex = 57;
            this.tbTool.Text = "stiToolBar1";
            // 
            // tbRemove
            // 
            this.tbRemove.AutoSize = true;
            this.tbRemove.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbRemove.Draw3DButton = false;
            this.tbRemove.DropDownMenu = null;
            this.tbRemove.HotDragDrop = false;
            this.tbRemove.Image = ((System.Drawing.Image)(resources.GetObject("tbRemove.Image")));
            this.tbRemove.ImageIndex = 1;
            this.tbRemove.ImageList = this.ilData;
            this.tbRemove.Location = new System.Drawing.Point(69, 3);
            this.tbRemove.Name = "tbRemove";
            this.tbRemove.Size = new System.Drawing.Size(71, 22);
            this.tbRemove.TabIndex = 1;
            this.tbRemove.Text = "Remove";
            this.tbRemove.Click += new System.EventHandler(this.tbClear_Click);
            // 
            // tbOpen
            // 
            this.tbOpen.AutoSize = true;
            this.tbOpen.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbOpen.Draw3DButton = false;
            this.tbOpen.DropDownMenu = null;
            this.tbOpen.HotDragDrop = false;
            this.tbOpen.Image = ((System.Drawing.Image)(resources.GetObject("tbOpen.Image")));
            this.tbOpen.ImageIndex = 0;
            this.tbOpen.ImageList = this.ilData;
            this.tbOpen.Location = new System.Drawing.Point(12, 3);
            this.tbOpen.Name = "tbOpen";
            this.tbOpen.Size = new System.Drawing.Size(57, 22);
            this.tbOpen.TabIndex = 0;
            this.tbOpen.Text = "Open";
            this.tbOpen.Click += new System.EventHandler(this.tbOpen_Click);
            // 
            // TabControl
            // 
            this.TabControl.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.TabControl.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                      this.pageImage,
                                                                                      this.pageDataColumn,
                                                                                      this.pageImageData,
                                                                                      this.pageImageURL,
                                                                                      this.pageFile});
            this.TabControl.Location = new System.Drawing.Point(4, 4);
            this.TabControl.Name = "TabControl";
            this.TabControl.Size = new System.Drawing.Size(632, 324);
            this.TabControl.TabIndex = 58;
            this.TabControl.TabTitlePosition = Stimulsoft.Controls.StiTabTitlePosition.Left;
            this.TabControl.TitleBackColor = System.Drawing.SystemColors.Control;
            this.TabControl.TitleHeight = 22;
            // 
            // pageImage
            // 
            this.pageImage.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                     this.pictureBoxImage,
                                                                                     this.tbTool});
            this.pageImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageImage.Location = new System.Drawing.Point(84, 0);
            this.pageImage.Name = "pageImage";
            this.pageImage.Size = new System.Drawing.Size(548, 324);
            this.pageImage.TabIndex = 0;
            this.pageImage.Text = "Image";
            this.pageImage.TitleContextMenu = null;
            this.pageImage.Visible = false;
            // 
            // pageDataColumn
            // 
            this.pageDataColumn.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                          this.treeViewDataColumn});
            this.pageDataColumn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageDataColumn.Location = new System.Drawing.Point(84, 0);
            this.pageDataColumn.Name = "pageDataColumn";
            this.pageDataColumn.Size = new System.Drawing.Size(548, 324);
            this.pageDataColumn.TabIndex = 3;
            this.pageDataColumn.Text = "Data Column";
            this.pageDataColumn.TitleContextMenu = null;
            this.pageDataColumn.Visible = false;
            // 
            // treeViewDataColumn
            // 
            this.treeViewDataColumn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewDataColumn.HideSelection = false;
            this.treeViewDataColumn.ImageIndex = -1;
            this.treeViewDataColumn.Location = new System.Drawing.Point(4, 4);
            this.treeViewDataColumn.Name = "treeViewDataColumn";
            this.treeViewDataColumn.SelectedImageIndex = -1;
            this.treeViewDataColumn.Size = new System.Drawing.Size(540, 316);
            this.treeViewDataColumn.TabIndex = 0;
            this.treeViewDataColumn.DoubleClick += new System.EventHandler(this.buttonOk_Click);
            // 
            // pageImageData
            // 
            this.pageImageData.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                         this.codeEditorImageData});
            this.pageImageData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageImageData.Location = new System.Drawing.Point(84, 0);
            this.pageImageData.Name = "pageImageData";
            this.pageImageData.Size = new System.Drawing.Size(548, 324);
            this.pageImageData.TabIndex = 2;
            this.pageImageData.Text = "Image Data";
            this.pageImageData.TitleContextMenu = null;
            this.pageImageData.Visible = false;
            // 
            // codeEditorImageData
            // 
            this.codeEditorImageData.AllowOutlining = false;
            this.codeEditorImageData.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.codeEditorImageData.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                              this.syntaxEdit1});
            this.codeEditorImageData.DockPadding.All = 1;
            this.codeEditorImageData.Location = new System.Drawing.Point(4, 4);
            this.codeEditorImageData.Name = "codeEditorImageData";
            this.codeEditorImageData.ReplaceMode = false;
            this.codeEditorImageData.ShowLineNumbersInEditor = false;
            this.codeEditorImageData.Size = new System.Drawing.Size(540, 316);
            this.codeEditorImageData.TabIndex = 0;
            // 
            // syntaxEdit1
            // 
            this.syntaxEdit1.BackColor = System.Drawing.SystemColors.Window;
            this.syntaxEdit1.BorderStyle = Stimulsoft.Editor.EditBorderStyle.None;
            this.syntaxEdit1.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.syntaxEdit1.DisabledBackColor = System.Drawing.SystemColors.Control;
            this.syntaxEdit1.DisabledForeColor = System.Drawing.SystemColors.GrayText;
            this.syntaxEdit1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.syntaxEdit1.Font = new System.Drawing.Font("Courier New", 10F);
            this.syntaxEdit1.Gutter.Visible = false;
            this.syntaxEdit1.Location = new System.Drawing.Point(1, 1);
            this.syntaxEdit1.Name = "syntaxEdit1";
            this.syntaxEdit1.Size = new System.Drawing.Size(538, 314);
            this.syntaxEdit1.TabIndex = 0;
            this.syntaxEdit1.Text = "";
            // 
            // pageImageURL
            // 
            this.pageImageURL.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                       this.codeEditorImageURL});
            this.pageImageURL.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageImageURL.Location = new System.Drawing.Point(84, 0);
            this.pageImageURL.Name = "pageImageURL";
            this.pageImageURL.Size = new System.Drawing.Size(548, 324);
            this.pageImageURL.TabIndex = 1;
            this.pageImageURL.Text = "Image URL";
            this.pageImageURL.TitleContextMenu = null;
            this.pageImageURL.Visible = false;
            // 
            // codeEditorImageURL
            // 
            this.codeEditorImageURL.AllowOutlining = false;

            this.codeEditorImageURL.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.codeEditorImageURL.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                              this.syntaxEdit2,
                                                                                              this.syntaxEdit3});
            this.codeEditorImageURL.DockPadding.All = 1;
            this.codeEditorImageURL.Location = new System.Drawing.Point(4, 4);
            this.codeEditorImageURL.Name = "codeEditorImageURL";
            this.codeEditorImageURL.ReplaceMode = false;
            this.codeEditorImageURL.ShowLineNumbersInEditor = false;
            this.codeEditorImageURL.Size = new System.Drawing.Size(540, 316);
            this.codeEditorImageURL.TabIndex = 1;
            // 
            // syntaxEdit2
            // 
            this.syntaxEdit2.BackColor = System.Drawing.SystemColors.Window;
            this.syntaxEdit2.BorderStyle = Stimulsoft.Editor.EditBorderStyle.None;
            this.syntaxEdit2.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.syntaxEdit2.DisabledBackColor = System.Drawing.SystemColors.Control;
            this.syntaxEdit2.DisabledForeColor = System.Drawing.SystemColors.GrayText;
            this.syntaxEdit2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.syntaxEdit2.Font = new System.Drawing.Font("Courier New", 10F);
            this.syntaxEdit2.Gutter.Visible = false;
            this.syntaxEdit2.Location = new System.Drawing.Point(1, 1);
            this.syntaxEdit2.Name = "syntaxEdit2";
            this.syntaxEdit2.Size = new System.Drawing.Size(538, 314);
            this.syntaxEdit2.TabIndex = 0;
            this.syntaxEdit2.Text = "";
            // 
            // syntaxEdit3
            // 
            this.syntaxEdit3.BackColor = System.Drawing.SystemColors.Window;
            this.syntaxEdit3.BorderStyle = Stimulsoft.Editor.EditBorderStyle.None;
            this.syntaxEdit3.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.syntaxEdit3.DisabledBackColor = System.Drawing.SystemColors.Control;
            this.syntaxEdit3.DisabledForeColor = System.Drawing.SystemColors.GrayText;
            this.syntaxEdit3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.syntaxEdit3.Font = new System.Drawing.Font("Courier New", 10F);
            this.syntaxEdit3.Gutter.Visible = false;
            this.syntaxEdit3.Location = new System.Drawing.Point(1, 1);
            this.syntaxEdit3.Name = "syntaxEdit3";
            this.syntaxEdit3.Size = new System.Drawing.Size(538, 314);
            this.syntaxEdit3.TabIndex = 0;
            this.syntaxEdit3.Text = "";
            // 
            // pageFile
            // 
            this.pageFile.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                    this.buttonEditFilePath});
            this.pageFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageFile.Location = new System.Drawing.Point(84, 0);
            this.pageFile.Name = "pageFile";
            this.pageFile.Size = new System.Drawing.Size(548, 324);
            this.pageFile.TabIndex = 4;
            this.pageFile.Text = "File";
            this.pageFile.TitleContextMenu = null;
            this.pageFile.Visible = false;
            // 
            // buttonEditFilePath
            // 
            this.buttonEditFilePath.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEditFilePath.BackColor = System.Drawing.SystemColors.Window;
            this.buttonEditFilePath.ButtonIcon = ((System.Drawing.Icon)(resources.GetObject("buttonEditFilePath.ButtonIcon")));
            this.buttonEditFilePath.Flat = false;
            this.buttonEditFilePath.Location = new System.Drawing.Point(8, 8);
            this.buttonEditFilePath.Name = "buttonEditFilePath";
            this.buttonEditFilePath.Size = new System.Drawing.Size(530, 20);
            this.buttonEditFilePath.TabIndex = 1;
            this.buttonEditFilePath.ButtonClick += new System.EventHandler(this.buttonEditFilePath_ButtonClick);
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.Location = new System.Drawing.Point(472, 336);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 24);
            this.buttonOk.TabIndex = 59;
            this.buttonOk.Text = "Ok";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(552, 336);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 24);
            this.buttonCancel.TabIndex = 60;
            this.buttonCancel.Text = "Cancel";
            // 
            // StiImageEditorForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(640, 366);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.buttonOk,
                                                                          this.buttonCancel,
                                                                          this.TabControl});
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(200, 200);
            this.Name = "StiImageEditorForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Image";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.StiImageEditorForm_KeyDown);
            this.Closed += new System.EventHandler(this.StiContainerSelectForm_Closed);
            this.tbTool.ResumeLayout(false);
            this.TabControl.ResumeLayout(false);
            this.pageImage.ResumeLayout(false);
            this.pageDataColumn.ResumeLayout(false);
            this.pageImageData.ResumeLayout(false);
            this.codeEditorImageData.ResumeLayout(false);
            this.pageImageURL.ResumeLayout(false);
            this.codeEditorImageURL.ResumeLayout(false);
            this.pageFile.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Fills the data-column tree and preselects the image's current column.
		/// </summary>
		private void BuildDataColumn()
		{
			//load nodes
			TreeNode tn = new TreeNode(StiLocalization.Get("Report","No"));
			tn.ImageIndex = 0;
			tn.SelectedImageIndex = 0;
			// The "No" entry is added before the builder runs, so it stays at Nodes[0]. The
			// fallback below and the OK handler both rely on this.
			treeViewDataColumn.Nodes.Add(tn);

			StiDataBuilder builder = new StiDataBuilder();
			builder.Build(treeViewDataColumn.Nodes, this.image.Report.Dictionary, true, false);

			if ((image.DataColumn != null) && (image.DataColumn.Length > 0))
			{
				// A stored path such as "Customers.Name" splits into ["Customers", "Name"], which
				// SelectNode walks level by level.
				string[] strs = image.DataColumn.Split('.');
				SelectNode(strs, 0, this.treeViewDataColumn.Nodes, this.treeViewDataColumn);
			}

			// If the path matched no leaf, for example because it names a data source rather than
			// a column, the "No" entry is selected instead.
			if (treeViewDataColumn.SelectedNode == null)treeViewDataColumn.SelectedNode = treeViewDataColumn.Nodes[0];
			treeViewDataColumn.ImageList	= StiDataBuilder.Images;
			
			treeViewDataColumn.BorderStyle	= BorderStyle.None;		
		}


		private void SelectNode(string[] strs, int index, TreeNodeCollection nodes, TreeView view)
		{
			// The path is matched one dot-separated segment at a time. A data source node is
			// compared by its text and a relation node by its NameInSource, both passed through
			// CorrectName. A segment only counts as matched when it reaches a node with no
			// children. If a node with children is the last segment, the search stops there and
			// nothing is selected.
			string selectedLabel = strs[index];
			foreach(TreeNode node in nodes)
			{
				string nodeLabel = node.Text;
				if (node.Tag is StiDataRelation)
				{
					nodeLabel = ((StiDataRelation)node.Tag).NameInSource;
				}
				nodeLabel = StiNameValidator.CorrectName(nodeLabel);

				if (nodeLabel == selectedLabel)
				{
					if (node.Nodes.Count == 0)
					{
						view.SelectedNode = node;
						return;
					}
					else
					{
						if (index + 1 < strs.Length) SelectNode(strs, index+1, node.Nodes, view);
						// Stops after the first node whose name matches and has children, even if
						// the deeper search found nothing; later siblings with the same name are
						// never tried.
						break;
					}
				}
			}
		}

		private void StiContainerSelectForm_Closed(object sender, System.EventArgs e)
		{
			// Reloads the stored settings before saving, so this form's entries are written over
			// the current stored values rather than over those read when the dialog opened.
			StiSettings.Load();
			StiFormSettings.Save(this);
			StiSettings.Save();
		}

		#region Images events

		/// <summary>
		/// Only clears the preview; on OK the null is copied into image.Image, which removes the
		/// picture.
		/// </summary>
		private void tbClear_Click(object sender, System.EventArgs e)
		{
			pictureBoxImage.Image = null;
		}

        private void tbOpen_Click(object sender, System.EventArgs e)
        {
            using (OpenFileDialog open = new OpenFileDialog())
            {
                open.RestoreDirectory = true;
                open.Filter =
                     StiLocalization.Get("FileFilters", "AllImageFiles") + " (*.bmp,*.jpg,*.jpeg,*.gif,*.tiff,*.png,*.ico,*.wmf,*.emf)|*.bmp;*.jpg;*.jpeg;*.gif;*.tiff;*.png;*.ico;*.wmf;*.emf|" +
                     StiLocalization.Get("FileFilters", "BitmapFiles") + " (*.bmp,*.jpg,*.jpeg,*.gif,*.tiff,*.png,*.ico)|*.bmp;*.jpg;*.jpeg;*.gif;*.tiff;*.png;*.ico|" +
                     StiLocalization.Get("FileFilters", "MetaFiles") + " (*.wmf,*.emf)|*.wmf;*.emf";
                // The loaded picture stays only in the preview until OK copies it into the image.
                // The first filter entry, covering both bitmaps and metafiles, is the default.
                if (open.ShowDialog() == DialogResult.OK) pictureBoxImage.Image = System.Drawing.Image.FromFile(open.FileName);
            }
        }

		#endregion

		private void StiImageEditorForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyPreview is on, so Escape reaches the form even when a child control has focus.
			// Closing this way skips buttonOk_Click, so the image keeps its old values.
			if (e.KeyCode == Keys.Escape)this.Close();
		}

		/// <summary>
		/// Also wired to the tree's DoubleClick, so double-clicking any node commits the whole
		/// dialog and closes it.
		/// </summary>
		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			image.Image			= pictureBoxImage.Image;
			image.ImageURL.Value= codeEditorImageURL.Text;
			image.ImageData.Value= codeEditorImageData.Text;
            image.File          = this.buttonEditFilePath.Text;

			if (treeViewDataColumn.SelectedNode != null)
			{
				// The "No" entry is recognised by its localized text and clears the column.
				if (treeViewDataColumn.SelectedNode.Text == StiLocalization.Get("Report","No"))
					image.DataColumn = string.Empty;

				// Only a column node changes the path. If a data source or relation node is
				// selected, DataColumn keeps its previous value.
				if (treeViewDataColumn.SelectedNode.Tag is StiDataColumn)
					image.DataColumn = StiDataBuilder.GetColumnPathFromNode(treeViewDataColumn.SelectedNode, true);
			}

			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Only the chosen path is stored in the text box; the file itself is not opened or checked
		/// here.
		/// </summary>
		private void buttonEditFilePath_ButtonClick(object sender, System.EventArgs e)
		{		
			using (OpenFileDialog ofd = new OpenFileDialog())
			{
				ofd.Filter = StiLocalization.Get("FileFilters", "AllImageFiles") + " (*.bmp,*.jpg,*.jpeg,*.gif,*.tiff,*.png,*.ico,*.wmf,*.emf)|*.bmp;*.jpg;*.jpeg;*.gif;*.tiff;*.png;*.ico;*.wmf;*.emf|" +
					StiLocalization.Get("FileFilters", "BitmapFiles") + " (*.bmp,*.jpg,*.jpeg,*.gif,*.tiff,*.png,*.ico)|*.bmp;*.jpg;*.jpeg;*.gif;*.tiff;*.png;*.ico|" +
					StiLocalization.Get("FileFilters", "MetaFiles") + " (*.wmf,*.emf)|*.wmf;*.emf";
				ofd.RestoreDirectory = true;
				if (ofd.ShowDialog() == DialogResult.OK)
				{
                    // The length check keeps an empty file name from overwriting the existing
                    // path.
                    if (ofd.FileName.Length > 0) this.buttonEditFilePath.Text = ofd.FileName;
				}
			}		
		}
	}



}
