using System.Windows.Media;
using WpfPen = System.Windows.Media.Pen;

namespace Stimulsoft.Report.Wpf
{
    /// <summary>
    /// Frozen one-unit pens of the colours the painters mark components with.
    /// </summary>
    public static class Pens
    {
        #region Fields
        public static readonly WpfPen Black = Create(Colors.Black);

        public static readonly WpfPen DimGray = Create(Colors.DimGray);

        public static readonly WpfPen Red = Create(Colors.Red);

        public static readonly WpfPen Blue = Create(Colors.Blue);
        #endregion

        #region Methods
        private static WpfPen Create(Color color)
        {
            var pen = new WpfPen(new SolidColorBrush(color), 1);
            pen.Freeze();
            return pen;
        }
        #endregion
    }
}
