/*
 * Shows a single encoding drop-down for DBF export and returns the chosen encoding. The
 * constructor builds the layout. Outside design mode it also localizes the label, fills the list
 * with the code page names from StiDbfExportService, selects the first entry and sets the tooltip.
 * Encoding turns the selected name into an Encoding through StiEncodingHelper, while
 * EncodingSelectedIndex exposes the raw position in the list.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Controls;
using Stimulsoft.Report.Export;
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
    public class StiDbfExportSetupControl : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        internal StiComboBox comboBoxEncoding;
        private StiLabelInfo labelEncoding;

        public StiDbfExportSetupControl()
        {
            InitializeComponent();
            // In design mode the list stays empty and the label keeps its designer text.
            if (this.DesignMode)
                return;

            Localize();

            this.comboBoxEncoding.BeginUpdate();
            this.comboBoxEncoding.Items.Clear();
            this.comboBoxEncoding.Items.AddRange(StiDbfExportService.copePageNames);
            // Encoding reads SelectedItem, so a selection is made here before the control is
            // shown.
            this.comboBoxEncoding.SelectedIndex = 0;
            this.comboBoxEncoding.EndUpdate();

            LocalizeSuperToolTip();
            DoScaling();
        }

        public Encoding Encoding => StiEncodingHelper.GetEncodingFromName(this.comboBoxEncoding.SelectedItem.ToString());

        public int EncodingSelectedIndex => this.comboBoxEncoding.SelectedIndex;

        #region IStiLocalization
        private void DoScaling()
        {
        }

        private void Localize()
        {
            // Each ampersand in the localized text is replaced by an underscore before display.
            this.labelEncoding.Text = Loc.GetCleaned("Export", "Encoding").Replace("&", "_");
        }

        private void LocalizeSuperToolTip()
        {
            this.labelEncoding.SetToolTip(StiLocalization.Get("HelpViewer", "EncodingData"));
        }
        #endregion

        #region IDisposable
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.labelEncoding = new Stimulsoft.Report.Win.Export.StiLabelInfo();
            this.comboBoxEncoding = new Stimulsoft.Controls.StiComboBox();
            this.SuspendLayout();
            // 
            // labelEncoding
            // 
            this.labelEncoding.Location = new System.Drawing.Point(24, 0);
            this.labelEncoding.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelEncoding.Name = "labelEncoding";
            this.labelEncoding.Padding = new System.Windows.Forms.Padding(0, 0, 24, 0);
            this.labelEncoding.Size = new System.Drawing.Size(332, 48);
            this.labelEncoding.TabIndex = 5;
            this.labelEncoding.Text = "Encoding";
            this.labelEncoding.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxEncoding
            // 
            this.comboBoxEncoding.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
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
