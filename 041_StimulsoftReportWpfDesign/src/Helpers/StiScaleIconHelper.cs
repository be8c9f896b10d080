/*
 * Builds WPF Image elements from PNG resources in the Stimulsoft.Report.WpfDesign assembly.
 * SetScaleImage picks the file and stretch from the current StiScale, and GetScaleImage applies it
 * to a new Image.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Stimulsoft.Base;

namespace Stimulsoft.Report.WpfDesign.Helpers
{
    public static class StiScaleIconHelper
    {
        public static Image GetScaleImage(string icon, int width, int height)
        {
            var result = new Image();
            SetScaleImage(result, icon, width, height);
            return result;
        }

        public static void SetScaleImage(Image image, string icon, int width, int height)
        {
            var uriString = string.Format("/Stimulsoft.Report.WpfDesign;component/{0}.png", icon);
            var stretch = Stretch.None;

            // At any scale other than x1, the _x2 file is loaded and Stretch.Uniform fits it into
            // the given width and height. At x1, Stretch.None shows the PNG at its own size.
            if (StiScale.Id != SystemScaleID.x1)
            {
                uriString = string.Format("/Stimulsoft.Report.WpfDesign;component/{0}_x2.png", icon);
                stretch = Stretch.Uniform;
            }

            image.Width = width;
            image.Height = height;
            image.Stretch = stretch;
            image.Source = new BitmapImage(new Uri(uriString, UriKind.RelativeOrAbsolute));
        }

    }
}
