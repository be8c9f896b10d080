using System;
using System.Drawing;
using System.IO;

namespace Stimulsoft.Base.Services
{
    /// <summary>
    /// Names the picture of a service: a resource in the assembly of the given type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class StiServiceBitmapAttribute : Attribute
    {
        #region Properties
        public Type Type { get; }

        public string BitmapName { get; }

        /// <summary>
        /// Gets the resource name of the large picture, or null.
        /// </summary>
        public string LargeBitmapName { get; }

        /// <summary>
        /// Gets the resource names of the pictures for the dark theme, or null.
        /// </summary>
        public string DarkBitmapName { get; }

        public string DarkLargeBitmapName { get; }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the resource name of the picture of the service type, or null when the type
        /// and its base types carry no such attribute.
        /// </summary>
        public static string GetImagePath(Type serviceType)
        {
            var attr = (StiServiceBitmapAttribute)GetCustomAttribute(serviceType, typeof(StiServiceBitmapAttribute), true);
            return attr?.BitmapName;
        }

        public static Image GetImage(Type serviceType)
        {
            return GetImage(serviceType, true);
        }

        /// <summary>
        /// Returns the picture of the service type; a blank 16 x 16 picture when its resource is
        /// not in the assembly. With makeTransparent, the color of the lower-left pixel of a bitmap
        /// becomes transparent.
        /// </summary>
        public static Image GetImage(Type serviceType, bool makeTransparent)
        {
            var attr = (StiServiceBitmapAttribute)GetCustomAttribute(serviceType, typeof(StiServiceBitmapAttribute), true);
            return LoadImage(attr?.Type, attr?.BitmapName, makeTransparent);
        }

        internal static Image LoadImage(Type type, string bitmapName, bool makeTransparent)
        {
            Stream stream = null;
            if (type != null && bitmapName != null)
                stream = type.Assembly.GetManifestResourceStream(bitmapName);

            if (stream == null)
                return new Bitmap(16, 16);

            using (stream)
            using (var image = Image.FromStream(stream))
            {
                var bitmap = new Bitmap(image);
                if (makeTransparent && bitmapName.EndsWith(".bmp", StringComparison.OrdinalIgnoreCase))
                    bitmap.MakeTransparent(bitmap.GetPixel(0, bitmap.Height - 1));

                return bitmap;
            }
        }
        #endregion

        #region Constructors
        public StiServiceBitmapAttribute(Type type, string bitmapName)
        {
            this.Type = type;
            this.BitmapName = bitmapName;
        }

        public StiServiceBitmapAttribute(Type type, string bitmapName, string darkBitmapName) : this(type, bitmapName, null, darkBitmapName, null)
        {
        }

        public StiServiceBitmapAttribute(Type type, string bitmapName, string largeBitmapName, string darkBitmapName) : this(type, bitmapName, largeBitmapName, darkBitmapName, null)
        {
        }

        public StiServiceBitmapAttribute(Type type, string bitmapName, string largeBitmapName, string darkBitmapName, string darkLargeBitmapName) : this(type, bitmapName)
        {
            this.LargeBitmapName = largeBitmapName;
            this.DarkBitmapName = darkBitmapName;
            this.DarkLargeBitmapName = darkLargeBitmapName;
        }
        #endregion
    }
}
