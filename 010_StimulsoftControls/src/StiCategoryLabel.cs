/*
 * Draws a themed separator line with an optional caption set into it, for grouping other controls.
 * OnPaintBackground fills the control with the color resolved from BackFill, and
 * RefreshThemeColors copies that same color into BackColor. OnPaint then measures the caption and
 * works out where the gap around it begins and ends, mirrored for right-to-left layout. It draws
 * the line chosen by LinePosition, then the caption, then a dashed design-time marker. The Text,
 * LinePosition and BackFill setters repaint only when the value actually changes. StiGroupPanel
 * reuses all of this but reports the theme background as its BackColor.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    #region  Class StiGroupLine
    [ToolboxItem(false)]
    public class StiGroupLine : ScrollableControl, IStiVisualThemeControl
    {
        #region IStiVisualThemeControl
        /// <summary>
        /// Keeps BackColor in step with BackFill, so code that reads BackColor sees the same color
        /// that OnPaintBackground paints.
        /// </summary>
        public virtual void RefreshThemeColors()
        {
            this.BackColor = StiFillHelper.GetColor(this.BackFill);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Passes straight through to the base, but is hidden from the property grid and never
        /// serialized by the designer.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
            }
        }

        /// <summary>
        /// Hidden from the designer because the visible background is driven by BackFill rather
        /// than by this value.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }

        private StiFill backFill = StiFill.Background;

        [Browsable(true)]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // Skipping equal values avoids a needless repaint.
                if (base.Text != value)
                {
                    base.Text = value;
                    this.Invalidate();
                }
            }
        }

        private StiLinePosition linePosition = StiLinePosition.Top;

        [DefaultValue(StiLinePosition.Top), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        Category("Stimulsoft")]
        public StiLinePosition LinePosition
        {
            get
            {
                return this.linePosition;
            }
            set
            {
                if (this.linePosition != value)
                {
                    this.linePosition = value;
                    this.Invalidate();
                }
            }
        }

        [DefaultValue(StiFill.Background), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        Category("Stimulsoft")]
        public StiFill BackFill
        {
            get { return this.backFill; }
            set
            {
                if (this.backFill != value)
                {
                    this.backFill = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Given in unscaled units and scaled at paint time. It insets both ends of the Top, Bottom
        /// and Center lines, but not the CenterVertical or Right lines. Setting it does not repaint
        /// the control.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int LineMargin { get; set; } = 0;
        #endregion

        #region Methods

        #region OnPaint
        protected override void OnPaint(PaintEventArgs p)
        {
            var indent = StiScaleUI.I5;

            Graphics g = p.Graphics;

            Rectangle r = this.ClientRectangle;
            Color separatorColor = StiUX.Separator;

            SizeF sizef = g.MeasureString(this.Text, this.Font);

            // Caps the caption width so the gap never runs past the control. For example, if I5,
            // I10, I4 and I8 are 5, 10, 4 and 8, a 200-pixel control with a 300-pixel caption
            // clamps the width to 185. That gives leftText 9 and rightText 198.
            if (sizef.Width > r.Width - StiScaleUI.I10 - indent)
                sizef.Width = r.Width - StiScaleUI.I10 - indent;

            int leftText = r.X + indent + StiScaleUI.I4;
            int rightText = r.X + indent + (int)sizef.Width + StiScaleUI.I8;
            // With no caption the two gap edges coincide, so in Top mode the two segments meet as
            // one unbroken line.
            if (this.Text.Length == 0) leftText = rightText;
            // In right-to-left layout the gap is measured from the right edge instead. This runs
            // after the empty-text adjustment and replaces both edges.
            if (this.RightToLeft == RightToLeft.Yes)
            {
                leftText = r.Right - indent - (int)sizef.Width - StiScaleUI.I8;
                rightText = r.Right - indent - StiScaleUI.I4;
            }

            // In Top mode the line sits at half the caption's measured height, so it passes
            // through the middle of the text.
            int height = r.Y + (int)(sizef.Height / 2);
            if (this.linePosition != StiLinePosition.None)
            {
                int realMargin = StiScaleUI.I(this.LineMargin);

                using (Pen penLine = new Pen(separatorColor))
                {
                    // Only Top mode leaves a gap for the caption. The other modes draw one full
                    // line regardless of the text.
                    if (this.linePosition == StiLinePosition.Top)
                    {
                        Point p1 = new Point(r.X + realMargin, height);
                        Point p2 = new Point(leftText, height);
                        Point p3 = new Point(rightText, height);
                        Point p4 = new Point(r.Right - realMargin, height);

                        g.DrawLine(penLine, p1, p2);
                        g.DrawLine(penLine, p3, p4);
                    }
                    else if (this.linePosition == StiLinePosition.Bottom)
                    {
                        Point pFrom = new Point(r.X + realMargin, r.Bottom - 1);
                        Point pTo = new Point(r.Right - realMargin, r.Bottom - 1);

                        g.DrawLine(penLine, pFrom, pTo);
                    }
                    else if (this.linePosition == StiLinePosition.Center)
                    {
                        Point pFrom = new Point(r.X + realMargin, r.Y + r.Height / 2 - 1);
                        Point pTo = new Point(r.Right - realMargin, r.Y + r.Height / 2 - 1);

                        g.DrawLine(penLine, pFrom, pTo);
                    }
                    else if (this.linePosition == StiLinePosition.CenterVertical)
                    {
                        Point pFrom = new Point(r.X + r.Width / 2 - 1, r.Y);
                        Point pTo = new Point(r.X + r.Width / 2 - 1, r.Bottom);

                        g.DrawLine(penLine, pFrom, pTo);
                    }
                    else if (this.linePosition == StiLinePosition.Right)
                    {
                        Point pFrom = new Point(r.Right - 1, r.Y);
                        Point pTo = new Point(r.Right - 1, r.Bottom - 1);

                        g.DrawLine(penLine, pFrom, pTo);
                    }
                }
            }
        

            if (this.Text.Length > 0)
            {
                // The caption box starts at the gap's left edge at the top of the control. It has
                // 5 extra pixels of width and a fixed height of 16.
                var stringRect = new Rectangle(leftText, 0, (int)sizef.Width + 5, 16);
                using (StringFormat stringFormat = new StringFormat())
                {
                    stringFormat.FormatFlags = StringFormatFlags.NoWrap;
                    // If the clamped width is still too narrow, the text is cut with an ellipsis
                    // instead of wrapping.
                    stringFormat.Trimming = StringTrimming.EllipsisCharacter;
                    stringFormat.Alignment = StringAlignment.Center;
                    // An ampersand in the text is drawn as an underlined mnemonic rather than
                    // shown literally.
                    stringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
                    if (this.RightToLeft == RightToLeft.Yes) stringFormat.FormatFlags |= StringFormatFlags.DirectionRightToLeft;

                    if (this.Enabled)
                    {
                        using (SolidBrush brush = new SolidBrush(this.ForeColor))
                        {
                            g.DrawString(this.Text, this.Font, brush, stringRect, stringFormat);
                        }
                    }
                    else
                    {
                        // A disabled caption is drawn in the separator color, using the system's
                        // disabled-text style.
                        ControlPaint.DrawStringDisabled(g, Text, this.Font, separatorColor, stringRect, stringFormat);
                    }
                }
            }

            // This dashed line, placed I12 above the bottom, appears only in the designer and
            // never at run time.
            if (this.DesignMode)
            {
                using (Pen penLine = new Pen(StiUX.Separator))
                {
                    penLine.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    g.DrawLine(penLine, r.X, r.Bottom - StiScaleUI.I12, r.Right, r.Bottom - StiScaleUI.I12);
                }
            }
        }
        #endregion

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Clears the whole client area to the BackFill color, so the base BackColor is never
            // what shows on screen.
            e.Graphics.Clear(StiFillHelper.GetColor(BackFill));
        }
        #endregion

        #region Constructor
        public StiGroupLine()
            : base()
        {
            // ResizeRedraw makes the control repaint on resize, because every line position and
            // gap is derived from ClientRectangle. DoubleBuffer and AllPaintingInWmPaint keep the
            // clear-then-draw sequence flicker-free. Turning off Selectable keeps the control from
            // taking focus.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.Selectable, false);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // Run once here so BackColor matches the default BackFill before the first paint.
            this.RefreshThemeColors();
        }
        #endregion
    }
    #endregion

    #region  Class StiGroupPanel
    [ToolboxItem(false)]
    public class StiGroupPanel : StiGroupLine
    {
        #region Properties
        /// <summary>
        /// The getter always returns StiUX.Background and ignores any value stored through the
        /// setter. Painting still uses BackFill.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color BackColor
        {
            get
            {
                return StiUX.Background;
            }
            set
            {
                base.BackColor = value;
            }
        }
        #endregion
    }
    #endregion
}
