using System.Windows;
using System.Windows.Media;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// Draws the soft shadows of the V2 decorators, as the V3 controls do.
    /// </summary>
    internal static class StiDropShadowHelper
    {
        #region Methods
        public static void DrawShadow(DrawingContext dc, CornerRadius cornerRadius, Rect rect, Color color)
        {
            Stimulsoft.Controls.Wpf.Helpers.StiDropShadowHelper.DrawShadow(dc, cornerRadius, rect, color);
        }
        #endregion
    }
}
