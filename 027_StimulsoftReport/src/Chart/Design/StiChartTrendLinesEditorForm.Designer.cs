namespace Stimulsoft.Report.Chart.Design
{
    partial class StiChartTrendLinesEditorForm
    {
        private System.ComponentModel.IContainer components = null;

        private Stimulsoft.Controls.StiButtonPanel stiGroupLine1;
        private Stimulsoft.Controls.StiButton buttonCancel;
        private Stimulsoft.Controls.StiButton buttonOk;
        private Stimulsoft.Controls.StiToolButton separatorButtons;

        private void InitializeComponent()
        {
            this.stiGroupLine1 = new Stimulsoft.Controls.StiButtonPanel();
            this.buttonCancel = new Stimulsoft.Controls.StiButton();
            this.buttonOk = new Stimulsoft.Controls.StiButton();
            this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
            this.stiGroupLine1.SuspendLayout();
            this.SuspendLayout();
            // 
            // stiGroupLine1
            // 
            this.stiGroupLine1.Controls.Add(this.buttonOk);
            this.stiGroupLine1.Controls.Add(this.separatorButtons);
            this.stiGroupLine1.Controls.Add(this.buttonCancel);
            this.stiGroupLine1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.stiGroupLine1.Location = new System.Drawing.Point(0, 594);
            this.stiGroupLine1.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.stiGroupLine1.Name = "stiGroupLine1";
            this.stiGroupLine1.Size = new System.Drawing.Size(1168, 100);
            this.stiGroupLine1.TabIndex = 2;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonCancel.Location = new System.Drawing.Point(994, 24);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(150, 52);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.This_CancelClick);
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonOk.Location = new System.Drawing.Point(828, 24);
            this.buttonOk.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(150, 52);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.This_OkClick);
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(978, 24);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(16, 52);
            this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            // 
            // StiChartTrendLinesEditorForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(1168, 694);
            this.Controls.Add(this.stiGroupLine1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.MinimumSize = new System.Drawing.Size(990, 656);
            this.Name = "StiChartTrendLinesEditorForm";
            this.Text = "Trend Lines";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.This_KeyDown);
            this.stiGroupLine1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
