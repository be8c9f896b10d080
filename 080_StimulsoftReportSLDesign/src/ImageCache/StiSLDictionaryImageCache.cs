/*
 * Loads dictionary icons as BitmapImage objects from PNG resources named after each
 * StiDictionaryImageId, and keeps one bitmap per id in a static dictionary. GetImage and GetSource
 * look the id up first and otherwise call CreateImage, which builds the bitmap and stores it.
 * Dispose empties the dictionary, so the next request loads the bitmap again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Stimulsoft.Report.SLDesign.ImageCache
{
    internal static class StiSLDictionaryImageCache
    {
        #region Fields
        private static Dictionary<StiDictionaryImageId, BitmapImage> imageCache = new Dictionary<StiDictionaryImageId, BitmapImage>();
        #endregion

        #region Methods
        public static Image GetImage(StiDictionaryImageId id)
        {
            BitmapImage image = null;

            if (!imageCache.ContainsKey(id))
            {
                image = CreateImage(id);
            }
            else
            {
                image = imageCache[id];
            }

            // A new 16 by 16 Image element is built on each call while the bitmap itself is
            // shared, because an element can sit in only one visual parent.
            return new Image()
            {
                Width = 16,
                Height = 16,
                Source = image
            };
        }

        /// <summary>
        /// The cached bitmap of the id, for an image the caller already holds.
        /// </summary>
        public static BitmapImage GetSource(StiDictionaryImageId id)
        {
            return imageCache.ContainsKey(id) ? imageCache[id] : CreateImage(id);
        }

        static BitmapImage CreateImage(StiDictionaryImageId id)
        {
            BitmapImage image = new BitmapImage(new Uri(string.Format("/Stimulsoft.Report.SLDesign;component/Dictionary/Images/{0}.png", id.ToString()), UriKind.RelativeOrAbsolute));
            // Add throws on a key that is already present; both callers reach here only after
            // ContainsKey has returned false.
            imageCache.Add(id, image);

            return image;
        }

        public static void Dispose()
        {
            if (imageCache != null)
            {
                imageCache.Clear();
            }
        } 
        #endregion
    }
}
