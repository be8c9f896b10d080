namespace Stimulsoft.Report.Win.Parameters.Value
{
    partial class StiCategoryItemControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.labelCategory = new Stimulsoft.Report.Win.Controls.StiCategoryBox();
            this.SuspendLayout();
            // 
            // labelCategory
            // 
            this.labelCategory.AllowCollapse = true;
            this.labelCategory.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelCategory.Location = new System.Drawing.Point(4, 4);
            this.labelCategory.Name = "labelCategory";
            this.labelCategory.Size = new System.Drawing.Size(342, 46);
            this.labelCategory.TabIndex = 0;
            this.labelCategory.TabStop = false;
            this.labelCategory.Text = "label1";
            this.labelCategory.Dock = System.Windows.Forms.DockStyle.Top;
            // 
            // StiCategoryItemControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelCategory);
            this.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.Name = "StiCategoryItemControl";
            this.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Size = new System.Drawing.Size(350, 54);
            this.ResumeLayout(false);
        }

        #endregion

        private Stimulsoft.Report.Win.Controls.StiCategoryBox labelCategory;
    }
}
