/*
 * A placeholder panel for dashboard tables that shows a greyed filter icon above a localized
 * no-filters message, centred in the size passed to the constructor. The constructor runs setup in
 * a fixed order. DoScaling loads the image first, so the auto-sized picture box has its real size
 * before DoResize centres it, and Localize runs last. The hyperlink label is hidden and given zero
 * height, so the layout centres only the icon and the message. RefreshThemeColors reapplies the
 * colors when the visual theme changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Design.Images;

namespace Stimulsoft.Report.Design.Dashboard.Table
{
    [ToolboxItem(false)]
    public class StiNoFilterControl : UserControl, IStiVisualThemeControl
    {
        #region Fields
        private IContainer components;
        private PictureBox imageNoData;
        private Label emptyDataHyperlink;
        private Label label;
        #endregion

		#region Methods
		public void Localize()
		{
            this.emptyDataHyperlink.Text = StiLocalization.Get("FormDictionaryDesigner", "ClickHere");
            // The link is hidden here even though its click and hover handlers are wired in
            // InitializeComponent.
            this.emptyDataHyperlink.Hide();

            this.label.Text = StiLocalization.Get("FormBand", "NoFilters");
        }

		private void DoTheming()
        {
            this.BackColor = StiUX.ItemBackground;
            this.label.ForeColor = StiUX.InputForegroundHint;
			this.emptyDataHyperlink.ForeColor = StiUX.Hyperlink;
		}

		private void DoScaling()
		{
            // The picture box uses AutoSize, so assigning the image also sets its Width and
            // Height, which DoResize uses.
            this.imageNoData.Image = ImageHelper.CreateGrayScaleImage(StiReportDesignImages.Actions.Filter(StiImageSize.Large));
        }

		private void DoResize()
		{
            // Zero height takes the hidden link out of the centring sum, while both StiScale.I4
            // gaps stay in it.
            this.emptyDataHyperlink.Height = 0;

            this.imageNoData.Left = ((this.Width - this.imageNoData.Width) / 2);
            // Example: a 200 by 118 control with a 60 by 60 image, a 23 px label and I4 of 4 gives
            // Left = (200 - 60) / 2 = 70 and Top = (118 - (60 + 0 + 23 + 8)) / 2 = 13.
            this.imageNoData.Top = (this.Height - (this.imageNoData.Height + this.emptyDataHyperlink.Height + this.label.Height + StiScale.I4 * 2)) / 2;

            this.emptyDataHyperlink.Top = this.imageNoData.Bottom + StiScale.I4;
            // With the link at zero height, the label ends up 2 * I4 below the image's bottom
            // edge.
            this.label.Top = this.emptyDataHyperlink.Bottom + StiScale.I4;
        }
        #endregion

        #region Handlers
        private void OnEmptyDataHyperlinkClick(object sender, EventArgs e)
        {
            // Opens a WPF popup at the mouse position. Because StaysOpen is false, it closes when
            // the user clicks outside it.
            var popup = new Popup()
            {
                Width = 50,
                Height = 50,
                Placement = PlacementMode.MousePoint,
                StaysOpen = false
            };
            popup.IsOpen = true;
        }

        private void OnHyperlinkMouseLeave(object sender, EventArgs e)
        {
            // The sender is cast to Label, so these hover handlers suit only Label controls. Each
            // repaints the label after changing its color.
            Label lbl = (Label) sender;

            lbl.ForeColor = StiUX.Hyperlink;
            lbl.Invalidate();
        }

        private void OnHyperlinkMouseEnter(object sender, EventArgs e)
        {
            Label lbl = (Label)sender;

            lbl.ForeColor = StiUX.HyperlinkMouseOver;
            lbl.Invalidate();
        }
        #endregion

        #region IStiVisualThemeControl.override
        public virtual void RefreshThemeColors()
        {
            this.DoTheming();
        }
        #endregion

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.imageNoData = new PictureBox();
            this.emptyDataHyperlink = new Label();
            this.label = new Label();
            ((ISupportInitialize)this.imageNoData).BeginInit();
            this.SuspendLayout();
            // 
            // imageNoData
            // 
            this.imageNoData.Anchor = AnchorStyles.Top;
            this.imageNoData.Location = new Point(70, 4);
            this.imageNoData.Name = "imageNoData";
            this.imageNoData.Size = new Size(60, 60);
            this.imageNoData.SizeMode = PictureBoxSizeMode.AutoSize;
            this.imageNoData.TabIndex = 2;
            this.imageNoData.TabStop = false;
            // 
            // emptyDataHyperlink
            // 
            this.emptyDataHyperlink.Anchor = AnchorStyles.Top;
            this.emptyDataHyperlink.Font = new Font("Arial", 9F);
            this.emptyDataHyperlink.ForeColor = Color.FromArgb(43, 86, 154);
            this.emptyDataHyperlink.Location = new Point(0, 68);
            this.emptyDataHyperlink.Name = "emptyDataHyperlink";
            this.emptyDataHyperlink.Size = new Size(200, 23);
            this.emptyDataHyperlink.TabIndex = 1;
            this.emptyDataHyperlink.Text = "hyperlink";
            this.emptyDataHyperlink.TextAlign = ContentAlignment.MiddleCenter;
            this.emptyDataHyperlink.Click += new EventHandler(this.OnEmptyDataHyperlinkClick);
            this.emptyDataHyperlink.MouseEnter += new EventHandler(this.OnHyperlinkMouseEnter);
            this.emptyDataHyperlink.MouseLeave += new EventHandler(this.OnHyperlinkMouseLeave);
            // 
            // label
            // 
            this.label.Anchor = AnchorStyles.Top;
            this.label.Location = new Point(0, 89);
            this.label.Name = "label";
            this.label.Size = new Size(200, 23);
            this.label.TabIndex = 0;
            this.label.Text = "label";
            this.label.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // StiNoFilterControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.label);
            this.Controls.Add(this.emptyDataHyperlink);
            this.Controls.Add(this.imageNoData);
            this.Name = "StiNoFilterControl";
            this.Size = new Size(200, 118);
            ((ISupportInitialize)this.imageNoData).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region This
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        public StiNoFilterControl(int width, int height)
        {
            InitializeComponent();

            // On a design surface the control keeps its generated size and skips scaling, theming,
            // layout and localization.
            if (DesignMode) return;

            this.Width = width;
            this.Height = height;

            DoScaling();
            DoTheming();
            DoResize();
            Localize();
        }
        #endregion
    }
}
