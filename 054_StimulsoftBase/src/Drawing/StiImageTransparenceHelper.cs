using System.Drawing;
using System.Drawing.Imaging;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Makes see-through copies of pictures (the image of a watermark with its transparency).
    /// </summary>
    public static class StiImageTransparenceHelper
    {
        #region Methods
        /// <summary>
        /// Returns a copy of the image drawn with the given opacity (1 is the image as it is, 0 is
        /// invisible).
        /// </summary>
        public static Image GetTransparentedImage(Image image, float opacity)
        {
            if (image == null) return null;

            var bitmap = new Bitmap(image.Width, image.Height);
            using (var g = Graphics.FromImage(bitmap))
            using (var attributes = new ImageAttributes())
            {
                attributes.SetColorMatrix(new ColorMatrix { Matrix33 = opacity });
                g.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
            }

            return bitmap;
        }
        #endregion
    }
}
