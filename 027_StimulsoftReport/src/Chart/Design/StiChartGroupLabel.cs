/*
 * A WinForms label, hidden from the toolbox, whose foreground always reads StiUX.Foreground, whose
 * background is transparent and whose text sits middle-left; assignments to those three properties
 * are discarded, and the control starts with a scaled height of 32.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Chart.Design;

[ToolboxItem(false)]
public class StiChartGroupLabel : Label,
    IStiVisualThemeControl
{
    #region IStiVisualThemeControl
    public virtual void RefreshThemeColors()
    {
    }
    #endregion

    #region Properties
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    protected override Size DefaultSize
    {
        get
        {
            // Only the height is fixed here; the width comes from Label's own default.
            return new Size(base.DefaultSize.Width, 32);
        }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public override Color ForeColor
    {
        get
        {
            return StiUX.Foreground;
        }
        // The value is dropped, so the theme foreground wins even when designer code assigns a
        // color.
        set
        {
        }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public override Color BackColor
    {
        get
        {
            return Color.Transparent;
        }
        set
        {
        }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public override ContentAlignment TextAlign
    {
        get
        {
            return ContentAlignment.MiddleLeft;
        }
        set
        {
        }
    }
    #endregion

    public StiChartGroupLabel()
    {
        // The height goes through StiScaleUI.YYI, while DefaultSize reports the unscaled 32. This
        // assignment replaces the default height on creation.
        this.Height = StiScaleUI.YYI(32);
    }
}
