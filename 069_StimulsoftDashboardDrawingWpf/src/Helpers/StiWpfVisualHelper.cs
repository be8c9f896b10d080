/*
 * Draws a dashboard visual onto a WPF DrawingContext through a context painter. When dc is null
 * the visual still draws into the context, but the context is not rendered.
 */
using System.Drawing;
using System.Windows.Media;
using Stimulsoft.Base.Context;
using Stimulsoft.Report.Painters;
using Stimulsoft.Dashboard.Visuals;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Helpers;

internal static class StiWpfVisualHelper
{
    #region Methods
    public static void Draw(StiVisual visual, DrawingContext dc, RectangleF rect)
    {
        var painter = new StiWpfContextPainter(dc);
        var context = new StiContext(painter, false, true, false, 1);

        visual.Draw(context, rect);
        if (dc != null)
            context.Render(rect);
    }
    #endregion
}
