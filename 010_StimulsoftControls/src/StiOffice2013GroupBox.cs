/*
 * Paints a grouping panel with a light header strip that holds its caption and, optionally, a
 * border around the left, right and bottom edges. The colours come from the shared StiUX theme,
 * which also decides whether a BackColor assignment takes effect. Sizes in the header are
 * multiplied by StiScaleUI.X so they follow UI scaling. Changing Text or HeaderHeight invalidates
 * the control, so the next paint uses the new values.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System.Media;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    [ToolboxBitmap(typeof(StiOffice2013GroupBox), "Toolbox.StiGroupLine.bmp")]
    public class StiOffice2013GroupBox : ScrollableControl
    {
        #region Fields
        /// <summary>
        /// Header height before scaling; OnPaint multiplies it by StiScaleUI.X, so 24 becomes 36 at
        /// a scale of 1.5.
        /// </summary>
        private int headerHeight = 24;
        #endregion

        #region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color BackColor
        {
            get
            {
                // The light theme always reports white; in the dark theme, IsDarkerBackground
                // picks between the two dark background colours.
                if (!StiUX.IsDark) return Color.White;
                if (!this.IsDarkerBackground) return StiUX.Background;
                return StiUX.BackgroundDark;
            }
            set
            {
                // Only the light theme passes the value on to the base control.
                if (!StiUX.IsDark)
                    base.BackColor = value;
            }
        }

        [Browsable(true)]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                this.Invalidate();
            }
        }

        [Browsable(true)]
        public int HeaderHeight
        {
            get
            {
                return headerHeight;
            }
            set
            {
                this.headerHeight = value;
                this.Invalidate();
            }
        }

        [DefaultValue(false)]
        public bool DrawBorder { get; set; }

        [DefaultValue(false)]
        public bool SolidBorder { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsDarkerBackground { get; set; }
        #endregion

        #region Methods -> Paint
        protected override void OnPaint(PaintEventArgs p)
        {
            // Five pixels at scale 1, rounded down after scaling.
            int padding = (int)(5 * StiScaleUI.X);
            var g = p.Graphics;
            var rect = this.ClientRectangle;

            // The caption always uses this fixed 10-point font, not the control's Font property.
            using (var font = new Font("Microsoft Sans Serif", 10))
            using (var bgBrush = new SolidBrush(this.BackColor))
            {
                // The background is filled first so that the header and border are painted on top
                // of it.
                g.FillRectangle(bgBrush, rect);
                var sizeF = g.MeasureString(this.Text, font);
                if (sizeF.Width > (rect.Width - ((int)(10 * StiScaleUI.X) + padding))) sizeF.Width = (rect.Width - ((int)(10 * StiScaleUI.X) + padding));

                {
                    // The header spans the full control width, from the top edge to the scaled
                    // header height.
                    var headerRect = new Rectangle(0, 0, this.Width, (int)(this.headerHeight * StiScaleUI.X));

                    using (var headerBrush = new SolidBrush(StiUX.BackgroundLight))
                        g.FillRectangle(headerBrush, headerRect);

                    if (this.Text.Length > 0)
                    {
                        // The caption starts 12 scaled pixels in (18 at scale 1.5). Any text that
                        // runs past the rectangle is cut off with an ellipsis by the StringFormat
                        // below.
                        headerRect.X += (int)(12 * StiScaleUI.X);
                        headerRect.Width += (int)(5 * StiScaleUI.X);

                        using (var format = new StringFormat())
                        {
                            format.FormatFlags = StringFormatFlags.NoWrap;
                            format.Trimming = StringTrimming.EllipsisCharacter;
                            format.Alignment = StringAlignment.Near;
                            format.LineAlignment = StringAlignment.Center;
                            // Characters marked with '&' are drawn underlined as mnemonics, and
                            // the '&' itself is not shown.
                            format.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
                            if (this.RightToLeft == RightToLeft.Yes)
                                format.FormatFlags |= StringFormatFlags.DirectionRightToLeft;

                            using (var foreBrush = new SolidBrush(StiUX.Foreground))
                                g.DrawString(this.Text, font, foreBrush, headerRect, format);
                        }
                    }
                }
            }

            if (this.DrawBorder)
            {
                using (var pen = new Pen(StiUX.ButtonBorder))
                {
                    if (!SolidBorder) pen.DashPattern = new float[] { 1, 2 };
                    // The border lines start at the unscaled HeaderHeight. Width - 1 and Height -
                    // 1 keep them inside the client area; on a 100 x 50 control, the right line
                    // sits at x = 99 and the bottom line at y = 49.
                    g.DrawLine(pen, 0, this.HeaderHeight, 0, this.Height - 1);
                    g.DrawLine(pen, this.Width - 1, this.HeaderHeight, this.Width - 1, this.Height - 1);
                    g.DrawLine(pen, 0, this.Height - 1, this.Width - 1, this.Height - 1);
                }
            }
        }
        #endregion

        #region Constructors
        public StiOffice2013GroupBox()
        {
            // ResizeRedraw repaints the whole control on resize, because the header and border
            // depend on its size. DoubleBuffer together with AllPaintingInWmPaint draws everything
            // in one buffered pass. Selectable set to false keeps the panel from taking focus.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.Selectable, false);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }
        #endregion
    }
}
