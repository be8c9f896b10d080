using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Reflection;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Loads images from the resources of assemblies and makes resized, grey and disabled copies.
    /// </summary>
    public static class StiImageUtils
    {
        #region Fields
        /// <summary>
        /// The size of the placeholder made for an image which is not in the resources.
        /// </summary>
        internal const int PlaceholderSize = 16;
        #endregion

        #region Methods.GetImage
        public static Bitmap GetImage(Type type, string imageName, StiErrorProcessing errorProcessing)
        {
            return GetImage(type.Assembly, imageName, true, errorProcessing);
        }

        public static Bitmap GetImage(Type type, string imageName, bool makeTransparent = true)
        {
            return GetImage(type.Assembly, imageName, makeTransparent, StiErrorProcessing.Exception);
        }

        public static Bitmap GetImage(string assemblyName, string imageName, StiErrorProcessing errorProcessing)
        {
            return GetImage(assemblyName, imageName, true, errorProcessing);
        }

        public static Bitmap GetImage(string assemblyName, string imageName, bool makeTransparent = true, 
            StiErrorProcessing errorProcessing = StiErrorProcessing.Exception)
        {
            var assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == assemblyName);
            return GetImage(assembly, imageName, makeTransparent, errorProcessing);
        }

        public static Image GetImage(Assembly assembly, string imageName)
        {
            return GetImage(assembly, imageName, true, StiErrorProcessing.Exception);
        }

        /// <summary>
        /// Loads the bitmap from the manifest resource of the assembly; makeTransparent clears the
        /// default transparent color of bitmaps which have no alpha channel. An image which is not in
        /// the resources gives a blank (transparent) placeholder.
        /// </summary>
        public static Bitmap GetImage(Assembly assembly, string imageName, bool makeTransparent, StiErrorProcessing errorProcessing)
        {
            var stream = assembly?.GetManifestResourceStream(imageName);
            if (stream == null)
                return new Bitmap(PlaceholderSize, PlaceholderSize);

            using (stream)
            using (var image = Image.FromStream(stream))
            {
                var bitmap = new Bitmap(image);

                if (makeTransparent && !Image.IsAlphaPixelFormat(image.PixelFormat))
                    bitmap.MakeTransparent();

                return bitmap;
            }
        }
        #endregion

        #region Methods.Convert
        /// <summary>
        /// Returns a copy of the image drawn at the width and height with high quality.
        /// </summary>
        public static Bitmap ResizeImage(Image image, int width, int height)
        {
            var bitmap = new Bitmap(Math.Max(1, width), Math.Max(1, height));

            using (var g = Graphics.FromImage(bitmap))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                g.SmoothingMode = SmoothingMode.HighQuality;

                g.DrawImage(image, 0, 0, bitmap.Width, bitmap.Height);
            }

            return bitmap;
        }

        /// <summary>
        /// Returns a grey copy of the image.
        /// </summary>
        public static Bitmap ConvertToGrayscale(Image image)
        {
            var matrix = new ColorMatrix(new[]
            {
                new[] { 0.299f, 0.299f, 0.299f, 0, 0 },
                new[] { 0.587f, 0.587f, 0.587f, 0, 0 },
                new[] { 0.114f, 0.114f, 0.114f, 0, 0 },
                new[] { 0f, 0, 0, 1, 0 },
                new[] { 0f, 0, 0, 0, 1 }
            });

            return DrawWithMatrix(image, matrix);
        }

        /// <summary>
        /// Returns a grey, half transparent copy of the image, as disabled controls show it.
        /// </summary>
        public static Bitmap ConvertToDisabled(Bitmap image)
        {
            var matrix = new ColorMatrix(new[]
            {
                new[] { 0.299f, 0.299f, 0.299f, 0, 0 },
                new[] { 0.587f, 0.587f, 0.587f, 0, 0 },
                new[] { 0.114f, 0.114f, 0.114f, 0, 0 },
                new[] { 0f, 0, 0, 0.5f, 0 },
                new[] { 0.2f, 0.2f, 0.2f, 0, 1 }
            });

            return DrawWithMatrix(image, matrix);
        }

        /// <summary>
        /// Makes the color of the top-left pixel transparent in the whole bitmap, in place.
        /// </summary>
        public static void MakeImageBackgroundAlphaZero(Bitmap image)
        {
            if (image == null)
                return;

            image.MakeTransparent(image.GetPixel(0, 0));
        }

        private static Bitmap DrawWithMatrix(Image image, ColorMatrix matrix)
        {
            if (image == null)
                return null;

            var bitmap = new Bitmap(image.Width, image.Height);

            using (var g = Graphics.FromImage(bitmap))
            using (var attributes = new ImageAttributes())
            {
                attributes.SetColorMatrix(matrix);
                g.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
            }

            return bitmap;
        }
        #endregion
    }
}
