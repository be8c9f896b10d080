namespace Stimulsoft.Report.Design
{
    partial class StiNoCultureControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code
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

        private void InitializeComponent()
        {
            this.imageNoData = new System.Windows.Forms.PictureBox();
            this.hyperlinkClickHere = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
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
            // hyperlinkClickHere
            // 
            this.hyperlinkClickHere.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.hyperlinkClickHere.Font = new System.Drawing.Font("Arial", 9F);
            this.hyperlinkClickHere.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(86)))), ((int)(((byte)(154)))));
            this.hyperlinkClickHere.Location = new System.Drawing.Point(0, 68);
            this.hyperlinkClickHere.Name = "hyperlinkClickHere";
            this.hyperlinkClickHere.Size = new System.Drawing.Size(200, 23);
            this.hyperlinkClickHere.TabIndex = 1;
            this.hyperlinkClickHere.Text = "Click here";
            this.hyperlinkClickHere.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.hyperlinkClickHere.Click += new System.EventHandler(this.HyperlinkClickHere_Click);
            this.hyperlinkClickHere.MouseEnter += new System.EventHandler(this.HyperlinkClickHere_MouseEnter);
            this.hyperlinkClickHere.MouseLeave += new System.EventHandler(this.HyperlinkClickHere_MouseLeave);
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label1.Location = new System.Drawing.Point(0, 89);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(200, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "to create the new culture";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // StiNoCultureControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.hyperlinkClickHere);
            this.Controls.Add(this.imageNoData);
            this.Name = "StiNoCultureControl";
            this.Size = new System.Drawing.Size(200, 118);
            ((System.ComponentModel.ISupportInitialize)(this.imageNoData)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.PictureBox imageNoData;
        private System.Windows.Forms.Label hyperlinkClickHere;
        private System.Windows.Forms.Label label1;

    }
}
