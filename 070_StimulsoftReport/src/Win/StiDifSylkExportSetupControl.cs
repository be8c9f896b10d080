using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Win.Export;
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using Stimulsoft.Base;

#if STIDRAWING
using Stimulsoft.System.Windows.Forms;
#endif

namespace Stimulsoft.Report.Win
{
    [ToolboxItem(false)]
    public class StiDifSylkExportSetupControl : UserControl
    {
        #region Fields
        private IContainer components = null;
        internal StiCheckBoxInfo checkBoxExportDataOnly;
        internal StiCheckBoxInfo checkBoxUseDefaultSystemEncoding;
        internal StiComboBox comboBoxEncoding;
        private StiLabelInfo labelEncoding;
        #endregion

        #region Properties
        public bool ExportDataOnly => this.checkBoxExportDataOnly.Checked;

        public Encoding Encoding
        {
            get
            {
                var encodig = Encoding.ASCII;
                if (!this.checkBoxUseDefaultSystemEncoding.Checked)
                {
                    try
                    {
                        encodig = Encoding.GetEncoding(int.Parse(this.comboBoxEncoding.Text));
                    }
                    catch { }
                }
                return encodig;
            }
        }

        public bool UseDefaultSystemEncoding => this.checkBoxUseDefaultSystemEncoding.Checked;
        #endregion

        #region Methods.Event
        private void CheckBoxUseDefaultSystemEncoding_CheckedChanged(object sender, EventArgs e)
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
        #endregion

        #region Methods
        private void DoScaling()
        {
            this.labelEncoding.Height = this.comboBoxEncoding.Height;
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

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        public StiDifSylkExportSetupControl()
        {
            this.InitializeComponent();

            this.Localize();
            this.LocalizeSuperToolTip();
            this.DoScaling();
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.comboBoxEncoding = new Stimulsoft.Controls.StiComboBox();
            this.checkBoxExportDataOnly = new StiCheckBoxInfo();
            this.labelEncoding = new StiLabelInfo();
            this.checkBoxUseDefaultSystemEncoding = new StiCheckBoxInfo();
            this.SuspendLayout();
            // 
            // comboBoxEncoding
            // 
            this.comboBoxEncoding.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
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
            this.comboBoxEncoding.Margin = new Padding(6);
            this.comboBoxEncoding.Name = "comboBoxEncoding";
            this.comboBoxEncoding.Size = new System.Drawing.Size(224, 48);
            this.comboBoxEncoding.TabIndex = 0;
            // 
            // checkBoxExportDataOnly
            // 
            this.checkBoxExportDataOnly.AutoWidth = true;
            this.checkBoxExportDataOnly.Location = new System.Drawing.Point(24, 64);
            this.checkBoxExportDataOnly.Margin = new Padding(6);
            this.checkBoxExportDataOnly.Name = "checkBoxExportDataOnly";
            this.checkBoxExportDataOnly.Padding = new Padding(0, 0, 24, 0);
            this.checkBoxExportDataOnly.Size = new System.Drawing.Size(206, 48);
            this.checkBoxExportDataOnly.TabIndex = 1;
            this.checkBoxExportDataOnly.Text = "Export data only";
            // 
            // labelEncoding
            // 
            this.labelEncoding.Enabled = false;
            this.labelEncoding.Location = new System.Drawing.Point(24, 0);
            this.labelEncoding.Margin = new Padding(6, 0, 6, 0);
            this.labelEncoding.Name = "labelEncoding";
            this.labelEncoding.Padding = new Padding(0, 0, 24, 0);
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
            this.checkBoxUseDefaultSystemEncoding.Margin = new Padding(6);
            this.checkBoxUseDefaultSystemEncoding.Name = "checkBoxUseDefaultSystemEncoding";
            this.checkBoxUseDefaultSystemEncoding.Padding = new Padding(0, 0, 24, 0);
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
            this.Margin = new Padding(6);
            this.Name = "StiDifSylkExportSetupControl";
            this.Size = new System.Drawing.Size(614, 192);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
