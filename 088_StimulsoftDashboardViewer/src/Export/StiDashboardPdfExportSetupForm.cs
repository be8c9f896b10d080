/*
 * A modal dialog that gathers PDF export options for a dashboard element and remembers them
 * between sessions. The parameterless constructor builds the controls, fills the paper list from
 * printer or custom sizes, localizes the captions and lists, then restores saved choices. The
 * element constructor then turns the scale-mode panel on or off. OK saves the current choices and
 * closes the dialog with an OK result, after which the caller reads GetExportSettings. When the
 * form is shown, disabled panels are hidden and the height shrinks to fit.
 */
using Stimulsoft.Report;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Dashboard.Export.Settings;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Help;

namespace Stimulsoft.Dashboard.Viewer.Export
{
	public class StiDashboardPdfExportSetupForm : StiForm
	{
		#region Methods
		private void Localize()
		{
			// The export-type caption has its "..." removed and the title has "&" replaced by "_"
			// before both are joined into the window title.
			Text = $"{Loc.Get("Export", "ExportTypePdfFile").Replace("...", "")} - {Loc.Get("Export", "title").Replace("&", "_")}";

			labelPaperSize.Text = Loc.Get("PropertyMain", "PaperSize");
			labelImageQuality.Text = Loc.Get("Export", "ImageQuality").Replace(":", "");
			labelOrientation.Text = Loc.Get("FormPageSetup", "Orientation");
			labelScaleMode.Text = Loc.Get("FormOptions", "ScaleMode");
			checkBoxOpenAfterExport.Text = Loc.Get("Export", "OpenAfterExport");

			// Clearing and refilling here fixes the item order; LoadSettings must run after this,
			// or its stored SelectedIndex would point into an empty list.
			comboBoxOrientation.Items.Clear();
			comboBoxOrientation.Items.Add(Loc.Get("FormPageSetup", "PageOrientationPortrait"));
			comboBoxOrientation.Items.Add(Loc.Get("FormPageSetup", "PageOrientationLandscape"));

			comboBoxScaleMode.Items.Clear();
			// Item order matters: GetExportSettings casts the selected index straight to
			// StiDashboardScaleMode, so the order paper size, view size, design size must match
			// the enum.
			comboBoxScaleMode.Items.Add(Loc.Get("PropertyMain", "PaperSize"));
			comboBoxScaleMode.Items.Add(Loc.Get("FormOptions", "ViewSize"));
			comboBoxScaleMode.Items.Add(Loc.Get("FormOptions", "DesignSize"));

			buttonOk.Text = Loc.Get("Buttons", "Ok");
			buttonCancel.Text = Loc.Get("Buttons", "Cancel");
		}

        private void UpdateState(IStiElement element)
        {
			// Scale mode applies only to a whole dashboard. A disabled panel sends index 0 in
			// GetExportSettings and is hidden when the form is shown.
			panelScaleMode.Enabled = element is IStiDashboard;
        }

		private void InitializePaperSizes()
		{
			// Custom paper sizes from StiOptions replace the installed printer's list when set.
			// GetPaperKind reads the same source so the names it matches agree with this list.
			var allPaperSizes = StiOptions.Print.CustomPaperSizes ?? new System.Drawing.Printing.PrinterSettings().PaperSizes;

			comboBoxPaperSize.BeginUpdate();
			comboBoxPaperSize.Items.Clear();
			foreach (System.Drawing.Printing.PaperSize paperSize in allPaperSizes)
			{
				// Custom-kind entries are left out here and skipped again in GetPaperKind.
				if (paperSize.Kind != System.Drawing.Printing.PaperKind.Custom)
					comboBoxPaperSize.Items.Add(paperSize.PaperName);
			}
			comboBoxPaperSize.EndUpdate();
		}

