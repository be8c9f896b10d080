using System;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Places the rectangles that the animated painters draw on whole units, so their edges stay sharp.
    /// </summary>
    public static class StiRoundHelper
    {
        #region Methods
        /// <summary>
        /// Returns the rectangle with its edges rounded to whole units; without round, the rectangle as it is.
        /// </summary>
        public static RectangleD GetPaintRectangle(RectangleD rect, bool round)
        {
            if (!round)
                return rect;

            var left = Math.Round(rect.Left);
            var top = Math.Round(rect.Top);
            return new RectangleD(left, top, Math.Round(rect.Right) - left, Math.Round(rect.Bottom) - top);
        }
        #endregion
    }
}
