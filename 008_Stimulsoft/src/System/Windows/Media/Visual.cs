/*
 * PointToScreen returns its argument unchanged, so element and screen coordinates are treated as
 * the same: (15, 40) maps to (15, 40).
 */
using Stimulsoft.System.Windows.Media;
using Stimulsoft.System.Windows;

namespace Stimulsoft.System.Windows.Media
{
    public class Visual : DependencyObject
    {
        public Point PointToScreen(Point point)
        {
            return point;
        }
    }
}
