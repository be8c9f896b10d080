/*
 * Shows a modal dialog that collects Excel export options for a dashboard element and returns them
 * as a StiExcelDashboardExportSettings object. The parameterless constructor localizes the
 * controls and restores the last choices from StiSettings, keyed by the form's Name. The element
 * constructor then enables only the panels that apply to that element. OK saves the current
 * choices before closing, and the caller reads the result through GetExportSettings. When the form
 * is shown, disabled panels are hidden and the form height is recomputed.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Dashboard.Export.Settings;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Viewer.Export
{
    public class StiDashboardExcelExportSetupForm : StiForm
    {
        public StiDashboardExcelExportSetupForm()
        {
            StiFormExt.InitializeNetCoreFont(this);
            InitializeComponent();

            // In the designer, stop here so localization and stored settings are not applied to
            // the design surface.
            if (DesignMode)
                return;

            if (StiOptions.Appearance.ShowFormsHelp)
                HelpButton = true;

            Localize();

            LoadSettings();

            panelExportDataOnly.Visible = StiOptions.Viewer.ShowExportDataOnly;
        }

        public StiDashboardExcelExportSetupForm(IStiElement element)
            : this()
        {
            // This runs after this(), so stored values are already loaded; it only enables or
            // disables panels and does not change their values.
            UpdateState(element);
        }

        private void Localize()
        {
            Text = $"{Loc.Get("Export", "ExportTypeExcelFile").Replace("...", "")} - {Loc.Get("Export", "title").Replace("&", "_")}";

            labelImageQuality.Text = Loc.Get("Export", "ImageQuality").Replace(":", "");
            labelScaleMode.Text = Loc.Get("FormOptions", "ScaleMode");

            checkBoxExportDataOnly.Text = Loc.Get("Export", "ExportDataOnly");
            checkBoxOpenAfterExport.Text = Loc.Get("Export", "OpenAfterExport");

            // The designer fills this list with percentages; they are replaced here with two
            // entries, and their order matters because GetExportSettings maps the index to a scale
            // mode.
            comboBoxScaleMode.Items.Clear();
            comboBoxScaleMode.Items.Add(Loc.Get("FormOptions", "ViewSize"));
            comboBoxScaleMode.Items.Add(Loc.Get("FormOptions", "DesignSize"));

            buttonOk.Text = Loc.Get("Buttons", "Ok");
            buttonCancel.Text = Loc.Get("Buttons", "Cancel");
        }

        private void UpdateState(IStiElement element)
        {
            panelScaleMode.Enabled = element is IStiDashboard;

            // Data-only export is offered only for table and pivot table elements.
            panelExportDataOnly.Enabled = element is IStiTableElement || element is IStiPivotTableElement;
        }

        public StiDashboardExportSettings GetExportSettings()
        {
            // If parsing fails, qualityResult stays 0. For example, "200%" becomes 200, while
            // "abc" becomes 0.
            int.TryParse(comboBoxImageQuality.Text.Replace("%", ""), out var qualityResult);

            // ExportDataOnly is false whenever its panel is disabled, even if the box is checked.
            // ScaleMode is the combo index plus one: index 0 gives 1 and index 1 gives 2.
            var settings = new StiExcelDashboardExportSettings
            {
                ExportDataOnly = panelExportDataOnly.Enabled && checkBoxExportDataOnly.Checked,
                OpenAfterExport = checkBoxOpenAfterExport.Checked,
                ImageQuality = qualityResult,
                ScaleMode = (StiDashboardScaleMode)(comboBoxScaleMode.SelectedIndex + 1)
            };

            return settings;
        }

        private void LoadSettings()
        {
            StiSettings.Load();

            // The quality is restored as text with a percent sign, matching the format
            // SaveSettings writes.
            comboBoxImageQuality.Text = StiSettings.GetStr(Name, "ImageQuality", "200%");
            checkBoxExportDataOnly.Checked = StiSettings.GetBool(Name, "ExportDataOnly", false);
            checkBoxOpenAfterExport.Checked = StiSettings.GetBool(Name, "OpenAfterExport", true);
            comboBoxScaleMode.SelectedIndex = StiSettings.GetInt(Name, "ScaleMode", 0, false);
        }

        private void SaveSettings()
        {
            StiSettings.Load();
            StiSettings.Set(Name, "ExportDataOnly", checkBoxExportDataOnly.Checked);
            // A percent sign is appended when missing, so a typed "150" is stored as "150%" and
            // reads back in the same form as the list items.
            StiSettings.Set(Name, "ImageQuality", comboBoxImageQuality.Text.EndsWith("%") ? comboBoxImageQuality.Text : comboBoxImageQuality.Text + "%");
            StiSettings.Set(Name, "OpenAfterExport", checkBoxOpenAfterExport.Checked);
            // All four values are stored whether or not their panels were enabled for this
            // element.
            StiSettings.Set(Name, "ScaleMode", comboBoxScaleMode.SelectedIndex, false);
            StiSettings.Save();
        }

        private void This_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            Report.Help.StiHelpProvider.ShowHelpInBrowser(Report.Help.StiHelpProvider.Dashboard.DashboardExcelExportSettings);
        }

        private void This_OkClick(object sender, System.EventArgs e)
        {
            // Only the OK path writes settings, so Cancel and Escape leave the stored values
            // unchanged.
            SaveSettings();
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void This_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // KeyPreview is on, so Escape reaches the form even while a child control has focus.
            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                e.Handled = true;
                Close();
            }
        }

        private void This_Shown(object sender, System.EventArgs e)
        {
            // The height is rebuilt from the enabled docked controls. With all four 38-pixel
            // panels and the 50-pixel button bar enabled, the sum is 202. Each disabled panel
            // removes its 38 pixels and is hidden.
            Height = 0;

            foreach (System.Windows.Forms.Control control in Controls)
            {
                if (control.Enabled)
                    Height += control.Height;
                else
                    control.Visible = false;
            }
        }

        #region Fields.UI
        private System.ComponentModel.IContainer components;
        private Stimulsoft.Controls.StiButtonPanel groupLineButtons;
        private Stimulsoft.Controls.StiButton buttonOk;
        private Stimulsoft.Controls.StiButton buttonCancel;
        private Stimulsoft.Controls.StiPanel panelOpenAfterExport;
        private Stimulsoft.Controls.StiCheckBox checkBoxOpenAfterExport;
        private Stimulsoft.Controls.StiCheckBox checkBoxExportDataOnly;
        private Stimulsoft.Controls.StiPanel panelExportDataOnly;
        private Stimulsoft.Controls.StiPanel panelScaleMode;
        private Stimulsoft.Controls.StiToolButton separatorButtons;
        private Stimulsoft.Controls.StiComboBox comboBoxScaleMode;
        private Stimulsoft.Controls.StiLabel labelScaleMode;
        private Stimulsoft.Controls.StiPanel panelImageResolution;
        private Stimulsoft.Controls.StiLabel labelImageQuality;
        private Stimulsoft.Controls.StiComboBox comboBoxImageQuality;
        #endregion Fields.UI

        #region Methods
        /// <summary>
        /// Disposes the designer container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }
        #endregion Methods

        #region Component Designer generated code
        /// <summary>
        /// The panels dock to the bottom, so the order they are added in sets their vertical
        /// stacking.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupLineButtons = new Stimulsoft.Controls.StiButtonPanel();
            this.buttonOk = new Stimulsoft.Controls.StiButton();
            this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
            this.buttonCancel = new Stimulsoft.Controls.StiButton();
            this.panelOpenAfterExport = new Stimulsoft.Controls.StiPanel();
            this.checkBoxOpenAfterExport = new Stimulsoft.Controls.StiCheckBox();
            this.checkBoxExportDataOnly = new Stimulsoft.Controls.StiCheckBox();
            this.panelExportDataOnly = new Stimulsoft.Controls.StiPanel();
            this.panelScaleMode = new Stimulsoft.Controls.StiPanel();
            this.comboBoxScaleMode = new Stimulsoft.Controls.StiComboBox();
            this.labelScaleMode = new Stimulsoft.Controls.StiLabel();
            this.panelImageResolution = new Stimulsoft.Controls.StiPanel();
            this.labelImageQuality = new Stimulsoft.Controls.StiLabel();
            this.comboBoxImageQuality = new Stimulsoft.Controls.StiComboBox();
            this.groupLineButtons.SuspendLayout();
            this.panelOpenAfterExport.SuspendLayout();
            this.panelExportDataOnly.SuspendLayout();
            this.panelScaleMode.SuspendLayout();
            this.panelImageResolution.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupLineButtons
            // 
            this.groupLineButtons.Controls.Add(this.buttonOk);
            this.groupLineButtons.Controls.Add(this.separatorButtons);
            this.groupLineButtons.Controls.Add(this.buttonCancel);
            this.groupLineButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupLineButtons.LinePosition = Stimulsoft.Controls.StiLinePosition.Top;
            this.groupLineButtons.Location = new System.Drawing.Point(0, 154);
            this.groupLineButtons.Name = "groupLineButtons";
            this.groupLineButtons.Size = new System.Drawing.Size(344, 50);
            this.groupLineButtons.TabIndex = 4;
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
            this.separatorButtons.TabIndex = 0;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonCancel.FixedHeight = true;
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
            this.panelOpenAfterExport.Location = new System.Drawing.Point(0, 116);
            this.panelOpenAfterExport.Name = "panelOpenAfterExport";
            this.panelOpenAfterExport.Size = new System.Drawing.Size(344, 38);
            this.panelOpenAfterExport.TabIndex = 3;
            // 
            // checkBoxOpenAfterExport
            // 
            this.checkBoxOpenAfterExport.BackFill = Stimulsoft.Controls.StiFill.Opaque;
            this.checkBoxOpenAfterExport.Checked = true;
            this.checkBoxOpenAfterExport.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxOpenAfterExport.Location = new System.Drawing.Point(12, 12);
            this.checkBoxOpenAfterExport.Name = "checkBoxOpenAfterExport";
            this.checkBoxOpenAfterExport.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.checkBoxOpenAfterExport.Size = new System.Drawing.Size(320, 24);
            this.checkBoxOpenAfterExport.TabIndex = 0;
            this.checkBoxOpenAfterExport.Text = "OpenAfterExport";
            // 
            // checkBoxExportDataOnly
            // 
            this.checkBoxExportDataOnly.BackFill = Stimulsoft.Controls.StiFill.Opaque;
            this.checkBoxExportDataOnly.Location = new System.Drawing.Point(12, 12);
            this.checkBoxExportDataOnly.Name = "checkBoxExportDataOnly";
            this.checkBoxExportDataOnly.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.checkBoxExportDataOnly.Size = new System.Drawing.Size(320, 24);
            this.checkBoxExportDataOnly.TabIndex = 0;
            this.checkBoxExportDataOnly.Text = "ExportDataOnly";
            // 
            // panelExportDataOnly
            // 
            this.panelExportDataOnly.Controls.Add(this.checkBoxExportDataOnly);
            this.panelExportDataOnly.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelExportDataOnly.Location = new System.Drawing.Point(0, 78);
            this.panelExportDataOnly.Name = "panelExportDataOnly";
            this.panelExportDataOnly.Size = new System.Drawing.Size(344, 38);
            this.panelExportDataOnly.TabIndex = 2;
            // 
            // panelScaleMode
            // 
            this.panelScaleMode.Controls.Add(this.comboBoxScaleMode);
            this.panelScaleMode.Controls.Add(this.labelScaleMode);
            this.panelScaleMode.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelScaleMode.Location = new System.Drawing.Point(0, 40);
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
            this.comboBoxScaleMode.TabIndex = 9;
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
            // panelImageResolution
            // 
            this.panelImageResolution.Controls.Add(this.labelImageQuality);
            this.panelImageResolution.Controls.Add(this.comboBoxImageQuality);
            this.panelImageResolution.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelImageResolution.Location = new System.Drawing.Point(0, 2);
            this.panelImageResolution.Name = "panelImageResolution";
            this.panelImageResolution.Size = new System.Drawing.Size(344, 38);
            this.panelImageResolution.TabIndex = 0;
            // 
            // labelImageQuality
            // 
            this.labelImageQuality.Location = new System.Drawing.Point(12, 13);
            this.labelImageQuality.Name = "labelImageQuality";
            this.labelImageQuality.Size = new System.Drawing.Size(157, 22);
            this.labelImageQuality.TabIndex = 2;
            this.labelImageQuality.Text = "ImageQuality";
            this.labelImageQuality.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
            this.comboBoxImageQuality.Location = new System.Drawing.Point(175, 12);
            this.comboBoxImageQuality.Name = "comboBoxImageQuality";
            this.comboBoxImageQuality.Size = new System.Drawing.Size(157, 24);
            this.comboBoxImageQuality.TabIndex = 3;
            // 
            // StiDashboardExcelExportSetupForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(344, 204);
            this.Controls.Add(this.panelImageResolution);
            this.Controls.Add(this.panelScaleMode);
            this.Controls.Add(this.panelExportDataOnly);
            this.Controls.Add(this.panelOpenAfterExport);
            this.Controls.Add(this.groupLineButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiDashboardExcelExportSetupForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "StiExcelExportSetupForm";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.This_HelpButtonClicked);
            this.Shown += new System.EventHandler(this.This_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.This_KeyDown);
            this.groupLineButtons.ResumeLayout(false);
            this.groupLineButtons.PerformLayout();
            this.panelOpenAfterExport.ResumeLayout(false);
            this.panelExportDataOnly.ResumeLayout(false);
            this.panelScaleMode.ResumeLayout(false);
            this.panelImageResolution.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion Component Designer generated code
    }
}
