using System.Windows;
using System.Windows.Media;

namespace Stimulsoft.Controls.Wpf.Helpers
{
    /// <summary>
    /// Draws the soft shadow of a rectangle: a few rounded rectangles, each larger and fainter than
    /// the one before, so the shadow fades at its edges.
    /// </summary>
    public static class StiDropShadowHelper
    {
        #region Fields
        private const int Steps = 5;
        #endregion

        #region Methods
        public static void DrawShadow(DrawingContext dc, CornerRadius cornerRadius, Rect rect, Color color)
        {
            var radius = System.Math.Max(System.Math.Max(cornerRadius.TopLeft, cornerRadius.TopRight), System.Math.Max(cornerRadius.BottomLeft, cornerRadius.BottomRight));

            for (var step = Steps; step >= 1; step--)
            {
                var shadowRect = rect;
                shadowRect.Inflate(step - 1, step - 1);

                var alpha = (byte)(color.A / (Steps + 1.0) * (Steps - step + 1) / Steps);
                var brush = new SolidColorBrush(Color.FromArgb(alpha, color.R, color.G, color.B));
                brush.Freeze();

                dc.DrawRoundedRectangle(brush, null, shadowRect, radius + step - 1, radius + step - 1);
            }
        }
        #endregion
    }
}
