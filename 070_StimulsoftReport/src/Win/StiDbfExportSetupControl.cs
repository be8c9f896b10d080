using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Export;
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
    public class StiDbfExportSetupControl : UserControl
    {
        #region Fields
        private IContainer components = null;
        internal StiComboBox comboBoxEncoding;
        private StiLabelInfo labelEncoding;
        #endregion

        #region Properties
        public Encoding Encoding => Stimulsoft.Report.Export.StiEncodingHelper.GetEncodingFromName(this.comboBoxEncoding.SelectedItem.ToString());

        public int EncodingSelectedIndex => this.comboBoxEncoding.SelectedIndex;
        #endregion

        #region Methods
        private void DoScaling()
        {
            this.labelEncoding.Height = this.comboBoxEncoding.Height;
        }

        private void Localize()
        {
            this.labelEncoding.Text = Loc.GetCleaned("Export", "Encoding").Replace("&", "_");
        }
        
        private void LocalizeSuperToolTip()
        {
            this.labelEncoding.SetToolTip(StiLocalization.Get("HelpViewer", "EncodingData"));
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        public StiDbfExportSetupControl()
        {
            InitializeComponent();
            if (this.DesignMode)
                return;

            this.Localize();

            this.comboBoxEncoding.BeginUpdate();
            this.comboBoxEncoding.Items.Clear();
            this.comboBoxEncoding.Items.AddRange(StiDbfExportService.copePageNames);
            this.comboBoxEncoding.SelectedIndex = 0;
            this.comboBoxEncoding.EndUpdate();

            this.LocalizeSuperToolTip();
            this.DoScaling();
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.labelEncoding = new StiLabelInfo();
            this.comboBoxEncoding = new Stimulsoft.Controls.StiComboBox();
            this.SuspendLayout();
            // 
            // labelEncoding
            // 
            this.labelEncoding.Location = new System.Drawing.Point(24, 0);
            this.labelEncoding.Margin = new Padding(6, 0, 6, 0);
            this.labelEncoding.Name = "labelEncoding";
            this.labelEncoding.Padding = new Padding(0, 0, 24, 0);
            this.labelEncoding.Size = new System.Drawing.Size(332, 48);
            this.labelEncoding.TabIndex = 5;
            this.labelEncoding.Text = "Encoding";
            this.labelEncoding.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxEncoding
            // 
            this.comboBoxEncoding.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            this.comboBoxEncoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEncoding.Location = new System.Drawing.Point(368, 0);
            this.comboBoxEncoding.MaxDropDownItems = 15;
            this.comboBoxEncoding.Name = "comboBoxEncoding";
            this.comboBoxEncoding.Size = new System.Drawing.Size(222, 48);
            this.comboBoxEncoding.TabIndex = 0;
            // 
            // StiDbfExportSetupControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelEncoding);
            this.Controls.Add(this.comboBoxEncoding);
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "StiDbfExportSetupControl";
            this.Size = new System.Drawing.Size(612, 65);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
