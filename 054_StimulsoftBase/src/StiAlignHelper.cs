using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Snaps values and rectangles to the grid of a page (the wizards place their components so, the dashboard
    /// editor its fitted size).
    /// </summary>
    public static class StiAlignHelper
    {
        #region Methods
        /// <summary>
        /// Returns the grid line nearest to the value; the value itself when aligning is off.
        /// </summary>
        public static double AlignToGrid(double value, double gridSize, bool aligningToGrid)
        {
            return StiAlignValue.AlignToGrid(value, gridSize, aligningToGrid);
        }

        /// <summary>
        /// Returns the rectangle with its position and size on the nearest grid lines; the rectangle itself
        /// when aligning is off.
        /// </summary>
        public static RectangleD AlignToGrid(RectangleD rect, double gridSize, bool aligningToGrid)
        {
            return new RectangleD(
                StiAlignValue.AlignToGrid(rect.Left, gridSize, aligningToGrid),
                StiAlignValue.AlignToGrid(rect.Top, gridSize, aligningToGrid),
                StiAlignValue.AlignToGrid(rect.Width, gridSize, aligningToGrid),
                StiAlignValue.AlignToGrid(rect.Height, gridSize, aligningToGrid));
        }
        #endregion
    }
}
