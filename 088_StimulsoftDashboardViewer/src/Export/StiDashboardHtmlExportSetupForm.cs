/*
 * Provides a modal dialog that gathers HTML dashboard export options and persists them between
 * sessions under the form's Name. The default constructor builds the controls, then localizes them
 * and loads saved values; the element-taking constructor also enables the scale-mode panel only
 * for dashboards. On Ok the current choices are saved and the dialog returns OK. A caller then
 * reads GetExportSettings, and when the form is shown, disabled panels are hidden and its height
 * is recomputed.
 */
using Stimulsoft.Controls;
using Stimulsoft.Dashboard.Export.Settings;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Help;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Viewer.Export
{
    public class StiDashboardHtmlExportSetupForm : StiForm
    {
        #region Fields.Design
        private IContainer components;
        private StiButtonPanel groupLineButtons;
        private StiButton buttonOk;
        private StiButton buttonCancel;
        private StiToolButton separatorButtons;
        private StiPanel panelOpenAfterExport;
        /// <summary>
        /// Disabled by UpdateState for anything that is not a dashboard, then hidden by This_Shown.
        /// </summary>
        private StiPanel panelScaleMode;
        private StiCheckBox checkBoxEnableAnimation;
        private StiCheckBox checkBoxOpenAfterExport;
        /// <summary>
        /// Localize replaces the designer's items with two entries, so valid indexes are 0 and 1.
        /// </summary>
        private StiComboBox comboBoxScaleMode;
        private StiLabel labelScaleMode;
        private StiPanel panelOptions;
        private StiLabel labelScale;
        private StiComboBox comboBoxScale;
        private StiLabel labelImageQuality;
        private StiComboBox comboBoxImageQuality;
        #endregion
        #region Methods
        public StiDashboardHtmlExportSetupForm()
        {
            StiFormExt.InitializeNetCoreFont(this);
            this.InitializeComponent();
            // Skipping the rest keeps the designer from reading localization or stored settings.
            if (this.DesignMode)
                return;

            if (StiOptions.Appearance.ShowFormsHelp)
                this.HelpButton = true;

            this.Localize();
            // Must follow InitializeComponent, because the settings key is the form Name assigned
            // there.
            this.LoadSettings();
        }

        public StiDashboardHtmlExportSetupForm(IStiElement element) : this()
        {
            this.UpdateState(element);
        }

        private void Localize()
        {
			this.Text = Base.Localization.Loc.Get("Export", "ExportTypeHtmlFile").Replace("...", "") + " - " + Base.Localization.Loc.Get("Export", "title").Replace("&", "_");
			this.labelImageQuality.Text = Base.Localization.Loc.Get("Export", "ImageQuality").Replace(":", "");
			this.labelScale.Text = Base.Localization.Loc.Get("PropertyMain", "Scale");
			this.labelScaleMode.Text = Base.Localization.Loc.Get("FormOptions", "ScaleMode");
			this.checkBoxEnableAnimation.Text = Base.Localization.Loc.Get("Export", "EnableAnimation");
            this.checkBoxOpenAfterExport.Text = Base.Localization.Loc.Get("Export", "OpenAfterExport");

            this.comboBoxScaleMode.Items.Clear();
            this.comboBoxScaleMode.Items.Add(Base.Localization.Loc.Get("FormOptions", "ViewSize"));
            this.comboBoxScaleMode.Items.Add(Base.Localization.Loc.Get("FormOptions", "DesignSize"));

            this.buttonOk.Text = Base.Localization.Loc.Get("Buttons", "Ok");
            this.buttonCancel.Text = Base.Localization.Loc.Get("Buttons", "Cancel");
        }

        private void UpdateState(IStiElement element)
        {
            this.panelScaleMode.Enabled = element is IStiDashboard;
        }

        public StiDashboardExportSettings GetExportSettings()
        {
            // A failed parse leaves the value at 0, e.g. "abc%" gives 0, while "150%" gives 150.
            int.TryParse(this.comboBoxImageQuality.Text.Replace("%", ""), out var quality);
            int.TryParse(this.comboBoxScale.Text.Replace("%", ""), out var scale);

            var settings = new StiHtmlDashboardExportSettings
            {
                OpenAfterExport = this.checkBoxOpenAfterExport.Checked,
                ImageQuality = quality,
                Scale = scale,
                EnableAnimation = this.checkBoxEnableAnimation.Checked,
                ScaleMode = (StiDashboardScaleMode)(this.comboBoxScaleMode.SelectedIndex + 1)
            };

            return settings;
        }

        private void LoadSettings()
        {
            StiSettings.Load();

            this.comboBoxImageQuality.Text = StiSettings.GetStr(Name, "ImageQuality", "200%");
            this.comboBoxScale.Text = StiSettings.GetStr(Name, "Scale", "100%");
            this.checkBoxEnableAnimation.Checked = StiSettings.GetBool(Name, "EnableAnimation", true);
            this.checkBoxOpenAfterExport.Checked = StiSettings.GetBool(Name, "OpenAfterExport", true);
            // Stored as a list index, so it must stay within the two items Localize adds.
            this.comboBoxScaleMode.SelectedIndex = StiSettings.GetInt(Name, "ScaleMode", 0, false);
        }

        private void SaveSettings()
        {
            StiSettings.Load();

            // Appends "%" when it is missing, e.g. a typed "120" is stored as "120%", so the text
            // reloads in the same form.
            StiSettings.Set(Name, "ImageQuality", this.comboBoxImageQuality.Text.EndsWith("%") ? this.comboBoxImageQuality.Text : this.comboBoxImageQuality.Text + "%");
            StiSettings.Set(Name, "Scale", this.comboBoxScale.Text.EndsWith("%") ? this.comboBoxScale.Text : this.comboBoxScale.Text + "%");
            StiSettings.Set(Name, "EnableAnimation", this.checkBoxEnableAnimation.Checked);
            StiSettings.Set(Name, "OpenAfterExport", this.checkBoxOpenAfterExport.Checked);
            StiSettings.Set(Name, "ScaleMode", this.comboBoxScaleMode.SelectedIndex, false);

            StiSettings.Save();
        }
        #endregion

        #region Handlers
        private void This_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Dashboard.DashboardHtmlExportSettings);
        }

        private void This_OkClick(object sender, EventArgs e)
        {
            // Settings persist only on Ok; Cancel, Escape or closing the window leaves stored
            // values unchanged.
            this.SaveSettings();

            this.DialogResult = DialogResult.OK;
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set, so the form sees Escape before the focused child control does.
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void This_Shown(object sender, EventArgs e)
        {
            // Rebuilds the height from the enabled top-level controls, e.g. 76+76+50 = 202 when
            // the scale-mode panel is disabled. Disabled controls are hidden, and since every
            // control is bottom-docked the remaining ones close the gap.
            this.Height = 0;

            foreach (Control control in this.Controls)
            {
                if (control.Enabled)
                    this.Height += control.Height;
                else
                    control.Visible = false;
            }
        }
        #endregion

        #region Methods.Designer
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
                this.components.Dispose();

            base.Dispose(disposing);
        }
        /// <summary>
        /// Controls are added top-down, but bottom docking stacks them so the last added (the
        /// button panel) sits lowest.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupLineButtons = new StiButtonPanel();
            this.buttonOk = new StiButton();
            this.separatorButtons = new StiToolButton();
            this.buttonCancel = new StiButton();
            this.panelOpenAfterExport = new StiPanel();
            this.checkBoxEnableAnimation = new StiCheckBox();
            this.checkBoxOpenAfterExport = new StiCheckBox();
            this.panelScaleMode = new StiPanel();
            this.comboBoxScaleMode = new StiComboBox();
            this.labelScaleMode = new StiLabel();
            this.panelOptions = new StiPanel();
            this.labelScale = new StiLabel();
            this.comboBoxScale = new StiComboBox();
            this.labelImageQuality = new StiLabel();
            this.comboBoxImageQuality = new StiComboBox();
            this.groupLineButtons.SuspendLayout();
            this.panelOpenAfterExport.SuspendLayout();
            this.panelScaleMode.SuspendLayout();
            this.panelOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupLineButtons
            // 
            this.groupLineButtons.Controls.Add(this.buttonOk);
            this.groupLineButtons.Controls.Add(this.separatorButtons);
            this.groupLineButtons.Controls.Add(this.buttonCancel);
            this.groupLineButtons.Dock = DockStyle.Bottom;
            this.groupLineButtons.LinePosition = StiLinePosition.Top;
            this.groupLineButtons.Location = new System.Drawing.Point(0, 192);
            this.groupLineButtons.Name = "groupLineButtons";
            this.groupLineButtons.Size = new System.Drawing.Size(344, 50);
            this.groupLineButtons.TabIndex = 3;
            // 
            // buttonOk
            // 
            this.buttonOk.Dock = DockStyle.Right;
            this.buttonOk.FixedHeight = true;
            this.buttonOk.Location = new System.Drawing.Point(174, 12);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 26);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += this.This_OkClick;
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(249, 12);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(8, 26);
            this.separatorButtons.Style = StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 12;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Dock = DockStyle.Right;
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
            this.panelOpenAfterExport.Controls.Add(this.checkBoxEnableAnimation);
            this.panelOpenAfterExport.Controls.Add(this.checkBoxOpenAfterExport);
            this.panelOpenAfterExport.Dock = DockStyle.Bottom;
            this.panelOpenAfterExport.Location = new System.Drawing.Point(0, 116);
            this.panelOpenAfterExport.Name = "panelOpenAfterExport";
            this.panelOpenAfterExport.Size = new System.Drawing.Size(344, 76);
            this.panelOpenAfterExport.TabIndex = 2;
            // 
            // checkBoxEnableAnimation
            // 
            this.checkBoxEnableAnimation.BackFill = StiFill.Transparent;
            this.checkBoxEnableAnimation.Checked = true;
            this.checkBoxEnableAnimation.CheckState = CheckState.Checked;
            this.checkBoxEnableAnimation.Location = new System.Drawing.Point(12, 12);
            this.checkBoxEnableAnimation.Name = "checkBoxEnableAnimation";
            this.checkBoxEnableAnimation.Padding = new Padding(2, 0, 0, 0);
            this.checkBoxEnableAnimation.Size = new System.Drawing.Size(320, 24);
            this.checkBoxEnableAnimation.TabIndex = 0;
            this.checkBoxEnableAnimation.Text = "EnableAnimation";
            // 
            // checkBoxOpenAfterExport
            // 
            this.checkBoxOpenAfterExport.BackFill = StiFill.Transparent;
            this.checkBoxOpenAfterExport.Checked = true;
            this.checkBoxOpenAfterExport.CheckState = CheckState.Checked;
            this.checkBoxOpenAfterExport.Location = new System.Drawing.Point(12, 50);
            this.checkBoxOpenAfterExport.Name = "checkBoxOpenAfterExport";
            this.checkBoxOpenAfterExport.Padding = new Padding(2, 0, 0, 0);
            this.checkBoxOpenAfterExport.Size = new System.Drawing.Size(320, 24);
            this.checkBoxOpenAfterExport.TabIndex = 1;
            this.checkBoxOpenAfterExport.Text = "OpenAfterExport";
            // 
            // panelScaleMode
            // 
            this.panelScaleMode.Controls.Add(this.comboBoxScaleMode);
            this.panelScaleMode.Controls.Add(this.labelScaleMode);
            this.panelScaleMode.Dock = DockStyle.Bottom;
            this.panelScaleMode.Location = new System.Drawing.Point(0, 78);
            this.panelScaleMode.Name = "panelScaleMode";
            this.panelScaleMode.Size = new System.Drawing.Size(344, 38);
            this.panelScaleMode.TabIndex = 1;
            // 
            // comboBoxScaleMode
            // 
            this.comboBoxScaleMode.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.comboBoxScaleMode.DropDownStyle = ComboBoxStyle.DropDownList;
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
            this.comboBoxScaleMode.TabIndex = 15;
            // 
            // labelScaleMode
            // 
            this.labelScaleMode.Location = new System.Drawing.Point(12, 14);
            this.labelScaleMode.Name = "labelScaleMode";
            this.labelScaleMode.Size = new System.Drawing.Size(158, 22);
            this.labelScaleMode.TabIndex = 16;
            this.labelScaleMode.Text = "ScaleMode";
            this.labelScaleMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelOptions
            // 
            this.panelOptions.Controls.Add(this.labelScale);
            this.panelOptions.Controls.Add(this.comboBoxScale);
            this.panelOptions.Controls.Add(this.labelImageQuality);
            this.panelOptions.Controls.Add(this.comboBoxImageQuality);
            this.panelOptions.Dock = DockStyle.Bottom;
            this.panelOptions.Location = new System.Drawing.Point(0, 2);
            this.panelOptions.Name = "panelOptions";
            this.panelOptions.Size = new System.Drawing.Size(344, 76);
            this.panelOptions.TabIndex = 0;
            // 
            // labelScale
            // 
            this.labelScale.Location = new System.Drawing.Point(12, 50);
            this.labelScale.Name = "labelScale";
            this.labelScale.Size = new System.Drawing.Size(157, 25);
            this.labelScale.TabIndex = 10;
            this.labelScale.Text = "Scale";
            this.labelScale.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxScale
            // 
            this.comboBoxScale.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.comboBoxScale.Items.AddRange(new object[] {
            "25%",
            "50%",
            "75%",
            "100%",
            "150%",
            "200%",
            "300%"});
            this.comboBoxScale.Location = new System.Drawing.Point(175, 50);
            this.comboBoxScale.Name = "comboBoxScale";
            this.comboBoxScale.Size = new System.Drawing.Size(157, 24);
            this.comboBoxScale.TabIndex = 8;
            // 
            // labelImageQuality
            // 
            this.labelImageQuality.Location = new System.Drawing.Point(12, 12);
            this.labelImageQuality.Name = "labelImageQuality";
            this.labelImageQuality.Size = new System.Drawing.Size(157, 25);
            this.labelImageQuality.TabIndex = 9;
            this.labelImageQuality.Text = "ImageQuality";
            this.labelImageQuality.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxImageQuality
            // 
            this.comboBoxImageQuality.Anchor = AnchorStyles.Top | AnchorStyles.Right;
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
            this.comboBoxImageQuality.TabIndex = 7;
            // 
            // StiDashboardHtmlExportSetupForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(344, 242);
            this.Controls.Add(this.panelOptions);
            this.Controls.Add(this.panelScaleMode);
            this.Controls.Add(this.panelOpenAfterExport);
            this.Controls.Add(this.groupLineButtons);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiDashboardHtmlExportSetupForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "StiExcelExportSetupForm";
            this.HelpButtonClicked += new CancelEventHandler(this.This_HelpButtonClicked);
            this.Shown += this.This_Shown;
            this.KeyDown += this.This_KeyDown;
            this.groupLineButtons.ResumeLayout(false);
            this.groupLineButtons.PerformLayout();
            this.panelOpenAfterExport.ResumeLayout(false);
            this.panelScaleMode.ResumeLayout(false);
            this.panelOptions.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
