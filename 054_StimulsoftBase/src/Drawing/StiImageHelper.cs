using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Turns the values that data cells hold (images, image bytes, base64 strings) into images.
    /// </summary>
    public static class StiImageHelper
    {
        #region Methods
        /// <summary>
        /// Returns the image that the value holds, or null when it holds none: an image is returned
        /// as it is, bytes and base64 strings (also data URIs) are read. A vector image is drawn on a
        /// bitmap of the width and height when both are given, stretched to it or not, keeping its
        /// proportions. Without multiFrame an animated image gives its first frame only.
        /// </summary>
        public static Image GetImageFromObject(this object value, int width = 0, int height = 0, bool stretch = true, bool multiFrame = false)
        {
            Image image = null;

            if (value is Image)
            {
                image = (Image)value;
            }
            else if (value is byte[])
            {
                image = StiImageConverter.TryBytesToImage((byte[])value, width, height, stretch, true);
            }
            else if (value is string)
            {
                try
                {
                    image = StiImageConverter.StringToImage((string)value);
                }
                catch (FormatException)
                {
                    return null;
                }
                catch (ArgumentException)
                {
                    return null;
                }
            }

            if (image == null || multiFrame)
                return image;

            if (image.FrameDimensionsList.Length > 0 && image.GetFrameCount(new FrameDimension(image.FrameDimensionsList[0])) > 1)
                return new Bitmap(image);

            return image;
        }
        #endregion
    }
}
