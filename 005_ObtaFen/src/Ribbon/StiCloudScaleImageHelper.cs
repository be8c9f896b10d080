/*
 * Every method repeats one branch: at SystemScaleID.x1 it loads the plain PNG with Stretch.None,
 * otherwise the "_x2" PNG with Stretch.Uniform so the larger bitmap fits the requested box. The
 * methods differ only in the resource folder (Images, PropertyGrid/Images or Dictionary/Images),
 * in whether they return a new Image or fill in the caller's, and in square versus width/height
 * sizing. Each call builds a new BitmapImage with no caching. Every result is made
 * non-hit-testable, so mouse input reaches the elements beneath it.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Stimulsoft.Base;

namespace ObtaFen.Ribbon
{
    /// <summary>
    /// Builds WPF Image elements for icons packed under the ObtaFen assembly,
    /// picking the plain or "_x2" bitmap by the current StiScale.Id.
    /// </summary>
    internal static class StiCloudScaleImageHelper
    {
        /// <summary>
        /// For example, name "Save" with size 16 at a non-x1 scale gives a 16×16 Image showing
        /// "/ObtaFen;component/Images/Save_x2.png", scaled down uniformly.
        /// </summary>
        public static Image GetScaleIcon(string name, int size)
        {
            string path;
            Stretch stretch = Stretch.None;

            // Any id other than x1 is treated the same way here, so every non-x1 scale shares the
            // single "_x2" file.
            if (StiScale.Id == SystemScaleID.x1)
            {
                path = string.Format("/ObtaFen;component/Images/{0}.png", name);
            }
            else
            {
                path = string.Format("/ObtaFen;component/Images/{0}_x2.png", name);
                stretch = Stretch.Uniform;
            }

            return new Image
            {
                Width = size,
                Height = size,
                Stretch = stretch,
                IsHitTestVisible = false,
                Source = new BitmapImage(new Uri(path, UriKind.RelativeOrAbsolute))
            };
        }

        /// <summary>
        /// Width and height are set separately. With Uniform stretch, a non-square box keeps the
        /// bitmap's aspect ratio instead of distorting it.
        /// </summary>
        public static Image GetScaleIcon(string name, int width, int height)
        {
            string path;
            Stretch stretch = Stretch.None;

            if (StiScale.Id == SystemScaleID.x1)
            {
                path = string.Format("/ObtaFen;component/Images/{0}.png", name);
            }
            else
            {
                path = string.Format("/ObtaFen;component/Images/{0}_x2.png", name);
                stretch = Stretch.Uniform;
            }

            return new Image
            {
                Width = width,
                Height = height,
                Stretch = stretch,
                IsHitTestVisible = false,
                Source = new BitmapImage(new Uri(path, UriKind.RelativeOrAbsolute))
            };
        }

        /// <summary>
        /// Overwrites size, stretch, hit testing and source on an existing Image, so an element
        /// that is already placed can switch icons in place.
        /// </summary>
        public static void SetScaleIcon(Image image, string name, int size)
        {
            string path;
            Stretch stretch = Stretch.None;

            if (StiScale.Id == SystemScaleID.x1)
            {
                path = string.Format("/ObtaFen;component/Images/{0}.png", name);
            }
            else
            {
                path = string.Format("/ObtaFen;component/Images/{0}_x2.png", name);
                stretch = Stretch.Uniform;
            }

            image.Width = size;
            image.Height = size;
            image.Stretch = stretch;
            image.IsHitTestVisible = false;
            image.Source = new BitmapImage(new Uri(path, UriKind.RelativeOrAbsolute));
        }

        /// <summary>
        /// Works like the square overload, but with separate width and height.
        /// </summary>
        public static void SetScaleIcon(Image image, string name, int width, int height)
        {
            string path;
            Stretch stretch = Stretch.None;

            if (StiScale.Id == SystemScaleID.x1)
            {
                path = string.Format("/ObtaFen;component/Images/{0}.png", name);
            }
            else
            {
                path = string.Format("/ObtaFen;component/Images/{0}_x2.png", name);
                stretch = Stretch.Uniform;
            }

            image.Width = width;
            image.Height = height;
            image.Stretch = stretch;
            image.IsHitTestVisible = false;
            image.Source = new BitmapImage(new Uri(path, UriKind.RelativeOrAbsolute));
        }

        /// <summary>
        /// Reads from the PropertyGrid/Images folder; that path is the only difference from
        /// GetScaleIcon(name, width, height).
        /// </summary>
        public static Image GetPropGridScaleIcon(string name, int width, int height)
        {
            string path;
            Stretch stretch = Stretch.None;

            if (StiScale.Id == SystemScaleID.x1)
            {
                path = string.Format("/ObtaFen;component/PropertyGrid/Images/{0}.png", name);
            }
            else
            {
                path = string.Format("/ObtaFen;component/PropertyGrid/Images/{0}_x2.png", name);
                stretch = Stretch.Uniform;
            }

            return new Image
            {
                Width = width,
                Height = height,
                Stretch = stretch,
                IsHitTestVisible = false,
                Source = new BitmapImage(new Uri(path, UriKind.RelativeOrAbsolute))
            };
        }

        /// <summary>
        /// Uses the same Dictionary/Images folder as StiDictionaryImagesCache, but loads a new
        /// bitmap on each call instead of going through that cache.
        /// </summary>
        public static Image GetDictionaryScaleIcon(string name, int width, int height)
        {
            string path;
            Stretch stretch = Stretch.None;

            if (StiScale.Id == SystemScaleID.x1)
            {
                path = string.Format("/ObtaFen;component/Dictionary/Images/{0}.png", name);
            }
            else
            {
                path = string.Format("/ObtaFen;component/Dictionary/Images/{0}_x2.png", name);
                stretch = Stretch.Uniform;
            }

            return new Image
            {
                Width = width,
                Height = height,
                Stretch = stretch,
                IsHitTestVisible = false,
                Source = new BitmapImage(new Uri(path, UriKind.RelativeOrAbsolute))
            };
        }

        /// <summary>
        /// Fill-in counterpart of GetDictionaryScaleIcon that gives the caller's Image a square
        /// size.
        /// </summary>
        public static void SetDictionaryScaleIcon(Image image, string name, int size)
        {
            string path;
            Stretch stretch = Stretch.None;

            if (StiScale.Id == SystemScaleID.x1)
            {
                path = string.Format("/ObtaFen;component/Dictionary/Images/{0}.png", name);
            }
            else
            {
                path = string.Format("/ObtaFen;component/Dictionary/Images/{0}_x2.png", name);
                stretch = Stretch.Uniform;
            }

            image.Width = size;
            image.Height = size;
            image.Stretch = stretch;
            image.IsHitTestVisible = false;
            image.Source = new BitmapImage(new Uri(path, UriKind.RelativeOrAbsolute));
        }
    }
}
