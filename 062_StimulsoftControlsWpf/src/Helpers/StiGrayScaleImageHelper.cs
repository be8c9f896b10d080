using System.Windows.Media;
using System.Windows.Media.Imaging;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.Images;

namespace Stimulsoft.Controls.Wpf.Helpers
{
    /// <summary>
    /// Grey copies of the icons: the pictures of empty lists and of disabled choices.
    /// </summary>
    public static class StiGrayScaleImageHelper
    {
        #region Methods
        /// <summary>
        /// The icon in shades of grey (the luminance of each pixel), keeping its transparency; null for no icon.
        /// </summary>
        public static ImageSource Convert(StiScaleImage scaleImage)
        {
            return Convert(scaleImage.ToBitmapImage());
        }

        public static BitmapSource Convert(BitmapSource source)
        {
            if (source == null) return null;

            var bgra = new FormatConvertedBitmap(source, PixelFormats.Bgra32, null, 0);
            var stride = bgra.PixelWidth * 4;
            var pixels = new byte[stride * bgra.PixelHeight];
            bgra.CopyPixels(pixels, stride, 0);

            for (var index = 0; index < pixels.Length; index += 4)
            {
                var gray = (byte)(0.114 * pixels[index] + 0.587 * pixels[index + 1] + 0.299 * pixels[index + 2]);
                pixels[index] = gray;
                pixels[index + 1] = gray;
                pixels[index + 2] = gray;
            }

            var result = BitmapSource.Create(bgra.PixelWidth, bgra.PixelHeight, source.DpiX, source.DpiY, PixelFormats.Bgra32, null, pixels, stride);
            result.Freeze();
            return result;
        }
        #endregion
    }
}
