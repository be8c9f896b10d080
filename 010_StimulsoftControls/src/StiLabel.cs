/*
 * Themed label whose ForeColor getter always returns the theme foreground. Its BackColor getter
 * returns the color mapped from BackFill. RefreshThemeColors pushes those values into the base
 * properties; it runs from the constructor and whenever BackFill changes. When disabled, the label
 * draws its own text in the theme's disabled input color instead of Label's default look.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls;

[ToolboxItem(false)]
public class StiLabel : Label, IStiVisualThemeControl
{
    #region IStiVisualThemeControl

    public void RefreshThemeColors()
    {
        ForeColor = StiUX.Foreground;
        // The background color is derived from BackFill through StiFillHelper, so changing
        // BackFill changes the background.
        BackColor = StiFillHelper.GetColor(BackFill);
    }
    #endregion IStiVisualThemeControl

    private StiFill backFill = StiFill.Background;

    [Category("Stimulsoft")]
    [DefaultValue(StiFill.Background)]
    public StiFill BackFill
    {
        get
        {
            return backFill;
        }
        set
        {
            // Setting the same fill again does nothing, avoiding a refresh and repaint.
            if (backFill != value)
            {
                backFill = value;
                RefreshThemeColors();
                Invalidate();
            }
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override Color ForeColor
    {
        get
        {
            return StiUX.Foreground;
        }
        set
        {
            // The value is stored in base, but the getter still reports the theme foreground.
            base.ForeColor = value;
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override Color BackColor
    {
        get
        {
            return StiFillHelper.GetColor(BackFill);
        }
        set
        {
            base.BackColor = value;
        }
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        // Enabled labels use Label's normal painting; only the disabled state is drawn here.
        if (Enabled)
        {
            base.OnPaint(e);
            return;
        }

        var graph = e.Graphics;
        var rect = ClientRectangle;

        StiDrawing.FillRectangle(graph, BackColor, rect);

        // Only the text rectangle is offset, one pixel up and two left; the fill above already
        // covered the whole client area.
        rect.Y -= 1;
        rect.X -= 2;

        var flags = TextFormatFlags.Left;
        flags |= TextFormatFlags.VerticalCenter;
        flags |= TextFormatFlags.WordBreak;

        // Text is drawn left aligned, vertically centered and word-wrapped in the disabled input
        // color.
        TextRenderer.DrawText(graph, Text, Font, rect, StiUX.InputForegroundDisabled, flags);
    }

    public StiLabel()
    {
        RefreshThemeColors();
    }
}
