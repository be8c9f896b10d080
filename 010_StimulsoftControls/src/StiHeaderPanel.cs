using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls;

/// <summary>
/// A panel with a header that shows its text above a separator line. The header takes no room from the
/// layout: the controls are placed below it by their locations, docked ones by the panel's top Padding.
/// </summary>
[ToolboxItem(false)]
public class StiHeaderPanel : Panel,
    IStiVisualThemeControl
{
    #region IStiVisualThemeControl
    public virtual void RefreshThemeColors()
    {
        this.BackColor = StiFillHelper.GetColor(this.BackFill);
        this.ForeColor = StiUX.HeaderForeground;
        this.Invalidate();
    }
    #endregion

    #region Properties
    [Browsable(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public override string Text
    {
        get
        {
            return base.Text;
        }
        set
        {
            if (base.Text != value)
            {
                base.Text = value;
                this.Invalidate();
            }
        }
    }

    /// <summary>
    /// Gets or sets the theme fill of the panel's background.
    /// </summary>
    [DefaultValue(StiFill.Background)]
    [Category("Stimulsoft")]
    public StiFill BackFill
    {
        get => this.backFill;
        set
        {
            if (this.backFill != value)
            {
                this.backFill = value;
                RefreshThemeColors();
            }
        }
    }
    private StiFill backFill = StiFill.Background;

    /// <summary>
    /// Gets or sets the height of the header, unscaled.
    /// </summary>
    [DefaultValue(22)]
    [Category("Stimulsoft")]
    public int HeaderHeight
    {
        get => this.headerHeight;
        set
        {
            if (this.headerHeight != value)
            {
                this.headerHeight = value;
                this.PerformLayout();
                this.Invalidate();
            }
        }
    }
    private int headerHeight = 22;
    #endregion

    #region Methods.Override
    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);

        var g = e.Graphics;
        var headerRect = new Rectangle(0, 0, this.Width, StiScaleUI.I(this.HeaderHeight));

        TextRenderer.DrawText(g, this.Text, this.Font, new Rectangle(headerRect.X + StiScaleUI.I4, headerRect.Y, headerRect.Width - StiScaleUI.I8, headerRect.Height),
            StiUX.HeaderForeground, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);

        using (var pen = new Pen(StiUX.Separator))
        {
            g.DrawLine(pen, headerRect.X, headerRect.Bottom - 1, headerRect.Right, headerRect.Bottom - 1);
        }
    }
    #endregion

    public StiHeaderPanel()
    {
        this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        RefreshThemeColors();
    }
}
