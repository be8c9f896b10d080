using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Scales images of the user interface to the scale factor of the screen.
    /// </summary>
    public static class StiImageResizer
    {
        #region Methods
        /// <summary>
        /// Returns the image scaled by the factor (by default the UI scale factor); at factor 1 the
        /// image itself is returned. preserveProportions scales both sides by the same factor into a
        /// square of the larger side.
        /// </summary>
        public static Image GetImage(Image image, bool preserveProportions = false, double? scale = null)
        {
            if (image == null)
                return null;

            var factor = scale ?? StiScaleUI.Factor;
            if (factor == 1)
                return image;

            var width = (int)Math.Round(image.Width * factor);
            var height = (int)Math.Round(image.Height * factor);

            if (!preserveProportions)
                return StiImageUtils.ResizeImage(image, width, height);

            var size = Math.Max(width, height);
            var bitmap = new Bitmap(Math.Max(1, size), Math.Max(1, size));

            using (var g = Graphics.FromImage(bitmap))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                g.DrawImage(image, (size - width) / 2, (size - height) / 2, width, height);
            }

            return bitmap;
        }

        /// <summary>
        /// Returns the image scaled by the UI scale factor with nearest-neighbour sampling, which keeps
        /// the pixels of small icons sharp.
        /// </summary>
        public static Image GetImageWithSampling(Image image)
        {
            if (image == null)
                return null;

            var factor = StiScaleUI.Factor;
            if (factor == 1)
                return image;

            var bitmap = new Bitmap(Math.Max(1, (int)Math.Round(image.Width * factor)), Math.Max(1, (int)Math.Round(image.Height * factor)));

            using (var g = Graphics.FromImage(bitmap))
            {
                g.InterpolationMode = InterpolationMode.NearestNeighbor;
                g.PixelOffsetMode = PixelOffsetMode.Half;
                g.DrawImage(image, 0, 0, bitmap.Width, bitmap.Height);
            }

            return bitmap;
        }
        #endregion
    }
}
