/*
 * Base panel for dashboard element controls. It holds the element, turns on double buffering and
 * redraw-on-resize, and fills the whole client area with the element's style back color when that
 * color is fully opaque.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;

namespace Stimulsoft.Dashboard.Viewer.Elements;

[ToolboxItem(false)]
public abstract class StiBaseElementControl : System.Windows.Forms.Panel, IStiElementControl
{
    #region Properties
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IStiElement Element { get; set; }

    protected virtual bool IsTransparent
    {
        get
        {
            // Any alpha below 255 counts as transparent, so the panel skips its own background
            // fill.
            return !(StiDashboardStyleHelper.GetBackColor(Element).A == 255);
        }
    }
    #endregion

    #region Methods.Override
    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);

        if (!this.IsTransparent)
        {
            var rect = new Rectangle(0, 0, this.Width, this.Height);
            var backColor = StiDashboardStyleHelper.GetBackColor(this.Element);

            StiRoundedBackgroundGdiPainter.PaintBackground(e.Graphics, rect, null, null, backColor);
        }
    }
    #endregion

    #region Methods.constructor
    protected StiBaseElementControl(IStiElement element)
    {
        this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true); //avoid flickering
        this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);  //avoid flickering
        // ResizeRedraw repaints the whole control on every size change, which the full-size
        // background fill relies on.
        this.SetStyle(ControlStyles.ResizeRedraw, true);
        this.Element = element;
    }
    #endregion
}
