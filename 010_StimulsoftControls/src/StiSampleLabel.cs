/*
 * Label for sample text whose color is the theme foreground shifted by 20. When AllowHyperlink is
 * true, which is the default, the text turns to the hyperlink hover color while the mouse is over
 * it. On leave it returns to the sample color. When disabled, it draws its own text in the
 * disabled input color.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls;

[ToolboxItem(false)]
public class StiSampleLabel : Label, IStiVisualThemeControl
{
    #region IStiVisualThemeControl

    public virtual void RefreshThemeColors()
    {
        ForeColor = SampleForeColor;
    }

    /// <summary>
    /// Uses Light on light themes and Dark on dark themes, both by 20, and is recomputed on each
    /// read so it follows the current theme.
    /// </summary>
    private Color SampleForeColor => !StiUX.IsDark
        ? StiColorUtils.Light(StiUX.Foreground, 20)
        : StiColorUtils.Dark(StiUX.Foreground, 20);
    #endregion IStiVisualThemeControl

    protected override void OnPaint(PaintEventArgs e)
    {
        if (Enabled)
        {
            base.OnPaint(e);
            return;
        }

        var graph = e.Graphics;
        var rect = ClientRectangle;

        // BackColor is not overridden here, so this fill uses Label's own background color.
        StiDrawing.FillRectangle(graph, BackColor, rect);

        var flags = TextFormatFlags.Left;
        flags |= TextFormatFlags.VerticalCenter;
        flags |= TextFormatFlags.WordBreak;

        TextRenderer.DrawText(graph, Text, Font, rect, StiUX.InputForegroundDisabled, flags);
    }

    protected override void OnMouseEnter(EventArgs e)
    {
        base.OnMouseEnter(e);
        // With AllowHyperlink false, hovering leaves the color unchanged.
        if (AllowHyperlink)
            ForeColor = StiUX.HyperlinkMouseOver;
    }

    protected override void OnMouseLeave(EventArgs e)
    {
        base.OnMouseLeave(e);
        if (AllowHyperlink)
            ForeColor = SampleForeColor;
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool AllowHyperlink { get; set; } = true;

    /// <summary>
    /// Only ForeColor is set from the theme; the background keeps Label's default.
    /// </summary>
    public StiSampleLabel()
    {
        RefreshThemeColors();
    }
}