		private System.Drawing.Printing.PaperKind GetPaperKind()
		{
			// An empty choice, or a name not found below, yields PaperKind.Custom.
			if (string.IsNullOrEmpty(comboBoxPaperSize.Text)) 
				return System.Drawing.Printing.PaperKind.Custom;

			var allPaperSizes = StiOptions.Print.CustomPaperSizes ?? new System.Drawing.Printing.PrinterSettings().PaperSizes;

			foreach (System.Drawing.Printing.PaperSize paperSize in allPaperSizes)
			{
				if (paperSize.Kind != System.Drawing.Printing.PaperKind.Custom && paperSize.PaperName == comboBoxPaperSize.Text) 
					return paperSize.Kind;
			}
			return System.Drawing.Printing.PaperKind.Custom;
		}

        public StiDashboardExportSettings GetExportSettings()
        {
	        int imageQuality;
	        // The quality box is editable, so the text is parsed: "200%" gives 200, and text that
	        // fails to parse leaves 0.
	        int.TryParse(comboBoxImageQuality.Text.Replace("%", ""), out imageQuality);
	        
            var settings = new StiPdfDashboardExportSettings
			{
				PaperSize = GetPaperKind(),
				Orientation = (comboBoxOrientation.SelectedIndex == 0) ? StiPageOrientation.Portrait : StiPageOrientation.Landscape,
				OpenAfterExport = checkBoxOpenAfterExport.Checked,
                ImageQuality = imageQuality,
                ScaleMode = (StiDashboardScaleMode)(panelScaleMode.Enabled 
                    ? comboBoxScaleMode.SelectedIndex 
                    : 0),
			};
                        
			return settings;
		}

		private void LoadSettings()
		{
			StiSettings.Load();

			comboBoxPaperSize.Text = StiSettings.GetStr(Name, "PaperSize", "A4");
			// The default index 1 selects landscape, the second item added in Localize.
			comboBoxOrientation.SelectedIndex = StiSettings.GetInt(Name, "Orientation", 1);
			comboBoxImageQuality.Text = StiSettings.GetStr(Name, "ImageQuality", "200%");
			checkBoxOpenAfterExport.Checked = StiSettings.GetBool(Name, "OpenAfterExport", true);
            comboBoxScaleMode.SelectedIndex = StiSettings.GetInt(Name, "ScaleMode", 0);
		}

		private void SaveSettings()
		{
			StiSettings.Load();
			StiSettings.Set(Name, "PaperSize", comboBoxPaperSize.Text);
			StiSettings.Set(Name, "Orientation", comboBoxOrientation.SelectedIndex);
			// A typed value without a percent sign is stored with one, so "150" is saved as
			// "150%".
			StiSettings.Set(Name, "ImageQuality", comboBoxImageQuality.Text.EndsWith("%") ? comboBoxImageQuality.Text : comboBoxImageQuality.Text + "%");
			StiSettings.Set(Name, "OpenAfterExport", checkBoxOpenAfterExport.Checked);
            StiSettings.Set(Name, "ScaleMode", comboBoxScaleMode.SelectedIndex);
			StiSettings.Save();
		}
		#endregion

		#region Events
		private void This_HelpButtonClicked(object sender, CancelEventArgs e)
		{
            StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Dashboard.DashboardPdfExportSettings);
		}
		private void This_OkClick(object sender, System.EventArgs e)
		{
			SaveSettings();
			// Setting DialogResult closes the modal dialog. Cancel and Escape close it without
			// calling SaveSettings.
			DialogResult = DialogResult.OK;
		}

		private void This_KeyDown(object sender, KeyEventArgs e)
		{
			// KeyPreview is set, so the form sees Escape before the focused control does.
			if (e.KeyCode == Keys.Escape)
			{
				e.Handled = true;
                Close();
			}
		}

		private void This_Shown(object sender, EventArgs e)
		{
			// The height is rebuilt from the enabled top-level panels: 114 + 38 + 38 + 50 = 240
			// normally, or 202 when the scale-mode panel is disabled and hidden.
			Height = 0;
			foreach (Control control in Controls)
			{
				if (control.Enabled)
					Height += control.Height;
				else
					control.Visible = false;
			}
		}
		#endregion

