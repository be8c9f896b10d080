using System.Windows.Media;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls.Wpf.Helpers
{
    /// <summary>
    /// Turns the brushes of the engine (StiBrush) into WPF brushes.
    /// </summary>
    public static class StiBrushHelper
    {
        #region Methods
        /// <summary>
        /// Solid, gradient, glare and other brushes become a solid brush of their main colour
        /// (StiBrush.ToColor); an empty brush, and with nullIfTransparent a fully transparent one,
        /// give null.
        /// </summary>
        public static Brush ToWpfBrush(StiBrush brush, bool nullIfTransparent)
        {
            if (brush == null || brush is StiEmptyBrush)
                return null;

            var color = StiBrush.ToColor(brush);
            if (nullIfTransparent && color.A == 0)
                return null;

            var wpfBrush = new SolidColorBrush(Color.FromArgb(color.A, color.R, color.G, color.B));
            wpfBrush.Freeze();
            return wpfBrush;
        }
        #endregion
    }
}
