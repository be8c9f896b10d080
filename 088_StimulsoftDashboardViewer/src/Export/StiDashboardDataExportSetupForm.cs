/*
 * Shows a modal dialog where the user picks a file format for exporting dashboard data and chooses
 * whether to open the file after export. The constructor builds the controls, fills the format
 * list from the viewer options and restores the last choices from stored settings. OK saves those
 * choices and closes with DialogResult.OK. The caller then reads GetExportSettings, which maps the
 * selected format text to a StiDataType.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Help;
using Stimulsoft.Data.Exceptions;
using Stimulsoft.Controls;
using Stimulsoft.Dashboard.Export.Settings;

namespace Stimulsoft.Dashboard.Viewer.Export
{
    public class StiDashboardDataExportSetupForm : StiForm
    {
        #region Fields
        private System.ComponentModel.IContainer components;
        private StiButtonPanel groupLineButtons;
        private StiButton buttonOk;
        private StiButton buttonCancel;
        private StiPanel panelOpenAfterExport;
        private StiCheckBox checkBoxOpenAfterExport;
        private StiPanel panelImageResolution;
        private StiLabel labelDataType;
        private StiComboBox comboBoxDataType;
        private StiToolButton separatorButtons;
        #endregion

        #region Methods
        /// <summary>
        /// Replaces the designer's fixed format list with only the formats enabled in StiOptions,
        /// keeping the order CSV, DBF, XML, JSON, DIF, SYLK. If every format is disabled, the list
        /// is empty.
        /// </summary>
        private void Localize()
        {
            // The title is built from two localized strings: the "..." is removed from the first,
            // and any "&" in the second becomes "_".
            Text = Loc.Get("Export", "ExportTypeDataFile").Replace("...", "") + " - " + Loc.Get("Export", "title").Replace("&", "_");
            labelDataType.Text = Loc.Get("PropertyMain", "DataType");
            checkBoxOpenAfterExport.Text = Loc.Get("Export", "OpenAfterExport");
            buttonOk.Text = Loc.Get("Buttons", "Ok");
            buttonCancel.Text = Loc.Get("Buttons", "Cancel");

            comboBoxDataType.BeginUpdate();
            comboBoxDataType.Items.Clear();
            if (StiOptions.Viewer.Windows.Exports.ShowCsv) comboBoxDataType.Items.Add("CSV");
            if (StiOptions.Viewer.Windows.Exports.ShowDbf) comboBoxDataType.Items.Add("DBF");
            if (StiOptions.Viewer.Windows.Exports.ShowXml) comboBoxDataType.Items.Add("XML");
            if (StiOptions.Viewer.Windows.Exports.ShowJson) comboBoxDataType.Items.Add("JSON");
            if (StiOptions.Viewer.Windows.Exports.ShowDif) comboBoxDataType.Items.Add("DIF");
            if (StiOptions.Viewer.Windows.Exports.ShowSylk) comboBoxDataType.Items.Add("SYLK");
            comboBoxDataType.EndUpdate();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Reads the controls as they are now, so it should be called after the dialog closes with
        /// OK. It throws if the selected format text is not one GetDataType knows.
        /// </summary>
        public StiDashboardExportSettings GetExportSettings()
        {
            return new StiDataDashboardExportSettings
            {
                DataType = GetDataType(),
                OpenAfterExport = this.checkBoxOpenAfterExport.Checked
            };
        }
        #endregion

        #region Methods
        private StiDataType GetDataType()
        {
            // Matches on the displayed item text, so these labels must stay identical to the
            // strings added in Localize.
            switch (this.comboBoxDataType.Text)
            {
                case "CSV": return StiDataType.Csv;
                case "DBF": return StiDataType.Dbf;
                case "XML": return StiDataType.Xml;
                case "JSON": return StiDataType.Json;
                case "DIF": return StiDataType.Dif;
                case "SYLK": return StiDataType.Sylk;
                default: throw new StiTypeNotRecognizedException(this.comboBoxDataType.Text);
            }
        }
        #endregion

        #region Methods.Settings
        /// <summary>
        /// Values are stored under the form's Name. The defaults are CSV and opening after export.
        /// This runs after Localize so the list already holds the allowed formats.
        /// </summary>
        private void LoadSettings()
        {
            StiSettings.Load();
            comboBoxDataType.Text = StiSettings.GetStr(Name, "DataType", "CSV");
            checkBoxOpenAfterExport.Checked = StiSettings.GetBool(Name, "OpenAfterExport", true);
        }

        private void SaveSettings()
        {
            // The store is loaded again before writing, so the save starts from the currently
            // stored values rather than an older in-memory copy.
            StiSettings.Load();
            StiSettings.Set(Name, "DataType", comboBoxDataType.Text);
            StiSettings.Set(Name, "OpenAfterExport", checkBoxOpenAfterExport.Checked);
            StiSettings.Save();
        }
        #endregion

        #region Methods.Events
        private void This_HelpButtonClicked(System.Object sender, System.ComponentModel.CancelEventArgs e)
        {
            StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Dashboard.DashboardExportSettingsOfData);
        }

        /// <summary>
        /// Settings are saved only on OK. Cancel, Escape or closing the window leaves the stored
        /// choices unchanged.
        /// </summary>
        private void This_OkClick(System.Object sender, System.EventArgs e)
        {
            SaveSettings();
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// KeyPreview is set in InitializeComponent, so this form handler receives Escape even
        /// while a child control has focus.
        /// </summary>
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                Close();
            }
        }
        #endregion

        public StiDashboardDataExportSetupForm()
        {
            StiFormExt.InitializeNetCoreFont(this);

            this.InitializeComponent();

            // In the designer, the constructor stops here, so localization, the help button and
            // loading stored settings are skipped.
            if (DesignMode) return;
            if (StiOptions.Appearance.ShowFormsHelp)
                HelpButton = true;

            this.Localize();

            LoadSettings();
        }

        #region Methods.View
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupLineButtons = new StiButtonPanel();
            this.buttonOk = new StiButton();
            this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
            this.buttonCancel = new StiButton();
            this.panelOpenAfterExport = new StiPanel();
            this.checkBoxOpenAfterExport = new StiCheckBox();
            this.panelImageResolution = new StiPanel();
            this.labelDataType = new StiLabel();
            this.comboBoxDataType = new StiComboBox();
            this.groupLineButtons.SuspendLayout();
            this.panelOpenAfterExport.SuspendLayout();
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
            this.groupLineButtons.Location = new System.Drawing.Point(0, 81);
            this.groupLineButtons.Name = "groupLineButtons";
            this.groupLineButtons.Size = new System.Drawing.Size(344, 50);
            this.groupLineButtons.TabIndex = 2;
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
            this.separatorButtons.TabIndex = 11;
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
            this.panelOpenAfterExport.Location = new System.Drawing.Point(0, 39);
            this.panelOpenAfterExport.Name = "panelOpenAfterExport";
            this.panelOpenAfterExport.Size = new System.Drawing.Size(344, 42);
            this.panelOpenAfterExport.TabIndex = 1;
            // 
            // checkBoxOpenAfterExport
            // 
            this.checkBoxOpenAfterExport.BackFill = Stimulsoft.Controls.StiFill.Transparent;
            this.checkBoxOpenAfterExport.Checked = true;
            this.checkBoxOpenAfterExport.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxOpenAfterExport.Location = new System.Drawing.Point(12, 12);
            this.checkBoxOpenAfterExport.Name = "checkBoxOpenAfterExport";
            this.checkBoxOpenAfterExport.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.checkBoxOpenAfterExport.Size = new System.Drawing.Size(320, 24);
            this.checkBoxOpenAfterExport.TabIndex = 0;
            this.checkBoxOpenAfterExport.Text = "OpenAfterExport";
            // 
            // panelImageResolution
            // 
            this.panelImageResolution.Controls.Add(this.labelDataType);
            this.panelImageResolution.Controls.Add(this.comboBoxDataType);
            this.panelImageResolution.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelImageResolution.Location = new System.Drawing.Point(0, 2);
            this.panelImageResolution.Name = "panelImageResolution";
            this.panelImageResolution.Size = new System.Drawing.Size(344, 37);
            this.panelImageResolution.TabIndex = 0;
            // 
            // labelDataType
            // 
            this.labelDataType.Location = new System.Drawing.Point(12, 13);
            this.labelDataType.Name = "labelDataType";
            this.labelDataType.Size = new System.Drawing.Size(155, 22);
            this.labelDataType.TabIndex = 0;
            this.labelDataType.Text = "DataType";
            this.labelDataType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxDataType
            // 
            this.comboBoxDataType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDataType.Items.AddRange(new object[] {
            "CSV",
            "DBF",
            "XML",
            "JSON",
            "DIF",
            "SYLK"});
            this.comboBoxDataType.Location = new System.Drawing.Point(175, 12);
            this.comboBoxDataType.Name = "comboBoxDataType";
            this.comboBoxDataType.Size = new System.Drawing.Size(157, 24);
            this.comboBoxDataType.TabIndex = 1;
            // 
            // StiDashboardDataExportSetupForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(344, 131);
            this.Controls.Add(this.panelImageResolution);
            this.Controls.Add(this.panelOpenAfterExport);
            this.Controls.Add(this.groupLineButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiDashboardDataExportSetupForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "StiExcelExportSetupForm";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.This_HelpButtonClicked);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.This_KeyDown);
            this.groupLineButtons.ResumeLayout(false);
            this.groupLineButtons.PerformLayout();
            this.panelOpenAfterExport.ResumeLayout(false);
            this.panelImageResolution.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
