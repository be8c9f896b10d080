/*
 * Builds an Avalonia shape for a rectangle with separately rounded corners. With no radius, or a
 * default one, the result is a plain Rectangle. Otherwise it is a Path whose geometry string runs
 * clockwise from the top-left corner, drawing each rounded corner as a cubic Bézier curve. The
 * four GetRadius methods scale a corner value by StiScale.Factor and clamp it between zero and
 * half the shorter side of the rectangle. Create switches the current culture to en-us while it
 * formats that string, so numbers use a period as the decimal separator and the comma only
 * separates coordinates for Geometry.Parse.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Media;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using Rectangle = Avalonia.Controls.Shapes.Rectangle;

namespace Stimulsoft.Report.Viewer.Avalonia.Helpers
{
    internal static class StiAvaloniaRoundedRectangleHelper
    {
        #region Methods
        /// <summary>
        /// Scales the corner value and clamps it into 0..rad; a null radius gives 0. For example,
        /// TopLeft 10 with a factor of 1.5 gives 15, which becomes 12 when rad is 12, and a
        /// negative value becomes 0. The other three getters work the same way on their own corner.
        /// </summary>
        public static double GetRadiusTopLeft(StiCornerRadius radius, double rad)
        {
            return Math.Min(Math.Max(radius != null ? radius.TopLeft * StiScale.Factor : 0, 0), rad);
        }

        public static double GetRadiusTopRight(StiCornerRadius radius, double rad)
        {
            return Math.Min(Math.Max(radius != null ? radius.TopRight * StiScale.Factor : 0, 0), rad);
        }

        public static double GetRadiusBottomLeft(StiCornerRadius radius, double rad)
        {
            return Math.Min(Math.Max(radius != null ? radius.BottomLeft * StiScale.Factor : 0, 0), rad);
        }

        public static double GetRadiusBottomRight(StiCornerRadius radius, double rad)
        {
            return Math.Min(Math.Max(radius != null ? radius.BottomRight * StiScale.Factor : 0, 0), rad);
        }

        public static Shape Create(global::Avalonia.Rect rect, StiCornerRadius cornerRadius)
        {
            if (cornerRadius != null && !cornerRadius.IsDefault)
            {
                // The culture is restored right after the string is built and before parsing, so
                // only the AppendFormat calls run under en-us.
                var oldCulture = CultureInfo.CurrentCulture;
                CultureInfo.CurrentCulture = new CultureInfo("en-us");

                // Limit for every corner: half the shorter side, so a 100x40 rect allows at most
                // 20. Adjacent curves cannot overlap.
                var rad = Math.Min(rect.Width / 2, rect.Height / 2);

                double TopLeft = GetRadiusTopLeft(cornerRadius, rad);
                double TopRight = GetRadiusTopRight(cornerRadius, rad);
                double BottomRight = GetRadiusBottomRight(cornerRadius, rad);
                double BottomLeft = GetRadiusBottomLeft(cornerRadius, rad);

                var sb = new global::System.Text.StringBuilder();
                // A sharp top-left corner starts at the origin; the top edge then runs to where
                // the top-right curve begins, or to the full width if that corner is sharp.
                if (TopLeft == 0)
                {
                    sb.Append("M0,0 ");
                    sb.AppendFormat("L{0},{1} ", TopRight == 0 ? rect.Width : rect.Width - TopRight, 0);
                }
                else
                {
                    // A rounded corner starts TopLeft below the origin on the left edge and curves
                    // to (TopLeft, 0). Its control points sit on the left edge and at the corner
                    // itself.
                    sb.AppendFormat("M{0},{1} ", 0, TopLeft);
                    sb.AppendFormat("C{0},{1} {2},{3} {4},{5} ", 0, TopLeft, 0, 0, TopLeft, 0);
                    sb.AppendFormat("L{0},{1} ", TopRight == 0 ? rect.Width : rect.Width - TopRight, 0);
                }

                // Right edge: curve around the top-right corner if it is rounded, then go down to
                // where the bottom-right curve starts.
                if (TopRight == 0)
                {
                    sb.AppendFormat("L{0},{1} ", rect.Width, BottomRight == 0 ? rect.Height : rect.Height - BottomRight);
                }
                else
                {
                    sb.AppendFormat("C{0},{1} {2},{3} {4},{5} ", rect.Width - TopRight, 0, rect.Width, 0, rect.Width, TopRight);
                    sb.AppendFormat("L{0},{1} ", rect.Width, BottomRight == 0 ? rect.Height : rect.Height - BottomRight);
                }

                // Bottom edge, drawn right to left, ending at x = BottomLeft, which is 0 for a
                // sharp corner.
                if (BottomRight == 0)
                {
                    sb.AppendFormat("L{0},{1} ", BottomLeft == 0 ? 0 : BottomLeft, rect.Height);
                }
                else
                {
                    sb.AppendFormat("C{0},{1} {2},{3} {4},{5} ", rect.Width, rect.Height - BottomRight, rect.Width, rect.Height, rect.Width - BottomRight, rect.Height);
                    sb.AppendFormat("L{0},{1} ", BottomLeft == 0 ? 0 : 0 + BottomLeft, rect.Height);
                }
                // The closing curve turns the bottom-left corner and ends on the left edge at
                // Height - BottomLeft.
                if (BottomLeft != 0)
                {
                    sb.AppendFormat("C{0},{1} {2},{3} {4},{5} ", BottomLeft, rect.Height, 0, rect.Height, 0, rect.Height - BottomLeft);
                }

                CultureInfo.CurrentCulture = oldCulture;

                var path = new global::Avalonia.Controls.Shapes.Path();
                // Every shape gets its own class name, made from a new Guid.
                path.Classes.Add(Guid.NewGuid().ToString());
                path.Data = global::Avalonia.Media.Geometry.Parse(sb.ToString());

                return path;
            }
            else
            {
                // Only Width and Height are copied from rect, and the Path coordinates also start
                // at 0,0, so rect.X and rect.Y are never used and the caller must position the
                // shape.
                var rect1 = new global::Avalonia.Controls.Shapes.Rectangle();
                rect1.Classes.Add(Guid.NewGuid().ToString());
                rect1.Width = rect.Width;
                rect1.Height = rect.Height;

                return rect1;
            }
        }
        #endregion
    }
}
