/*
 * Placeholder panel for the no-data case. By default it shows a centred image above a hint label.
 * In hyperlink mode the label collapses to zero height and the panel paints a two-part line below
 * its centre instead. Only the first part acts as a link: it recolours on hover and raises
 * CreateNewFieldLabelClicked when clicked. GetCreateNewFieldRect computes both parts from measured
 * text widths, and painting, hit testing and invalidation all use it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Dashboard;

namespace Stimulsoft.Report.Design.Controls
{
    [ToolboxItem(false)]
    public class StiNoFieldControl : UserControl, IStiVisualThemeControl
    {
        /// <summary>
        /// Second part of the painted line; Localize replaces null with a localized default, while
        /// an empty string is kept and measured as zero width.
        /// </summary>
        private string emptyDataHyperlinkText = string.Empty;

        private string clickHereText = string.Empty;

        /// <summary>
        /// Fixed at construction; true collapses the label and enables the painted link.
        /// </summary>
        private bool isHyperlinkVisible = false;

        private bool isMouseOverCreateNewFieldLabel;

        private IContainer components;

        private PictureBox imageNoData;

        private Label label;

        public StiNoFieldControl(int width, int height, bool isHyperlinkVisible = false, Image imageNoData = null, string hyperlinkText = null, string emptyText = null)
        {
            // Child controls exist only after InitializeComponent, so field assignments follow it.
            // The Resize handler is attached last, so setting Width and Height here does not run
            // DoResize before the image is assigned.
            InitializeComponent();
            if (DesignMode) return;

            this.Width = width;
            this.Height = height;
            this.isHyperlinkVisible = isHyperlinkVisible;
            this.imageNoData.Image = imageNoData;
            this.emptyDataHyperlinkText = hyperlinkText;
            this.label.Text = emptyText;
            DoTheming();
            DoResize();
            Localize();

            this.Resize += StiNoFieldControl_Resize;
        }

        #region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        bool IsMouseOverCreateNewFieldLabel
        {
            get
            {
                return isMouseOverCreateNewFieldLabel;
            }
            set
            {
                if (isMouseOverCreateNewFieldLabel != value)
                {
                    isMouseOverCreateNewFieldLabel = value;
                    InvalidateCreateNewField();
                }
            }
        }
        #endregion

        public virtual void RefreshThemeColors()
        {
            DoTheming();
        }

        public void Localize()
        {
            if (this.emptyDataHyperlinkText == null)
                this.emptyDataHyperlinkText = Stimulsoft.Base.Localization.Loc.GetReport("ClickHereToCreateNewField");

            this.clickHereText = StiLocalization.Get("FormDictionaryDesigner", "ClickHere");
        }

        private void DoTheming()
        {
            this.BackColor = StiUX.ItemBackground;
            this.label.ForeColor = StiUX.InputForegroundHint;
        }

        private void DoResize()
        {
            // Example at scale 1: height 118, a 60-pixel image, a 23-pixel label and a gap of 4
            // give an image top of (118-87)/2 = 15 and a label top of 79. In hyperlink mode the
            // label height is 0 and the gap is 10, giving an image top of 24.
            int distance = StiScale.I4;

            if (this.isHyperlinkVisible)
            {
                this.label.Height = 0;
                distance = StiScale.I10;
            }

            if (this.imageNoData.Image != null)
            {
                this.imageNoData.Left = (this.Width - this.imageNoData.Width) / 2;
                this.imageNoData.Top = (this.Height - (this.imageNoData.Height + this.label.Height + distance)) / 2;
                this.label.Top = this.imageNoData.Bottom + distance;
            }
            else
            {
                // With no image, only the label is centred; the image keeps its designer position.
                this.label.Top = (this.Height - this.label.Height) / 2;
            }
        }

        #region Methods
        void InvalidateCreateNewField()
        {
            Invalidate(GetCreateNewFieldRect((StiHorAlignment)1 /*center*/));
        }

        Rectangle GetCreateNewFieldRect(StiHorAlignment alignment)
        {
            // Returns Rectangle.Empty when the link is hidden, so hit tests and invalidation do
            // nothing.
            if (!isHyperlinkVisible) return Rectangle.Empty;

            using (var fontClickHere = StiElementConsts.DragDrop.Font.GetGdiFont())
            {
                var rect = new Rectangle(0, 0, this.Width, this.Height);

                // The band starts I6 below the vertical centre and is I20 high.
                rect = new Rectangle(rect.X, rect.Y + rect.Height / 2 + StiScaleUI.I6, rect.Width, StiScaleUI.I20);

                var clickHereString = clickHereText;
                var createNewFieldString = this.emptyDataHyperlinkText;

                var clickHereWidth = TextRenderer.MeasureText(clickHereString, fontClickHere).Width + StiScale.I12;
                var createNewFieldWidth = string.IsNullOrEmpty(createNewFieldString) ? 0 : TextRenderer.MeasureText(createNewFieldString, fontClickHere).Width + StiScale.I10;
                // Both parts are centred as a pair. For example, widths of 60 and 100 in a
                // 200-wide panel place the first part at X 20 and the second at X 80. Alignment 1
                // returns the first part and any other value returns the second.
                var fullLinkWidth = clickHereWidth + createNewFieldWidth;

                var clickHereRect = new Rectangle(rect.X + (rect.Width - fullLinkWidth) / 2, rect.Y + StiScale.I10, clickHereWidth, rect.Height);
                var createNewFieldRect = new Rectangle(clickHereRect.Right, rect.Y + StiScale.I10, createNewFieldWidth, rect.Height);

                return alignment == (StiHorAlignment)1 ? clickHereRect : createNewFieldRect;
            }
        }
        #endregion

        private void StiNoFieldControl_Resize(object sender, EventArgs e)
        {
            DoResize();
            this.Invalidate();
        }

        #region Methods
        protected override void OnPaint(PaintEventArgs e)
        {
            if (this.isHyperlinkVisible)
                OnPaintCreateNewFieldLabel(e.Graphics);
        }

        private void OnPaintCreateNewFieldLabel(Graphics g)
        {
            if (!isHyperlinkVisible) return;

            var linkColor = IsMouseOverCreateNewFieldLabel ? StiUX.HyperlinkMouseOver : StiUX.Hyperlink;

            using (var sf = new StringFormat())
            using (var fontClickHere = StiElementConsts.DragDrop.Font.GetGdiFont())
            using (var brushText = new SolidBrush(linkColor))
            using (var brushStringLine = new SolidBrush(StiUX.Foreground))
            using (var penLine = new Pen(StiElementConsts.DragDrop.Font.Color))
            {
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;

                var clickHereString = clickHereText + ", ";
                var createNewFieldString = this.emptyDataHyperlinkText;

                var clickHereRect = GetCreateNewFieldRect((StiHorAlignment)1 /*center*/);
                var createNewFieldRect = GetCreateNewFieldRect((StiHorAlignment)3);

                // The first part is right-aligned and the second left-aligned, so the two texts
                // meet at the shared boundary.
                sf.Alignment = StringAlignment.Far;
                g.DrawString(clickHereString, fontClickHere, brushText, clickHereRect, sf);
                sf.Alignment = StringAlignment.Near;
                g.DrawString(createNewFieldString, fontClickHere, brushStringLine, createNewFieldRect, sf);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            this.Focus();

            // Only a press inside the first part raises the event; focus is taken on every press.
            if (GetCreateNewFieldRect((StiHorAlignment)1 /*center*/).Contains(e.Location) && this.isHyperlinkVisible)
            {
                InvokeCreateNewFieldLabelClicked();

                return;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Drives the link colour; the setter invalidates only the first part's rectangle.
            IsMouseOverCreateNewFieldLabel = isHyperlinkVisible && GetCreateNewFieldRect((StiHorAlignment)1 /*center*/).Contains(e.Location);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            IsMouseOverCreateNewFieldLabel = false;
        }
        #endregion

        #region Events
        public event EventHandler CreateNewFieldLabelClicked;

        internal void InvokeCreateNewFieldLabelClicked()
        {
            CreateNewFieldLabelClicked?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Initial layout only; DoResize always overrides the label position, and overrides the
        /// image position when an image is set.
        /// </summary>
        private void InitializeComponent()
        {
            this.imageNoData = new PictureBox();
            this.label = new Label();
            ((ISupportInitialize)this.imageNoData).BeginInit();
            SuspendLayout();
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
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(label);
            Controls.Add(imageNoData);
            Name = "StiNoFilterControl";
            Size = new Size(200, 118);
            ((ISupportInitialize)this.imageNoData).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
