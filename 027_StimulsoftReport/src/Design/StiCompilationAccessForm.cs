using System;
using System.Windows.Forms;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Controls;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Design.Images;

namespace Stimulsoft.Report.Design
{
    public class StiCompilationAccessForm : StiForm
    {
        #region Controls

        private IContainer components;
        private StiButtonPanel glButtons;
        private StiButton buttonOpen;
        private StiButton buttonCancel;
        private StiToolButton stiToolButton1;
        private PictureBox pictureBox1;
        private Label labelMessage1;
        private Label labelMessage2;
        private StiCheckBox checkBoxDoNotAskMeAgain;
        private StiButton buttonOpenInSafeMode;
        private StiToolButton stiToolButton2;
        private ToolTip toolTip1;

        #endregion Controls                

        public StiCompilationAccessForm()
        {
            this.InitializeNetCoreFont();
            this.DoubleBuffered = true;

            this.InitializeComponent();
            this.Localize();

            this.buttonCancel.IsDefaultState = true;
            this.DoTheming();
            this.StartPosition = FormStartPosition.CenterScreen;
        }

        private void Localize()
        {
            this.Text = Loc.GetEnum("StiCalculationModeCompilation");
            this.labelMessage1.Text = Loc.Get("HelpDesigner", "CompilationAccess1");
            this.labelMessage2.Text = Loc.Get("HelpDesigner", "CompilationAccess2");

            #region Calculate message height

            var messageHeight = TextRenderer.MeasureText(this.labelMessage1.Text, this.labelMessage1.Font, new System.Drawing.Size(this.labelMessage1.Width, 1000)).Height + StiScaleUI.I(30);
            if (this.labelMessage1.Height < messageHeight)
            {
                this.labelMessage1.Height = messageHeight;
            }

            this.labelMessage2.Top = this.labelMessage1.Bottom + StiScaleUI.I8;

            messageHeight = TextRenderer.MeasureText(this.labelMessage2.Text, this.labelMessage2.Font, new System.Drawing.Size(this.labelMessage2.Width, 1000)).Height + StiScaleUI.I(30);
            if (this.labelMessage2.Height < messageHeight)
            {
                this.labelMessage2.Height = messageHeight;
            }

            if (this.labelMessage2.Bottom > this.glButtons.Top)
            {
                this.Height += this.labelMessage2.Bottom - this.glButtons.Top;
            }

            #endregion Calculate message height

            this.checkBoxDoNotAskMeAgain.Text = Loc.Get("Cloud", "DoNotAskMe");
            this.buttonOpenInSafeMode.Text = Loc.Get("Buttons", "OpenInSafeMode");
            this.buttonOpen.Text = Loc.Get("Buttons", "Open");
            this.buttonCancel.Text = Loc.Get("Buttons", "Cancel");

            toolTip1.SetToolTip(this.buttonOpenInSafeMode, Loc.GetEnum("StiCompilationAccessForceInterpretation"));
        }

        private void DoTheming()
        {
            this.pictureBox1.Image = StiReportDesignImages.Actions.Warning(StiImageSize.Large, true);

            labelMessage1.ForeColor = labelMessage2.ForeColor = StiUX.IsDark ? System.Drawing.Color.White : System.Drawing.Color.Black;
            labelMessage1.BackColor = labelMessage2.BackColor = StiUX.Background;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (e.KeyCode == Keys.Escape)
            {
                this.DialogResult = DialogResult.Cancel;
            }
        }

        #region Handlers

        private void ButtonOpen_Click(object sender, EventArgs e)
        {
            if (this.checkBoxDoNotAskMeAgain.Checked)
            {
                StiOptions.Designer.CompilationAccess = StiCompilationAccess.Allow;
            }

            this.DialogResult = DialogResult.OK;
        }

        private void ButtonOpenInSafeMode_Click(object sender, EventArgs e)
        {
            if (this.checkBoxDoNotAskMeAgain.Checked)
            {
                StiOptions.Designer.CompilationAccess = StiCompilationAccess.ForceInterpretation;
            }

            this.DialogResult = DialogResult.Yes;
        }

