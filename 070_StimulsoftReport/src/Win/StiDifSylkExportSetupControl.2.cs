/*
 * Collects DIF/SYLK export options: an export-data-only flag, a use-default-system-encoding flag
 * and a code page chosen from a fixed list. The label and code page list start disabled while the
 * default-encoding box starts checked. The CheckedChanged handler keeps the label and list enabled
 * only while that box is cleared. Encoding reads this state: it gives ASCII while the box is
 * checked, and otherwise the Encoding for the number picked in the list.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Controls;
using Stimulsoft.Report.Win.Export;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Win
{
    [ToolboxItem(false)]
    public class StiDifSylkExportSetupControl : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        internal StiCheckBoxInfo checkBoxExportDataOnly;
        internal StiCheckBoxInfo checkBoxUseDefaultSystemEncoding;
        internal StiComboBox comboBoxEncoding;
        private StiLabelInfo labelEncoding;

        public StiDifSylkExportSetupControl()
        {
            InitializeComponent();

            Localize();
            LocalizeSuperToolTip();

            DoScaling();
        }

        public bool ExportDataOnly => this.checkBoxExportDataOnly.Checked;

        public Encoding Encoding
        {
            get
            {
                // ASCII is also the fallback when parsing or lookup fails. Text "850" gives code
                // page 850, but empty text makes int.Parse throw, and the empty catch then keeps
                // ASCII.
                var encoding = System.Text.Encoding.ASCII;
                if (!this.checkBoxUseDefaultSystemEncoding.Checked)
                {
                    try
                    {
                        // No item is selected at start, so Text stays empty until the user chooses
                        // one.
                        int codePage = int.Parse(this.comboBoxEncoding.Text);
                        encoding = System.Text.Encoding.GetEncoding(codePage);
                    }
                    catch
                    {
                    }
                }

                return encoding;
            }
        }

        public bool UseDefaultSystemEncoding => this.checkBoxUseDefaultSystemEncoding.Checked;

        /// <summary>
        /// Returns early while any of the three controls is unassigned; otherwise label and list
        /// are enabled exactly when the box is cleared.
        /// </summary>
        private void CheckBoxUseDefaultSystemEncoding_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.checkBoxUseDefaultSystemEncoding == null)
                return;

            if (this.labelEncoding == null)
                return;

            if (this.comboBoxEncoding == null)
                return;

            this.labelEncoding.Enabled = !this.checkBoxUseDefaultSystemEncoding.Checked;
            this.comboBoxEncoding.Enabled = !this.checkBoxUseDefaultSystemEncoding.Checked;
        }

        #region IStiLocalization
        private void DoScaling()
        {
        }

        private void Localize()
        {
            this.checkBoxExportDataOnly.Text = StiLocalization.Get("Export", "ExportDataOnly");
            this.checkBoxUseDefaultSystemEncoding.Text = StiLocalization.Get("Export", "UseDefaultSystemEncoding");
            this.labelEncoding.Text = Loc.GetCleaned("Export", "Encoding");
        }

        private void LocalizeSuperToolTip()
        {
            this.labelEncoding.SetToolTip(StiLocalization.Get("HelpViewer", "EncodingData"));
            this.checkBoxExportDataOnly.SetToolTip(StiLocalization.Get("HelpViewer", "ExportDataOnly"));
            this.checkBoxUseDefaultSystemEncoding.SetToolTip(StiLocalization.Get("HelpViewer", "UseDefaultSystemEncoding"));
        }
        #endregion

        #region IDisposable
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// The handler is attached after Checked is set to true, so it does not run for the initial
        /// state; the disabled label and list set here must match that state.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBoxEncoding = new Stimulsoft.Controls.StiComboBox();
            this.checkBoxExportDataOnly = new Stimulsoft.Report.Win.Export.StiCheckBoxInfo();
            this.labelEncoding = new Stimulsoft.Report.Win.Export.StiLabelInfo();
            this.checkBoxUseDefaultSystemEncoding = new Stimulsoft.Report.Win.Export.StiCheckBoxInfo();
            this.SuspendLayout();
            // 
            // comboBoxEncoding
            // 
            this.comboBoxEncoding.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxEncoding.Enabled = false;
            this.comboBoxEncoding.Items.AddRange(new object[] {
            "437",
            "850",
            "852",
            "857",
            "860",
            "861",
            "862",
            "863",
            "865",
            "866",
            "869"});
            this.comboBoxEncoding.Location = new System.Drawing.Point(368, 0);
            this.comboBoxEncoding.Margin = new System.Windows.Forms.Padding(6);
            this.comboBoxEncoding.Name = "comboBoxEncoding";
            this.comboBoxEncoding.Size = new System.Drawing.Size(224, 48);
            this.comboBoxEncoding.TabIndex = 0;
            // 
            // checkBoxExportDataOnly
            // 
            this.checkBoxExportDataOnly.AutoWidth = true;
            this.checkBoxExportDataOnly.Location = new System.Drawing.Point(24, 64);
            this.checkBoxExportDataOnly.Margin = new System.Windows.Forms.Padding(6);
            this.checkBoxExportDataOnly.Name = "checkBoxExportDataOnly";
            this.checkBoxExportDataOnly.Padding = new System.Windows.Forms.Padding(0, 0, 24, 0);
            this.checkBoxExportDataOnly.Size = new System.Drawing.Size(206, 48);
            this.checkBoxExportDataOnly.TabIndex = 1;
            this.checkBoxExportDataOnly.Text = "Export data only";
            // 
            // labelEncoding
            // 
            this.labelEncoding.Enabled = false;
            this.labelEncoding.Location = new System.Drawing.Point(24, 0);
            this.labelEncoding.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelEncoding.Name = "labelEncoding";
            this.labelEncoding.Padding = new System.Windows.Forms.Padding(0, 0, 24, 0);
            this.labelEncoding.Size = new System.Drawing.Size(332, 48);
            this.labelEncoding.TabIndex = 3;
            this.labelEncoding.Text = "Encoding";
            this.labelEncoding.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBoxUseDefaultSystemEncoding
            // 
            this.checkBoxUseDefaultSystemEncoding.AutoWidth = true;
            this.checkBoxUseDefaultSystemEncoding.Checked = true;
            this.checkBoxUseDefaultSystemEncoding.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxUseDefaultSystemEncoding.Location = new System.Drawing.Point(24, 128);
            this.checkBoxUseDefaultSystemEncoding.Margin = new System.Windows.Forms.Padding(6);
            this.checkBoxUseDefaultSystemEncoding.Name = "checkBoxUseDefaultSystemEncoding";
            this.checkBoxUseDefaultSystemEncoding.Padding = new System.Windows.Forms.Padding(0, 0, 24, 0);
            this.checkBoxUseDefaultSystemEncoding.Size = new System.Drawing.Size(327, 48);
            this.checkBoxUseDefaultSystemEncoding.TabIndex = 2;
            this.checkBoxUseDefaultSystemEncoding.Text = "Use default system encoding";
            this.checkBoxUseDefaultSystemEncoding.CheckedChanged += new System.EventHandler(this.CheckBoxUseDefaultSystemEncoding_CheckedChanged);
            // 
            // StiDifSylkExportSetupControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBoxExportDataOnly);
            this.Controls.Add(this.labelEncoding);
            this.Controls.Add(this.comboBoxEncoding);
            this.Controls.Add(this.checkBoxUseDefaultSystemEncoding);
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "StiDifSylkExportSetupControl";
            this.Size = new System.Drawing.Size(614, 192);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
