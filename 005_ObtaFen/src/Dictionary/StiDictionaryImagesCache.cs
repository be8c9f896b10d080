/*
 * Builds WPF Image elements for dictionary icons from the Dictionary/Images pack folder, choosing
 * the plain or "_x2" PNG by StiScale.Id. The StiImagesID overload keeps one BitmapImage per id in
 * a static array that is sized when the type is initialized. The string overloads load a new
 * bitmap on every call. Collect empties the cache.
 */
using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using Stimulsoft.Base;

namespace ObtaFen.Dictionary
{
    internal static class StiDictionaryImagesCache
    {
        #region Fields
        /// <summary>
        /// Slot i holds the bitmap for the StiImagesID whose value is i, so id values must stay
        /// below the enum's value count. A null slot means the bitmap has not been loaded yet.
        /// </summary>
        private static readonly BitmapImage[] images;
        private const string imagePath = "pack://application:,,,/ObtaFen;component/Dictionary/Images/";
        #endregion

        #region Methods
        static StiDictionaryImagesCache()
        {
            int count = Enum.GetValues(typeof(StiImagesID)).Length;
            images = new BitmapImage[count];
        }

        /// <summary>
        /// Only sets properties on the passed Image. At x1, Stretch.None shows the PNG at its
        /// native size; otherwise the "_x2" file is shrunk by Stretch.Uniform into a size×size box.
        /// </summary>
        public static void SetImage(ref Image image, string name, int size = 16)
        {
            var scale = StiScale.Id;

            string iconName = name;
            if (scale != SystemScaleID.x1) iconName += "_x2";

            image.Stretch = scale != SystemScaleID.x1 ? Stretch.Uniform : Stretch.None;
            image.Source = new BitmapImage(new Uri(imagePath + iconName + ".png", UriKind.RelativeOrAbsolute));
            image.IsHitTestVisible = false;
            image.Width = size;
            image.Height = size;
        }

        public static Image GetImage(string name, int width = 16, int height = 16)
        {
            var scale = StiScale.Id;

            string iconName = name;
            if (scale != SystemScaleID.x1) iconName += "_x2";

            return new Image()
            {
                Stretch = scale != SystemScaleID.x1 ? Stretch.Uniform : Stretch.None,
                Source = new BitmapImage(new Uri(imagePath + iconName + ".png", UriKind.RelativeOrAbsolute)),
                IsHitTestVisible = false,
                Width = width,
                Height = height,
            };
        }

        public static Image GetImage(StiImagesID id)
        {
            var index = (int)id;

            // A cached bitmap keeps the suffix chosen when it was first loaded, even if
            // StiScale.Id changes later, until Collect clears its slot. Stretch is worked out
            // again on every call.
            var image = images[index];
            var scale = StiScale.Id;

            if (image == null)
            {
                string iconName = id.ToString();
                if (scale != SystemScaleID.x1) iconName += "_x2";

                image = new BitmapImage(new Uri(imagePath + iconName + ".png", UriKind.RelativeOrAbsolute));
                images[index] = image;
            }

            return new Image()
            {
                Stretch = scale != SystemScaleID.x1 ? Stretch.Uniform : Stretch.None,
                Source = image,
                Width = 16,
                Height = 16,
            };
        }

        /// <summary>
        /// Nulls every slot without resizing the array, so the next GetImage(StiImagesID) reloads
        /// from the pack URI using the scale current at that moment.
        /// </summary>
        public static void Collect()
        {
            for (int index = 0, count = images.Length; index < count; index++)
            {
                images[index] = null;
            }
        }
        #endregion
    }
}