        #endregion Handlers

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.glButtons = new Stimulsoft.Controls.StiButtonPanel();
            this.buttonOpenInSafeMode = new Stimulsoft.Controls.StiButton();
            this.stiToolButton2 = new Stimulsoft.Controls.StiToolButton();
            this.checkBoxDoNotAskMeAgain = new Stimulsoft.Controls.StiCheckBox();
            this.buttonOpen = new Stimulsoft.Controls.StiButton();
            this.stiToolButton1 = new Stimulsoft.Controls.StiToolButton();
            this.buttonCancel = new Stimulsoft.Controls.StiButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.labelMessage1 = new System.Windows.Forms.Label();
            this.labelMessage2 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.glButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // glButtons
            // 
            this.glButtons.Controls.Add(this.buttonOpenInSafeMode);
            this.glButtons.Controls.Add(this.stiToolButton2);
            this.glButtons.Controls.Add(this.checkBoxDoNotAskMeAgain);
            this.glButtons.Controls.Add(this.buttonOpen);
            this.glButtons.Controls.Add(this.stiToolButton1);
            this.glButtons.Controls.Add(this.buttonCancel);
            this.glButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.glButtons.Location = new System.Drawing.Point(0, 150);
            this.glButtons.Name = "glButtons";
            this.glButtons.Size = new System.Drawing.Size(556, 50);
            this.glButtons.TabIndex = 0;
            // 
            // buttonOpenInSafeMode
            // 
            this.buttonOpenInSafeMode.AutoWidth = true;
            this.buttonOpenInSafeMode.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonOpenInSafeMode.Location = new System.Drawing.Point(245, 12);
            this.buttonOpenInSafeMode.MinAutoWidth = 80;
            this.buttonOpenInSafeMode.Name = "buttonOpenInSafeMode";
            this.buttonOpenInSafeMode.Size = new System.Drawing.Size(123, 26);
            this.buttonOpenInSafeMode.TabIndex = 4;
            this.buttonOpenInSafeMode.Text = "Open in Safe Mode";
            this.buttonOpenInSafeMode.UseVisualStyleBackColor = true;
            this.buttonOpenInSafeMode.Click += new System.EventHandler(this.ButtonOpenInSafeMode_Click);
            // 
            // stiToolButton2
            // 
            this.stiToolButton2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.stiToolButton2.Dock = System.Windows.Forms.DockStyle.Right;
            this.stiToolButton2.Location = new System.Drawing.Point(368, 12);
            this.stiToolButton2.Name = "stiToolButton2";
            this.stiToolButton2.Size = new System.Drawing.Size(8, 26);
            this.stiToolButton2.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Splitter;
            this.stiToolButton2.TabIndex = 5;
            // 
            // checkBoxDoNotAskMeAgain
            // 
            this.checkBoxDoNotAskMeAgain.AutoWidth = true;
            this.checkBoxDoNotAskMeAgain.BackFill = Stimulsoft.Controls.StiFill.Transparent;
            this.checkBoxDoNotAskMeAgain.Dock = System.Windows.Forms.DockStyle.Left;
            this.checkBoxDoNotAskMeAgain.Location = new System.Drawing.Point(12, 12);
            this.checkBoxDoNotAskMeAgain.Name = "checkBoxDoNotAskMeAgain";
            this.checkBoxDoNotAskMeAgain.Size = new System.Drawing.Size(124, 26);
            this.checkBoxDoNotAskMeAgain.TabIndex = 3;
            this.checkBoxDoNotAskMeAgain.Text = "Do not ask me again";
            // 
            // buttonOpen
            // 
            this.buttonOpen.AutoWidth = true;
            this.buttonOpen.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonOpen.Location = new System.Drawing.Point(376, 12);
            this.buttonOpen.MinAutoWidth = 80;
            this.buttonOpen.Name = "buttonOpen";
            this.buttonOpen.Size = new System.Drawing.Size(80, 26);
            this.buttonOpen.TabIndex = 1;
            this.buttonOpen.Text = "Open";
            this.buttonOpen.UseVisualStyleBackColor = true;
            this.buttonOpen.Click += new System.EventHandler(this.ButtonOpen_Click);
            // 
            // stiToolButton1
            // 
            this.stiToolButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.stiToolButton1.Dock = System.Windows.Forms.DockStyle.Right;
            this.stiToolButton1.Location = new System.Drawing.Point(456, 12);
            this.stiToolButton1.Name = "stiToolButton1";
            this.stiToolButton1.Size = new System.Drawing.Size(8, 26);
            this.stiToolButton1.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Splitter;
            this.stiToolButton1.TabIndex = 2;
            // 
            // buttonCancel
            // 
            this.buttonCancel.AutoWidth = true;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonCancel.FixedHeight = true;
            this.buttonCancel.Location = new System.Drawing.Point(464, 12);
            this.buttonCancel.MinAutoWidth = 80;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(80, 26);
            this.buttonCancel.TabIndex = 0;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.Warning(StiImageSize.Large, true);
            this.pictureBox1.InitialImage = null;
            this.pictureBox1.Location = new System.Drawing.Point(32, 37);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            // 
            // labelMessage1
            // 
            this.labelMessage1.Location = new System.Drawing.Point(83, 37);
            this.labelMessage1.Margin = new System.Windows.Forms.Padding(3);
            this.labelMessage1.Name = "labelMessage1";
            this.labelMessage1.Size = new System.Drawing.Size(424, 32);
            this.labelMessage1.TabIndex = 1;
            this.labelMessage1.Text = "This document uses the compilation process. In some cases, this may not be safe. " +
    "Therefore, the document will be loaded in safe mode to minimize any potential r" +
    "isks.";
            this.labelMessage1.UseCompatibleTextRendering = true;
            // 
            // labelMessage2
            // 
            this.labelMessage2.Location = new System.Drawing.Point(83, 75);
            this.labelMessage2.Margin = new System.Windows.Forms.Padding(3);
            this.labelMessage2.Name = "labelMessage2";
            this.labelMessage2.Size = new System.Drawing.Size(374, 63);
            this.labelMessage2.TabIndex = 1;
            this.labelMessage2.Text = "If you require this document to be used in its original form, please contact your" +
    " developers.";
            this.labelMessage2.UseCompatibleTextRendering = true;
            // 
            // StiCompilationAccessForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(556, 200);
            this.Controls.Add(this.labelMessage2);
            this.Controls.Add(this.labelMessage1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.glButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiCompilationAccessForm";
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

        #endregion
    }
}
