/*
 * Sets up or creates WPF Image elements whose PNG is picked from the ObtaFen assembly's resources
 * by the current display scale. The GetScaleImage overloads create a new Image and pass it to
 * SetScaleImage. The AllSizes pair instead chooses among three file variants by StiScale.Factor
 * and always stretches uniformly. Nothing is cached, so every call loads a new BitmapImage.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Stimulsoft.Base;

namespace ObtaFen.Helpers
{
    public static class StiDesignerScaleIconHelper
    {
        public static Image GetScaleImage(string icon, int width, int height)
        {
            var image = new Image();
            SetScaleImage(image, icon, width, height);
            return image;
        }

        public static Image GetScaleImage(string icon, int size)
        {
            var image = new Image();
            SetScaleImage(image, icon, size, size);
            return image;
        }

        public static void SetScaleImageAllSizes(Image image, string path, int size)
        {
            // Picks the suffix by factor: exactly 1 loads the base file, and for path "Add" a
            // factor of 1.25 loads "Add_x1_5.png" while 1.75 loads "Add_x2.png".
            string scaleStr = string.Empty;
            if (StiScale.Factor == 1)
                scaleStr = string.Empty;
            else if (StiScale.Factor <= 1.5)
                scaleStr = "_x1_5";
            else if (StiScale.Factor <= 2)
                scaleStr = "_x2";

            image.Width = size;
            image.Height = size;

            // Stretch is always Uniform, so whichever variant was loaded is scaled to fit the
            // size×size box.
            image.Stretch = Stretch.Uniform;
            image.Source = new BitmapImage(new Uri("/ObtaFen;component/" + path + scaleStr + ".png", UriKind.RelativeOrAbsolute));
        }

        public static Image GetScaleImageAllSizes(string path, int size)
        {
            string scaleStr = string.Empty;
            if (StiScale.Factor == 1)
                scaleStr = string.Empty;
            else if (StiScale.Factor <= 1.5)
                scaleStr = "_x1_5";
            else if (StiScale.Factor <= 2)
                scaleStr = "_x2";


            return new Image
            {
                Width = size,
                Height = size,
                Stretch = Stretch.Uniform,
                Source = new BitmapImage(new Uri("/ObtaFen;component/" + path + scaleStr + ".png", UriKind.RelativeOrAbsolute)),
                IsHitTestVisible = false
            };
        }

        /// <summary>
        /// At x1 the plain PNG is shown unscaled with Stretch.None. At any other id the "_x2" PNG
        /// is loaded and Uniform shrinks it into width×height; for example, icon "Open" at 16×16
        /// loads "/ObtaFen;component/Open_x2.png".
        /// </summary>
        public static void SetScaleImage(Image image, string icon, int width, int height)
        {
            string path;
            Stretch stretch = Stretch.None;
            if (StiScale.Id == SystemScaleID.x1)
            {
                path = string.Format("/ObtaFen;component/{0}.png", icon);
            }
            else
            {
                path = string.Format("/ObtaFen;component/{0}_x2.png", icon);
                stretch = Stretch.Uniform;
            }

            image.Width = width;
            image.Height = height;
            image.Stretch = stretch;
            image.Source = new BitmapImage(new Uri(path, UriKind.RelativeOrAbsolute));
        }

        /// <summary>
        /// Uses the same branch as the width/height overload, but for a square box.
        /// </summary>
        public static void SetScaleImage(Image image, string icon, int size)
        {
            string path;
            Stretch stretch = Stretch.None;
            if (StiScale.Id == SystemScaleID.x1)
            {
                path = string.Format("/ObtaFen;component/{0}.png", icon);
            }
            else
            {
                path = string.Format("/ObtaFen;component/{0}_x2.png", icon);
                stretch = Stretch.Uniform;
            }

            image.Width = size;
            image.Height = size;
            image.Stretch = stretch;
            image.Source = new BitmapImage(new Uri(path, UriKind.RelativeOrAbsolute));
        }
    }
}
