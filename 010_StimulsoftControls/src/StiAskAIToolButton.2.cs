/*
 * A toolbar button whose image is the sparkle icon, pulsed by a 30 ms WinForms timer. Each tick
 * advances a phase and invalidates the button. PaintImage then turns that phase into sine-based
 * scale factors for the two stars. The timer runs only while the button is both visible and
 * enabled, and Dispose unhooks, stops and disposes it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    public class StiAskAIToolButton : StiToolButton
    {
        #region Fields
        /// <summary>
        /// The phase is in radians and grows by 0.07 per tick with no wrap. One pulse cycle is
        /// about 90 ticks, roughly 2.7 seconds.
        /// </summary>
        private float iconPulse = 0f;

        private readonly System.Windows.Forms.Timer iconTimer;
        #endregion

        #region Properties
        private int SparkleIconSize => StiScale.I(13);
        private int IconTextGap => StiScale.I4;

        /// <summary>
        /// A theme set on this control takes precedence over the global dark flag.
        /// </summary>
        private bool IsDarkTheme
        {
            get
            {
                if (ControlTheme != null)
                    return ControlTheme == StiControlTheme.Dark;

                return StiUX.IsDark;
            }
        }
        #endregion

        #region Handlers
        private void IconTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                this.iconPulse += 0.07f;
                this.Invalidate();
            }
            catch
            {
            }
        }
        #endregion

        #region Events
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            // This handler and OnEnabledChanged both test both flags, so either hiding or
            // disabling the button stops the timer.
            if (Visible && Enabled)
                this.iconTimer.Start();
            else
                this.iconTimer.Stop();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);

            if (Enabled && Visible)
                this.iconTimer.Start();
            else
                this.iconTimer.Stop();
        }
        #endregion

        #region Methods.StiToolButton
        protected override Size GetImageSize()
        {
            return new Size(SparkleIconSize, SparkleIconSize);
        }

        protected override Size GetImageSizeFull(Graphics g)
        {
            return new Size(SparkleIconSize, SparkleIconSize);
        }

        protected override void PaintImage(Graphics g, Rectangle imageRect)
        {
            Rectangle r = imageRect;

            int iX = r.X + (r.Width - SparkleIconSize) / 2 + StiScale.I1;
            int iY = r.Y + (r.Height - SparkleIconSize) / 2 - StiScale.I1;

            // With text, X becomes a fixed value rather than the centered one computed above, and
            // an arrow pulls it 4 scaled pixels further left.
            if (!string.IsNullOrEmpty(Text))
                iX = IconTextGap + StiScale.I8;

            if (ShowArrow)
                iX -= StiScale.I4;

            // The stars pulse in opposite phase: at phase π/2 the main star scales to 1.08 and the
            // small one to 0.85. A disabled button freezes both at 1.
            float pulseScale = Enabled ? (1f + 0.08f * (float)Math.Sin(this.iconPulse)) : 1f;
            float smallPulse = Enabled ? (1f + 0.15f * (float)Math.Sin(-this.iconPulse)) : 1f;

            StiAskAIDrawer.DrawIcon(g, iX, iY, SparkleIconSize, pulseScale, smallPulse, IsDarkTheme, Enabled);
        }
        #endregion

        #region Methods.override
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.iconTimer.Tick -= new EventHandler(IconTimer_Tick);
                this.iconTimer.Stop();
                this.iconTimer.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        public StiAskAIToolButton()
        {
            iconTimer = new System.Windows.Forms.Timer { Interval = 30 };
            iconTimer.Tick += new EventHandler(IconTimer_Tick);
        }
    }
}
