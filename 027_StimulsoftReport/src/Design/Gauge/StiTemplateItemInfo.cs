/*
 * Holds a bitmap with an arbitrary tag, a position and size, and a separate image width and
 * height, all as one mutable value.
 */
using System.Drawing;
namespace Stimulsoft.Report.Design.Gauge
{
    public struct StiTemplateItemInfo
    {
        #region Constructors
        /// <summary>
        /// Stores every argument unchanged with no checks; copies of this struct share the same
        /// Bitmap object, because only its reference is copied.
        /// </summary>
        public StiTemplateItemInfo(Bitmap bitmap, object tag, int x, int y, int width, int height, int imageWidth, int imageHeight)
        {
            this.Bitmap = bitmap;
            this.Tag = tag;
            this.X = x;
            this.Y = y;
            this.Width = width;
            this.Height = height;
            this.ImageWidth = imageWidth;
            this.ImageHeight = imageHeight;
        }
        #endregion

        #region Fields
        public Bitmap Bitmap;
        public object Tag;
        public int ImageWidth;
        public int ImageHeight;
        public int X;
        public int Y;
        public int Width;
        public int Height;
        #endregion
    }
}
