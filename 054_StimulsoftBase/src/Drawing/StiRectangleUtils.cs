using System.Drawing;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Helper methods for rectangles.
    /// </summary>
    public static class StiRectangleUtils
    {
        #region Methods
        /// <summary>
        /// Returns a rectangle of the size placed in the rectangle as the alignment says; a size larger
        /// than the rectangle overhangs it on the sides that the alignment leaves free.
        /// </summary>
        public static RectangleD AlignSizeInRect(RectangleD rect, SizeD size, ContentAlignment alignment)
        {
            double x = rect.X;
            double y = rect.Y;

            switch (alignment)
            {
                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    x = rect.X + (rect.Width - size.Width) / 2;
                    break;

                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    x = rect.Right - size.Width;
                    break;
            }

            switch (alignment)
            {
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.MiddleRight:
                    y = rect.Y + (rect.Height - size.Height) / 2;
                    break;

                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    y = rect.Bottom - size.Height;
                    break;
            }

            return new RectangleD(x, y, size.Width, size.Height);
        }
        #endregion
    }
}
