/*
 * Extension methods that return a new Avalonia Size with the width, the height or both replaced,
 * leaving the source value untouched.
 */
using Avalonia;

namespace Stimulsoft.Report.Viewer.Avalonia.Helpers
{
    static class StiAvaloniaSizeHelper
    {
        #region Methods
        public static Size SetWidth(this Size rect, double width)
        {
            return new Size(width, rect.Height);
        }

        public static Size SetHeight(this Size rect, double height)
        {
            return new Size(rect.Width, height);
        }

        /// <summary>
        /// The source size is ignored entirely; both dimensions come from the arguments.
        /// </summary>
        public static Size SetWidthHeight(this Size rect, double width, double height)
        {
            return new Size(width, height);
        }
        #endregion
    }
}
