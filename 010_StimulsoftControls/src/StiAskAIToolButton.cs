/*
 * Tool button that paints an animated sparkle icon instead of an image. A WinForms timer ticks
 * every 30 ms, advances a phase value and repaints the button. PaintImage turns the sine of that
 * phase into scales for the two stars drawn by StiAskAIDrawer.DrawIcon: the large star swings
 * within ±8% and the small one within ±15% in opposite phase. The timer runs only while the button
 * is both visible and enabled, and Dispose detaches and releases it.
 */
using Stimulsoft.Base;
using System.Drawing;

namespace Stimulsoft.Controls;

#region StiAskAIToolButton
public class StiAskAIToolButton : StiToolButton
{
    #region Fields
    /// <summary>
    /// Phase in radians. At 0.07 per 30 ms tick, one full pulse takes about 90 ticks, roughly 2.7
    /// seconds.
    /// </summary>
    private float iconPulse = 0f;
    private readonly System.Windows.Forms.Timer iconTimer;
    #endregion Fields

    #region Properties
    private int SparkleIconSize => StiScale.I(13);
    private int IconTextGap => StiScale.I4;
    /// <summary>
    /// An explicit ControlTheme takes precedence over the global StiUX dark flag.
    /// </summary>
    private bool IsDarkTheme => this.ControlTheme.HasValue
        ? this.ControlTheme.Value == Stimulsoft.Base.Drawing.StiControlTheme.Dark
        : Stimulsoft.Base.Drawing.StiUX.IsDark;
    #endregion Properties

    #region Methods        

    private void IconTimer_Tick(object sender, System.EventArgs e)
    {
        try
        {
            iconPulse += 0.07f;
            this.Invalidate();
        }
        catch
        {
        }
    }

    protected override void OnVisibleChanged(System.EventArgs e)
    {
        base.OnVisibleChanged(e);
        // The constructor does not start the timer. This handler and OnEnabledChanged start it
        // once the button is both shown and enabled and stop it otherwise, so a hidden or disabled
        // button does not keep repainting.
        if (this.Visible && this.Enabled)
            iconTimer.Start();
        else
            iconTimer.Stop();
    }

    protected override void OnEnabledChanged(System.EventArgs e)
    {
        base.OnEnabledChanged(e);
        if (this.Enabled && this.Visible)
            iconTimer.Start();
        else
            iconTimer.Stop();
    }

    protected override Size GetImageSize()
    {
        // Both size queries report the same square, so layout reserves room for the icon alone.
        return new Size(SparkleIconSize, SparkleIconSize);
    }

    protected override Size GetImageSizeFull(Graphics g)
    {
        return new Size(SparkleIconSize, SparkleIconSize);
    }

    protected override void PaintImage(Graphics g, Rectangle imageRect)
    {
        var rect = imageRect;
        // Centres the icon in imageRect, then nudges it one scaled pixel right and one up.
        int x = rect.X + (rect.Width - SparkleIconSize) / 2 + StiScale.I1;
        int y = rect.Y + (rect.Height - SparkleIconSize) / 2 - StiScale.I1;

        // When the button has text, x becomes a fixed offset from the button's left edge instead
        // of the centred value, which leaves the text to the right of the icon.
        if (!string.IsNullOrEmpty(this.Text))
            x = IconTextGap + StiScale.I8;

        if (this.ShowArrow)
            x -= StiScale.I4;

        // A disabled button keeps both scales at 1, so the icon stays still even if a tick
        // arrives.
        float starScale = this.Enabled ? 1.0f + 0.08f * (float)System.Math.Sin(iconPulse) : 1.0f;
        float smallStarScale = this.Enabled ? 1.0f + 0.15f * (float)System.Math.Sin(-iconPulse) : 1.0f;

        StiAskAIDrawer.DrawIcon(g,
            x,
            y,
            SparkleIconSize,
            starScale,
            smallStarScale,
            IsDarkTheme,
            this.Enabled);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Unhooking and stopping before Dispose stops ticks from reaching a disposed control.
            iconTimer.Tick -= IconTimer_Tick;
            iconTimer.Stop();
            iconTimer.Dispose();
        }
        base.Dispose(disposing);
    }
    #endregion Methods

    #region Constructors
    public StiAskAIToolButton()
    {
        iconTimer = new System.Windows.Forms.Timer { Interval = 30 };
        iconTimer.Tick += IconTimer_Tick;
    }
    #endregion Constructors
}
#endregion StiAskAIToolButton
