/*
 * Link label colored from the theme, with BackColor computed from BackFill and ForeColor kept in
 * base as usual. The link color switches to the hover color while the mouse is anywhere over the
 * control and returns on leave. RefreshThemeColors reapplies all four colors; it runs from the
 * constructor and when BackFill changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls;

[ToolboxItem(false)]
public class StiLinkLabel : LinkLabel, IStiVisualThemeControl
{
    #region IStiVisualThemeControl

    /// <summary>
    /// Virtual and called from the constructor, so an override runs before the derived class's
    /// constructor body has executed.
    /// </summary>
    public virtual void RefreshThemeColors()
    {
        ForeColor = StiUX.Foreground;
        LinkColor = StiUX.Hyperlink;
        ActiveLinkColor = StiUX.HyperlinkMouseOver;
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
            // An unchanged fill skips the refresh and repaint.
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
            return base.ForeColor;
        }
        set
        {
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

    protected override void OnMouseEnter(EventArgs e)
    {
        base.OnMouseEnter(e);
        // The hover color applies on entering the control's whole bounds, not only the link text
        // area.
        LinkColor = StiUX.HyperlinkMouseOver;
    }

    protected override void OnMouseLeave(EventArgs e)
    {
        base.OnMouseLeave(e);
        // Restores the normal link color; a RefreshThemeColors call during hover also resets
        // LinkColor to the normal color.
        LinkColor = StiUX.Hyperlink;
    }

    public StiLinkLabel()
    {
        RefreshThemeColors();
    }
}
