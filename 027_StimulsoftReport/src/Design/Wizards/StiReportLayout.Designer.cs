namespace Stimulsoft.Report.Design.Wizards
{
    partial class StiReportLayout
    {
        #region Variables
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Stimulsoft.Controls.StiHeaderPanel gbUnit;
        internal Stimulsoft.Controls.StiRadioButton rbMillimeters;
        internal Stimulsoft.Controls.StiRadioButton rbCentimetres;
        internal Stimulsoft.Controls.StiRadioButton rbHundredthsOfInch;
        internal Stimulsoft.Controls.StiRadioButton rbInch;
        private Stimulsoft.Controls.StiHeaderPanel gbLanguage;
        internal Stimulsoft.Controls.StiRadioButton rbVB;
        internal Stimulsoft.Controls.StiRadioButton rbCSharp;
        private Stimulsoft.Controls.StiHeaderPanel gbOrientation;
        internal Stimulsoft.Controls.StiRadioButton rbLandscape;
        internal Stimulsoft.Controls.StiRadioButton rbPortrait;
        private Stimulsoft.Controls.StiHeaderPanel gbComponents;
        internal Stimulsoft.Controls.StiRadioButton rbTable;
        internal Stimulsoft.Controls.StiRadioButton rbDataBand;
        #endregion

        #region Methods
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
            this.gbUnit = new Stimulsoft.Controls.StiHeaderPanel();
            this.rbMillimeters = new Stimulsoft.Controls.StiRadioButton();
            this.rbCentimetres = new Stimulsoft.Controls.StiRadioButton();
            this.rbHundredthsOfInch = new Stimulsoft.Controls.StiRadioButton();
            this.rbInch = new Stimulsoft.Controls.StiRadioButton();
            this.gbLanguage = new Stimulsoft.Controls.StiHeaderPanel();
            this.rbVB = new Stimulsoft.Controls.StiRadioButton();
            this.rbCSharp = new Stimulsoft.Controls.StiRadioButton();
            this.gbOrientation = new Stimulsoft.Controls.StiHeaderPanel();
            this.rbLandscape = new Stimulsoft.Controls.StiRadioButton();
            this.rbPortrait = new Stimulsoft.Controls.StiRadioButton();
            this.gbComponents = new Stimulsoft.Controls.StiHeaderPanel();
            this.rbTable = new Stimulsoft.Controls.StiRadioButton();
            this.rbDataBand = new Stimulsoft.Controls.StiRadioButton();
            this.gbUnit.SuspendLayout();
            this.gbLanguage.SuspendLayout();
            this.gbOrientation.SuspendLayout();
            this.gbComponents.SuspendLayout();
            this.SuspendLayout();
            // gbUnit
            this.gbUnit.Controls.Add(this.rbMillimeters);
            this.gbUnit.Controls.Add(this.rbCentimetres);
            this.gbUnit.Controls.Add(this.rbHundredthsOfInch);
            this.gbUnit.Controls.Add(this.rbInch);
            this.gbUnit.Location = new System.Drawing.Point(278, 0);
            this.gbUnit.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.gbUnit.Name = "gbUnit";
            this.gbUnit.Size = new System.Drawing.Size(262, 216);
            this.gbUnit.TabIndex = 2;
            this.gbUnit.TabStop = false;
            this.gbUnit.Text = "Unit";
            // rbMillimeters
            this.rbMillimeters.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rbMillimeters.Location = new System.Drawing.Point(12, 133);
            this.rbMillimeters.Name = "rbMillimeters";
            this.rbMillimeters.Size = new System.Drawing.Size(246, 24);
            this.rbMillimeters.TabIndex = 3;
            this.rbMillimeters.Text = "Millimeters";
            // rbCentimetres
            this.rbCentimetres.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rbCentimetres.Location = new System.Drawing.Point(12, 100);
            this.rbCentimetres.Name = "rbCentimetres";
            this.rbCentimetres.Size = new System.Drawing.Size(246, 24);
            this.rbCentimetres.TabIndex = 2;
            this.rbCentimetres.Text = "Centimetres";
            // rbHundredthsOfInch
            this.rbHundredthsOfInch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rbHundredthsOfInch.Location = new System.Drawing.Point(12, 67);
            this.rbHundredthsOfInch.Name = "rbHundredthsOfInch";
            this.rbHundredthsOfInch.Size = new System.Drawing.Size(246, 24);
            this.rbHundredthsOfInch.TabIndex = 1;
            this.rbHundredthsOfInch.Text = "HundredthsOfInch";
            // rbInch
            this.rbInch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rbInch.Checked = true;
            this.rbInch.Location = new System.Drawing.Point(12, 33);
            this.rbInch.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.rbInch.Name = "rbInch";
            this.rbInch.Size = new System.Drawing.Size(246, 24);
            this.rbInch.TabIndex = 0;
            this.rbInch.TabStop = true;
            this.rbInch.Text = "Inch";
            // gbLanguage
            this.gbLanguage.Controls.Add(this.rbVB);
            this.gbLanguage.Controls.Add(this.rbCSharp);
            this.gbLanguage.Location = new System.Drawing.Point(0, 109);
            this.gbLanguage.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.gbLanguage.Name = "gbLanguage";
            this.gbLanguage.Size = new System.Drawing.Size(272, 107);
            this.gbLanguage.TabIndex = 1;
            this.gbLanguage.TabStop = false;
            this.gbLanguage.Text = "Language";
            // rbVB
            this.rbVB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rbVB.Location = new System.Drawing.Point(12, 67);
            this.rbVB.Name = "rbVB";
            this.rbVB.Size = new System.Drawing.Size(248, 24);
            this.rbVB.TabIndex = 1;
            this.rbVB.Text = "VB.Net";
            // rbCSharp
            this.rbCSharp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rbCSharp.Checked = true;
            this.rbCSharp.Location = new System.Drawing.Point(12, 33);
            this.rbCSharp.Name = "rbCSharp";
            this.rbCSharp.Size = new System.Drawing.Size(248, 24);
            this.rbCSharp.TabIndex = 0;
            this.rbCSharp.TabStop = true;
            this.rbCSharp.Text = "C#";
            // gbOrientation
            this.gbOrientation.Controls.Add(this.rbLandscape);
            this.gbOrientation.Controls.Add(this.rbPortrait);
            this.gbOrientation.Location = new System.Drawing.Point(0, 0);
            this.gbOrientation.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.gbOrientation.Name = "gbOrientation";
            this.gbOrientation.Size = new System.Drawing.Size(272, 107);
            this.gbOrientation.TabIndex = 0;
            this.gbOrientation.TabStop = false;
            this.gbOrientation.Text = "Orientation";
            // rbLandscape
            this.rbLandscape.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rbLandscape.Location = new System.Drawing.Point(12, 67);
            this.rbLandscape.Name = "rbLandscape";
            this.rbLandscape.Size = new System.Drawing.Size(248, 24);
            this.rbLandscape.TabIndex = 1;
            this.rbLandscape.Text = "Landscape";
            // rbPortrait
            this.rbPortrait.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rbPortrait.Checked = true;
            this.rbPortrait.Location = new System.Drawing.Point(12, 33);
            this.rbPortrait.Name = "rbPortrait";
            this.rbPortrait.Size = new System.Drawing.Size(248, 24);
            this.rbPortrait.TabIndex = 0;
            this.rbPortrait.TabStop = true;
            this.rbPortrait.Text = "Portrait";
            // gbComponents
            this.gbComponents.Controls.Add(this.rbTable);
            this.gbComponents.Controls.Add(this.rbDataBand);
            this.gbComponents.Location = new System.Drawing.Point(0, 217);
            this.gbComponents.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.gbComponents.Name = "gbComponents";
            this.gbComponents.Size = new System.Drawing.Size(540, 107);
            this.gbComponents.TabIndex = 3;
            this.gbComponents.TabStop = false;
            this.gbComponents.Text = "Component";
            // rbTable
            this.rbTable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rbTable.Location = new System.Drawing.Point(12, 67);
            this.rbTable.Name = "rbTable";
            this.rbTable.Size = new System.Drawing.Size(516, 24);
            this.rbTable.TabIndex = 1;
            this.rbTable.Text = "Table";
            // rbDataBand
            this.rbDataBand.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rbDataBand.Checked = true;
            this.rbDataBand.Location = new System.Drawing.Point(12, 33);
            this.rbDataBand.Name = "rbDataBand";
            this.rbDataBand.Size = new System.Drawing.Size(516, 24);
            this.rbDataBand.TabIndex = 0;
            this.rbDataBand.TabStop = true;
            this.rbDataBand.Text = "DataBand";
            // StiReportLayout
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbComponents);
            this.Controls.Add(this.gbOrientation);
            this.Controls.Add(this.gbLanguage);
            this.Controls.Add(this.gbUnit);
            this.Name = "StiReportLayout";
            this.Size = new System.Drawing.Size(540, 320);
            this.gbUnit.ResumeLayout(false);
            this.gbLanguage.ResumeLayout(false);
            this.gbOrientation.ResumeLayout(false);
            this.gbComponents.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

    }
}
