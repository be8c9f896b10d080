using Stimulsoft.Base;

namespace Stimulsoft.Report.Design.DataTransformation.Controls;

partial class StiDataTransformReplaceZoneControl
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
        this.labelFrom = new System.Windows.Forms.Label();
        this.labelTo = new System.Windows.Forms.Label();
        this.panel1 = new Stimulsoft.Controls.StiPanel();
        this.checkBoxMatchWholeWord = new Stimulsoft.Controls.StiCheckBox();
        this.checkBoxMatchCase = new Stimulsoft.Controls.StiCheckBox();
        this.comboBoxFrom = new Stimulsoft.Controls.StiComboBoxSystem();
        this.comboBoxTo = new Stimulsoft.Controls.StiComboBoxSystem();
        this.panel1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.comboBoxFrom)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.comboBoxTo)).BeginInit();
        this.SuspendLayout();
        // 
        // labelFrom
        // 
        this.labelFrom.BackColor = System.Drawing.Color.Transparent;
        this.labelFrom.Location = new System.Drawing.Point(7, 8);
        this.labelFrom.Name = "labelFrom";
        this.labelFrom.Size = new System.Drawing.Size(130, 16);
        this.labelFrom.TabIndex = 33;
        this.labelFrom.Text = "From";
        this.labelFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.labelFrom.MouseDown += this.Label_MouseDown;
        // 
        // labelTo
        // 
        this.labelTo.BackColor = System.Drawing.Color.Transparent;
        this.labelTo.Location = new System.Drawing.Point(191, 8);
        this.labelTo.Name = "labelTo";
        this.labelTo.Size = new System.Drawing.Size(130, 16);
        this.labelTo.TabIndex = 34;
        this.labelTo.Text = "To";
        this.labelTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.labelTo.MouseDown += this.Label_MouseDown;
        // 
        // panel1
        // 
        this.panel1.BackColor = System.Drawing.Color.Transparent;
        this.panel1.Controls.Add(this.checkBoxMatchWholeWord);
        this.panel1.Controls.Add(this.checkBoxMatchCase);
        this.panel1.Location = new System.Drawing.Point(375, 25);
        this.panel1.Name = "panel1";
        this.panel1.Size = new System.Drawing.Size(275, 21);
        this.panel1.TabIndex = 37;
        // 
        // checkBoxMatchWholeWord
        // 
        this.checkBoxMatchWholeWord.BackFill = Stimulsoft.Controls.StiFill.White;
        this.checkBoxMatchWholeWord.Dock = System.Windows.Forms.DockStyle.Left;
        this.checkBoxMatchWholeWord.Location = new System.Drawing.Point(83, 0);
        this.checkBoxMatchWholeWord.Name = "checkBoxMatchWholeWord";
        this.checkBoxMatchWholeWord.Size = new System.Drawing.Size(119, 21);
        this.checkBoxMatchWholeWord.TabIndex = 38;
        this.checkBoxMatchWholeWord.Text = "Match Whole Word";
        // 
        // checkBoxMatchCase
        // 
        this.checkBoxMatchCase.BackFill = Stimulsoft.Controls.StiFill.White;
        this.checkBoxMatchCase.Dock = System.Windows.Forms.DockStyle.Left;
        this.checkBoxMatchCase.Location = new System.Drawing.Point(0, 0);
        this.checkBoxMatchCase.Name = "checkBoxMatchCase";
        this.checkBoxMatchCase.Size = new System.Drawing.Size(83, 21);
        this.checkBoxMatchCase.TabIndex = 37;
        this.checkBoxMatchCase.Text = "Match Case";
        // 
        // comboBoxFrom
        // 
        this.comboBoxFrom.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
        this.comboBoxFrom.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
        this.comboBoxFrom.Location = new System.Drawing.Point(9, 27);
        this.comboBoxFrom.MaxDropDownItems = 15;
        this.comboBoxFrom.Name = "comboBoxFrom";
        this.comboBoxFrom.Size = new System.Drawing.Size(178, 24);
        this.comboBoxFrom.TabIndex = 38;
        // 
        // comboBoxTo
        // 
        this.comboBoxTo.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
        this.comboBoxTo.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
        this.comboBoxTo.Location = new System.Drawing.Point(193, 27);
        this.comboBoxTo.MaxDropDownItems = 15;
        this.comboBoxTo.Name = "comboBoxTo";
        this.comboBoxTo.Size = new System.Drawing.Size(178, 24);
        this.comboBoxTo.TabIndex = 39;
        // 
        // StiDataTransformReplaceZoneControl
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.comboBoxTo);
        this.Controls.Add(this.comboBoxFrom);
        this.Controls.Add(this.panel1);
        this.Controls.Add(this.labelTo);
        this.Controls.Add(this.labelFrom);
        this.Name = "StiDataTransformReplaceZoneControl";
        this.Size = new System.Drawing.Size(650, 63);
        this.panel1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.comboBoxFrom)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.comboBoxTo)).EndInit();
        this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.Label labelFrom;
    private System.Windows.Forms.Label labelTo;
    private Stimulsoft.Controls.StiPanel panel1;
    public Stimulsoft.Controls.StiCheckBox checkBoxMatchCase;
    public Stimulsoft.Controls.StiComboBoxSystem comboBoxFrom;
    public Stimulsoft.Controls.StiComboBoxSystem comboBoxTo;
    public Stimulsoft.Controls.StiCheckBox checkBoxMatchWholeWord;
}
