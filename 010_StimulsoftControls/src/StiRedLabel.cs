/*
 * Label whose ForeColor getter always returns red and whose BackColor getter maps BackFill to a
 * color. RefreshThemeColors stores those values in base; it runs in the constructor and on each
 * BackFill change. When disabled, the label paints the text itself, still in red, instead of using
 * Label's disabled look.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls;

[ToolboxItem(false)]
public class StiRedLabel : Label, IStiVisualThemeControl
{
    #region IStiVisualThemeControl

    public void RefreshThemeColors()
    {
        // Red is fixed and does not follow the theme foreground.
        ForeColor = Color.Red;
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
            // Only a real change of fill reapplies colors and repaints.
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
            return Color.Red;
        }
        set
        {
            // The value is kept in base, but the getter ignores it and stays red.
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
        if (Enabled)
        {
            base.OnPaint(e);
            return;
        }

        var graph = e.Graphics;
        var rect = ClientRectangle;

        // The fill uses the BackFill color from the getter, covering the full client area before
        // text is drawn.
        StiDrawing.FillRectangle(graph, BackColor, rect);

        var flags = TextFormatFlags.Left;
        flags |= TextFormatFlags.VerticalCenter;
        flags |= TextFormatFlags.WordBreak;

        // Disabled text keeps the same red, left aligned, vertically centered and wrapped, without
        // the offset used by StiLabel.
        TextRenderer.DrawText(graph, Text, Font, rect, Color.Red, flags);
    }

    public StiRedLabel()
    {
        RefreshThemeColors();
    }
}
