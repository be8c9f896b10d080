/*
 * A dialog for DBF export options: a page range, an encoding taken from
 * StiDbfExportService.copePageNames, and whether to open the file after export. The constructor
 * builds the controls, localizes them outside design mode, and fills the encoding list. It then
 * restores the checkbox, the group's collapsed state and the encoding index from StiSettings,
 * keyed by the form's Name. The Closed handler writes those same three values back, so the next
 * dialog opens as this one was left.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report;

namespace Stimulsoft.Report.Export
{
    public class StiDbfExportSetupForm : Form
    {

        #region Events
        private void StiDbfExportSetupForm_Closed(object sender, System.EventArgs e)
        {
            StiSettings.Load();

            // These keys and the form Name must match the ones read in the constructor, or the
            // restored state will not round-trip.
            StiSettings.Set(this.Name, "OpenAfterExport", this.cbOpenAfterExport.Checked);
            StiSettings.Set(this.Name, "ExportSettings", this.gbExportSettings.Collapsed);
            StiSettings.Set(this.Name, "Encoding", this.cbEncoding.SelectedIndex);

            StiSettings.Save();
        }

        private void StiDbfExportSetupForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // KeyPreview is set in InitializeComponent, so the form sees Escape even when a child
            // control has focus.
            if (e.KeyCode == Keys.Escape) this.Close();
        }
        #endregion

        #region Methods
        private void InitializeComponent()
        {
            this.btCancel = new System.Windows.Forms.Button();
            this.btOk = new System.Windows.Forms.Button();
            this.PagesRangeControl = new StiPagesRangeControl();
            this.gbExportSettings = new Stimulsoft.Controls.StiGroupBox();
            this.lbEncoding = new System.Windows.Forms.Label();
            this.cbEncoding = new System.Windows.Forms.ComboBox();
            this.cbOpenAfterExport = new System.Windows.Forms.CheckBox();
            this.glButtons = new Stimulsoft.Controls.StiGroupLine();
            this.gbExportSettings.SuspendLayout();
            this.glButtons.SuspendLayout();
            this.SuspendLayout();
            // btCancel
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(240, 8);
            this.btCancel.Name = "btCancel";
            this.btCancel.TabIndex = 2;
            this.btCancel.Text = "Cancel";
            // btOk
            this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOk.Location = new System.Drawing.Point(160, 8);
            this.btOk.Name = "btOk";
            this.btOk.TabIndex = 1;
            this.btOk.Text = "Ok";
            // PagesRangeControl
            this.PagesRangeControl.CurrentPage = 0;
            this.PagesRangeControl.Location = new System.Drawing.Point(4, 4);
            this.PagesRangeControl.Name = "PagesRangeControl";
            this.PagesRangeControl.Size = new System.Drawing.Size(316, 136);
            this.PagesRangeControl.TabIndex = 0;
            // gbExportSettings
            this.gbExportSettings.AllowCollapse = true;
            this.gbExportSettings.Collapsed = true;
            this.gbExportSettings.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                            this.lbEncoding,
                                                                                            this.cbEncoding});
            this.gbExportSettings.Location = new System.Drawing.Point(4, 142);
            this.gbExportSettings.Name = "gbExportSettings";
            this.gbExportSettings.ResHeight = 50;
            this.gbExportSettings.Size = new System.Drawing.Size(316, 20);
            this.gbExportSettings.TabIndex = 1;
            this.gbExportSettings.TabStop = false;
            this.gbExportSettings.Text = "ExportSettings";
            // lbEncoding
            this.lbEncoding.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbEncoding.Location = new System.Drawing.Point(8, 16);
            this.lbEncoding.Name = "lbEncoding";
            this.lbEncoding.Size = new System.Drawing.Size(120, 20);
            this.lbEncoding.TabIndex = 3;
            this.lbEncoding.Text = "Encoding";
            this.lbEncoding.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // cbEncoding
            this.cbEncoding.BackColor = System.Drawing.SystemColors.Window;
            this.cbEncoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEncoding.DropDownWidth = 192;
            this.cbEncoding.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbEncoding.Location = new System.Drawing.Point(128, 16);
            this.cbEncoding.MaxDropDownItems = 15;
            this.cbEncoding.Name = "cbEncoding";
            this.cbEncoding.Size = new System.Drawing.Size(176, 21);
            this.cbEncoding.TabIndex = 0;
            // cbOpenAfterExport
            this.cbOpenAfterExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbOpenAfterExport.Location = new System.Drawing.Point(12, 168);
            this.cbOpenAfterExport.Name = "cbOpenAfterExport";
            this.cbOpenAfterExport.Size = new System.Drawing.Size(288, 16);
            this.cbOpenAfterExport.TabIndex = 2;
            this.cbOpenAfterExport.Text = "OpenAfterExport";
            // glButtons
            this.glButtons.BackColor = System.Drawing.SystemColors.Control;
            this.glButtons.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                    this.btCancel,
                                                                                    this.btOk});
            this.glButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.glButtons.Location = new System.Drawing.Point(0, 191);
            this.glButtons.Name = "glButtons";
            this.glButtons.Size = new System.Drawing.Size(324, 40);
            this.glButtons.TabIndex = 3;
            // StiDbfExportSetupForm
            this.AcceptButton = this.btOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(324, 231);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.glButtons,
                                                                          this.gbExportSettings,
                                                                          this.PagesRangeControl,
                                                                          this.cbOpenAfterExport});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiDbfExportSetupForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "StiHtmlExportSetupForm";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.StiDbfExportSetupForm_KeyDown);
            this.Closed += new System.EventHandler(this.StiDbfExportSetupForm_Closed);
            this.gbExportSettings.ResumeLayout(false);
            this.glButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private void Localize()
        {
            this.gbExportSettings.Text = StiLocalization.Get("Export", "Settings");
            this.cbOpenAfterExport.Text = StiLocalization.Get("Export", "OpenAfterExport");
            this.lbEncoding.Text = StiLocalization.Get("Export", "Encoding");

            this.Text = StiLocalization.Get("Export", "title");
            this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel");

        }
        public StiDbfExportSetupForm()
        {
            InitializeComponent();
            // In the designer the placeholder texts from InitializeComponent are kept.
            if (!this.DesignMode) Localize();

            this.cbEncoding.Items.Clear();
            this.cbEncoding.Items.AddRange(StiDbfExportService.copePageNames);
            // Index 0 is chosen first, so an unusable stored index still leaves the first encoding
            // selected.
            this.cbEncoding.SelectedIndex = 0;

            StiSettings.Load();

            // The current control values are passed as fallbacks, so a missing key keeps the
            // designer's state: unchecked and collapsed.
            this.cbOpenAfterExport.Checked = StiSettings.GetBool(this.Name, "OpenAfterExport", this.cbOpenAfterExport.Checked);
            this.gbExportSettings.Collapsed = StiSettings.GetBool(this.Name, "ExportSettings", this.gbExportSettings.Collapsed);
            int index = StiSettings.GetInt(this.Name, "Encoding", 0);
            // For example, a stored 3 with five encodings selects the fourth, while a stored 7
            // leaves index 0.
            if (index < this.cbEncoding.Items.Count) this.cbEncoding.SelectedIndex = index;
        }

        #endregion

        #region Fields
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Button btOk;
        public StiPagesRangeControl PagesRangeControl;
        private StiGroupBox gbExportSettings;
        public System.Windows.Forms.CheckBox cbOpenAfterExport;
        private System.Windows.Forms.Label lbEncoding;
        public System.Windows.Forms.ComboBox cbEncoding;
        private StiGroupLine glButtons;
        private System.ComponentModel.Container components = null;
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) 
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

    }
}
