/*
 * Converts a Silverlight WriteableBitmap into an StiImage, in color or in gray, and passes it to
 * an IStiImageEncoder that writes it to a stream or returns its bytes. Both entry points
 * invalidate the bitmap, choose ToImage or ToGrayImage by isGrayscale, and then encode. The
 * converters walk the premultiplied ARGB Pixels array and undo the premultiplication for each
 * pixel.
 */
namespace Stimulsoft.Report.SL
{
	using System;
	using System.IO;
	using System.Windows;
	using System.Windows.Media.Imaging;

	using Stimulsoft.Base.ImageConverter;
	using Stimulsoft.Base.ImageConverter.IO;
	
	/// <summary>
	/// Get access to image serialization
	/// </summary>
	public static class StiImageEncoderHelper
	{
        #region Methods
        public static void SaveImage(Stream stream, WriteableBitmap writeableBitmap, IStiImageEncoder imageEncoder, bool isGrayscale)
        {            
            writeableBitmap.Invalidate();
            StiImage image = isGrayscale ? ToGrayImage(writeableBitmap) : ToImage(writeableBitmap);
            imageEncoder.Encode(image, stream);
        }

        public static byte[] SaveImageToByteArray(WriteableBitmap writeableBitmap, IStiImageEncoder imageEncoder, bool isGrayscale)
        {
            // A null bitmap gives a null result instead of encoded bytes.
            if (writeableBitmap == null) return null;

            writeableBitmap.Invalidate();
            StiImage image = isGrayscale ? ToGrayImage(writeableBitmap) : ToImage(writeableBitmap);
            return imageEncoder.EncodeToByteArray(image);
        }

        /// <summary>
        /// Converts a WriteableBitmap to StiImage
        /// </summary>
        private static StiImage ToImage(WriteableBitmap bitmap)
        {
            var image = new StiImage(bitmap.PixelWidth, bitmap.PixelHeight);

            try
            {
                for (int y = 0; y < bitmap.PixelHeight; y++)
                    for (int x = 0; x < bitmap.PixelWidth; x++)
                    {
                        // Pixels is a flat row-major array, so pixel (x, y) is at y * PixelWidth +
                        // x; in a 10-pixel-wide bitmap, (3, 2) is entry 23.
                        var p = bitmap.Pixels[y * bitmap.PixelWidth + x];

                        byte a = (byte)(p >> 24);
                        // Channels in Pixels are premultiplied by alpha, so each is divided by
                        // alpha as a fraction to recover the straight color: with a = 128, aP is
                        // about 0.502, and a stored red of 64 becomes 64 / 0.502, cast to 127.
                        float aP = (float)a / 255;
                        byte r = (byte)(((p >> 16) & 0xFF) / aP);
                        byte g = (byte)(((p >> 8) & 0xFF) / aP);
                        byte b = (byte)(((p) & 0xFF) / aP);
                        image.SetPixel(x, y, r, g, b, a);
                    }
            }
            catch (System.Security.SecurityException e)
            {
                // Reading Pixels can raise SecurityException, which is rethrown as
                // ArgumentException with the original kept as the inner exception.
                throw new ArgumentException("Bitmap cannot accessed", e);
            }

            return image;
        }

        private static StiImage ToGrayImage(WriteableBitmap bitmap)
        {
            var image = new StiImage(bitmap.PixelWidth, bitmap.PixelHeight);

            try
            {
                for (int y = 0; y < bitmap.PixelHeight; y++)
                    for (int x = 0; x < bitmap.PixelWidth; x++)
                    {
                        var p = bitmap.Pixels[y * bitmap.PixelWidth + x];

                        byte a = (byte)(p >> 24);
                        float aP = (float)a / 255;
                        byte r = (byte)(((p >> 16) & 0xFF) / aP);
                        byte g = (byte)(((p >> 8) & 0xFF) / aP);
                        byte b = (byte)(((p) & 0xFF) / aP);
                        
                        // This is a weighted sum of the recovered channels, with green counting
                        // most and blue least. Pure red (255, 0, 0) gives 76.245, truncated to 76,
                        // and alpha is kept as is.
                        byte gray = (byte)(0.299 * r + 0.587 * g + 0.114 * b);
                        image.SetPixel(x, y, gray, gray, gray, a);
                    }
            }
            catch (System.Security.SecurityException e)
            {
                throw new ArgumentException("Bitmap cannot accessed", e);
            }

            return image;
        }
        #endregion
    }
}
