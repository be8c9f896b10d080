/*
 * A button that draws an animated sparkle icon beside its text. A 30 ms timer advances a phase
 * value and repaints. The paint overrides turn that phase into two scale factors for the icon
 * drawer, pick theme colours for the focus border and offset the text. The timer runs only while
 * the control is both visible and enabled, and it is released in Dispose. Width comes from the
 * measured text, either through GetCalculatedWidth or, when AutoWidth is set, through
 * GetPreferredSize.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System;

namespace Stimulsoft.Controls
{
    public class StiAskAIButton : StiButton
    {
        #region Constants

        private int SparkleIconSize
        {
            get { return StiScale.I(13); }
        }

        private int IconTextGap
        {
            get { return StiScale.I4; }
        }

        private int HorizontalPadding
        {
            get { return StiScale.I8; }
        }
        
        #endregion

        #region Fields

        /// <summary>
        /// Phase in radians fed to Math.Sin. It grows by 0.07 per tick, so one full pulse takes
        /// about 90 ticks, roughly 2.7 seconds at 30 ms.
        /// </summary>
        private float iconPulse = 0;
        private readonly Timer iconTimer;
        #endregion

        #region Methods.Paint
        private bool IsDarkTheme
        {
            get
            {
                if (this.ControlTheme.HasValue)
                    return this.ControlTheme.Value == StiControlTheme.Dark;
                else
                    return StiUX.IsDark;
            }
        }
        #endregion

        #region Handlers
        private void IconTimer_Tick(object sender, EventArgs e)
        {
            // Any exception during a tick is swallowed, so it never escapes the Tick handler.
            try
            {
                this.iconPulse += 0.07f;
                this.Invalidate();
            }
            catch { }
        }

        /// <summary>
        /// Visibility and enablement are checked together here and in OnEnabledChanged, so
        /// whichever of the two changes last decides whether the timer runs.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (this.Visible && this.Enabled)
                this.iconTimer.Start();
            else
                this.iconTimer.Stop();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            if (this.Enabled && this.Visible)
                this.iconTimer.Start();
            else
                this.iconTimer.Stop();
        }
        #endregion

        protected override int GetCalculatedWidth()
        {
            // Blank text gives a square button as wide as it is tall.
            if (string.IsNullOrWhiteSpace(this.Text))
                return this.Height;

            int textWidth = TextRenderer.MeasureText(this.Text, this.Font).Width;
            int buttonWidth = StiScaleUI.I(32) + textWidth;

            // The scaled MinAutoWidth acts as a lower limit on the width.
            return StiScaleUI.I(MinAutoWidth) > buttonWidth ? StiScaleUI.I(MinAutoWidth) : buttonWidth;
        }

        protected override void PaintImage(Graphics g)
        {
            Rectangle rect = this.ClientRectangle;

            int x = rect.X + (rect.Width - this.SparkleIconSize) / 2;
            int y = rect.Y + (rect.Height - this.SparkleIconSize) / 2 - StiScale.I1;

            // When there is text, the icon moves from the centre to a fixed left inset.
            if (!string.IsNullOrEmpty(this.Text))
                x = this.IconTextGap + StiScale.I2;

            // A disabled button draws at scale 1. The small sparkle uses the sine of the negated
            // phase, so it shrinks while the big one grows: the big scale ranges from 0.92 to 1.08
            // and the small one from 0.85 to 1.15.
            float bigScale = this.Enabled ? 1.0f + (0.08f * (float)Math.Sin(this.iconPulse)) : 1.0f;
            float smallScale = this.Enabled ? 1.0f + (0.15f * (float)Math.Sin(-this.iconPulse)) : 1.0f;

            StiAskAIDrawer.DrawIcon(g, x, y, this.SparkleIconSize, bigScale, smallScale, this.IsDarkTheme, this.Enabled);
        }

        protected override void PaintBorder(Graphics g)
        {
            if (this.Focused)
            {
                Color borderColor = this.IsDarkTheme
                    ? Color.FromArgb(140, 120, 200)
                    : Color.FromArgb(160, 140, 220);

                StiButtonHelper.DrawButtonBorder(g, this.ClientRectangle, borderColor, this.Enabled, true, false, DashStyle.Solid, this.CornerRadius);
            }
            else
                base.PaintBorder(g);
        }

        protected override void PaintText(Graphics g)
        {
            Rectangle textRect = this.ClientRectangle;
            textRect.Inflate(-StiScaleUI.I2, -StiScaleUI.I2);
            textRect.X += StiScaleUI.I8;

            this.PaintText(g, textRect);
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            if (this.AutoWidth)
            {
                Size textSize = TextRenderer.MeasureText(this.Text, this.Font);
                // Example with padding 8, icon 13, gap 4 and text 60 px wide: 16 + 13 + 4 + 60 =
                // 93.
                int buttonWidth = this.HorizontalPadding * 2 + this.SparkleIconSize + this.IconTextGap + textSize.Width;
                return new Size(buttonWidth, this.Height);
            }

            return base.GetPreferredSize(proposedSize);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.iconTimer.Tick -= this.IconTimer_Tick;
                this.iconTimer.Stop();
                this.iconTimer.Dispose();
            }

            base.Dispose(disposing);
        }

        public StiAskAIButton()
        {
            this.iconTimer = new Timer { Interval = 30 };
            this.iconTimer.Tick += this.IconTimer_Tick;
        }
    }
}
