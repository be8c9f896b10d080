/*
 * Translates pen settings into WPF types. A System.Drawing pen becomes a WPF pen with a solid
 * brush of the same color, its width, and a mapped dash style. Two overloads map dash styles, one
 * from the report's own StiPenStyle and one from System.Drawing's DashStyle, and any value neither
 * switch covers falls back to a solid line.
 */
using System;
using System.Windows.Media;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Wpf
{
    public sealed class StiPenHelper
    {
        public static System.Windows.Media.Pen PenToWpfPen(System.Drawing.Pen pen)
        {
            return new System.Windows.Media.Pen(
                new SolidColorBrush(StiColorHelper.ColorToWpfColor(pen.Color)),
                pen.Width)
            {
                // Only color, width and dash pattern carry over; line caps, joins and custom dash
                // arrays are not copied.
                DashStyle = GetPenStyle(pen.DashStyle)
            };
        }

        public static DashStyle GetPenStyle(StiPenStyle penStyle)
        {
            switch (penStyle)
            {
                case StiPenStyle.Dash:
                    return System.Windows.Media.DashStyles.Dash;

                case StiPenStyle.DashDot:
                    return System.Windows.Media.DashStyles.DashDot;

                case StiPenStyle.DashDotDot:
                    return System.Windows.Media.DashStyles.DashDotDot;

                case StiPenStyle.Dot:
                    return System.Windows.Media.DashStyles.Dot;

                // Double has no WPF dash pattern here, so it draws as a single solid line just
                // like the default.
                case StiPenStyle.Double:
                    return System.Windows.Media.DashStyles.Solid;
            }
            return System.Windows.Media.DashStyles.Solid;
        }

        /// <summary>
        /// Values with no case here, such as Solid and Custom, reach the default and become solid.
        /// </summary>
        public static DashStyle GetPenStyle(System.Drawing.Drawing2D.DashStyle penStyle)
        {
            switch (penStyle)
            {
                case System.Drawing.Drawing2D.DashStyle.Dash:
                    return System.Windows.Media.DashStyles.Dash;

                case System.Drawing.Drawing2D.DashStyle.DashDot:
                    return System.Windows.Media.DashStyles.DashDot;

                case System.Drawing.Drawing2D.DashStyle.DashDotDot:
                    return System.Windows.Media.DashStyles.DashDotDot;

                case System.Drawing.Drawing2D.DashStyle.Dot:
                    return System.Windows.Media.DashStyles.Dot;                
            }
            return System.Windows.Media.DashStyles.Solid;
        }
    }
}
