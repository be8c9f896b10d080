using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Painters;
using System.Drawing;
using System.Windows.Media;
using Color = System.Drawing.Color;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Painters.Table
{
    /// <summary>
    /// Draws the values of a table cell as columns from the zero line on a WPF DrawingContext: the engine's StiColumnSparklinesCellPainter draws into a context that
    /// Report.Wpf's StiWpfContextPainter replays on the DrawingContext.
    /// </summary>
    internal static class StiColumnSparklinesCellWpfPainter
    {
        #region Methods
        internal static void Draw(DrawingContext dc, RectangleD rect, object[] values, Color positiveColor, Color negativeColor)
        {
            var context = new StiContext(new StiWpfContextPainter(dc), false, true, false, 1f);
            StiColumnSparklinesCellPainter.Draw(context, rect, values, positiveColor, negativeColor);
            context.Render(rect.ToRectangleF());
        }
        #endregion
    }
}
