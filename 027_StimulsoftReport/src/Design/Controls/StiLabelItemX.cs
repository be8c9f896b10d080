/*
 * Draws a header label that cannot be clicked, used in the designer's bar controls. Paint first
 * fills the item bounds with the menu or item background. PaintBackground then draws a
 * header-colored button shape, and PaintText draws the wrapped header text over it. Padding and
 * height come back as fixed scaled values whatever is assigned. Colors are read from StiUX on
 * every paint, so RefreshThemeColors has nothing to refresh.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Design.Controls;

[ToolboxItem(false)]
public class StiLabelItemX : LabelItem, IStiVisualThemeControl
{
    public void RefreshThemeColors()
    {
    }

    #region Methods
    /// <summary>
    /// Assigning through base. writes LabelItem's own storage. This bypasses the overrides below,
    /// whose setters discard any value.
    /// </summary>
    private void SetDefaults()
    {
        base.PaddingTop = StiScaleUI.I3;
        base.PaddingBottom = StiScaleUI.I3;
        base.Height = StiScaleUI.I(24);
    }

    protected virtual void PaintBackground(ItemPaintArgs e)
    {
        var rect = this.Bounds;
        var graph = e.Graphics;

        if (base.IsOnMenu)
        {
            // Inside a menu the shape shrinks by one scaled pixel on each side, leaving a border
            // of the menu background filled by Paint.
            rect.Inflate(-StiScaleUI.I1, -StiScaleUI.I1);
        }

        // Two corners get the default button radius and the other two stay square.
        var cornerRadius = new StiCornerRadius(StiUX.DefaultButtonCornerRadius, StiUX.DefaultButtonCornerRadius, 0f, 0f);
        StiButtonHelper.DrawButtonBackground(graph, rect, StiUX.HeaderBackground, cornerRadius);
    }

    protected virtual void PaintText(ItemPaintArgs e)
    {
        var graph = e.Graphics;
        var flags = StiButtonHelper.GetTextWordWrapping(true) | StiButtonHelper.GetTextAlign(base.TextAlignment);
        var rect = this.Bounds;

        // The text is inset two scaled pixels at left and right and keeps the full height.
        // Wrapping is on, so long text breaks into lines instead of running past the edge.
        rect.Inflate(-StiScaleUI.I2, 0);

        TextRenderer.DrawText(graph, this.Text, this.GetFont(), rect, StiUX.HeaderForeground, flags);
    }
    #endregion

    #region Paint
    public override void Paint(ItemPaintArgs e)
    {
        var graph = e.Graphics;
        StiDrawing.FillRectangle(graph, base.IsOnMenu ? StiUX.Background : StiUX.ItemBackground, this.Bounds);

        PaintBackground(e);
        PaintText(e);
    }
    #endregion

    #region Properties
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override int PaddingTop
    {
        get
        {
            return StiScaleUI.I3;
        }
        set
        {
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override int PaddingBottom
    {
        get
        {
            return StiScaleUI.I3;
        }
        set
        {
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override int Height
    {
        get
        {
            return StiScaleUI.I(24);
        }
        set
        {
        }
    }
    #endregion

    #region Constructors
    public StiLabelItemX() : base()
    {
        SetDefaults();
    }

    public StiLabelItemX(string text) : base(text)
    {
        this.Text = text;

        SetDefaults();
    }
    #endregion
}
