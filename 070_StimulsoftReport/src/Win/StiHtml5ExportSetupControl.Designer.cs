namespace Stimulsoft.Report.Win
{
    partial class StiHtml5ExportSetupControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelDpi = new Stimulsoft.Controls.StiLabel();
            this.comboBoxImageResolution = new Stimulsoft.Controls.StiComboBox();
            this.labelResolution = new Stimulsoft.Report.Win.Export.StiLabelInfo();
            this.checkBoxContinuousPages = new Stimulsoft.Report.Win.Export.StiCheckBoxInfo();
            this.labelImageFormat = new Stimulsoft.Report.Win.Export.StiLabelInfo();
            this.comboBoxImageFormat = new Stimulsoft.Controls.StiComboBox();
            this.comboBoxImageQuality = new Stimulsoft.Controls.StiComboBox();
            this.labelPercent = new Stimulsoft.Controls.StiLabel();
            this.labelImageQuality = new Stimulsoft.Report.Win.Export.StiLabelInfo();
            this.checkBoxCompressToArchive = new Stimulsoft.Report.Win.Export.StiCheckBoxInfo();
            this.SuspendLayout();
            // 
            // labelDpi
            // 
            this.labelDpi.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.labelDpi.Location = new System.Drawing.Point(556, 64);
            this.labelDpi.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelDpi.Name = "labelDpi";
            this.labelDpi.Size = new System.Drawing.Size(52, 48);
            this.labelDpi.TabIndex = 11;
            this.labelDpi.Text = "dpi";
            this.labelDpi.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxImageResolution
            // 
            this.comboBoxImageResolution.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.comboBoxImageResolution.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxImageResolution.Items.AddRange(new object[] {
            "10",
            "25",
            "50",
            "75",
            "100",
            "200",
            "300",
            "400",
            "500"});
            this.comboBoxImageResolution.Location = new System.Drawing.Point(368, 64);
            this.comboBoxImageResolution.Margin = new System.Windows.Forms.Padding(6);
            this.comboBoxImageResolution.MaxDropDownItems = 20;
            this.comboBoxImageResolution.Name = "comboBoxImageResolution";
            this.comboBoxImageResolution.Size = new System.Drawing.Size(180, 48);
            this.comboBoxImageResolution.TabIndex = 1;
            // 
            // labelResolution
            // 
            this.labelResolution.Location = new System.Drawing.Point(24, 64);
            this.labelResolution.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelResolution.Name = "labelResolution";
            this.labelResolution.Padding = new System.Windows.Forms.Padding(0, 0, 24, 0);
            this.labelResolution.Size = new System.Drawing.Size(332, 48);
            this.labelResolution.TabIndex = 9;
            this.labelResolution.Text = "Image Resolution";
            this.labelResolution.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBoxContinuousPages
            // 
            this.checkBoxContinuousPages.AutoWidth = true;
            this.checkBoxContinuousPages.Location = new System.Drawing.Point(24, 256);
            this.checkBoxContinuousPages.Margin = new System.Windows.Forms.Padding(6);
            this.checkBoxContinuousPages.Name = "checkBoxContinuousPages";
            this.checkBoxContinuousPages.Padding = new System.Windows.Forms.Padding(0, 0, 24, 0);
            this.checkBoxContinuousPages.Size = new System.Drawing.Size(226, 48);
            this.checkBoxContinuousPages.TabIndex = 4;
            this.checkBoxContinuousPages.Text = "Continuous Pages";
            // 
            // labelImageFormat
            // 
            this.labelImageFormat.Location = new System.Drawing.Point(24, 0);
            this.labelImageFormat.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelImageFormat.Name = "labelImageFormat";
            this.labelImageFormat.Padding = new System.Windows.Forms.Padding(0, 0, 24, 0);
            this.labelImageFormat.Size = new System.Drawing.Size(332, 48);
            this.labelImageFormat.TabIndex = 7;
            this.labelImageFormat.Text = "Image Format";
            this.labelImageFormat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxImageFormat
            // 
            this.comboBoxImageFormat.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.comboBoxImageFormat.DisplayMember = "PNG";
            this.comboBoxImageFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxImageFormat.Items.AddRange(new object[] {
            "JPEG",
            "GIF",
            "BMP",
            "PNG"});
            this.comboBoxImageFormat.Location = new System.Drawing.Point(368, 0);
            this.comboBoxImageFormat.Margin = new System.Windows.Forms.Padding(6);
            this.comboBoxImageFormat.Name = "comboBoxImageFormat";
            this.comboBoxImageFormat.Size = new System.Drawing.Size(180, 48);
            this.comboBoxImageFormat.TabIndex = 0;
            // 
            // comboBoxImageQuality
            // 
            this.comboBoxImageQuality.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.comboBoxImageQuality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxImageQuality.Items.AddRange(new object[] {
            "25",
            "50",
            "75",
            "100"});
            this.comboBoxImageQuality.Location = new System.Drawing.Point(368, 128);
            this.comboBoxImageQuality.Margin = new System.Windows.Forms.Padding(6);
            this.comboBoxImageQuality.MaxDropDownItems = 20;
            this.comboBoxImageQuality.Name = "comboBoxImageQuality";
            this.comboBoxImageQuality.Size = new System.Drawing.Size(180, 48);
            this.comboBoxImageQuality.TabIndex = 2;
            // 
            // labelPercent
            // 
            this.labelPercent.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.labelPercent.Location = new System.Drawing.Point(560, 128);
            this.labelPercent.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelPercent.Name = "labelPercent";
            this.labelPercent.Size = new System.Drawing.Size(44, 48);
            this.labelPercent.TabIndex = 19;
            this.labelPercent.Text = "%";
            this.labelPercent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelImageQuality
            // 
            this.labelImageQuality.Location = new System.Drawing.Point(24, 128);
            this.labelImageQuality.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelImageQuality.Name = "labelImageQuality";
            this.labelImageQuality.Padding = new System.Windows.Forms.Padding(0, 0, 24, 0);
            this.labelImageQuality.Size = new System.Drawing.Size(332, 48);
            this.labelImageQuality.TabIndex = 20;
            this.labelImageQuality.Text = "Image Quality";
            this.labelImageQuality.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBoxCompressToArchive
            // 
            this.checkBoxCompressToArchive.AutoWidth = true;
            this.checkBoxCompressToArchive.Location = new System.Drawing.Point(24, 192);
            this.checkBoxCompressToArchive.Margin = new System.Windows.Forms.Padding(6);
            this.checkBoxCompressToArchive.Name = "checkBoxCompressToArchive";
            this.checkBoxCompressToArchive.Padding = new System.Windows.Forms.Padding(0, 0, 24, 0);
            this.checkBoxCompressToArchive.Size = new System.Drawing.Size(256, 48);
            this.checkBoxCompressToArchive.TabIndex = 3;
            this.checkBoxCompressToArchive.Text = "Compress To Archive";
            // 
            // StiHtml5ExportSetupControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBoxCompressToArchive);
            this.Controls.Add(this.comboBoxImageQuality);
            this.Controls.Add(this.labelPercent);
            this.Controls.Add(this.labelImageQuality);
            this.Controls.Add(this.labelDpi);
            this.Controls.Add(this.comboBoxImageResolution);
            this.Controls.Add(this.labelResolution);
            this.Controls.Add(this.checkBoxContinuousPages);
            this.Controls.Add(this.labelImageFormat);
            this.Controls.Add(this.comboBoxImageFormat);
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "StiHtml5ExportSetupControl";
            this.Size = new System.Drawing.Size(612, 320);
            this.ResumeLayout(false);

        }
        #endregion

        internal Stimulsoft.Controls.StiComboBox comboBoxImageResolution;
        private Stimulsoft.Report.Win.Export.StiLabelInfo labelResolution;
        internal Stimulsoft.Report.Win.Export.StiCheckBoxInfo checkBoxContinuousPages;
        private Stimulsoft.Report.Win.Export.StiLabelInfo labelImageFormat;
        internal Stimulsoft.Controls.StiComboBox comboBoxImageFormat;
        internal Stimulsoft.Controls.StiComboBox comboBoxImageQuality;
        private Stimulsoft.Report.Win.Export.StiLabelInfo labelImageQuality;
        internal Stimulsoft.Report.Win.Export.StiCheckBoxInfo checkBoxCompressToArchive;
        internal Stimulsoft.Controls.StiLabel labelDpi;
        internal Stimulsoft.Controls.StiLabel labelPercent;
    }
}
