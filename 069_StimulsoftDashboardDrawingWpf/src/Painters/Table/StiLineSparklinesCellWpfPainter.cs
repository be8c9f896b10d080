using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Painters;
using System.Drawing;
using System.Windows.Media;
using Color = System.Drawing.Color;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Painters.Table
{
    /// <summary>
    /// Draws the values of a table cell as a line (or an area) on a WPF DrawingContext: the engine's StiLineSparklinesCellPainter draws into a context that
    /// Report.Wpf's StiWpfContextPainter replays on the DrawingContext.
    /// </summary>
    internal static class StiLineSparklinesCellWpfPainter
    {
        #region Methods
        internal static void Draw(DrawingContext dc, RectangleD rect, object[] values, Color color, bool isArea, bool showFirstLastPoints, bool showHighLowPoints)
        {
            var context = new StiContext(new StiWpfContextPainter(dc), false, true, false, 1f);
            StiLineSparklinesCellPainter.Draw(context, rect, values, 1d, color, isArea, showFirstLastPoints, showHighLowPoints);
            context.Render(rect.ToRectangleF());
        }
        #endregion
    }
}
