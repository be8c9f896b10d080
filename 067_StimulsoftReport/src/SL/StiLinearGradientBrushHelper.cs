using System.Windows.Media;

namespace Stimulsoft.Report.SL
{
    /// <summary>
    /// Contains methods for creating instances of LinearGradientBrush
    /// </summary>
    public static class StiLinearGradientBrushHelper
    {
        /// <summary>
        /// Creates a new instance of LinearGradientBrush for the indicated colors and angle
        /// </summary>
        public static LinearGradientBrush Get(Color startColor, Color endColor, double angle)
        {
            // Two stops only: startColor at offset 0 and endColor at offset 1.
            var gradientStopCollection = new GradientStopCollection();
            gradientStopCollection.Add(StiGradientStopHelper.Get(startColor, 0));
            gradientStopCollection.Add(StiGradientStopHelper.Get(endColor, 1));

            // This constructor takes the angle in degrees.
            return new LinearGradientBrush(gradientStopCollection, angle);
        }
    }
}
