using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Painters;
using System.Drawing;
using System.Windows.Media;
using Color = System.Drawing.Color;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Painters.Table
{
    /// <summary>
    /// Draws the values of a table cell as wins and losses on a WPF DrawingContext: the engine's StiWinLossSparklinesCellPainter draws into a context that
    /// Report.Wpf's StiWpfContextPainter replays on the DrawingContext.
    /// </summary>
    internal static class StiWinLossSparklinesCellWpfPainter
    {
        #region Methods
        internal static void Draw(DrawingContext dc, RectangleD rect, object[] values, Color positiveColor, Color negativeColor)
        {
            var context = new StiContext(new StiWpfContextPainter(dc), false, true, false, 1f);
            StiWinLossSparklinesCellPainter.Draw(context, rect, values, positiveColor, negativeColor);
            context.Render(rect.ToRectangleF());
        }
        #endregion
    }
}
