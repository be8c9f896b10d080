using System;
using System.Drawing;

namespace Stimulsoft.Base.Context
{
    #region StiTableImageGeom
    /// <summary>
    /// The image of a table cell.
    /// </summary>
    public class StiTableImageGeom : StiTableGeom
    {
        #region Properties
        public override StiTableGeomType Type => StiTableGeomType.Image;

        public Image Image { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Fits the image into the cell rectangle: the rectangle becomes the image's size scaled
        /// down (never up) to fit, keeping its proportions, centered in the cell. An image more than
        /// twice the size it is drawn at is replaced by a copy of that size.
        /// </summary>
        public static void CheckImage(ref Image image, ref RectangleF rect)
        {
            if (image == null || image.Width <= 0 || image.Height <= 0 || rect.Width <= 0 || rect.Height <= 0)
                return;

            float scale = Math.Min(1f, Math.Min(rect.Width / image.Width, rect.Height / image.Height));
            float width = image.Width * scale;
            float height = image.Height * scale;

            rect = new RectangleF(
                rect.X + (rect.Width - width) / 2, 
                rect.Y + (rect.Height - height) / 2, 
                width, height);

            if (scale < 0.5f && width >= 1 && height >= 1)
                image = new Bitmap(image, (int)Math.Ceiling(width), (int)Math.Ceiling(height));
        }

        public StiTableImageGeom(Image image, RectangleF rect) 
            : base(rect)
        {
            this.Image = image;
        }
        #endregion
    }
    #endregion
}
