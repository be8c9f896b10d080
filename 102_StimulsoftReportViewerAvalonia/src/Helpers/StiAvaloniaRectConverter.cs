using System.Drawing;
using Avalonia;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Viewer.Avalonia.Helpers
{
    /// <summary>
    /// Converts the engine's rectangles to Avalonia's and back.
    /// </summary>
    internal static class StiAvaloniaRectConverter
    {
        #region Methods
        public static Rect ToRect(this RectangleD rect)
        {
            return new Rect(rect.X, rect.Y, rect.Width, rect.Height);
        }

        public static Rect ToRect(this RectangleF rect)
        {
            return new Rect(rect.X, rect.Y, rect.Width, rect.Height);
        }

        public static RectangleD ToRectangleD(this Rect rect)
        {
            return new RectangleD(rect.X, rect.Y, rect.Width, rect.Height);
        }
        #endregion
    }
}
