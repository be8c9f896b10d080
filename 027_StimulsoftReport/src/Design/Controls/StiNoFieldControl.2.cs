/*
 * Shows a "no data" placeholder panel. It centres an optional picture above a caption; in
 * hyperlink mode it drops the caption's height and paints a clickable prompt followed by a hint
 * text. The constructor stores its arguments, then applies theme colours, lays out the children
 * and loads localized texts before listening for resizes. GetCreateNewFieldRect is the one source
 * of link geometry for painting, hover tracking, partial invalidation and click hit-testing, so
 * what is drawn and what reacts to the mouse stay aligned. Hovering flips a flag that repaints
 * only the prompt. A press inside it raises CreateNewFieldLabelClicked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Dashboard;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Design.Controls
{
    [ToolboxItem(false)]
    public class StiNoFieldControl : UserControl, IStiVisualThemeControl
    {
        #region Fields
        private string emptyDataHyperlinkText = string.Empty;
        private string clickHereText = string.Empty;

        private bool isHyperlinkVisible;
        private bool isMouseOverCreateNewFieldLabel;

        private IContainer components;
        private PictureBox imageNoData;
        private Label label;
        #endregion

        #region Methods
        /// <summary>
        /// In the designer the method returns right after InitializeComponent, so the design-time
        /// defaults stay in place. A null hyperlinkText is later replaced by a localized default in
        /// Localize, while an empty string is kept.
        /// </summary>
        public StiNoFieldControl(int width, int height, bool isHyperlinkVisible = false, Image imageNoData = null, string hyperlinkText = null, string emptyText = null)
        {
            InitializeComponent();
            if (DesignMode)
                return;

            Width = width;
            Height = height;

            this.isHyperlinkVisible = isHyperlinkVisible;
            this.imageNoData.Image = imageNoData;
            this.emptyDataHyperlinkText = hyperlinkText;
            this.label.Text = emptyText;

            DoTheming();
            DoResize();
            Localize();

            // The handler is attached only after the size has been set, so the explicit DoResize
            // above does the first layout instead.
            Resize += StiNoFieldControl_Resize;
        }

        /// <summary>
        /// Lets a theme change reapply the background and caption colours without rebuilding the
        /// control.
        /// </summary>
        public virtual void RefreshThemeColors()
        {
            DoTheming();
        }
        #endregion

        #region Props
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private bool IsMouseOverCreateNewFieldLabel
        {
            get
            {
                return this.isMouseOverCreateNewFieldLabel;
            }
            set
            {
                // Comparing first keeps mouse moves inside or outside the prompt from repainting
                // it again and again.
                if (this.isMouseOverCreateNewFieldLabel != value)
                {
                    this.isMouseOverCreateNewFieldLabel = value;
                    InvalidateCreateNewField();
                }
            }
        }
        #endregion

        #region Methods
        public void Localize()
        {
            // Only a missing hint text gets the default; the prompt text is always reloaded.
            if (this.emptyDataHyperlinkText == null)
                this.emptyDataHyperlinkText = Loc.GetReport("ClickHereToCreateNewField");

            this.clickHereText = StiLocalization.Get("FormDictionaryDesigner", "ClickHere");
        }

        private void DoTheming()
        {
            this.BackColor = StiUX.ItemBackground;
            this.label.ForeColor = StiUX.InputForegroundHint;
        }

        /// <summary>
        /// Centres the picture and caption as one block. For example, if the control is 118 high,
        /// the picture 60, the caption 23 and the padding 4, the picture top is (118 - 87) / 2 = 15
        /// and the caption starts at 79. Hyperlink mode sets the caption height to zero and uses
        /// the larger padding.
        /// </summary>
        private void DoResize()
        {
            int padding = StiScale.I4;
            if (isHyperlinkVisible == true)
            {
                this.label.Height = 0;
                padding = StiScale.I10;
            }

            if (imageNoData.Image != null)
            {
                this.imageNoData.Left = (this.Width - this.imageNoData.Width) / 2;
                this.imageNoData.Top = (this.Height - (this.imageNoData.Height + this.label.Height + padding)) / 2;
                this.label.Top = this.imageNoData.Bottom + padding;
            }
            else
                this.label.Top = (this.Height - this.label.Height) / 2;
        }

        private void InvalidateCreateNewField()
        {
            // Only the prompt part is invalidated, because only its colour depends on hover.
            Invalidate(GetCreateNewFieldRect(StiHorAlignment.Left));
        }

        /// <summary>
        /// Places the prompt and the hint side by side, centred as a pair just below the middle of
        /// the control. With a width of 200, a prompt 60 wide and a hint 100 wide, the prompt spans
        /// x 20 to 80 and the hint starts at 80. An empty hint gets zero width, so the prompt alone
        /// is centred. Returns an empty rectangle when hyperlink mode is off, which matches no
        /// point.
        /// </summary>
        private Rectangle GetCreateNewFieldRect(StiHorAlignment alignment)
        {
            if (!isHyperlinkVisible)
                return Rectangle.Empty;

            // The font is created again for each call and disposed after measuring.
            using var font = StiElementConsts.DragDrop.Font.GetGdiFont();

            var rect = new Rectangle(0, 0, Width, Height);
            rect = new Rectangle(rect.X, rect.Y + rect.Height / 2 + StiScaleUI.I6, rect.Width, StiScaleUI.I20);

            string hereText = this.clickHereText;
            string nextText = this.emptyDataHyperlinkText;
            int hereWidth = System.Windows.Forms.TextRenderer.MeasureText(hereText, font).Width + StiScale.I12;
            int nextWidth = string.IsNullOrEmpty(nextText) ? 0 : System.Windows.Forms.TextRenderer.MeasureText(nextText, font).Width + StiScale.I10;
            int allTextWidth = hereWidth + nextWidth;
            var rectCreateNewField = new Rectangle(rect.X + ((rect.Width - allTextWidth) / 2), rect.Y + StiScale.I10, hereWidth, rect.Height);
            var rectCreateNewFieldEmptyText = new Rectangle(rectCreateNewField.Right, rect.Y + StiScale.I10, nextWidth, rect.Height);

            return alignment == StiHorAlignment.Left
                ? rectCreateNewField
                : rectCreateNewFieldEmptyText;
        }

        private void StiNoFieldControl_Resize(object sender, EventArgs e)
        {
            DoResize();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (this.isHyperlinkVisible)
                OnPaintCreateNewFieldLabel(e.Graphics);
        }

        private void OnPaintCreateNewFieldLabel(Graphics g)
        {
            if (!isHyperlinkVisible)
                return;

            var color = IsMouseOverCreateNewFieldLabel
                ? StiUX.HyperlinkMouseOver
                : StiUX.Hyperlink;

            using var sf = new StringFormat();
            using var font = StiElementConsts.DragDrop.Font.GetGdiFont();
            using var brushGreen = new SolidBrush(color);
            using var brushWhite = new SolidBrush(StiUX.Foreground);
            using var underlinePen = new Pen(StiElementConsts.DragDrop.Font.Color);

            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            var textX = new StringBuilder();
            // The prompt gets ", " appended and is drawn right-aligned, so the comma sits against
            // the hint, which is drawn left-aligned from the prompt's right edge.
            textX.Append($"{clickHereText}{", "}");
            var rectCreateNewField = GetCreateNewFieldRect(StiHorAlignment.Left);
            var rectCreateNewFieldEmptyText = GetCreateNewFieldRect(StiHorAlignment.Right);

            sf.Alignment = StringAlignment.Far;
            g.DrawString(textX.ToString(), font, brushGreen, rectCreateNewField, sf);
            sf.Alignment = StringAlignment.Near;
            g.DrawString(this.emptyDataHyperlinkText, font, brushWhite, rectCreateNewFieldEmptyText, sf);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();

            // Only the prompt area raises the event; pressing on the hint text does nothing.
            if (GetCreateNewFieldRect(StiHorAlignment.Left).Contains(e.Location) && this.isHyperlinkVisible)
                InvokeCreateNewFieldLabelClicked();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Releasing the button repaints the whole control, not just the prompt.
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            IsMouseOverCreateNewFieldLabel = isHyperlinkVisible && GetCreateNewFieldRect(StiHorAlignment.Left).Contains(e.Location);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Clearing the flag on leave returns the prompt to its normal colour even if no move
            // event arrives outside it.
            IsMouseOverCreateNewFieldLabel = false;
        }
        #endregion

        #region Events
        public event EventHandler CreateNewFieldLabelClicked;
        /// <summary>
        /// Raises the event with this control as sender; nothing happens if there are no
        /// subscribers.
        /// </summary>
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

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.imageNoData = new PictureBox();
            this.label = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.imageNoData)).BeginInit();
            this.SuspendLayout();

            this.imageNoData.Anchor = AnchorStyles.Top;
            this.imageNoData.Location = new System.Drawing.Point(70, 4);
            this.imageNoData.Name = "imageNoData";
            this.imageNoData.Size = new System.Drawing.Size(60, 60);
            this.imageNoData.SizeMode = PictureBoxSizeMode.AutoSize;
            this.imageNoData.TabIndex = 2;
            this.imageNoData.TabStop = false;

            this.label.Anchor = AnchorStyles.Top;
            this.label.Location = new System.Drawing.Point(0, 89);
            this.label.Name = "label";
            this.label.TabIndex = 0;
            this.label.Text = "label";
            this.label.Size = new Size(200, 23);
            this.label.TextAlign = ContentAlignment.MiddleCenter;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.label);
            this.Controls.Add(this.imageNoData);
            this.Name = "StiNoFilterControl";
            this.Size = new System.Drawing.Size(200, 118);
            ((System.ComponentModel.ISupportInitialize)(this.imageNoData)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
