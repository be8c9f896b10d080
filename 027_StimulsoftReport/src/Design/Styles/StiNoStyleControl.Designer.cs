namespace Stimulsoft.Report.Design.Styles
{
    partial class StiNoStyleControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                this.components.Dispose();

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.imageNoData = new System.Windows.Forms.PictureBox();
            this.emptyDataHyperlink = new System.Windows.Forms.Label();
            this.label1 = new Stimulsoft.Controls.StiLabel();
            ((System.ComponentModel.ISupportInitialize)(this.imageNoData)).BeginInit();
            this.SuspendLayout();
            // 
            // imageNoData
            // 
            this.imageNoData.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.imageNoData.Location = new System.Drawing.Point(70, 4);
            this.imageNoData.Name = "imageNoData";
            this.imageNoData.Size = new System.Drawing.Size(60, 60);
            this.imageNoData.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.imageNoData.TabIndex = 2;
            this.imageNoData.TabStop = false;
            // 
            // emptyDataHyperlink
            // 
            this.emptyDataHyperlink.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.emptyDataHyperlink.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(86)))), ((int)(((byte)(154)))));
            this.emptyDataHyperlink.Location = new System.Drawing.Point(0, 68);
            this.emptyDataHyperlink.Name = "emptyDataHyperlink";
            this.emptyDataHyperlink.Size = new System.Drawing.Size(200, 23);
            this.emptyDataHyperlink.TabIndex = 1;
            this.emptyDataHyperlink.Text = "Click here";
            this.emptyDataHyperlink.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.emptyDataHyperlink.Click += new System.EventHandler(this.OnEmptyDataHyperlinkClick);
            this.emptyDataHyperlink.MouseEnter += new System.EventHandler(this.OnHyperlinkMouseEnter);
            this.emptyDataHyperlink.MouseLeave += new System.EventHandler(this.OnHyperlinkMouseLeave);
            // 
            // label1
            //
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label1.Location = new System.Drawing.Point(0, 89);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(200, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "to create the new component style";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // StiNoStyleControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.emptyDataHyperlink);
            this.Controls.Add(this.imageNoData);
            this.Name = "StiNoStyleControl";
            this.Size = new System.Drawing.Size(200, 118);
            ((System.ComponentModel.ISupportInitialize)(this.imageNoData)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox imageNoData;
        private System.Windows.Forms.Label emptyDataHyperlink;
        private Stimulsoft.Controls.StiLabel label1;
    }
}
