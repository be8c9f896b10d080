/*
 * Builds WPF Image controls for icons compiled into the ObtaFen assembly as resources, choosing
 * between a normal and an "_x2" PNG from the current StiScale.Id. The Get methods return a new
 * Image, while the Set methods reconfigure an Image the caller already holds, so an existing
 * control can switch icons in place. Three resource folders are served: Images,
 * PropertyGrid/Images and Dictionary/Images. No state is kept between calls, so each call reads
 * the scale anew.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Stimulsoft.Base;

namespace ObtaFen.Ribbon
{
    internal static class StiRibbonImageLoadedHelper
    {
        /// <summary>
        /// For example, name "Save" with width and height 16 gives
        /// "/ObtaFen;component/Images/Save.png" at 100 percent, and "Save_x2.png" shrunk into the
        /// same 16 by 16 box at any other scale.
        /// </summary>
        public static Image GetScaleIcon(string name, int width, int height)
        {
            var source = "";
            var stretch = Stretch.None;

            // Any scale other than 100 percent (SystemScaleID.x1) loads the "_x2" file, so every icon name
            // used here needs both a normal and an "_x2" picture in the same folder.
            if (StiScale.Id == SystemScaleID.x1)
            {
                source = $"/ObtaFen;component/Images/{name}.png";
                // Stretch.None draws the normal picture at its own pixel size, so width and height
                // only set the layout box around it.
                stretch = Stretch.None;
            }
            else
            {
                source = $"/ObtaFen;component/Images/{name}_x2.png";
                // Stretch.Uniform fits the larger "_x2" picture into the width and height box
                // while keeping its aspect ratio.
                stretch = Stretch.Uniform;
            }

            // IsHitTestVisible is false so that mouse input passes through the icon to the control
            // underneath it.
            return new Image()
            {
                Width = width,
                Height = height,
                Stretch = stretch,
                IsHitTestVisible = false,
                Source = new BitmapImage(new Uri(source, UriKind.RelativeOrAbsolute))
            };
        }

        /// <summary>
        /// Writes size, stretch, hit testing and source onto the given image in place of creating
        /// one, so a non-null image is needed.
        /// </summary>
        public static void SetScaleIcon(Image image, string name, int width, int height)
        {
            var source = "";
            var stretch = Stretch.None;

            if (StiScale.Id == SystemScaleID.x1)
            {
                source = $"/ObtaFen;component/Images/{name}.png";
                stretch = Stretch.None;
            }
            else
            {
                source = $"/ObtaFen;component/Images/{name}_x2.png";
                stretch = Stretch.Uniform;
            }

            image.Width = width;
            image.Height = height;
            image.Stretch = stretch;
            image.IsHitTestVisible = false;
            image.Source = new BitmapImage(new Uri(source, UriKind.RelativeOrAbsolute));
        }

        /// <summary>
        /// Same choice of file and stretch as GetScaleIcon, but the icons are read from the
        /// PropertyGrid/Images resource folder.
        /// </summary>
        public static Image GetPropGridScaleIcon(string name, int width, int height)
        {
            var source = "";
            var stretch = Stretch.None;

            if (StiScale.Id == SystemScaleID.x1)
            {
                source = $"/ObtaFen;component/PropertyGrid/Images/{name}.png";
                stretch = Stretch.None;
            }
            else
            {
                source = $"/ObtaFen;component/PropertyGrid/Images/{name}_x2.png";
                stretch = Stretch.Uniform;
            }

            return new Image()
            {
                Width = width,
                Height = height,
                Stretch = stretch,
                IsHitTestVisible = false,
                Source = new BitmapImage(new Uri(source, UriKind.RelativeOrAbsolute))
            };
        }

        /// <summary>
        /// Same choice of file and stretch as GetScaleIcon, but the icons are read from the
        /// Dictionary/Images resource folder.
        /// </summary>
        public static Image GetDictionaryScaleIcon(string name, int width, int height)
        {
            var source = "";
            var stretch = Stretch.None;

            if (StiScale.Id == SystemScaleID.x1)
            {
                source = $"/ObtaFen;component/Dictionary/Images/{name}.png";
                stretch = Stretch.None;
            }
            else
            {
                source = $"/ObtaFen;component/Dictionary/Images/{name}_x2.png";
                stretch = Stretch.Uniform;
            }

            return new Image()
            {
                Width = width,
                Height = height,
                Stretch = stretch,
                IsHitTestVisible = false,
                Source = new BitmapImage(new Uri(source, UriKind.RelativeOrAbsolute))
            };
        }

        /// <summary>
        /// In-place counterpart of GetDictionaryScaleIcon, writing into an image the caller passes,
        /// which must not be null.
        /// </summary>
        public static void SetDictionaryScaleIcon(Image image, string name, int width, int height)
        {
            var source = "";
            var stretch = Stretch.None;

            if (StiScale.Id == SystemScaleID.x1)
            {
                source = $"/ObtaFen;component/Dictionary/Images/{name}.png";
                stretch = Stretch.None;
            }
            else
            {
                source = $"/ObtaFen;component/Dictionary/Images/{name}_x2.png";
                stretch = Stretch.Uniform;
            }

            image.Width = width;
            image.Height = height;
            image.Stretch = stretch;
            image.IsHitTestVisible = false;
            image.Source = new BitmapImage(new Uri(source, UriKind.RelativeOrAbsolute));
        }
    }
}
