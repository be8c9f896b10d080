using System;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Export.Win;

namespace Stimulsoft.Report.Win.Export
{
    /// <summary>
    /// The export settings form of the viewer for the formats that have no setup form of their own
    /// (PDF, XPS, Word, RTF, Excel, OpenDocument, HTML5 and the data formats): the page range, the
    /// settings of the format (the setup controls of HTML5, DIF and SYLK, the document security of
    /// Word and Excel, the rows of the form for the others) and "open after export".
    /// GetExportSettings builds the settings class of the service from them.
    /// </summary>
    public class StiExportForm2013 : StiForm
    {
        #region Properties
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

        private float ImageResolution => float.Parse(this.comboBoxImageResolution.Text);

        private float ImageQuality => float.Parse(this.comboBoxImageQuality.Text) / 100f;
        #endregion

        #region Methods
        /// <summary>
        /// Returns whether the form holds the settings of the format.
        /// </summary>
        public static bool HostsFormat(StiExportFormat format)
        {
            switch (format)
            {
                case StiExportFormat.Pdf:
                case StiExportFormat.Xps:
                case StiExportFormat.Word2007:
                case StiExportFormat.Rtf:
                case StiExportFormat.Odt:
                case StiExportFormat.Ods:
                case StiExportFormat.Excel:
                case StiExportFormat.Excel2007:
                case StiExportFormat.ExcelXml:
                case StiExportFormat.Html5:
                case StiExportFormat.Data:
                case StiExportFormat.Xml:
                case StiExportFormat.Json:
                case StiExportFormat.Dif:
                case StiExportFormat.Sylk:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the settings of the format as the form holds them.
        /// </summary>
        public StiExportSettings GetExportSettings()
        {
            StiPageRangeExportSettings settings = null;
            switch (this.format)
            {
                case StiExportFormat.Pdf:
                    settings = new StiPdfExportSettings
                    {
                        ImageResolution = this.ImageResolution,
                        ImageQuality = this.ImageQuality,
                        EmbeddedFonts = this.checkBoxEmbeddedFonts.Checked,
                        ExportRtfTextAsImage = this.checkBoxExportRtfTextAsImage.Checked,
                        PasswordInputUser = this.textBoxUserPassword.Text,
                        PasswordInputOwner = this.textBoxOwnerPassword.Text,
                        KeyLength = (StiPdfEncryptionKeyLength)(this.comboBoxEncryptionKeyLength.SelectedIndex + 1)
                    };
                    break;

                case StiExportFormat.Xps:
                    settings = new StiXpsExportSettings
                    {
                        ImageResolution = this.ImageResolution,
                        ImageQuality = this.ImageQuality,
                        ExportRtfTextAsImage = this.checkBoxExportRtfTextAsImage.Checked
                    };
                    break;

                case StiExportFormat.Word2007:
                    settings = new StiWord2007ExportSettings
                    {
                        ImageResolution = this.ImageResolution,
                        ImageQuality = this.ImageQuality,
                        UsePageHeadersAndFooters = this.checkBoxUsePageHeadersAndFooters.Checked,
                        RemoveEmptySpaceAtBottom = this.checkBoxRemoveEmptySpaceAtBottom.Checked,
                        EncryptionPassword = this.documentSecurityControl.textBoxEncryptionPassword.Text,
                        RestrictEditing = (StiWord2007RestrictEditing)(this.documentSecurityControl.comboBoxRestrictEditing.SelectedIndex + 1),
                        ProtectionPassword = this.documentSecurityControl.textBoxProtectionPassword.Text
                    };
                    break;

                case StiExportFormat.Rtf:
                    settings = new StiRtfExportSettings
                    {
                        ImageResolution = this.ImageResolution,
                        ImageQuality = this.ImageQuality,
                        ExportMode = (StiRtfExportMode)(this.comboBoxRtfExportMode.SelectedIndex + 1),
                        UsePageHeadersAndFooters = this.checkBoxUsePageHeadersAndFooters.Checked,
                        RemoveEmptySpaceAtBottom = this.checkBoxRemoveEmptySpaceAtBottom.Checked
                    };
                    break;

                case StiExportFormat.Odt:
                    settings = new StiOdtExportSettings
                    {
                        ImageResolution = this.ImageResolution,
                        ImageQuality = this.ImageQuality,
                        UsePageHeadersAndFooters = this.checkBoxUsePageHeadersAndFooters.Checked,
                        RemoveEmptySpaceAtBottom = this.checkBoxRemoveEmptySpaceAtBottom.Checked
                    };
                    break;

                case StiExportFormat.Ods:
                    settings = new StiOdsExportSettings
                    {
                        ImageResolution = this.ImageResolution,
                        ImageQuality = this.ImageQuality
                    };
                    break;

                case StiExportFormat.Excel:
                case StiExportFormat.Excel2007:
                case StiExportFormat.ExcelXml:
                    var excelSettings = this.format == StiExportFormat.Excel2007 ? new StiExcel2007ExportSettings() :
                        this.format == StiExportFormat.ExcelXml ? new StiExcelXmlExportSettings() : new StiExcelExportSettings();
                    excelSettings.ImageResolution = this.ImageResolution;
                    excelSettings.ImageQuality = this.ImageQuality;
                    excelSettings.ExportDataOnly = this.checkBoxExportDataOnly.Checked;
                    excelSettings.ExportObjectFormatting = this.checkBoxExportObjectFormatting.Checked;
                    excelSettings.ExportEachPageToSheet = this.checkBoxExportEachPageToSheet.Checked;
                    excelSettings.ExportPageBreaks = this.checkBoxExportPageBreaks.Checked;
                    excelSettings.UseOnePageHeaderAndFooter = this.checkBoxUseOnePageHeaderAndFooter.Checked;
                    excelSettings.EncryptionPassword = this.documentSecurityControl.textBoxEncryptionPassword.Text;
                    excelSettings.RestrictEditing = (StiExcel2007RestrictEditing)(this.documentSecurityControl.comboBoxRestrictEditing.SelectedIndex + 1);
                    excelSettings.ProtectionPassword = this.documentSecurityControl.textBoxProtectionPassword.Text;
                    settings = excelSettings;
                    break;

                case StiExportFormat.Html5:
                    settings = new StiHtml5ExportSettings
                    {
                        ImageFormat = this.html5ExportSetupControl.ImageFormat,
                        ImageResolution = this.html5ExportSetupControl.Resolution,
                        ImageQuality = this.html5ExportSetupControl.ImageQuality,
                        ContinuousPages = this.html5ExportSetupControl.ContinuousPages,
                        CompressToArchive = this.html5ExportSetupControl.CompressToArchive
                    };
                    break;

                case StiExportFormat.Data:
                case StiExportFormat.Xml:
                case StiExportFormat.Json:
                    var dataSettings = this.format == StiExportFormat.Xml ? new StiXmlExportSettings() :
                        this.format == StiExportFormat.Json ? new StiJsonExportSettings() : new StiDataExportSettings();
                    dataSettings.DataExportMode = DataExportModes[this.comboBoxDataExportMode.SelectedIndex];
                    settings = dataSettings;
                    break;

                case StiExportFormat.Dif:
                case StiExportFormat.Sylk:
                    var difSylkSettings = this.format == StiExportFormat.Dif ? (StiDataExportSettings)new StiDifExportSettings() : new StiSylkExportSettings();
                    difSylkSettings.ExportDataOnly = this.difSylkExportSetupControl.ExportDataOnly;
                    difSylkSettings.UseDefaultSystemEncoding = this.difSylkExportSetupControl.UseDefaultSystemEncoding;
                    difSylkSettings.Encoding = this.difSylkExportSetupControl.Encoding;
                    settings = difSylkSettings;
                    break;
            }

            settings.PageRange = this.PagesRangeControl.GetPagesRange();
            settings.OpenAfterExport = this.checkBoxOpenAfterExport.Checked;
            return settings;
        }

        /// <summary>
        /// Adds the rows of the settings of the format to the settings group.
        /// </summary>
        private void AddSettingsRows()
        {
            switch (this.format)
            {
                case StiExportFormat.Pdf:
                    AddImageRows();
                    this.checkBoxEmbeddedFonts = AddCheckBox("EmbeddedFonts", true);
                    this.checkBoxExportRtfTextAsImage = AddCheckBox("ExportRtfTextAsImage", false);
                    this.textBoxUserPassword = AddTextBox("labelUserPassword", "UserPassword");
                    this.textBoxOwnerPassword = AddTextBox("labelOwnerPassword", "OwnerPassword");
                    this.comboBoxEncryptionKeyLength = AddComboBox("labelEncryptionKeyLength", "EncryptionKeyLength", 0,
                        Enum.GetNames(typeof(StiPdfEncryptionKeyLength)));
                    break;

                case StiExportFormat.Xps:
                    AddImageRows();
                    this.checkBoxExportRtfTextAsImage = AddCheckBox("ExportRtfTextAsImage", false);
                    break;

                case StiExportFormat.Rtf:
                    this.comboBoxRtfExportMode = AddComboBox("ExportMode", "ExportModeRtf", 0,
                        StiLocalization.Get("Export", "ExportModeTable"), StiLocalization.Get("Export", "ExportModeFrame"));
                    AddImageRows();
                    this.checkBoxUsePageHeadersAndFooters = AddCheckBox("UsePageHeadersAndFooters", false);
                    this.checkBoxRemoveEmptySpaceAtBottom = AddCheckBox("RemoveEmptySpaceAtBottom", true);
                    break;

                case StiExportFormat.Word2007:
                case StiExportFormat.Odt:
                    AddImageRows();
                    this.checkBoxUsePageHeadersAndFooters = AddCheckBox("UsePageHeadersAndFooters", false);
                    this.checkBoxRemoveEmptySpaceAtBottom = AddCheckBox("RemoveEmptySpaceAtBottom", true);
                    if (this.format == StiExportFormat.Word2007)
                        AddDocumentSecurity();
                    break;

                case StiExportFormat.Ods:
                    AddImageRows();
                    break;

                case StiExportFormat.Excel:
                case StiExportFormat.Excel2007:
                case StiExportFormat.ExcelXml:
                    AddImageRows();
                    this.checkBoxExportDataOnly = AddCheckBox("ExportDataOnly", false);
                    this.checkBoxExportObjectFormatting = AddCheckBox("ExportObjectFormatting", true);
                    this.checkBoxUseOnePageHeaderAndFooter = AddCheckBox("UseOnePageHeaderAndFooter", false);
                    this.checkBoxExportEachPageToSheet = AddCheckBox("ExportEachPageToSheet", false);
                    this.checkBoxExportPageBreaks = AddCheckBox("ExportPageBreaks", false);
                    AddDocumentSecurity();
                    break;

                case StiExportFormat.Html5:
                    this.html5ExportSetupControl = new StiHtml5ExportSetupControl();
                    AddRow(this.html5ExportSetupControl, this.html5ExportSetupControl.Height);
                    break;

                case StiExportFormat.Data:
                case StiExportFormat.Xml:
                case StiExportFormat.Json:
                    this.comboBoxDataExportMode = AddComboBox("BandsFilter", "ExportMode", 0,
                        StiLocalization.Get("Export", "DataOnly"), StiLocalization.Get("Export", "DataAndHeaders"),
                        StiLocalization.Get("Export", "DataAndHeadersFooters"), StiLocalization.Get("Export", "AllBands"));
                    break;

                case StiExportFormat.Dif:
                case StiExportFormat.Sylk:
                    this.difSylkExportSetupControl = new StiDifSylkExportSetupControl();
                    AddRow(this.difSylkExportSetupControl, this.difSylkExportSetupControl.Height);
                    break;
            }
        }

        private void AddImageRows()
        {
            this.comboBoxImageResolution = AddComboBox("ImageResolution", "ImageResolution", 4, "10", "25", "50", "75", "100", "200", "300", "400", "500");
            this.comboBoxImageQuality = AddComboBox("ImageQuality", "ImageQuality", 2, "25", "50", "75", "100");
        }

        private void AddDocumentSecurity()
        {
            this.documentSecurityControl = new StiMsOfficeDocumentSecurityControl();
            this.documentSecurityControl.labelEncryptionPassword.Text = StiLocalization.Get("ReportInfo", "EncryptWithPassword");
            this.documentSecurityControl.labelRestrictEditing.Text = Loc.GetCleaned("Export", "RestrictEditing");
            this.documentSecurityControl.comboBoxRestrictEditing.Items.AddRange(new object[]
            {
                Loc.GetCleaned("Buttons", "No"),
                StiLocalization.Get("Export", "ExceptEditableFields"),
                Loc.GetCleaned("Buttons", "Yes")
            });
            this.documentSecurityControl.comboBoxRestrictEditing.SelectedIndex = 0;
            AddRow(this.documentSecurityControl, this.documentSecurityControl.Height);
        }

        private StiCheckBoxInfo AddCheckBox(string key, bool isChecked)
        {
            var checkBox = new StiCheckBoxInfo
            {
                AutoWidth = true,
                BackFill = StiFill.Transparent,
                Checked = isChecked,
                Location = new System.Drawing.Point(15, 6),
                Name = "checkBox" + key,
                Padding = new Padding(0, 0, 12, 0),
                Size = new System.Drawing.Size(159, 24),
                Text = StiLocalization.Get("Export", key)
            };
            checkBox.SetToolTip(StiLocalization.Get("HelpViewer", key));
            AddRow(checkBox, 33);
            return checkBox;
        }

        private StiTextBox AddTextBox(string key, string helpKey)
        {
            var textBox = new StiTextBox
            {
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                Location = new System.Drawing.Point(184, 8),
                MaxLength = 32,
                Name = "textBox" + helpKey,
                PasswordChar = '*',
                Size = new System.Drawing.Size(149, 24)
            };
            AddRow(AddLabel(key, helpKey, textBox), 37);
            return textBox;
        }

        private StiComboBox AddComboBox(string key, string helpKey, int selectedIndex, params string[] items)
        {
            var comboBox = new StiComboBox
            {
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                DropDownStyle = ComboBoxStyle.DropDownList,
                Location = new System.Drawing.Point(184, 8),
                MaxDropDownItems = 20,
                Name = "comboBox" + key,
                Size = new System.Drawing.Size(149, 24)
            };
            comboBox.Items.AddRange(items);
            comboBox.SelectedIndex = selectedIndex;
            AddRow(AddLabel(key, helpKey, comboBox), 37);
            return comboBox;
        }

        /// <summary>
        /// Returns a panel with the input and a label of the key before it.
        /// </summary>
        private StiPanel AddLabel(string key, string helpKey, Control input)
        {
            var label = new StiLabelInfo
            {
                Location = new System.Drawing.Point(12, 8),
                Padding = new Padding(0, 0, 12, 0),
                Size = new System.Drawing.Size(166, input.Height),
                Text = Loc.GetCleaned("Export", key),
                TextAlign = System.Drawing.ContentAlignment.MiddleLeft
            };
            label.SetToolTip(StiLocalization.Get("HelpViewer", helpKey));

            // As wide as a row of the settings group, so that the anchored input keeps its right margin.
            var panel = new StiPanel { Size = new System.Drawing.Size(339, 37) };
            panel.Controls.Add(label);
            panel.Controls.Add(input);
            return panel;
        }

        /// <summary>
        /// Adds the control as the lowest row of the settings group.
        /// </summary>
        private void AddRow(Control control, int height)
        {
            var row = control as StiPanel;
            if (row == null)
            {
                row = new StiPanel();
                if (control is UserControl)
                {
                    // The setup controls begin at their top edge.
                    row.Padding = new Padding(0, 8, 0, 0);
                    height += 8;
                    control.Dock = DockStyle.Fill;
                }
                row.Controls.Add(control);
            }
            row.Dock = DockStyle.Top;
            row.Height = height;
            this.groupBoxExportSettings.Controls.Add(row);
            // The rows dock in the reverse order of the controls: the row added last goes to the end.
            row.BringToFront();
            this.groupBoxExportSettings.Height += height;
        }

        private void This_Load(object sender, EventArgs e)
        {
            this.Text = $"{this.service.ExportNameInMenu.Replace("...", "")} - {Loc.Get("Export", "title").Replace("&", "_")}";
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void Localize()
        {
            this.groupBoxExportSettings.Text = StiLocalization.Get("Export", "Settings");
            this.checkBoxOpenAfterExport.Text = Loc.GetCleaned("Export", "OpenAfterExport");
            this.checkBoxOpenAfterExport.SetToolTip(StiLocalization.Get("HelpViewer", "OpenAfterExport"));
            this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
        }
        #endregion

        #region Methods.override
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();

            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.buttonCancel = new StiButton();
            this.buttonOk = new StiButton();
            this.groupBoxExportSettings = new StiGroupBox();
            this.glButtons = new StiButtonPanel();
            this.panelOpenAfterExport = new StiPanel();
            this.checkBoxOpenAfterExport = new StiCheckBoxInfo();
            this.PagesRangeControl = new StiPagesRangeControl();
            this.glButtons.SuspendLayout();
            this.panelOpenAfterExport.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Dock = DockStyle.Right;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 26);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = DialogResult.OK;
            this.buttonOk.Dock = DockStyle.Right;
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 26);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "Ok";
            // 
            // groupBoxExportSettings
            // 
            this.groupBoxExportSettings.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBoxExportSettings.Location = new System.Drawing.Point(12, 173);
            this.groupBoxExportSettings.Name = "groupBoxExportSettings";
            this.groupBoxExportSettings.Size = new System.Drawing.Size(345, 30);
            this.groupBoxExportSettings.TabIndex = 1;
            this.groupBoxExportSettings.TabStop = false;
            this.groupBoxExportSettings.Text = "ExportSettings";
            // 
            // glButtons
            // 
            this.glButtons.Controls.Add(this.buttonOk);
            this.glButtons.Controls.Add(this.buttonCancel);
            this.glButtons.Dock = DockStyle.Bottom;
            this.glButtons.Name = "glButtons";
            this.glButtons.Size = new System.Drawing.Size(370, 50);
            this.glButtons.TabIndex = 3;
            // 
            // panelOpenAfterExport
            // 
            this.panelOpenAfterExport.Controls.Add(this.checkBoxOpenAfterExport);
            this.panelOpenAfterExport.Dock = DockStyle.Bottom;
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
            this.PagesRangeControl.Location = new System.Drawing.Point(12, 7);
            this.PagesRangeControl.Name = "PagesRangeControl";
            this.PagesRangeControl.Size = new System.Drawing.Size(345, 159);
            this.PagesRangeControl.TabIndex = 0;
            // 
            // StiExportForm2013
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(370, 290);
            this.Controls.Add(this.panelOpenAfterExport);
            this.Controls.Add(this.glButtons);
            this.Controls.Add(this.PagesRangeControl);
            this.Controls.Add(this.groupBoxExportSettings);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiExportForm2013";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "StiExportForm2013";
            this.Load += new EventHandler(this.This_Load);
            this.KeyDown += new KeyEventHandler(this.This_KeyDown);
            this.glButtons.ResumeLayout(false);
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
        private StiButtonPanel glButtons;
        private StiPanel panelOpenAfterExport;
        private StiCheckBoxInfo checkBoxOpenAfterExport;

        private StiComboBox comboBoxImageResolution;
        private StiComboBox comboBoxImageQuality;
        private StiComboBox comboBoxEncryptionKeyLength;
        private StiComboBox comboBoxRtfExportMode;
        private StiComboBox comboBoxDataExportMode;
        private StiCheckBoxInfo checkBoxEmbeddedFonts;
        private StiCheckBoxInfo checkBoxExportRtfTextAsImage;
        private StiCheckBoxInfo checkBoxUsePageHeadersAndFooters;
        private StiCheckBoxInfo checkBoxRemoveEmptySpaceAtBottom;
        private StiCheckBoxInfo checkBoxExportDataOnly;
        private StiCheckBoxInfo checkBoxExportObjectFormatting;
        private StiCheckBoxInfo checkBoxUseOnePageHeaderAndFooter;
        private StiCheckBoxInfo checkBoxExportEachPageToSheet;
        private StiCheckBoxInfo checkBoxExportPageBreaks;
        private StiTextBox textBoxUserPassword;
        private StiTextBox textBoxOwnerPassword;
        private StiHtml5ExportSetupControl html5ExportSetupControl;
        private StiDifSylkExportSetupControl difSylkExportSetupControl;
        private StiMsOfficeDocumentSecurityControl documentSecurityControl;
        #endregion

        #region Fields
        /// <summary>
        /// The bands that the data formats take, in the order of the items of their list.
        /// </summary>
        private static readonly StiDataExportMode[] DataExportModes =
        {
            StiDataExportMode.Data,
            StiDataExportMode.Data | StiDataExportMode.Headers,
            StiDataExportMode.DataAndHeadersFooters,
            StiDataExportMode.AllBands
        };

        private readonly StiExportService service;
        private readonly StiExportFormat format;
        #endregion

        public StiExportForm2013(StiExportService service)
        {
            this.service = service;
            this.format = service.ExportFormat;

            StiFormExt.InitializeNetCoreFont(this);
            this.DoubleBuffered = true;
            this.InitializeComponent();

            if (Application.OpenForms.Count > 0)
            {
                var parentForm = Application.OpenForms[Application.OpenForms.Count - 1];
                if (parentForm != null && parentForm.TopMost) this.TopMost = true;
            }

            this.Localize();
            this.AddSettingsRows();
            this.ClientSize = new System.Drawing.Size(this.ClientSize.Width, this.groupBoxExportSettings.Bottom + 12 +
                this.panelOpenAfterExport.Height + this.glButtons.Height);
        }
    }
}
