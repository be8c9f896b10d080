/*
 * Plain value type bundling a bitmap, a caller-supplied tag and two sets of sizes: an X, Y, Width
 * and Height box plus a separate ImageWidth and ImageHeight.
 */
#region Usings

using System.Drawing;

#endregion

namespace Stimulsoft.Report.Design
{
    #region StiTemplateItemInfo
    public struct StiTemplateItemInfo
    {
        public Bitmap Bitmap;
        public object Tag;
        public int ImageWidth;
        public int ImageHeight;
        public int X;
        public int Y;
        public int Width;
        public int Height;
        #region Constructors
        /// <summary>
        /// Parameter order differs from field order: the box comes before imageWidth and
        /// imageHeight, which are last.
        /// </summary>
        public StiTemplateItemInfo(Bitmap bitmap, object tag, int x, int y, int width, int height, int imageWidth,
            int imageHeight)
        {
            Bitmap = bitmap;
            Tag = tag;
            X = x;
            Y = y;
            Width = width;
            Height = height;
            ImageWidth = imageWidth;
            ImageHeight = imageHeight;
        }
        #endregion
    }
    #endregion
}