		#region Stimulsoft controls
        private System.ComponentModel.IContainer components = null;
        private Stimulsoft.Controls.StiButtonPanel glButtons;
        private Stimulsoft.Controls.StiButton buttonOk;
        private Stimulsoft.Controls.StiButton buttonCancel;
        private Stimulsoft.Controls.StiToolButton separatorButtons;
        private Stimulsoft.Controls.StiPanel panelOpenAfterExport;
        private Stimulsoft.Controls.StiCheckBox checkBoxOpenAfterExport;
        private Stimulsoft.Controls.StiPanel panelScaleMode;
        private Stimulsoft.Controls.StiComboBox comboBoxScaleMode;
        private Stimulsoft.Controls.StiLabel labelScaleMode;
        private Stimulsoft.Controls.StiPanel panelOptions;
        private Stimulsoft.Controls.StiLabel labelImageQuality;
        private Stimulsoft.Controls.StiLabel labelOrientation;
        private Stimulsoft.Controls.StiComboBox comboBoxImageQuality;
        private Stimulsoft.Controls.StiComboBox comboBoxOrientation;
        public Stimulsoft.Controls.StiComboBox comboBoxPaperSize;
        private Stimulsoft.Controls.StiLabel labelPaperSize;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
			this.glButtons = new Stimulsoft.Controls.StiButtonPanel();
			this.buttonOk = new Stimulsoft.Controls.StiButton();
			this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
			this.buttonCancel = new Stimulsoft.Controls.StiButton();
			this.panelOpenAfterExport = new Stimulsoft.Controls.StiPanel();
			this.checkBoxOpenAfterExport = new Stimulsoft.Controls.StiCheckBox();
			this.panelScaleMode = new Stimulsoft.Controls.StiPanel();
			this.comboBoxScaleMode = new Stimulsoft.Controls.StiComboBox();
			this.labelScaleMode = new Stimulsoft.Controls.StiLabel();
			this.panelOptions = new Stimulsoft.Controls.StiPanel();
			this.labelImageQuality = new Stimulsoft.Controls.StiLabel();
			this.labelOrientation = new Stimulsoft.Controls.StiLabel();
			this.comboBoxImageQuality = new Stimulsoft.Controls.StiComboBox();
			this.comboBoxOrientation = new Stimulsoft.Controls.StiComboBox();
			this.comboBoxPaperSize = new Stimulsoft.Controls.StiComboBox();
			this.labelPaperSize = new Stimulsoft.Controls.StiLabel();
			this.glButtons.SuspendLayout();
			this.panelOpenAfterExport.SuspendLayout();
			this.panelScaleMode.SuspendLayout();
			this.panelOptions.SuspendLayout();
			this.SuspendLayout();
			// 
			// glButtons
			// 
			this.glButtons.Controls.Add(this.buttonOk);
			this.glButtons.Controls.Add(this.separatorButtons);
			this.glButtons.Controls.Add(this.buttonCancel);
			this.glButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.glButtons.LinePosition = Stimulsoft.Controls.StiLinePosition.Top;
			this.glButtons.Location = new System.Drawing.Point(0, 192);
			this.glButtons.Name = "glButtons";
			this.glButtons.Size = new System.Drawing.Size(344, 50);
			this.glButtons.TabIndex = 3;
			// 
			// buttonOk
			// 
			this.buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
			this.buttonOk.FixedHeight = true;
			this.buttonOk.Location = new System.Drawing.Point(174, 12);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(75, 26);
			this.buttonOk.TabIndex = 0;
			this.buttonOk.Text = "Ok";
			this.buttonOk.UseVisualStyleBackColor = true;
			this.buttonOk.Click += new System.EventHandler(this.This_OkClick);
			// 
			// separatorButtons
			// 
			this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
			this.separatorButtons.Location = new System.Drawing.Point(249, 12);
			this.separatorButtons.Name = "separatorButtons";
			this.separatorButtons.Size = new System.Drawing.Size(8, 26);
			this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
			this.separatorButtons.TabIndex = 12;
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
			this.buttonCancel.Location = new System.Drawing.Point(257, 12);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 26);
			this.buttonCancel.TabIndex = 1;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// panelOpenAfterExport
			// 
			this.panelOpenAfterExport.Controls.Add(this.checkBoxOpenAfterExport);
			this.panelOpenAfterExport.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelOpenAfterExport.Location = new System.Drawing.Point(0, 154);
			this.panelOpenAfterExport.Name = "panelOpenAfterExport";
			this.panelOpenAfterExport.Size = new System.Drawing.Size(344, 38);
			this.panelOpenAfterExport.TabIndex = 2;
			// 
			// checkBoxOpenAfterExport
			// 
			this.checkBoxOpenAfterExport.BackFill = Stimulsoft.Controls.StiFill.Gray;
			this.checkBoxOpenAfterExport.Checked = true;
			this.checkBoxOpenAfterExport.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxOpenAfterExport.Location = new System.Drawing.Point(12, 12);
			this.checkBoxOpenAfterExport.Name = "checkBoxOpenAfterExport";
			this.checkBoxOpenAfterExport.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
			this.checkBoxOpenAfterExport.Size = new System.Drawing.Size(320, 24);
			this.checkBoxOpenAfterExport.TabIndex = 0;
			this.checkBoxOpenAfterExport.Text = "OpenAfterExport";
			// 
			// panelScaleMode
			// 
			this.panelScaleMode.Controls.Add(this.comboBoxScaleMode);
			this.panelScaleMode.Controls.Add(this.labelScaleMode);
			this.panelScaleMode.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelScaleMode.Location = new System.Drawing.Point(0, 116);
			this.panelScaleMode.Name = "panelScaleMode";
			this.panelScaleMode.Size = new System.Drawing.Size(344, 38);
			this.panelScaleMode.TabIndex = 1;
			// 
			// comboBoxScaleMode
			// 
			this.comboBoxScaleMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.comboBoxScaleMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxScaleMode.Items.AddRange(new object[] {
            "50%",
            "75%",
            "100%",
            "150%",
            "200%",
            "300%",
            "500%"});
			this.comboBoxScaleMode.Location = new System.Drawing.Point(175, 12);
			this.comboBoxScaleMode.Name = "comboBoxScaleMode";
			this.comboBoxScaleMode.Size = new System.Drawing.Size(157, 24);
			this.comboBoxScaleMode.TabIndex = 0;
			// 
			// labelScaleMode
			// 
			this.labelScaleMode.Location = new System.Drawing.Point(12, 14);
			this.labelScaleMode.Name = "labelScaleMode";
			this.labelScaleMode.Size = new System.Drawing.Size(158, 22);
			this.labelScaleMode.TabIndex = 10;
			this.labelScaleMode.Text = "ScaleMode";
			this.labelScaleMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panelOptions
			// 
			this.panelOptions.Controls.Add(this.labelImageQuality);
			this.panelOptions.Controls.Add(this.labelOrientation);
			this.panelOptions.Controls.Add(this.comboBoxImageQuality);
			this.panelOptions.Controls.Add(this.comboBoxOrientation);
			this.panelOptions.Controls.Add(this.comboBoxPaperSize);
			this.panelOptions.Controls.Add(this.labelPaperSize);
			this.panelOptions.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelOptions.Location = new System.Drawing.Point(0, 2);
			this.panelOptions.Name = "panelOptions";
			this.panelOptions.Size = new System.Drawing.Size(344, 114);
			this.panelOptions.TabIndex = 0;
			// 
			// labelImageQuality
			// 
			this.labelImageQuality.Location = new System.Drawing.Point(12, 90);
			this.labelImageQuality.Name = "labelImageQuality";
			this.labelImageQuality.Size = new System.Drawing.Size(158, 22);
			this.labelImageQuality.TabIndex = 11;
			this.labelImageQuality.Text = "ImageQuality";
			this.labelImageQuality.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelOrientation
			// 
			this.labelOrientation.Location = new System.Drawing.Point(12, 51);
			this.labelOrientation.Name = "labelOrientation";
			this.labelOrientation.Size = new System.Drawing.Size(158, 22);
			this.labelOrientation.TabIndex = 9;
			this.labelOrientation.Text = "Orientation";
			this.labelOrientation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBoxImageQuality
			// 
			this.comboBoxImageQuality.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.comboBoxImageQuality.Items.AddRange(new object[] {
            "50%",
            "75%",
            "100%",
            "150%",
            "200%",
			"300%",
			"500%"});
			this.comboBoxImageQuality.Location = new System.Drawing.Point(175, 88);
			this.comboBoxImageQuality.Name = "comboBoxImageQuality";
			this.comboBoxImageQuality.Size = new System.Drawing.Size(157, 24);
			this.comboBoxImageQuality.TabIndex = 2;
			// 
			// comboBoxOrientation
			// 
			this.comboBoxOrientation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.comboBoxOrientation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxOrientation.Location = new System.Drawing.Point(175, 50);
			this.comboBoxOrientation.MaxDropDownItems = 20;
			this.comboBoxOrientation.Name = "comboBoxOrientation";
			this.comboBoxOrientation.Size = new System.Drawing.Size(157, 24);
			this.comboBoxOrientation.TabIndex = 1;
			// 
			// comboBoxPaperSize
			// 
			this.comboBoxPaperSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.comboBoxPaperSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxPaperSize.Location = new System.Drawing.Point(175, 12);
			this.comboBoxPaperSize.MaxDropDownItems = 20;
			this.comboBoxPaperSize.Name = "comboBoxPaperSize";
			this.comboBoxPaperSize.Size = new System.Drawing.Size(157, 24);
			this.comboBoxPaperSize.TabIndex = 0;
			// 
			// labelPaperSize
			// 
			this.labelPaperSize.Location = new System.Drawing.Point(12, 14);
			this.labelPaperSize.Name = "labelPaperSize";
			this.labelPaperSize.Size = new System.Drawing.Size(158, 22);
			this.labelPaperSize.TabIndex = 7;
			this.labelPaperSize.Text = "PaperSize";
			this.labelPaperSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// StiDashboardPdfExportSetupForm
			// 
			this.AcceptButton = this.buttonOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(344, 242);
			this.Controls.Add(this.panelOptions);
			this.Controls.Add(this.panelScaleMode);
			this.Controls.Add(this.panelOpenAfterExport);
			this.Controls.Add(this.glButtons);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StiDashboardPdfExportSetupForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "StiDashboardPdfExportSetupForm";
			this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.This_HelpButtonClicked);
			this.Shown += new System.EventHandler(this.This_Shown);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.This_KeyDown);
			this.glButtons.ResumeLayout(false);
			this.glButtons.PerformLayout();
			this.panelOpenAfterExport.ResumeLayout(false);
			this.panelScaleMode.ResumeLayout(false);
			this.panelOptions.ResumeLayout(false);
			this.ResumeLayout(false);
        }
		#endregion

		public StiDashboardPdfExportSetupForm()
		{
            StiFormExt.InitializeNetCoreFont(this);
            InitializeComponent();
            // In the designer, the printer query, localization and settings load are skipped.
            if (DesignMode)
                return;
            
			if (StiOptions.Appearance.ShowFormsHelp)
				this.HelpButton = true;

			InitializePaperSizes();
			Localize();
			LoadSettings();
		}

		/// <summary>
		/// The chained constructor has already loaded settings, so this only adjusts which panels
		/// are enabled.
		/// </summary>
		public StiDashboardPdfExportSetupForm(IStiElement element) : this()
		{
			UpdateState(element);
		}
	}
}
