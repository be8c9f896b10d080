namespace Stimulsoft.Report.Viewer
{
    public partial class StiSafeWarningForm 
    {
        private System.ComponentModel.IContainer components;

        private Stimulsoft.Controls.StiButtonPanel glButtons;
        private Stimulsoft.Controls.StiButton buttonOpenInSafeMode;
        private Stimulsoft.Controls.StiButton buttonCancel;
        private Stimulsoft.Controls.StiToolButton stiToolButton1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.TextBox textBoxMessage1;
        private System.Windows.Forms.TextBox textBoxMessage2;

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
            this.glButtons = new Stimulsoft.Controls.StiButtonPanel();
            this.buttonOpenInSafeMode = new Stimulsoft.Controls.StiButton();
            this.stiToolButton1 = new Stimulsoft.Controls.StiToolButton();
            this.buttonCancel = new Stimulsoft.Controls.StiButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.textBoxMessage1 = new System.Windows.Forms.TextBox();
            this.textBoxMessage2 = new System.Windows.Forms.TextBox();
            this.glButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // glButtons
            // 
            this.glButtons.Controls.Add(this.buttonOpenInSafeMode);
            this.glButtons.Controls.Add(this.stiToolButton1);
            this.glButtons.Controls.Add(this.buttonCancel);
            this.glButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.glButtons.Location = new System.Drawing.Point(0, 148);
            this.glButtons.Name = "glButtons";
            this.glButtons.Size = new System.Drawing.Size(499, 50);
            this.glButtons.TabIndex = 0;
            // 
            // buttonOpenInSafeMode
            // 
            this.buttonOpenInSafeMode.AutoWidth = true;
            this.buttonOpenInSafeMode.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOpenInSafeMode.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonOpenInSafeMode.Location = new System.Drawing.Point(281, 12);
            this.buttonOpenInSafeMode.Name = "buttonOpenInSafeMode";
            this.buttonOpenInSafeMode.Size = new System.Drawing.Size(123, 26);
            this.buttonOpenInSafeMode.TabIndex = 1;
            this.buttonOpenInSafeMode.Text = "Open in Safe Mode";
            this.buttonOpenInSafeMode.UseVisualStyleBackColor = true;
            // 
            // stiToolButton1
            // 
            this.stiToolButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.stiToolButton1.Dock = System.Windows.Forms.DockStyle.Right;
            this.stiToolButton1.Location = new System.Drawing.Point(404, 12);
            this.stiToolButton1.Name = "stiToolButton1";
            this.stiToolButton1.Size = new System.Drawing.Size(8, 26);
            this.stiToolButton1.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.stiToolButton1.TabIndex = 2;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonCancel.FixedHeight = true;
            this.buttonCancel.Location = new System.Drawing.Point(412, 12);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 26);
            this.buttonCancel.TabIndex = 0;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Stimulsoft.Report.Win.Images.StiReportViewerImages.System.Warning(Stimulsoft.Base.StiImageSize.Small, true);
            this.pictureBox1.InitialImage = null;
            this.pictureBox1.Location = new System.Drawing.Point(32, 37);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            // 
            // textBoxMessage1
            // 
            this.textBoxMessage1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxMessage1.Location = new System.Drawing.Point(83, 37);
            this.textBoxMessage1.Multiline = true;
            this.textBoxMessage1.Name = "textBoxMessage1";
            this.textBoxMessage1.ReadOnly = true;
            this.textBoxMessage1.Size = new System.Drawing.Size(404, 32);
            this.textBoxMessage1.TabIndex = 1;
            this.textBoxMessage1.TabStop = false;
            this.textBoxMessage1.Text = "This document uses the compilation process. In some cases, this may not be safe. " +
    "Therefore, the document will be loaded in safe mode to minimize any potential r" +
    "isks.";
            // 
            // textBoxMessage2
            // 
            this.textBoxMessage2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxMessage2.Location = new System.Drawing.Point(83, 75);
            this.textBoxMessage2.Multiline = true;
            this.textBoxMessage2.Name = "textBoxMessage2";
            this.textBoxMessage2.ReadOnly = true;
            this.textBoxMessage2.Size = new System.Drawing.Size(366, 34);
            this.textBoxMessage2.TabIndex = 1;
            this.textBoxMessage2.TabStop = false;
            this.textBoxMessage2.Text = "If you require this document to be used in its original form, please contact you" +
    "r developers.";
            // 
            // StiSafeWarningForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(499, 198);
            this.Controls.Add(this.textBoxMessage2);
            this.Controls.Add(this.textBoxMessage1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.glButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiSafeWarningForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Compilation";
            this.glButtons.ResumeLayout(false);
            this.glButtons.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
