/*
 * Loads dictionary icons from the assembly's Dictionary/Images resources into WPF Image elements
 * and picks the file by the current StiScale.Id. SetImage reconfigures an element the caller
 * passes in, GetImage returns a new one, and both apply the same name, stretch and size rules.
 */
using Stimulsoft.Base;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Stimulsoft.Wizard.Wpf.Dictionary
{
    internal static class StiDictionaryImagesCache
    {
        #region Fields
        private const string imagePath = "pack://application:,,,/Stimulsoft.Wizard.Wpf;component/Dictionary/Images/";
        #endregion

        #region Methods
        public static void SetImage(ref Image image, string name, int size = 16)
        {
            var scale = StiScale.Id;
            var newName = name;

            // Any scale other than x1 picks the _x2 file, so the name "Table" becomes
            // .../Dictionary/Images/Table_x2.png.
            if (scale != SystemScaleID.x1)
            {
                newName += "_x2";
            }

            // At x1 the bitmap is drawn at its own pixel size, while the _x2 file is stretched
            // uniformly to fit the requested size box.
            image.Stretch = scale == SystemScaleID.x1 ? Stretch.None : Stretch.Uniform;
            image.Source = new BitmapImage(new Uri(imagePath + newName + ".png", UriKind.RelativeOrAbsolute));
            image.IsHitTestVisible = false;
            image.Width = size;
            image.Height = size;
        }


        public static Image GetImage(string name, int width = 16, int height = 16)
        {
            var scale = StiScale.Id;
            var newName = name;

            if (scale != SystemScaleID.x1)
            {
                newName += "_x2";
            }

            return new Image
            {
                Stretch = scale == SystemScaleID.x1 ? Stretch.None : Stretch.Uniform,
                Source = new BitmapImage(new Uri(imagePath + newName + ".png", UriKind.RelativeOrAbsolute)),
                IsHitTestVisible = false,
                Width = width,
                Height = height,
            };
        }
        #endregion
    }
}
