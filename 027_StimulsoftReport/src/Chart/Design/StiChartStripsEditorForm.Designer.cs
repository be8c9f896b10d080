namespace Stimulsoft.Report.Chart.Design
{
    partial class StiChartStripsEditorForm
    {
        private System.ComponentModel.IContainer components = null;

        private Stimulsoft.Controls.StiButtonPanel stiGroupLine1;
        private Stimulsoft.Controls.StiButton buttonCancel;
        private Stimulsoft.Controls.StiButton buttonOk;
        private Stimulsoft.Report.Chart.Design.StiStripListBox listBoxItems;
        private Stimulsoft.Controls.StiButton buttonAddStrip;
        private Stimulsoft.Controls.StiToolButton separatorButtons;

        private void InitializeComponent()
        {
            this.stiGroupLine1 = new Stimulsoft.Controls.StiButtonPanel();
            this.buttonCancel = new Stimulsoft.Controls.StiButton();
            this.buttonOk = new Stimulsoft.Controls.StiButton();
            this.buttonAddStrip = new Stimulsoft.Controls.StiButton();
            this.listBoxItems = new Stimulsoft.Report.Chart.Design.StiStripListBox();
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
            this.stiGroupLine1.Location = new System.Drawing.Point(0, 804);
            this.stiGroupLine1.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.stiGroupLine1.Name = "stiGroupLine1";
            this.stiGroupLine1.Size = new System.Drawing.Size(612, 100);
            this.stiGroupLine1.TabIndex = 2;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonCancel.Location = new System.Drawing.Point(438, 24);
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
            this.buttonOk.Location = new System.Drawing.Point(272, 24);
            this.buttonOk.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(150, 52);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.This_OkClick);
            // 
            // buttonAddStrip
            // 
            this.buttonAddStrip.AutoWidth = true;
            this.buttonAddStrip.FixedHeight = true;
            this.buttonAddStrip.Location = new System.Drawing.Point(24, 23);
            this.buttonAddStrip.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.buttonAddStrip.Name = "buttonAddStrip";
            this.buttonAddStrip.Size = new System.Drawing.Size(195, 52);
            this.buttonAddStrip.TabIndex = 0;
            this.buttonAddStrip.Text = "Add Strip Line";
            this.buttonAddStrip.UseVisualStyleBackColor = true;
            this.buttonAddStrip.Click += new System.EventHandler(this.ButtonAddStrip_Click);
            // 
            // listBoxItems
            // 
            this.listBoxItems.AllowDrop = true;
            this.listBoxItems.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.listBoxItems.Location = new System.Drawing.Point(24, 94);
            this.listBoxItems.Margin = new System.Windows.Forms.Padding(6, 6, 6, 0);
            this.listBoxItems.Name = "listBoxItems";
            this.listBoxItems.Size = new System.Drawing.Size(564, 690);
            this.listBoxItems.TabIndex = 1;
            this.listBoxItems.SelectedIndexChanged += new System.EventHandler(this.ListBoxItems_SelectedIndexChanged);
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(422, 24);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(16, 52);
            this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            // 
            // StiChartStripsEditorForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(612, 904);
            this.Controls.Add(this.buttonAddStrip);
            this.Controls.Add(this.listBoxItems);
            this.Controls.Add(this.stiGroupLine1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.MinimumSize = new System.Drawing.Size(554, 656);
            this.Name = "StiChartStripsEditorForm";
            this.Text = "Strips";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.This_KeyDown);
            this.stiGroupLine1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
