using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using Stimulsoft.Base.Helpers;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Converts images to bytes and base64 strings and back.
    /// </summary>
    public static class StiImageConverter
    {
        #region Methods.ImageToBytes
        /// <summary>
        /// Returns the bytes of the image in its own format (PNG for images made in memory).
        /// A null image gives null.
        /// </summary>
        public static byte[] ImageToBytes(Image image, bool allowNulls = false)
        {
            if (image == null)
                return allowNulls ? null : new byte[0];

            using (var stream = new MemoryStream())
            {
                var format = image.RawFormat;

                // Images made in memory have the MemoryBmp format, which GDI+ cannot save.
                if (format.Guid == ImageFormat.MemoryBmp.Guid || GetEncoder(format) == null)
                    format = ImageFormat.Png;

                if (image is Metafile)
                {
                    using (var bitmap = new Bitmap(image))
                        bitmap.Save(stream, ImageFormat.Png);
                }
                else
                {
                    image.Save(stream, format);
                }

                return stream.ToArray();
            }
        }

        private static ImageCodecInfo GetEncoder(ImageFormat format)
        {
            foreach (var codec in ImageCodecInfo.GetImageEncoders())
            {
                if (codec.FormatID == format.Guid)
                    return codec;
            }
            return null;
        }
        #endregion

        #region Methods.BytesToImage
        public static Image BytesToImage(byte[] bytes)
        {
            return BytesToImage(bytes, 0, 0);
        }

        /// <summary>
        /// Makes an image of the bytes. Bitmaps keep their own size; a metafile is drawn into a bitmap
        /// of the width and height (stretched, or keeping its aspect ratio). WebP data is decoded by
        /// the WebP helper. Null or empty bytes give null.
        /// </summary>
        public static Image BytesToImage(byte[] bytes, int width, int height, bool stretch = true, bool aspectRatio = false)
        {
            if (bytes == null || bytes.Length == 0)
                return null;

            if (StiWebpHelper.IsWebp(bytes))
                return StiWebpHelper.ConvertWebpToImage(bytes);

            // The stream must stay open while the image lives, so it is not disposed here.
            var stream = new MemoryStream(bytes);
            var image = Image.FromStream(stream);

            if (image is Metafile metafile && width > 0 && height > 0)
            {
                var bitmap = new Bitmap(width, height);
                using (var g = Graphics.FromImage(bitmap))
                {
                    var rect = new RectangleF(0, 0, width, height);

                    if (!stretch || aspectRatio)
                    {
                        var scale = Math.Min((float)width / metafile.Width, (float)height / metafile.Height);
                        if (!stretch)
                            scale = Math.Min(scale, 1f);

                        var w = metafile.Width * scale;
                        var h = metafile.Height * scale;
                        rect = new RectangleF((width - w) / 2, (height - h) / 2, w, h);
                    }

                    g.DrawImage(metafile, rect);
                }

                metafile.Dispose();
                return bitmap;
            }

            return image;
        }

        /// <summary>
        /// Like BytesToImage, but gives null instead of an exception when the bytes are no image.
        /// </summary>
        public static Image TryBytesToImage(byte[] bytes, int width = 0, int height = 0, bool stretch = true, bool aspectRatio = false)
        {
            try
            {
                return BytesToImage(bytes, width, height, stretch, aspectRatio);
            }
            catch (ArgumentException)
            {
                return null;
            }
            catch (OutOfMemoryException)
            {
                // GDI+ reports unknown image data as out of memory.
                return null;
            }
            catch (ExternalException)
            {
                return null;
            }
        }
        #endregion

        #region Methods.String
        /// <summary>
        /// Makes an image of a base64 string; a data URI prefix ("data:image/png;base64,") is skipped.
        /// </summary>
        public static Image StringToImage(string str)
        {
            if (string.IsNullOrEmpty(str))
                return null;

            var index = str.IndexOf(";base64,", StringComparison.Ordinal);
            if (index >= 0)
                str = str.Substring(index + 8);

            return BytesToImage(Convert.FromBase64String(str));
        }

        #endregion
    }
}
