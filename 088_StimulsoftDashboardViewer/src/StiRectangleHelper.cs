/*
 * Converts a double-precision rectangle to an integer rectangle by rounding each edge and size
 * with halves away from zero, so 2.5 becomes 3 and -2.5 becomes -3.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Dashboard.Viewer
{
    internal static class StiRectangleHelper
    {
        #region Methods
        internal static int Round(double value)
        {
            return (int)Math.Round(value, MidpointRounding.AwayFromZero);
        }

        internal static Rectangle Round(RectangleD rect)
        {
            return new Rectangle(Round(rect.Left), Round(rect.Top), Round(rect.Width), Round(rect.Height));
        }
        #endregion
    }
}
