/*
 * Edits a relation between two data sources. It has three text fields (name in source, name and
 * alias), a combo box to pick the parent source and one for the child source, and for each side a
 * pair of list boxes: columns move between an available list on the right and a selected list on
 * the left. Picking a source refills that side's lists, and every move runs Check, which sets the
 * arrow buttons and enables OK only when both selected lists hold the same nonzero count and both
 * sources are picked. OK validates all fields, warns about column type mismatches paired by
 * position, and closes with DialogResult.OK, leaving the results in the public controls. Window
 * settings are loaded at construction and saved on close.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetMagic.Controls;
using Stimulsoft.Controls.Win.DotNetMagic.Forms;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Design.Dictionary
{
	public class StiDataRelationEditForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// While true, the source combo boxes' selection handlers return at once, so changing a
		/// selected source leaves both column lists as they are instead of clearing and refilling
		/// them.
		/// </summary>
		public bool LockColumnUpdate = false;
		private System.Windows.Forms.Button btOk;
		private System.Windows.Forms.Button btCancel;
		public System.Windows.Forms.ComboBox cbParentDataSource;
		public System.Windows.Forms.ComboBox cbChildDataSource;
		private System.Windows.Forms.ImageList ilButtons;
		private Stimulsoft.Controls.StiToolButton tbParentRightAll;
		private Stimulsoft.Controls.StiToolButton tbParentRight;
		private Stimulsoft.Controls.StiToolButton tbParentLeft;
		private Stimulsoft.Controls.StiToolButton tbParentLeftAll;
		public System.Windows.Forms.ListBox lbParentSelected;
		public System.Windows.Forms.ListBox lbParentAvailable;
		private Stimulsoft.Controls.StiToolButton tbChildRightAll;
		private Stimulsoft.Controls.StiToolButton tbChildRight;
		private Stimulsoft.Controls.StiToolButton tbChildLeft;
		private Stimulsoft.Controls.StiToolButton tbChildLeftAll;
		public System.Windows.Forms.ListBox lbChildSelected;
		public System.Windows.Forms.ListBox lbChildAvailable;
		private System.Windows.Forms.Label lbParentDataSource;
		private System.Windows.Forms.Label lbChildDataSource;
		private System.Windows.Forms.GroupBox gbParentColumns;
		private System.Windows.Forms.GroupBox gbChildColumns;
		public System.Windows.Forms.TextBox tbAlias;
		public System.Windows.Forms.TextBox tbName;
		private System.Windows.Forms.ErrorProvider errorProvider;
		private Stimulsoft.Controls.StiGroupLine glButtons;
		public System.Windows.Forms.TextBox textboxNameInSource;
		private System.Windows.Forms.Label labelNameInSource;
		private System.Windows.Forms.Label labelAlias;
		private System.Windows.Forms.Label labelName;
		private System.ComponentModel.IContainer components;

		public StiDataRelationEditForm()
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();

            // Localized captions replace the designer's default texts only at run time.
            if (!this.DesignMode)
            {
                this.Localize();
            }

			// Global settings are loaded first so that StiFormSettings.Load reads current values
			// when it restores this form's stored state.
			StiSettings.Load();

			StiFormSettings.Load(this);

			if (!this.DesignMode) this.Icon = StiAppIcons.GetDesignerIcon();
		}


		/// <summary>
		/// Each caption is looked up by a category and key pair; labels, group boxes and buttons
		/// not listed here keep their designer texts.
		/// </summary>
		private void Localize()
		{
            this.labelNameInSource.Text = StiLocalization.Get("Report", "LabelNameInSource");
            this.labelName.Text = StiLocalization.Get("Report", "LabelName");
            this.labelAlias.Text = StiLocalization.Get("Report", "LabelAlias");
			this.lbParentDataSource.Text = StiLocalization.Get("FormDictionaryDesigner", "ParentSource");
			this.lbChildDataSource.Text = StiLocalization.Get("FormDictionaryDesigner", "ChildSource");
			this.gbParentColumns.Text = StiLocalization.Get("PropertyMain", "ParentColumns");
			this.gbChildColumns.Text = StiLocalization.Get("PropertyMain", "ChildColumns");
		}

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


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();			
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StiDataRelationEditForm));
			this.btOk = new System.Windows.Forms.Button();
			this.btCancel = new System.Windows.Forms.Button();
			this.cbParentDataSource = new System.Windows.Forms.ComboBox();
			this.cbChildDataSource = new System.Windows.Forms.ComboBox();
			this.lbParentDataSource = new System.Windows.Forms.Label();
			this.lbChildDataSource = new System.Windows.Forms.Label();
			this.textboxNameInSource = new System.Windows.Forms.TextBox();
			this.labelNameInSource = new System.Windows.Forms.Label();
			this.gbParentColumns = new System.Windows.Forms.GroupBox();
			this.tbParentRightAll = new Stimulsoft.Controls.StiToolButton();
			this.ilButtons = new System.Windows.Forms.ImageList(this.components);
			this.tbParentRight = new Stimulsoft.Controls.StiToolButton();
			this.tbParentLeft = new Stimulsoft.Controls.StiToolButton();
			this.tbParentLeftAll = new Stimulsoft.Controls.StiToolButton();
			this.lbParentSelected = new System.Windows.Forms.ListBox();
			this.lbParentAvailable = new System.Windows.Forms.ListBox();
			this.gbChildColumns = new System.Windows.Forms.GroupBox();
			this.tbChildRightAll = new Stimulsoft.Controls.StiToolButton();
			this.tbChildRight = new Stimulsoft.Controls.StiToolButton();
			this.tbChildLeft = new Stimulsoft.Controls.StiToolButton();
			this.tbChildLeftAll = new Stimulsoft.Controls.StiToolButton();
			this.lbChildSelected = new System.Windows.Forms.ListBox();
			this.lbChildAvailable = new System.Windows.Forms.ListBox();
			this.labelAlias = new System.Windows.Forms.Label();
			this.tbAlias = new System.Windows.Forms.TextBox();
			this.labelName = new System.Windows.Forms.Label();
			this.tbName = new System.Windows.Forms.TextBox();
			this.errorProvider = new System.Windows.Forms.ErrorProvider();
			this.glButtons = new Stimulsoft.Controls.StiGroupLine();
			this.gbParentColumns.SuspendLayout();
			this.gbChildColumns.SuspendLayout();
			this.glButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// btOk
			// 
			this.btOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btOk.Location = new System.Drawing.Point(256, 8);
			this.btOk.Name = "btOk";
			this.btOk.TabIndex = 0;
			this.btOk.Text = "Ok";
			this.btOk.Click += new System.EventHandler(this.btOk_Click);
			// 
			// btCancel
			// 
			this.btCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Location = new System.Drawing.Point(336, 8);
			this.btCancel.Name = "btCancel";
			this.btCancel.TabIndex = 1;
			this.btCancel.Text = "Cancel";
			// 
			// cbParentDataSource
			// 
			this.cbParentDataSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cbParentDataSource.BackColor = System.Drawing.SystemColors.Window;
			this.cbParentDataSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbParentDataSource.Location = new System.Drawing.Point(200, 80);
			this.cbParentDataSource.MaxDropDownItems = 15;
			this.cbParentDataSource.Name = "cbParentDataSource";
			this.cbParentDataSource.Size = new System.Drawing.Size(184, 21);
			this.cbParentDataSource.TabIndex = 3;
			this.cbParentDataSource.SelectedIndexChanged += new System.EventHandler(this.cbParentDataSource_SelectedIndexChanged);
			// 
			// cbChildDataSource
			// 
			this.cbChildDataSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cbChildDataSource.BackColor = System.Drawing.SystemColors.Window;
			this.cbChildDataSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbChildDataSource.Location = new System.Drawing.Point(200, 104);
			this.cbChildDataSource.MaxDropDownItems = 15;
			this.cbChildDataSource.Name = "cbChildDataSource";
			this.cbChildDataSource.Size = new System.Drawing.Size(184, 21);
			this.cbChildDataSource.TabIndex = 4;
			this.cbChildDataSource.SelectedIndexChanged += new System.EventHandler(this.cbChildDataSource_SelectedIndexChanged);
			// 
			// lbParentDataSource
			// 
			this.lbParentDataSource.Location = new System.Drawing.Point(8, 80);
			this.lbParentDataSource.Name = "lbParentDataSource";
			this.lbParentDataSource.Size = new System.Drawing.Size(192, 20);
			this.lbParentDataSource.TabIndex = 17;
			this.lbParentDataSource.Text = "Parent DataSource";
			this.lbParentDataSource.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbChildDataSource
			// 
			this.lbChildDataSource.Location = new System.Drawing.Point(8, 104);
			this.lbChildDataSource.Name = "lbChildDataSource";
			this.lbChildDataSource.Size = new System.Drawing.Size(192, 20);
			this.lbChildDataSource.TabIndex = 18;
			this.lbChildDataSource.Text = "Child DataSource";
			this.lbChildDataSource.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textboxNameInSource
			// 
			this.textboxNameInSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.textboxNameInSource.Location = new System.Drawing.Point(200, 8);
			this.textboxNameInSource.Name = "textboxNameInSource";
			this.textboxNameInSource.Size = new System.Drawing.Size(184, 20);
			this.textboxNameInSource.TabIndex = 0;
			this.textboxNameInSource.Text = "";
			// 
			// labelNameInSource
			// 
			this.labelNameInSource.Location = new System.Drawing.Point(8, 8);
			this.labelNameInSource.Name = "labelNameInSource";
			this.labelNameInSource.Size = new System.Drawing.Size(192, 20);
			this.labelNameInSource.TabIndex = 12;
			this.labelNameInSource.Text = "Name in Source";
			this.labelNameInSource.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbParentColumns
			// 
			this.gbParentColumns.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gbParentColumns.Controls.AddRange(new System.Windows.Forms.Control[] {
																						  this.tbParentRightAll,
																						  this.tbParentRight,
																						  this.tbParentLeft,
																						  this.tbParentLeftAll,
																						  this.lbParentSelected,
																						  this.lbParentAvailable});
			this.gbParentColumns.Location = new System.Drawing.Point(4, 128);
			this.gbParentColumns.Name = "gbParentColumns";
			this.gbParentColumns.Size = new System.Drawing.Size(406, 120);
			this.gbParentColumns.TabIndex = 5;
			this.gbParentColumns.TabStop = false;
			this.gbParentColumns.Text = "Parent Columns";
			// 
			// tbParentRightAll
			// 
			this.tbParentRightAll.Draw3DButton = false;
			this.tbParentRightAll.DropDownMenu = null;
			this.tbParentRightAll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbParentRightAll.HotDragDrop = false;
			this.tbParentRightAll.Image = ((System.Drawing.Bitmap)(resources.GetObject("tbParentRightAll.Image")));
			this.tbParentRightAll.ImageIndex = 3;
			this.tbParentRightAll.ImageList = this.ilButtons;
			this.tbParentRightAll.Location = new System.Drawing.Point(192, 88);
			this.tbParentRightAll.Name = "tbParentRightAll";
			this.tbParentRightAll.Size = new System.Drawing.Size(24, 24);
			this.tbParentRightAll.TabIndex = 5;
			this.tbParentRightAll.Click += new System.EventHandler(this.tbParentRightAll_Click);
			// 
			// ilButtons
			// 
			this.ilButtons.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.ilButtons.ImageSize = new System.Drawing.Size(16, 16);
			this.ilButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilButtons.ImageStream")));
			this.ilButtons.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// tbParentRight
			// 
			this.tbParentRight.Draw3DButton = false;
			this.tbParentRight.DropDownMenu = null;
			this.tbParentRight.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbParentRight.HotDragDrop = false;
			this.tbParentRight.Image = ((System.Drawing.Bitmap)(resources.GetObject("tbParentRight.Image")));
			this.tbParentRight.ImageIndex = 2;
			this.tbParentRight.ImageList = this.ilButtons;
			this.tbParentRight.Location = new System.Drawing.Point(192, 64);
			this.tbParentRight.Name = "tbParentRight";
			this.tbParentRight.Size = new System.Drawing.Size(24, 24);
			this.tbParentRight.TabIndex = 4;
			this.tbParentRight.Click += new System.EventHandler(this.tbParentRight_Click);
			// 
			// tbParentLeft
			// 
			this.tbParentLeft.Draw3DButton = false;
			this.tbParentLeft.DropDownMenu = null;
			this.tbParentLeft.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbParentLeft.HotDragDrop = false;
			this.tbParentLeft.Image = ((System.Drawing.Bitmap)(resources.GetObject("tbParentLeft.Image")));
			this.tbParentLeft.ImageIndex = 1;
			this.tbParentLeft.ImageList = this.ilButtons;
			this.tbParentLeft.Location = new System.Drawing.Point(192, 40);
			this.tbParentLeft.Name = "tbParentLeft";
			this.tbParentLeft.Size = new System.Drawing.Size(24, 24);
			this.tbParentLeft.TabIndex = 3;
			this.tbParentLeft.Click += new System.EventHandler(this.tbParentLeft_Click);
			// 
			// tbParentLeftAll
			// 
			this.tbParentLeftAll.Draw3DButton = false;
			this.tbParentLeftAll.DropDownMenu = null;
			this.tbParentLeftAll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbParentLeftAll.HotDragDrop = false;
			this.tbParentLeftAll.Image = ((System.Drawing.Bitmap)(resources.GetObject("tbParentLeftAll.Image")));
			this.tbParentLeftAll.ImageIndex = 0;
			this.tbParentLeftAll.ImageList = this.ilButtons;
			this.tbParentLeftAll.Location = new System.Drawing.Point(192, 16);
			this.tbParentLeftAll.Name = "tbParentLeftAll";
			this.tbParentLeftAll.Size = new System.Drawing.Size(24, 24);
			this.tbParentLeftAll.TabIndex = 2;
			this.tbParentLeftAll.Click += new System.EventHandler(this.tbParentLeftAll_Click);
			// 
			// lbParentSelected
			// 
			this.lbParentSelected.BackColor = System.Drawing.SystemColors.Window;
			this.lbParentSelected.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lbParentSelected.IntegralHeight = false;
			this.lbParentSelected.Location = new System.Drawing.Point(8, 16);
			this.lbParentSelected.Name = "lbParentSelected";
			this.lbParentSelected.Size = new System.Drawing.Size(176, 98);
			this.lbParentSelected.TabIndex = 0;
			this.lbParentSelected.DoubleClick += new System.EventHandler(this.tbParentRight_Click);
			// 
			// lbParentAvailable
			// 
			this.lbParentAvailable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lbParentAvailable.BackColor = System.Drawing.SystemColors.Window;
			this.lbParentAvailable.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lbParentAvailable.IntegralHeight = false;
			this.lbParentAvailable.Location = new System.Drawing.Point(224, 16);
			this.lbParentAvailable.Name = "lbParentAvailable";
			this.lbParentAvailable.Size = new System.Drawing.Size(176, 98);
			this.lbParentAvailable.TabIndex = 1;
			this.lbParentAvailable.DoubleClick += new System.EventHandler(this.tbParentLeft_Click);
			// 
			// gbChildColumns
			// 
			this.gbChildColumns.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gbChildColumns.Controls.AddRange(new System.Windows.Forms.Control[] {
																						 this.tbChildRightAll,
																						 this.tbChildRight,
																						 this.tbChildLeft,
																						 this.tbChildLeftAll,
																						 this.lbChildSelected,
																						 this.lbChildAvailable});
			this.gbChildColumns.Location = new System.Drawing.Point(4, 252);
			this.gbChildColumns.Name = "gbChildColumns";
			this.gbChildColumns.Size = new System.Drawing.Size(406, 124);
			this.gbChildColumns.TabIndex = 6;
			this.gbChildColumns.TabStop = false;
			this.gbChildColumns.Text = "Child Columns";
			// 
			// tbChildRightAll
			// 
			this.tbChildRightAll.Draw3DButton = false;
			this.tbChildRightAll.DropDownMenu = null;
			this.tbChildRightAll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbChildRightAll.HotDragDrop = false;
			this.tbChildRightAll.Image = ((System.Drawing.Bitmap)(resources.GetObject("tbChildRightAll.Image")));
			this.tbChildRightAll.ImageIndex = 3;
			this.tbChildRightAll.ImageList = this.ilButtons;
			this.tbChildRightAll.Location = new System.Drawing.Point(192, 88);
			this.tbChildRightAll.Name = "tbChildRightAll";
			this.tbChildRightAll.Size = new System.Drawing.Size(24, 24);
			this.tbChildRightAll.TabIndex = 5;
			this.tbChildRightAll.Click += new System.EventHandler(this.tbChildRightAll_Click);
			// 
			// tbChildRight
			// 
			this.tbChildRight.Draw3DButton = false;
			this.tbChildRight.DropDownMenu = null;
			this.tbChildRight.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbChildRight.HotDragDrop = false;
			this.tbChildRight.Image = ((System.Drawing.Bitmap)(resources.GetObject("tbChildRight.Image")));
			this.tbChildRight.ImageIndex = 2;
			this.tbChildRight.ImageList = this.ilButtons;
			this.tbChildRight.Location = new System.Drawing.Point(192, 64);
			this.tbChildRight.Name = "tbChildRight";
			this.tbChildRight.Size = new System.Drawing.Size(24, 24);
			this.tbChildRight.TabIndex = 4;
			this.tbChildRight.Click += new System.EventHandler(this.tbChildRight_Click);
			// 
			// tbChildLeft
			// 
			this.tbChildLeft.Draw3DButton = false;
			this.tbChildLeft.DropDownMenu = null;
			this.tbChildLeft.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbChildLeft.HotDragDrop = false;
			this.tbChildLeft.Image = ((System.Drawing.Bitmap)(resources.GetObject("tbChildLeft.Image")));
			this.tbChildLeft.ImageIndex = 1;
			this.tbChildLeft.ImageList = this.ilButtons;
			this.tbChildLeft.Location = new System.Drawing.Point(192, 40);
			this.tbChildLeft.Name = "tbChildLeft";
			this.tbChildLeft.Size = new System.Drawing.Size(24, 24);
			this.tbChildLeft.TabIndex = 3;
			this.tbChildLeft.Click += new System.EventHandler(this.tbChildLeft_Click);
			// 
			// tbChildLeftAll
			// 
			this.tbChildLeftAll.Draw3DButton = false;
			this.tbChildLeftAll.DropDownMenu = null;
			this.tbChildLeftAll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbChildLeftAll.HotDragDrop = false;
			this.tbChildLeftAll.Image = ((System.Drawing.Bitmap)(resources.GetObject("tbChildLeftAll.Image")));
			this.tbChildLeftAll.ImageIndex = 0;
			this.tbChildLeftAll.ImageList = this.ilButtons;
			this.tbChildLeftAll.Location = new System.Drawing.Point(192, 16);
			this.tbChildLeftAll.Name = "tbChildLeftAll";
			this.tbChildLeftAll.Size = new System.Drawing.Size(24, 24);
			this.tbChildLeftAll.TabIndex = 2;
			this.tbChildLeftAll.Click += new System.EventHandler(this.tbChildLeftAll_Click);
			// 
			// lbChildSelected
			// 
			this.lbChildSelected.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.lbChildSelected.BackColor = System.Drawing.SystemColors.Window;
			this.lbChildSelected.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lbChildSelected.IntegralHeight = false;
			this.lbChildSelected.Location = new System.Drawing.Point(8, 16);
			this.lbChildSelected.Name = "lbChildSelected";
			this.lbChildSelected.Size = new System.Drawing.Size(176, 102);
			this.lbChildSelected.TabIndex = 0;
			this.lbChildSelected.DoubleClick += new System.EventHandler(this.tbChildRight_Click);
			// 
			// lbChildAvailable
			// 
			this.lbChildAvailable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lbChildAvailable.BackColor = System.Drawing.SystemColors.Window;
			this.lbChildAvailable.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lbChildAvailable.IntegralHeight = false;
			this.lbChildAvailable.Location = new System.Drawing.Point(224, 16);
			this.lbChildAvailable.Name = "lbChildAvailable";
			this.lbChildAvailable.Size = new System.Drawing.Size(176, 102);
			this.lbChildAvailable.TabIndex = 1;
			this.lbChildAvailable.DoubleClick += new System.EventHandler(this.tbChildLeft_Click);
			// 
			// labelAlias
			// 
			this.labelAlias.Location = new System.Drawing.Point(8, 56);
			this.labelAlias.Name = "labelAlias";
			this.labelAlias.Size = new System.Drawing.Size(192, 20);
			this.labelAlias.TabIndex = 15;
			this.labelAlias.Text = "Alias";
			this.labelAlias.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbAlias
			// 
			this.tbAlias.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbAlias.Location = new System.Drawing.Point(200, 56);
			this.tbAlias.Name = "tbAlias";
			this.tbAlias.Size = new System.Drawing.Size(184, 20);
			this.tbAlias.TabIndex = 2;
			this.tbAlias.Text = "";
			// 
			// labelName
			// 
			this.labelName.Location = new System.Drawing.Point(8, 32);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(192, 20);
			this.labelName.TabIndex = 13;
			this.labelName.Text = "Name";
			this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbName
			// 
			this.tbName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbName.Location = new System.Drawing.Point(200, 32);
			this.tbName.Name = "tbName";
			this.tbName.Size = new System.Drawing.Size(184, 20);
			this.tbName.TabIndex = 1;
			this.tbName.Text = "";
			this.tbName.Leave += new System.EventHandler(this.tbName_Leave);
			this.tbName.Enter += new System.EventHandler(this.tbName_Enter);
			// 
			// errorProvider
			// 
			this.errorProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("errorProvider.Icon")));
			// 
			// glButtons
			// 
			this.glButtons.BackColor = System.Drawing.SystemColors.Control;
			this.glButtons.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.btOk,
																					this.btCancel});
			this.glButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.glButtons.Location = new System.Drawing.Point(0, 382);
			this.glButtons.Name = "glButtons";
			this.glButtons.Size = new System.Drawing.Size(416, 40);
			this.glButtons.TabIndex = 7;
			// 
			// StiDataRelationEditForm
			// 
			this.AcceptButton = this.btOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btCancel;
			this.ClientSize = new System.Drawing.Size(416, 422);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		   this.glButtons,
																		   this.labelName,
																		   this.tbName,
																		   this.labelAlias,
																		   this.tbAlias,
																		   this.gbChildColumns,
																		   this.gbParentColumns,
																		   this.labelNameInSource,
																		   this.textboxNameInSource,
																		   this.lbChildDataSource,
																		   this.cbChildDataSource,
																		   this.cbParentDataSource,
																		   this.lbParentDataSource});
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StiDataRelationEditForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "StiRelationNew";
			this.Load += new System.EventHandler(this.StiDataRelationEdit_Load);
			this.Closed += new System.EventHandler(this.StiDataRelationEditForm_Closed);
			this.gbParentColumns.ResumeLayout(false);
			this.gbChildColumns.ResumeLayout(false);
			this.glButtons.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Rebuilds the parent side from scratch: the selected list is emptied and every column of
		/// the chosen source goes to the available list, so any earlier column picks are lost when
		/// the source changes.
		/// </summary>
		private void cbParentDataSource_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.LockColumnUpdate)return;

			StiDataSource data = this.cbParentDataSource.SelectedItem as StiDataSource;
			this.lbParentSelected.Items.Clear();
			this.lbParentAvailable.Items.Clear();
			foreach (StiDataColumn column in data.Columns)
			{
				// Calculated columns are left out, so they can never be chosen as relation keys.
				if (!(column is StiCalcDataColumn))
					this.lbParentAvailable.Items.Add(column.Name);
			}			
			this.Check();
		}

		/// <summary>
		/// Same rebuild as the parent handler, applied to the child source and child lists.
		/// </summary>
		private void cbChildDataSource_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.LockColumnUpdate)return;

			StiDataSource data = this.cbChildDataSource.SelectedItem as StiDataSource;			
			this.lbChildSelected.Items.Clear();
			this.lbChildAvailable.Items.Clear();
			foreach (StiDataColumn column in data.Columns)
			{
				if (!(column is StiCalcDataColumn))
					this.lbChildAvailable.Items.Add(column.Name);
			}			
			this.Check();
		}

		/// <summary>
		/// Returns every item of the list in display order, whether or not it is highlighted. Each
		/// item is cast to string, which holds because only column names are added. An empty list
		/// gives an empty array.
		/// </summary>
		public string[] GetChecked(ListBox clb)
		{
			ArrayList alsCols = new ArrayList();

			foreach (string col in clb.Items) alsCols.Add(col);
			
			return (string[])alsCols.ToArray(typeof(string));
		}


		/// <summary>
		/// Runs every check even after one fails, so all missing fields get an error icon at once.
		/// Each check clears its icon when it passes.
		/// </summary>
		private void btOk_Click(object sender, System.EventArgs e)
		{
			bool isOk = true;
			

			// The checks run from the bottom of the form to the top, and each failure calls Focus.
			// The last call wins, so focus lands on the topmost failing field; for example, if
			// both the alias and the child columns are empty, the alias box ends up focused.
			if (this.lbChildSelected.Items.Count == 0) 
			{
				this.errorProvider.SetError(this.lbChildSelected, string.Format(StiLocalization.Get("Errors","FieldRequire"),StiLocalization.Get("PropertyMain","ChildColumns")));
				isOk = false;
				this.lbChildSelected.Focus();
			}	
			else this.errorProvider.SetError(this.lbChildSelected, "");

			if (this.lbParentSelected.Items.Count == 0) 
			{
				this.errorProvider.SetError(this.lbParentSelected, string.Format(StiLocalization.Get("Errors","FieldRequire"),StiLocalization.Get("PropertyMain","ParentColumns")));
				isOk = false;
				this.lbParentSelected.Focus();
			}	
			else this.errorProvider.SetError(this.lbParentSelected, "");

			
			if (this.cbChildDataSource.Text.Length == 0) 
			{
				this.errorProvider.SetError(this.cbChildDataSource, string.Format(StiLocalization.Get("Errors","FieldRequire"),StiLocalization.Get("PropertyMain","ChildSource")));
				isOk = false;
				this.cbChildDataSource.Focus();
			}	
			else this.errorProvider.SetError(this.cbChildDataSource, "");

			if (this.cbParentDataSource.Text.Length == 0) 
			{
				this.errorProvider.SetError(this.cbParentDataSource, string.Format(StiLocalization.Get("Errors","FieldRequire"),StiLocalization.Get("PropertyMain","ParentSource")));
				isOk = false;
				this.cbParentDataSource.Focus();
			}	
			else this.errorProvider.SetError(this.cbParentDataSource, "");

			if (this.tbAlias.Text.Length == 0) 
			{
				this.errorProvider.SetError(this.tbAlias, string.Format(StiLocalization.Get("Errors","FieldRequire"),StiLocalization.Get("PropertyMain","Alias")));
				isOk = false;
				this.tbAlias.Focus();
			}	
			else this.errorProvider.SetError(this.tbAlias, "");

			if (this.tbName.Text.Length == 0) 
			{
				this.errorProvider.SetError(this.tbName, string.Format(StiLocalization.Get("Errors","FieldRequire"),StiLocalization.Get("PropertyMain","Name")));
				isOk = false;
				this.tbName.Focus();
			}	
			else this.errorProvider.SetError(this.tbName, "");

			
			if (this.textboxNameInSource.Text.Length == 0) 
			{
				this.errorProvider.SetError(this.textboxNameInSource, string.Format(StiLocalization.Get("Errors","FieldRequire"),StiLocalization.Get("PropertyMain","RelationName")));
				isOk = false;
				this.textboxNameInSource.Focus();
			}	
			else this.errorProvider.SetError(this.textboxNameInSource, "");

			// Parent and child columns are paired by index, so the first selected parent column
			// matches the first selected child column. The indices line up because Check enables
			// OK only when both lists hold the same count.
			if (isOk)
			{
				string[] parentColumnNames = GetChecked(this.lbParentSelected);
				string[] childColumnNames = GetChecked(this.lbChildSelected);

				StiDataSource parentData = (StiDataSource)this.cbParentDataSource.SelectedItem;
				StiDataSource childData = (StiDataSource)this.cbChildDataSource.SelectedItem;

				for (int index = 0; index < parentColumnNames.Length; index++)
				{
					// A type mismatch only shows a message for that pair; the loop goes on and the
					// dialog still closes with OK afterwards.
					if (parentData.Columns[parentColumnNames[index]].Type != childData.Columns[childColumnNames[index]].Type)
						MessageBox.Show(string.Format("Type of '{0}' column is not equal to type of '{1}'.",
							parentColumnNames[index], childColumnNames[index]));
				}

				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		/// <summary>
		/// Appends every available parent column to the selected list in its current order, then
		/// empties the available list.
		/// </summary>
		private void tbParentLeftAll_Click(object sender, System.EventArgs e)
		{
			this.lbParentSelected.Items.AddRange(this.lbParentAvailable.Items);
			this.lbParentAvailable.Items.Clear();
			this.Check();
		}

		/// <summary>
		/// Returns every selected parent column to the end of the available list, so the original
		/// column order is not restored.
		/// </summary>
		private void tbParentRightAll_Click(object sender, System.EventArgs e)
		{
			this.lbParentAvailable.Items.AddRange(this.lbParentSelected.Items);
			this.lbParentSelected.Items.Clear();
			this.Check();
		}

		private void tbChildRightAll_Click(object sender, System.EventArgs e)
		{
			this.lbChildAvailable.Items.AddRange(this.lbChildSelected.Items);
			this.lbChildSelected.Items.Clear();
			this.Check();
		}

		/// <summary>
		/// Also runs on a double-click in the available list. The Enabled check makes the
		/// double-click do nothing when the arrow is disabled.
		/// </summary>
		private void tbParentLeft_Click(object sender, System.EventArgs e)
		{
			if (this.tbParentLeft.Enabled && this.lbParentAvailable.SelectedItem != null)
			{
				this.lbParentSelected.Items.Add(this.lbParentAvailable.SelectedItem);
				int i = this.lbParentAvailable.SelectedIndex;
				this.lbParentAvailable.Items.Remove(this.lbParentAvailable.SelectedItem);
				// Keeps a highlight at the same position after removal, or on the new last item if
				// the removed one was last. For example, removing index 2 of three items leaves
				// two, so index 1 is selected; nothing is selected once the list is empty.
				if (this.lbParentAvailable.Items.Count > 0)
					if (i < this.lbParentAvailable.Items.Count) 
						this.lbParentAvailable.SelectedIndex = i;
					else 
						this.lbParentAvailable.SelectedIndex = this.lbParentAvailable.Items.Count - 1;
				this.Check();
			}
		}

		/// <summary>
		/// Moves the highlighted child column into the selected list, with the same guard and
		/// re-selection as the parent version.
		/// </summary>
		private void tbChildLeft_Click(object sender, System.EventArgs e)
		{
			if (this.tbChildLeft.Enabled && this.lbChildAvailable.SelectedItem != null)
			{
				this.lbChildSelected.Items.Add(this.lbChildAvailable.SelectedItem);
				int i = this.lbChildAvailable.SelectedIndex;
				this.lbChildAvailable.Items.Remove(this.lbChildAvailable.SelectedItem);
				if (this.lbChildAvailable.Items.Count > 0)
					if (i < this.lbChildAvailable.Items.Count) 
						this.lbChildAvailable.SelectedIndex = i;
					else 
						this.lbChildAvailable.SelectedIndex = this.lbChildAvailable.Items.Count - 1;
				this.Check();
			}			
		}

		/// <summary>
		/// Also runs on a double-click in the selected list and moves the highlighted column back
		/// to the end of the available list.
		/// </summary>
		private void tbParentRight_Click(object sender, System.EventArgs e)
		{
			if (this.tbParentRight.Enabled && this.lbParentSelected.SelectedItem != null)
			{
				this.lbParentAvailable.Items.Add(this.lbParentSelected.SelectedItem);
				int i = this.lbParentSelected.SelectedIndex;
				this.lbParentSelected.Items.Remove(this.lbParentSelected.SelectedItem);
				if (this.lbParentSelected.Items.Count > 0)
					if (i < this.lbParentSelected.Items.Count) 
						this.lbParentSelected.SelectedIndex = i;
					else 
						this.lbParentSelected.SelectedIndex = this.lbParentSelected.Items.Count - 1;
				this.Check();
			}			
		}

		/// <summary>
		/// Moves the highlighted child column back to the available list, with the same guard and
		/// re-selection as the parent version.
		/// </summary>
		private void tbChildRight_Click(object sender, System.EventArgs e)
		{
			if (this.tbChildRight.Enabled && this.lbChildSelected.SelectedItem != null)
			{
				this.lbChildAvailable.Items.Add(this.lbChildSelected.SelectedItem);
				int i = this.lbChildSelected.SelectedIndex;
				this.lbChildSelected.Items.Remove(this.lbChildSelected.SelectedItem);
				if (this.lbChildSelected.Items.Count > 0)
					if (i < this.lbChildSelected.Items.Count) 
						this.lbChildSelected.SelectedIndex = i;
					else 
						this.lbChildSelected.SelectedIndex = this.lbChildSelected.Items.Count - 1;
				this.Check();
			}			
		}

		/// <summary>
		/// Must run after any change to the lists or sources, because button states are not updated
		/// anywhere else. For example, two parent and two child columns with both sources picked
		/// enable OK; two parent and zero child columns disable it.
		/// </summary>
		public void Check()
		{
			this.CheckParent();
			this.CheckChild();
			string[] parentSource = this.GetChecked(this.lbParentSelected);
			string[] childSource = this.GetChecked(this.lbChildSelected);
			
			if ((parentSource.Length == 0) && (childSource.Length == 0))
				this.btOk.Enabled = false;
			else
			{
				if (parentSource.Length != childSource.Length)
					this.btOk.Enabled = false;
				else
				{
					if ((this.cbParentDataSource.SelectedItem == null) ||
						(this.cbChildDataSource.SelectedItem == null))
						this.btOk.Enabled = false;
					else this.btOk.Enabled = true;
				}
			}
		}

		/// <summary>
		/// Each pair of arrows follows only whether its source list has items. An arrow may be
		/// enabled while nothing is highlighted; the click handlers check the highlight themselves.
		/// </summary>
		public void CheckParent()
		{
			if (this.lbParentAvailable.Items.Count == 0)
			{
				this.tbParentLeftAll.Enabled = false;
				this.tbParentLeft.Enabled = false;
			}
			else
			{
				this.tbParentLeftAll.Enabled = true;
				this.tbParentLeft.Enabled = true;
			}

			if (this.lbParentSelected.Items.Count == 0)
			{
				this.tbParentRightAll.Enabled = false;
				this.tbParentRight.Enabled = false;
			}
			else
			{
				this.tbParentRightAll.Enabled = true;
				this.tbParentRight.Enabled = true;
			}
		}

		/// <summary>
		/// Same rule as CheckParent, applied to the child lists and arrows.
		/// </summary>
		public void CheckChild()
		{
			if (this.lbChildAvailable.Items.Count == 0)
			{
				this.tbChildLeftAll.Enabled = false;
				this.tbChildLeft.Enabled = false;
			}
			else
			{
				this.tbChildLeftAll.Enabled = true;
				this.tbChildLeft.Enabled = true;
			}

			if (this.lbChildSelected.Items.Count == 0)
			{
				this.tbChildRightAll.Enabled = false;
				this.tbChildRight.Enabled = false;
			}
			else
			{
				this.tbChildRightAll.Enabled = true;
				this.tbChildRight.Enabled = true;
			}
		}

		/// <summary>
		/// Appends every available child column to the selected list, then empties the available
		/// list.
		/// </summary>
		private void tbChildLeftAll_Click(object sender, System.EventArgs e)
		{
			this.lbChildSelected.Items.AddRange(this.lbChildAvailable.Items);
			this.lbChildAvailable.Items.Clear();
			this.Check();
		}

		/// <summary>
		/// Sets the button states once for whatever the lists and combo boxes hold when the form
		/// first loads.
		/// </summary>
		private void StiDataRelationEdit_Load(object sender, System.EventArgs e)
		{
			this.Check();
		}

		private void StiDataRelationEditForm_Closed(object sender, System.EventArgs e)
		{
			// Settings are reloaded before this form's state is written into them and saved, so
			// the save starts from the stored values.
			StiSettings.Load();
			StiFormSettings.Save(this);
			StiSettings.Save();
		}

		/// <summary>
		/// The name as it was when the name box last gained focus; tbName_Leave compares the alias
		/// against it.
		/// </summary>
		private string oldValue = null;

		private void tbName_Enter(object sender, System.EventArgs e)
		{
			this.oldValue = this.tbName.Text;
		}

		/// <summary>
		/// The alias follows the name only if it still matched the old name. For example, with name
		/// and alias both "Rel1", renaming to "Orders" also sets the alias to "Orders"; an alias of
		/// "Custom" is left unchanged.
		/// </summary>
		private void tbName_Leave(object sender, System.EventArgs e)
		{
			if (this.oldValue == this.tbAlias.Text)
				this.tbAlias.Text = this.tbName.Text;
		}
	}
}
