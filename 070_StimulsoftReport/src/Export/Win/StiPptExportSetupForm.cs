using System;
using System.Windows.Forms;
#if NETCORE
using Stimulsoft.Drawing;
#else
using System.Drawing;
#endif
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Win.Export;
using Stimulsoft.Report.Export;

namespace Stimulsoft.Report.Export.Win
{
	public class StiPptExportSetupForm : StiForm
	{
		#region Properties
		#region Browsable(false)
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public StiPagesRange PagesRange
		{
			get
			{
				return this.PagesRangeControl.GetPagesRange();
			}
		}

		
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public bool OpenAfterExport
		{
			get
			{
				return this.checkBoxOpenAfterExport.Checked;
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public int CurrentPage
		{
			get
			{
				return this.PagesRangeControl.CurrentPage;
			}
			set
			{
				this.PagesRangeControl.CurrentPage = value;
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public bool OpenAfterExportVisible
		{
			get
			{
				return this.checkBoxOpenAfterExport.Visible;
			}
			set
			{
				this.checkBoxOpenAfterExport.Visible = value;
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public bool OpenAfterExportEnabled
		{
			get
			{
				return this.checkBoxOpenAfterExport.Enabled;
			}
			set
			{
				this.checkBoxOpenAfterExport.Enabled = value;
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public float Resolution
		{
			get
			{
				return float.Parse(this.comboBoxImageResolution.Text.Replace("%", "").Trim());
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public float ImageQuality
		{
			get
			{
				int value;
				int.TryParse(this.comboBoxImageQuality.Text, out value);
				return (float)value / 100f;
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public bool ExportRtfTextAsImage
		{
			get
			{
				return this.checkBoxExportRtfTextAsImage.Checked;
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public bool EmbeddedFonts
		{
			get
			{
				return this.checkboxEmbeddedFonts.Checked;
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public string EncryptionPassword
		{
			get
			{
				return this.textBoxEncryptionPassword.Text;
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public StiImageResolutionMode ImageResolutionMode
		{
			get
			{
				switch (this.comboBoxImageResolutionMode.SelectedIndex)
				{
					case 0:
						return StiImageResolutionMode.Auto;

					case 1:
						return StiImageResolutionMode.Exactly;

					case 2:
						return StiImageResolutionMode.NoMoreThan;
				}
				return StiImageResolutionMode.Exactly;
			}
		}

        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public System.Drawing.Imaging.ImageFormat ImageFormat
        {
            get
            {
                if (this.comboBoxImageFormat.SelectedIndex == 0)
                    return null;
                if (this.comboBoxImageFormat.SelectedIndex == 1)
                    return System.Drawing.Imaging.ImageFormat.Jpeg;
                if (this.comboBoxImageFormat.SelectedIndex == 2)
                    return System.Drawing.Imaging.ImageFormat.Png;

                return null;
            }
        }
		#endregion
		#endregion

		#region Methods
		private void This_FormClosed(object sender, FormClosedEventArgs e)
		{
			StiSettings.Load();
			StiSettings.Set(this.Name, "OpenAfterExport", this.checkBoxOpenAfterExport.Checked);
			StiSettings.Set(this.Name, "ExportSettings", this.groupBoxExportSettings.Collapsed);
			StiSettings.Set(this.Name, "ImageResolutionMode", this.comboBoxImageResolutionMode.SelectedIndex);
			StiSettings.Set(this.Name, "ExportRtfTextAsImage", this.checkBoxExportRtfTextAsImage.Checked);
			StiSettings.Set(this.Name, "EmbeddedFonts", this.checkboxEmbeddedFonts.Checked);
			StiSettings.Set(this.Name, "ImageResolution", this.comboBoxImageResolution.SelectedItem.ToString());
			StiSettings.Set(this.Name, "ImageQuality", this.comboBoxImageQuality.Text);
			StiSettings.Set(this.Name, "ImageFormat", this.comboBoxImageFormat.SelectedIndex);

			StiSettings.Save();
		}

		private void This_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				e.Handled = true;
				this.Close();
			}
		}
				

		private void This_HelpButtonClicked(object sender, CancelEventArgs e)
		{
			Report.Help.StiHelpProvider.ShowHelpInBrowser(Report.Help.StiHelpProvider.Viewer.ExportsPowerPoint);
		}

		private void This_Load(object sender, EventArgs e)
		{	
			this.Text = $"{Loc.Get("Export", "ExportTypePpt2007File").Replace("...", "")} - {Loc.Get("Export", "title").Replace("&", "_")}";
		}

		private void ComboBoxImageFormat_SelectedIndexChanged(object sender, EventArgs e)
		{
			var format = this.comboBoxImageFormat.SelectedItem as string;

			if (format == "PNG")
			{
				this.labelImageQuality.Enabled = false;
				this.comboBoxImageQuality.Enabled = false;
				this.label1.Enabled = false;
			}
			else
			{
				this.labelImageQuality.Enabled = true;
				this.comboBoxImageQuality.Enabled = true;
				this.label1.Enabled = true;
            }
		}

		private void DoScaling()
		{
            this.label6.Height = this.comboBoxImageResolution.Height;
            this.label1.Height = this.comboBoxImageQuality.Height;

            this.labelResolution.Height = this.comboBoxImageResolution.Height;
            this.labelImageQuality.Height = this.comboBoxImageQuality.Height;
        }

        private void Localize()
		{
            this.groupBoxExportSettings.Text = StiLocalization.Get("Export", "Settings");
            this.labelImageResolutionMode.Text = Loc.GetCleaned("Export", "ImageResolutionMode");
            this.labelImageQuality.Text = Loc.GetCleaned("Export", "ImageQuality");
            this.labelResolution.Text = Loc.GetCleaned("Export", "ImageResolution");
            this.checkBoxOpenAfterExport.Text = Loc.GetCleaned("Export", "OpenAfterExport");
            this.checkBoxExportRtfTextAsImage.Text = StiLocalization.Get("Export", "ExportRtfTextAsImage");
            this.checkboxEmbeddedFonts.Text = StiLocalization.Get("Export", "EmbeddedFonts");
            this.labelEncryptionPassword.Text = StiLocalization.Get("ReportInfo", "EncryptWithPassword");
            this.labelImageFormat.Text = Loc.GetCleaned("Export", "ImageFormat").Replace("&", "_");

			this.comboBoxImageResolutionMode.BeginUpdate();
			this.comboBoxImageResolutionMode.Items.Clear();
			this.comboBoxImageResolutionMode.Items.Add(StiLocalization.Get("Export", "Auto"));
			this.comboBoxImageResolutionMode.Items.Add(StiLocalization.Get("Export", "Exactly"));
			this.comboBoxImageResolutionMode.Items.Add(StiLocalization.Get("Export", "NoMoreThan"));
			this.comboBoxImageResolutionMode.EndUpdate();

            this.comboBoxImageFormat.BeginUpdate();
            this.comboBoxImageFormat.Items.Clear();
            this.comboBoxImageFormat.Items.Add(StiLocalization.Get("Export", "Auto"));
            this.comboBoxImageFormat.Items.Add("JPEG");
            this.comboBoxImageFormat.Items.Add("PNG");
            this.comboBoxImageFormat.EndUpdate();

            this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
			this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
		}

        private void LocalizeSuperToolTip()
		{
			this.labelResolution.SetToolTip(StiLocalization.Get("HelpViewer", "ImageResolution"));
			this.labelImageQuality.SetToolTip(StiLocalization.Get("HelpViewer", "ImageQuality"));
			this.labelEncryptionPassword.SetToolTip(StiLocalization.Get("HelpViewer", "UserPassword"));
			this.labelImageFormat.SetToolTip(StiLocalization.Get("HelpViewer", "ImageFormat"));
            this.checkBoxExportRtfTextAsImage.SetToolTip(StiLocalization.Get("HelpViewer", "ExportRtfTextAsImage"));
            this.checkBoxOpenAfterExport.SetToolTip(StiLocalization.Get("HelpViewer", "OpenAfterExport"));
		}
		#endregion

		#region Methods.override
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.buttonCancel = new StiButton();
			this.buttonOk = new StiButton();
			this.groupBoxExportSettings = new StiGroupBox();
			this.panelExportRtfTextAsImage = new StiPanel();
			this.checkBoxExportRtfTextAsImage = new StiCheckBoxInfo();
			this.panelEmbeddedFonts = new StiPanel();
			this.checkboxEmbeddedFonts = new StiCheckBoxInfo();
			this.panelEncryptionPassword = new StiPanel();
			this.labelEncryptionPassword = new StiLabelInfo();
			this.textBoxEncryptionPassword = new StiTextBox();
			this.panelImageQuality = new StiPanel();
			this.labelImageQuality = new StiLabelInfo();
			this.comboBoxImageQuality = new StiComboBox();
			this.label1 = new StiLabel();
			this.panelImageFormat = new StiPanel();
			this.labelImageFormat = new StiLabelInfo();
			this.comboBoxImageFormat = new StiComboBox();
			this.panelImageResolution = new StiPanel();
			this.labelResolution = new StiLabelInfo();
			this.comboBoxImageResolution = new StiComboBox();
			this.label6 = new StiLabel();
			this.panelImageResolutionMode = new StiPanel();
			this.labelImageResolutionMode = new StiLabelInfo();
			this.comboBoxImageResolutionMode = new StiComboBox();
			this.glButtons = new StiButtonPanel();
			this.stiToolButton1 = new StiToolButton();
			this.panelOpenAfterExport = new StiPanel();
			this.checkBoxOpenAfterExport = new StiCheckBoxInfo();
			this.PagesRangeControl = new StiPagesRangeControl();
			this.groupBoxExportSettings.SuspendLayout();
			this.panelExportRtfTextAsImage.SuspendLayout();
			this.panelEmbeddedFonts.SuspendLayout();
			this.panelEncryptionPassword.SuspendLayout();
			this.panelImageQuality.SuspendLayout();
			this.panelImageFormat.SuspendLayout();
			this.panelImageResolution.SuspendLayout();
			this.panelImageResolutionMode.SuspendLayout();
			this.glButtons.SuspendLayout();
			this.panelOpenAfterExport.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Dock = DockStyle.Right;
			this.buttonCancel.FixedHeight = true;
			this.buttonCancel.Location = new System.Drawing.Point(283, 12);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 26);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// buttonOk
			// 
			this.buttonOk.DialogResult = DialogResult.OK;
			this.buttonOk.Dock = DockStyle.Right;
			this.buttonOk.Location = new System.Drawing.Point(200, 12);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(75, 26);
			this.buttonOk.TabIndex = 0;
			this.buttonOk.Text = "Ok";
			this.buttonOk.UseVisualStyleBackColor = true;
			// 
			// groupBoxExportSettings
			// 
			this.groupBoxExportSettings.AllowCollapse = true;
			this.groupBoxExportSettings.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.groupBoxExportSettings.Controls.Add(this.panelEmbeddedFonts);
			this.groupBoxExportSettings.Controls.Add(this.panelExportRtfTextAsImage);
			this.groupBoxExportSettings.Controls.Add(this.panelEncryptionPassword);
			this.groupBoxExportSettings.Controls.Add(this.panelImageQuality);
			this.groupBoxExportSettings.Controls.Add(this.panelImageFormat);
			this.groupBoxExportSettings.Controls.Add(this.panelImageResolution);
			this.groupBoxExportSettings.Controls.Add(this.panelImageResolutionMode);
			this.groupBoxExportSettings.Location = new System.Drawing.Point(12, 173);
			this.groupBoxExportSettings.Name = "groupBoxExportSettings";
			this.groupBoxExportSettings.ResHeight = 162;
			this.groupBoxExportSettings.Size = new System.Drawing.Size(345, 271);
			this.groupBoxExportSettings.TabIndex = 1;
			this.groupBoxExportSettings.TabStop = false;
			this.groupBoxExportSettings.Text = "ExportSettings";
			// 
			// panelExportRtfTextAsImage
			// 
			this.panelExportRtfTextAsImage.Controls.Add(this.checkBoxExportRtfTextAsImage);
			this.panelExportRtfTextAsImage.Dock = DockStyle.Top;
			this.panelExportRtfTextAsImage.Location = new System.Drawing.Point(3, 201);
			this.panelExportRtfTextAsImage.Name = "panelExportRtfTextAsImage";
			this.panelExportRtfTextAsImage.Size = new System.Drawing.Size(339, 33);
			this.panelExportRtfTextAsImage.TabIndex = 5;
			// 
			// checkBoxExportRtfTextAsImage
			// 
			this.checkBoxExportRtfTextAsImage.AutoWidth = true;
			this.checkBoxExportRtfTextAsImage.BackFill = StiFill.Transparent;
			this.checkBoxExportRtfTextAsImage.Checked = true;
			this.checkBoxExportRtfTextAsImage.CheckState = CheckState.Checked;
			this.checkBoxExportRtfTextAsImage.Location = new System.Drawing.Point(15, 6);
			this.checkBoxExportRtfTextAsImage.Name = "checkBoxExportRtfTextAsImage";
			this.checkBoxExportRtfTextAsImage.Padding = new Padding(0, 0, 12, 0);
			this.checkBoxExportRtfTextAsImage.Size = new System.Drawing.Size(159, 24);
			this.checkBoxExportRtfTextAsImage.TabIndex = 0;
			this.checkBoxExportRtfTextAsImage.Text = "Export Rtf Text as Image";
			// 
			// panelEmbeddedFonts
			// 
			this.panelEmbeddedFonts.Controls.Add(this.checkboxEmbeddedFonts);
			this.panelEmbeddedFonts.Dock = DockStyle.Top;
			this.panelEmbeddedFonts.Location = new System.Drawing.Point(3, 234);
			this.panelEmbeddedFonts.Name = "panelEmbeddedFonts";
			this.panelEmbeddedFonts.Size = new System.Drawing.Size(339, 33);
			this.panelEmbeddedFonts.TabIndex = 6;
			// 
			// checkboxEmbeddedFonts
			// 
			this.checkboxEmbeddedFonts.AutoWidth = true;
			this.checkboxEmbeddedFonts.BackFill = StiFill.Transparent;
			this.checkboxEmbeddedFonts.Location = new System.Drawing.Point(15, 6);
			this.checkboxEmbeddedFonts.Name = "checkboxEmbeddedFonts";
			this.checkboxEmbeddedFonts.Padding = new Padding(0, 0, 12, 0);
			this.checkboxEmbeddedFonts.Size = new System.Drawing.Size(159, 24);
			this.checkboxEmbeddedFonts.TabIndex = 0;
			this.checkboxEmbeddedFonts.Text = "Embedded fonts";
			// 
			// panelEncryptionPassword
			// 
			this.panelEncryptionPassword.Controls.Add(this.labelEncryptionPassword);
			this.panelEncryptionPassword.Controls.Add(this.textBoxEncryptionPassword);
			this.panelEncryptionPassword.Dock = DockStyle.Top;
			this.panelEncryptionPassword.Location = new System.Drawing.Point(3, 164);
			this.panelEncryptionPassword.Name = "panelEncryptionPassword";
			this.panelEncryptionPassword.Size = new System.Drawing.Size(339, 37);
			this.panelEncryptionPassword.TabIndex = 4;
			// 
			// labelEncryptionPassword
			// 
			this.labelEncryptionPassword.BackFill = StiFill.Solid;
			this.labelEncryptionPassword.Location = new System.Drawing.Point(13, 8);
			this.labelEncryptionPassword.Name = "labelEncryptionPassword";
			this.labelEncryptionPassword.Padding = new Padding(0, 0, 12, 0);
			this.labelEncryptionPassword.Size = new System.Drawing.Size(165, 20);
			this.labelEncryptionPassword.TabIndex = 0;
			this.labelEncryptionPassword.Text = "User Password";
			this.labelEncryptionPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxEncryptionPassword
			// 
			this.textBoxEncryptionPassword.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.textBoxEncryptionPassword.Location = new System.Drawing.Point(184, 8);
			this.textBoxEncryptionPassword.MaxLength = 32;
			this.textBoxEncryptionPassword.Name = "textBoxEncryptionPassword";
			this.textBoxEncryptionPassword.PasswordChar = '*';
			this.textBoxEncryptionPassword.Size = new System.Drawing.Size(149, 24);
			this.textBoxEncryptionPassword.TabIndex = 1;
			// 
			// panelImageQuality
			// 
			this.panelImageQuality.Controls.Add(this.labelImageQuality);
			this.panelImageQuality.Controls.Add(this.comboBoxImageQuality);
			this.panelImageQuality.Controls.Add(this.label1);
			this.panelImageQuality.Dock = DockStyle.Top;
			this.panelImageQuality.Location = new System.Drawing.Point(3, 127);
			this.panelImageQuality.Name = "panelImageQuality";
			this.panelImageQuality.Size = new System.Drawing.Size(339, 37);
			this.panelImageQuality.TabIndex = 3;
			// 
			// labelImageQuality
			// 
			this.labelImageQuality.Location = new System.Drawing.Point(12, 8);
			this.labelImageQuality.Name = "labelImageQuality";
			this.labelImageQuality.Padding = new Padding(0, 0, 12, 0);
			this.labelImageQuality.Size = new System.Drawing.Size(166, 25);
			this.labelImageQuality.TabIndex = 0;
			this.labelImageQuality.Text = "Image Quality";
			this.labelImageQuality.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBoxImageQuality
			// 
			this.comboBoxImageQuality.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxImageQuality.Items.AddRange(new object[] {
			"25",
			"50",
			"75",
			"100"});
			this.comboBoxImageQuality.Location = new System.Drawing.Point(184, 8);
			this.comboBoxImageQuality.MaxDropDownItems = 20;
			this.comboBoxImageQuality.Name = "comboBoxImageQuality";
			this.comboBoxImageQuality.Size = new System.Drawing.Size(122, 24);
			this.comboBoxImageQuality.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(312, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(27, 25);
			this.label1.TabIndex = 2;
			this.label1.Text = "%";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panelImageFormat
			// 
			this.panelImageFormat.Controls.Add(this.labelImageFormat);
			this.panelImageFormat.Controls.Add(this.comboBoxImageFormat);
			this.panelImageFormat.Dock = DockStyle.Top;
			this.panelImageFormat.Location = new System.Drawing.Point(3, 90);
			this.panelImageFormat.Name = "panelImageFormat";
			this.panelImageFormat.Size = new System.Drawing.Size(339, 37);
			this.panelImageFormat.TabIndex = 2;
			// 
			// labelImageFormat
			// 
			this.labelImageFormat.Location = new System.Drawing.Point(12, 8);
			this.labelImageFormat.Name = "labelImageFormat";
			this.labelImageFormat.Padding = new Padding(0, 0, 12, 0);
			this.labelImageFormat.Size = new System.Drawing.Size(166, 25);
			this.labelImageFormat.TabIndex = 0;
			this.labelImageFormat.Text = "Image Format";
			this.labelImageFormat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBoxImageFormat
			// 
			this.comboBoxImageFormat.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxImageFormat.Items.AddRange(new object[] {
			"Auto",
			"Jpeg",
			"Png"});
			this.comboBoxImageFormat.Location = new System.Drawing.Point(184, 8);
			this.comboBoxImageFormat.MaxDropDownItems = 20;
			this.comboBoxImageFormat.Name = "comboBoxImageFormat";
			this.comboBoxImageFormat.Size = new System.Drawing.Size(149, 24);
			this.comboBoxImageFormat.TabIndex = 1;
			this.comboBoxImageFormat.SelectedIndexChanged += new EventHandler(this.ComboBoxImageFormat_SelectedIndexChanged);
			// 
			// panelImageResolution
			// 
			this.panelImageResolution.Controls.Add(this.labelResolution);
			this.panelImageResolution.Controls.Add(this.comboBoxImageResolution);
			this.panelImageResolution.Controls.Add(this.label6);
			this.panelImageResolution.Dock = DockStyle.Top;
			this.panelImageResolution.Location = new System.Drawing.Point(3, 53);
			this.panelImageResolution.Name = "panelImageResolution";
			this.panelImageResolution.Size = new System.Drawing.Size(339, 37);
			this.panelImageResolution.TabIndex = 1;
			// 
			// labelResolution
			// 
			this.labelResolution.Location = new System.Drawing.Point(12, 8);
			this.labelResolution.Name = "labelResolution";
			this.labelResolution.Padding = new Padding(0, 0, 12, 0);
			this.labelResolution.Size = new System.Drawing.Size(170, 25);
			this.labelResolution.TabIndex = 0;
			this.labelResolution.Text = "Image Resolution";
			this.labelResolution.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBoxImageResolution
			// 
			this.comboBoxImageResolution.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxImageResolution.Items.AddRange(new object[] {
			"10",
			"25",
			"50",
			"75",
			"100",
			"200",
			"300",
			"400",
			"500"});
			this.comboBoxImageResolution.Location = new System.Drawing.Point(184, 8);
			this.comboBoxImageResolution.MaxDropDownItems = 20;
			this.comboBoxImageResolution.Name = "comboBoxImageResolution";
			this.comboBoxImageResolution.Size = new System.Drawing.Size(122, 24);
			this.comboBoxImageResolution.TabIndex = 1;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(312, 8);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(24, 25);
			this.label6.TabIndex = 2;
			this.label6.Text = "dpi";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panelImageResolutionMode
			// 
			this.panelImageResolutionMode.Controls.Add(this.labelImageResolutionMode);
			this.panelImageResolutionMode.Controls.Add(this.comboBoxImageResolutionMode);
			this.panelImageResolutionMode.Dock = DockStyle.Top;
			this.panelImageResolutionMode.Location = new System.Drawing.Point(3, 16);
			this.panelImageResolutionMode.Name = "panelImageResolutionMode";
			this.panelImageResolutionMode.Size = new System.Drawing.Size(339, 37);
			this.panelImageResolutionMode.TabIndex = 0;
			// 
			// labelImageResolutionMode
			// 
			this.labelImageResolutionMode.Location = new System.Drawing.Point(12, 8);
			this.labelImageResolutionMode.Name = "labelImageResolutionMode";
			this.labelImageResolutionMode.Padding = new Padding(0, 0, 12, 0);
			this.labelImageResolutionMode.Size = new System.Drawing.Size(170, 25);
			this.labelImageResolutionMode.TabIndex = 0;
			this.labelImageResolutionMode.Text = "Image Resolution Mode";
			this.labelImageResolutionMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBoxImageResolutionMode
			// 
			this.comboBoxImageResolutionMode.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxImageResolutionMode.Items.AddRange(new object[] {
			"Auto",
			"Exactly",
			"No More Than"});
			this.comboBoxImageResolutionMode.Location = new System.Drawing.Point(184, 8);
			this.comboBoxImageResolutionMode.MaxDropDownItems = 20;
			this.comboBoxImageResolutionMode.Name = "comboBoxImageResolutionMode";
			this.comboBoxImageResolutionMode.Size = new System.Drawing.Size(149, 24);
			this.comboBoxImageResolutionMode.TabIndex = 1;
			// 
			// glButtons
			// 
			this.glButtons.Controls.Add(this.buttonOk);
			this.glButtons.Controls.Add(this.stiToolButton1);
			this.glButtons.Controls.Add(this.buttonCancel);
			this.glButtons.Dock = DockStyle.Bottom;
			this.glButtons.Location = new System.Drawing.Point(0, 461);
			this.glButtons.Name = "glButtons";
			this.glButtons.Size = new System.Drawing.Size(370, 50);
			this.glButtons.TabIndex = 3;
			// 
			// stiToolButton1
			// 
			this.stiToolButton1.Dock = DockStyle.Right;
			this.stiToolButton1.Location = new System.Drawing.Point(275, 12);
			this.stiToolButton1.Name = "stiToolButton1";
			this.stiToolButton1.Size = new System.Drawing.Size(8, 26);
			this.stiToolButton1.Style = StiToolBarButtonStyle.Separator;
			this.stiToolButton1.TabIndex = 1;
			// 
			// panelOpenAfterExport
			// 
			this.panelOpenAfterExport.Controls.Add(this.checkBoxOpenAfterExport);
			this.panelOpenAfterExport.Dock = DockStyle.Bottom;
			this.panelOpenAfterExport.Location = new System.Drawing.Point(0, 416);
			this.panelOpenAfterExport.Name = "panelOpenAfterExport";
			this.panelOpenAfterExport.Size = new System.Drawing.Size(370, 45);
			this.panelOpenAfterExport.TabIndex = 2;
			// 
			// checkBoxOpenAfterExport
			// 
			this.checkBoxOpenAfterExport.AutoWidth = true;
			this.checkBoxOpenAfterExport.BackFill = StiFill.Transparent;
			this.checkBoxOpenAfterExport.Location = new System.Drawing.Point(12, 12);
			this.checkBoxOpenAfterExport.Name = "checkBoxOpenAfterExport";
			this.checkBoxOpenAfterExport.Padding = new Padding(0, 0, 12, 0);
			this.checkBoxOpenAfterExport.Size = new System.Drawing.Size(120, 24);
			this.checkBoxOpenAfterExport.TabIndex = 0;
			this.checkBoxOpenAfterExport.Text = "OpenAfterExport";
			// 
			// PagesRangeControl
			// 
			this.PagesRangeControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.PagesRangeControl.BackColor = System.Drawing.Color.White;
			this.PagesRangeControl.CurrentPage = 0;
			this.PagesRangeControl.Location = new System.Drawing.Point(12, 7);
			this.PagesRangeControl.Margin = new Padding(6);
			this.PagesRangeControl.Name = "PagesRangeControl";
			this.PagesRangeControl.Size = new System.Drawing.Size(345, 159);
			this.PagesRangeControl.TabIndex = 0;
			// 
			// StiPptExportSetupForm
			// 
			this.AcceptButton = this.buttonOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(370, 544);
			this.Controls.Add(this.panelOpenAfterExport);
			this.Controls.Add(this.glButtons);
			this.Controls.Add(this.PagesRangeControl);
			this.Controls.Add(this.groupBoxExportSettings);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StiPptExportSetupForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "StiPptExportSetupForm";
			this.HelpButtonClicked += new CancelEventHandler(this.This_HelpButtonClicked);
			this.FormClosed += new FormClosedEventHandler(this.This_FormClosed);
			this.Load += new EventHandler(this.This_Load);
			this.KeyDown += new KeyEventHandler(this.This_KeyDown);
			this.groupBoxExportSettings.ResumeLayout(false);
			this.panelExportRtfTextAsImage.ResumeLayout(false);
			this.panelEmbeddedFonts.ResumeLayout(false);
			this.panelEncryptionPassword.ResumeLayout(false);
			this.panelImageQuality.ResumeLayout(false);
			this.panelImageFormat.ResumeLayout(false);
			this.panelImageResolution.ResumeLayout(false);
			this.panelImageResolutionMode.ResumeLayout(false);
			this.glButtons.ResumeLayout(false);
			this.glButtons.PerformLayout();
			this.panelOpenAfterExport.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Components
		private IContainer components;
        private StiButton buttonCancel;
        private StiButton buttonOk;
        private StiPagesRangeControl PagesRangeControl;

        private StiGroupBox groupBoxExportSettings;
        private StiCheckBoxInfo checkBoxOpenAfterExport;
		private StiLabelInfo labelResolution;
        private StiComboBox comboBoxImageResolution;
		private StiButtonPanel glButtons;
		private StiCheckBoxInfo checkBoxExportRtfTextAsImage;
        private StiLabel label6;
        private StiComboBox comboBoxImageQuality;
        private StiLabel label1;
		private StiLabelInfo labelImageQuality;
        private StiToolButton stiToolButton1;
		private StiPanel panelOpenAfterExport;
		internal StiLabelInfo labelEncryptionPassword;
		internal StiTextBox textBoxEncryptionPassword;

		#endregion

		public StiPptExportSetupForm()
        {
            StiFormExt.InitializeNetCoreFont(this);
            this.DoubleBuffered = true;

            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();

			if (this.DesignMode) return;
			if (Application.OpenForms.Count > 0)
			{
				var parentForm = Application.OpenForms[Application.OpenForms.Count - 1];
				if (parentForm != null && parentForm.TopMost) this.TopMost = true;
			}

			if (StiOptions.Appearance.ShowFormsHelp) this.HelpButton = true;
			this.Localize();

            StiSettings.Load();
            checkBoxOpenAfterExport.Checked = StiSettings.GetBool(this.Name, "OpenAfterExport", checkBoxOpenAfterExport.Checked);
			this.groupBoxExportSettings.Collapsed = StiSettings.GetBool(this.Name, "ExportSettings", this.groupBoxExportSettings.Collapsed);
			this.checkBoxExportRtfTextAsImage.Checked = true;
			this.checkboxEmbeddedFonts.Checked = StiSettings.GetBool(this.Name, "EmbeddedFonts", this.checkboxEmbeddedFonts.Checked);

            this.comboBoxImageFormat.SelectedIndex = 0;
            var formatIndex = StiSettings.GetInt(this.Name, "ImageFormat", 0);
            if (formatIndex < this.comboBoxImageFormat.Items.Count)
                this.comboBoxImageFormat.SelectedIndex = formatIndex;

            this.comboBoxImageResolution.Handle.ToString();
            this.comboBoxImageResolution.SelectedIndex = 4;
			this.comboBoxImageResolution.SelectedItem = StiSettings.GetStr(this.Name, "ImageResolution", this.comboBoxImageResolution.SelectedItem.ToString());
            this.comboBoxImageQuality.Text = StiSettings.GetStr(this.Name, "ImageQuality", "75");
            this.comboBoxImageResolutionMode.SelectedIndex = StiSettings.GetInt(this.Name, "ImageResolutionMode", 1);

			this.LocalizeSuperToolTip();
			this.DoScaling();
        }

        private StiPanel panelImageResolutionMode;
        private StiPanel panelImageResolution;
        private StiPanel panelImageQuality;
        private StiPanel panelEncryptionPassword;
        private StiPanel panelExportRtfTextAsImage;
		private StiPanel panelEmbeddedFonts;
		private StiCheckBoxInfo checkboxEmbeddedFonts;
        private StiComboBox comboBoxImageResolutionMode;
		private StiLabelInfo labelImageResolutionMode;
        private StiPanel panelImageFormat;
        private StiLabelInfo labelImageFormat;
        private StiComboBox comboBoxImageFormat;
    }
}
