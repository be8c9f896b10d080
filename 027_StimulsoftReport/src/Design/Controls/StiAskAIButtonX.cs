/*
 * Draws a designer button whose sparkle icon pulses while the button is both visible and enabled.
 * A 30 ms timer advances a phase value and requests a repaint on each tick. PaintImage turns the
 * sine of that phase into two scale factors and passes them to StiAskAIDrawer. The visibility and
 * enabled overrides start or stop the timer, and Dispose unhooks it and releases it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Design.Controls
{
    [ToolboxItem(false)]
    public class StiAskAIButtonX : StiButtonX
    {
        #region Fields

        /// <summary>
        /// Phase of the pulse animation. Each tick adds 0.07, so one full sine cycle (2π / 0.07 ≈
        /// 90 ticks) takes about 2.7 s at the 30 ms interval.
        /// </summary>
        private float iconPulse;
        /// <summary>
        /// Created in the constructor but not started there; only OnVisibleChanged and
        /// OnEnabledChanged start it.
        /// </summary>
        private readonly Timer iconTimer;

        #endregion

        #region Properties

        private int SparkleIconSize => StiScale.I(13);

        private int IconTextGap => StiScale.I4;

        private bool IsDarkTheme => StiUX.IsDark;

        #endregion

        #region Methods

        private void IconTimer_Tick(object sender, EventArgs e)
        {
            // Any exception from a tick is swallowed, so a failed repaint cannot escape the timer
            // callback.
            try
            {
                this.iconPulse += 0.07f;
                this.Invalidate();
            }
            catch { }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // The timer runs only when the button is both visible and enabled. OnEnabledChanged
            // repeats the same test so that either change leaves the timer in the same state.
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

        protected override void PaintImage(Graphics g)
        {
            var rect = this.ClientRectangle;
            // Centres the icon by default, for example a 40 px wide button with a 13 px icon gives
            // x = 13. The icon is also lifted 1 scaled pixel.
            var x = rect.X + (rect.Width - this.SparkleIconSize) / 2;
            var y = rect.Y + (rect.Height - this.SparkleIconSize) / 2 - StiScale.I1;

            // When the button has text, the icon moves to a fixed left offset instead of the
            // centre.
            if (!string.IsNullOrEmpty(this.Text))
                x = this.IconTextGap + StiScale.I2;

            // The big shape swings between 0.92 and 1.08 and the small one between 0.85 and 1.15.
            // Because sin(-p) = -sin(p), the two shapes grow and shrink in opposite phase. A
            // disabled button draws both at scale 1.
            var scaleBig = this.Enabled ? 1f + 0.08f * (float)Math.Sin(this.iconPulse) : 1f;
            var scaleSmall = this.Enabled ? 1f + 0.15f * (float)Math.Sin(-this.iconPulse) : 1f;

            StiAskAIDrawer.DrawIcon(g, x, y, this.SparkleIconSize, scaleBig, scaleSmall, this.IsDarkTheme, this.Enabled);
        }

        protected override void PaintBorder(Graphics g)
        {
            // A focused button gets a solid border in a purple tint chosen for the current theme.
            // All other states use the base border.
            if (this.Focused)
            {
                var color = this.IsDarkTheme
                    ? Color.FromArgb(140, 120, 200)
                    : Color.FromArgb(160, 140, 220);

                StiButtonHelper.DrawButtonBorder(g, this.ClientRectangle, color, this.Enabled, true, false, DashStyle.Solid);
            }
            else
            {
                base.PaintBorder(g);
            }
        }

        protected override void PaintText(Graphics g)
        {
            var textRect = this.ClientRectangle;
            textRect.Inflate(-StiScaleUI.I2, -StiScaleUI.I2);
            // The text area is shifted right by a scaled 8 px to make room for the icon on the
            // left.
            textRect.X += StiScaleUI.I8;

            var foreColor = this.GetForegroundColor();
            var flags = StiButtonHelper.GetTextWordWrapping(true) | StiButtonHelper.GetTextAlign(ContentAlignment.MiddleCenter);
            TextRenderer.DrawText(g, this.Text, this.Font, textRect, foreColor, flags);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The Tick handler is detached and the timer stopped before disposal, so no tick
                // can reach a disposed control.
                this.iconTimer.Tick -= this.IconTimer_Tick;
                this.iconTimer.Stop();
                this.iconTimer.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        public StiAskAIButtonX()
        {
            // 30 ms is the animation frame interval that the pulse step of 0.07 is paced against.
            this.iconTimer = new Timer { Interval = 30 };
            this.iconTimer.Tick += this.IconTimer_Tick;
        }
    }
}
