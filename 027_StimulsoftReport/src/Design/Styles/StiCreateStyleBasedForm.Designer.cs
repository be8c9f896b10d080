namespace Stimulsoft.Report.Design.Styles
{
    partial class StiCreateStyleBasedForm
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
            this.glButtons = new Stimulsoft.Controls.StiButtonPanel();
            this.buttonOk = new Stimulsoft.Controls.StiButton();
            this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
            this.buttonCancel = new Stimulsoft.Controls.StiButton();
            this.labelStyle = new Stimulsoft.Controls.StiLabel();
            this.panelStyles = new Stimulsoft.Controls.Win.DotNetBar.ItemPanel();
            this.galleryStyles = new Stimulsoft.Report.Design.Controls.StiStyleItem();
            this.glButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // glButtons
            // 
            this.glButtons.Controls.Add(this.buttonOk);
            this.glButtons.Controls.Add(this.separatorButtons);
            this.glButtons.Controls.Add(this.buttonCancel);
            this.glButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.glButtons.Location = new System.Drawing.Point(0, 187);
            this.glButtons.Margin = new System.Windows.Forms.Padding(6);
            this.glButtons.Name = "glButtons";
            this.glButtons.Size = new System.Drawing.Size(900, 100);
            this.glButtons.TabIndex = 2;
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonOk.Location = new System.Drawing.Point(560, 24);
            this.buttonOk.Margin = new System.Windows.Forms.Padding(6);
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
            this.separatorButtons.Location = new System.Drawing.Point(710, 24);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(16, 52);
            this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonCancel.Location = new System.Drawing.Point(726, 24);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(6);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(150, 52);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.This_CancelClick);
            // 
            // labelStyle
            // 
            this.labelStyle.Location = new System.Drawing.Point(24, 71);
            this.labelStyle.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelStyle.Name = "labelStyle";
            this.labelStyle.Size = new System.Drawing.Size(240, 33);
            this.labelStyle.TabIndex = 9;
            this.labelStyle.Text = "Style";
            this.labelStyle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panelStyles
            // 
            this.panelStyles.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.panelStyles.ContainerControlProcessDialogKey = true;
            this.panelStyles.Items.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.galleryStyles});
            this.panelStyles.Location = new System.Drawing.Point(330, 23);
            this.panelStyles.Margin = new System.Windows.Forms.Padding(6);
            this.panelStyles.Name = "panelStyles";
            this.panelStyles.Size = new System.Drawing.Size(320, 148);
            this.panelStyles.TabIndex = 0;
            // 
            // galleryStyles
            //
            this.galleryStyles.AddGaugeRange = false;
            this.galleryStyles.FixedSize = new System.Drawing.Size(160, 77);
            this.galleryStyles.GaugeType = Stimulsoft.Report.Gauge.StiGaugeType.LinearThermometer;
            this.galleryStyles.ImagePaddingHorizontal = 16;
            this.galleryStyles.ImagePaddingVertical = 12;
            this.galleryStyles.ImagePosition = Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Top;
            this.galleryStyles.IndicatorFontIcons = Stimulsoft.Report.Helpers.StiFontIcons.ArrowRight;
            this.galleryStyles.IsDashboardAutoStyle = false;
            this.galleryStyles.IsOnRibbonBar = true;
            this.galleryStyles.IsRootItem = false;
            this.galleryStyles.IsShowMore = false;
            this.galleryStyles.MapIdent = "USA";
            this.galleryStyles.Name = "galleryStyles";
            this.galleryStyles.ProgressMode = Stimulsoft.Report.Dashboard.StiProgressElementMode.Value;
            this.galleryStyles.ShowArrowIfNoSubItems = true;
            this.galleryStyles.SubItemsExpandWidth = 14;
            // 
            // StiCreateStyleBasedForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 287);
            this.Controls.Add(this.panelStyles);
            this.Controls.Add(this.labelStyle);
            this.Controls.Add(this.glButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiCreateStyleBasedForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "StiCreateStyleBasedForm";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.This_KeyDown);
            this.glButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private Stimulsoft.Controls.Win.DotNetBar.ItemPanel panelStyles;
        private Stimulsoft.Controls.StiButtonPanel glButtons;
        private Stimulsoft.Controls.StiButton buttonCancel;
        private Stimulsoft.Controls.StiButton buttonOk;
        private Stimulsoft.Controls.StiLabel labelStyle;
        private Stimulsoft.Report.Design.Controls.StiStyleItem galleryStyles;
        private Stimulsoft.Controls.StiToolButton separatorButtons;
    }
}
