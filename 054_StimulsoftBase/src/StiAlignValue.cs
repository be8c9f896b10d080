using System;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Snaps coordinates and sizes to the grid of a page.
    /// </summary>
    public static class StiAlignValue
    {
        #region Methods
        /// <summary>
        /// Returns the grid line nearest to the value; the value itself when aligning is off or
        /// the grid has no size.
        /// </summary>
        public static double AlignToGrid(double value, double gridSize, bool aligningToGrid)
        {
            if (!aligningToGrid || gridSize <= 0) return value;

            return Math.Round(value / gridSize) * gridSize;
        }

        /// <summary>
        /// Returns the first grid line at or above the value, so that a size never shrinks; the
        /// value itself when aligning is off or the grid has no size.
        /// </summary>
        public static double AlignToMaxGrid(this double value, double gridSize, bool aligningToGrid)
        {
            if (!aligningToGrid || gridSize <= 0) return value;

            return Math.Ceiling(Math.Round(value / gridSize, 6)) * gridSize;
        }
        #endregion
    }
}
