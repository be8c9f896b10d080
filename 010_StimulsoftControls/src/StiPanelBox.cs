using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls;

/// <summary>
/// A panel framed as an input box; its border takes the focused color while DrawFocusedBorder is
/// set (the owner sets it while a control inside the panel has the focus).
/// </summary>
[ToolboxItem(false)]
public class StiPanelBox : Panel,
    IStiVisualThemeControl
{
    #region IStiVisualThemeControl
    public virtual void RefreshThemeColors()
    {
        this.BackColor = StiUX.InputBackground;
        this.Invalidate();
    }
    #endregion

    #region Properties
    /// <summary>
    /// Gets or sets whether the border is drawn in the color of a focused input box.
    /// </summary>
    [DefaultValue(false)]
    [Category("Stimulsoft")]
    public bool DrawFocusedBorder
    {
        get => this.drawFocusedBorder;
        set
        {
            if (this.drawFocusedBorder != value)
            {
                this.drawFocusedBorder = value;
                this.Invalidate();
            }
        }
    }
    private bool drawFocusedBorder;
    #endregion

    #region Methods.Override
    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);

        var rect = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
        using (var pen = new Pen(this.DrawFocusedBorder ? StiUX.InputBorderFocused : StiUX.InputBorder))
        {
            e.Graphics.DrawRectangle(pen, rect);
        }
    }
    #endregion

    public StiPanelBox()
    {
        this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        this.Padding = new Padding(1);
        RefreshThemeColors();
    }
}
