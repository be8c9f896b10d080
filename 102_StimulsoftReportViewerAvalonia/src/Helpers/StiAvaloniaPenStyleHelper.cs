using Avalonia.Collections;
using Avalonia.Controls.Shapes;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Viewer.Avalonia.Helpers
{
    /// <summary>
    /// Draws the report's pen styles with Avalonia's dash arrays (in units of the stroke width, as
    /// WPF's dash styles).
    /// </summary>
    internal static class StiAvaloniaPenStyleHelper
    {
        #region Methods
        /// <summary>
        /// The dash array of a pen style; null for a solid line. Avalonia has no double line, so
        /// Double is drawn solid and a second line is the caller's.
        /// </summary>
        public static AvaloniaList<double> Get(StiPenStyle penStyle)
        {
            switch (penStyle)
            {
                case StiPenStyle.Dash:
                    return new AvaloniaList<double> { 2, 2 };

                case StiPenStyle.DashDot:
                    return new AvaloniaList<double> { 2, 2, 0, 2 };

                case StiPenStyle.DashDotDot:
                    return new AvaloniaList<double> { 2, 2, 0, 2, 0, 2 };

                case StiPenStyle.Dot:
                    return new AvaloniaList<double> { 0, 2 };
            }

            return null;
        }

        /// <summary>
        /// Sets the shape's dash array for the pen style; a shape of the style None draws no line.
        /// </summary>
        public static void Init(this Shape shape, StiPenStyle penStyle)
        {
            if (penStyle == StiPenStyle.None)
            {
                shape.Stroke = null;
                return;
            }

            shape.StrokeDashArray = Get(penStyle);
            if (shape.StrokeDashArray != null)
                shape.StrokeLineCap = global::Avalonia.Media.PenLineCap.Round;
        }
        #endregion
    }
}
