/*
 * Shared GDI+ and WPF pens and brushes for drawing GIS geometry, all in the same red (180, 4, 4)
 * so both renderers match.
 */
using System.Drawing;
using System.Windows.Media;
using Stimulsoft.Base;

namespace Stimulsoft.Map.Gis.Geography.Helpers
{
    internal static class StiGisGeometryColors
    {
        /// <summary>
        /// GDI+ widths pass 2 through StiScale.XXI, while the WPF pens use a fixed 2.
        /// </summary>
        public static readonly System.Drawing.Pen PointStroke = new System.Drawing.Pen(System.Drawing.Color.FromArgb(180, 4, 4), (float)StiScale.XXI(2d));
        public static readonly System.Drawing.Pen Stroke = new System.Drawing.Pen(System.Drawing.Color.FromArgb(180, 4, 4), (float)StiScale.XXI(2d));
        /// <summary>
        /// Alpha 30 of 255 leaves the fill about 12 percent opaque, so content beneath stays
        /// visible.
        /// </summary>
        public static readonly System.Drawing.Brush Fill = new SolidBrush(System.Drawing.Color.FromArgb(30, 180, 4, 4));

        public static readonly SolidColorBrush FillWpf = new SolidColorBrush(System.Windows.Media.Color.FromArgb(30, 180, 4, 4));        
        public static readonly System.Windows.Media.Pen StrokeWpf = new System.Windows.Media.Pen(new SolidColorBrush(System.Windows.Media.Color.FromRgb(180, 4, 4)), 2);
        public static readonly System.Windows.Media.Pen PointStrokeWpf = new System.Windows.Media.Pen(new SolidColorBrush(System.Windows.Media.Color.FromRgb(180, 4, 4)), 2);
    }
}
