/*
 * Turns a relative icon path into a resource URI in the Stimulsoft.Report.Wpf assembly, then sets
 * it on a WPF Image or returns it as a BitmapImage. The AllSizes methods pick a _x1_5 or _x2 file
 * from the exact StiScale factor. SetScaleImage and GetBitmapImage only choose between the plain
 * file at scale id x1 and the _x2 file otherwise, and SetWithoutScale adds no suffix.
 */
using Stimulsoft.Base;
using Stimulsoft.Report.Wpf.ControlsV2;
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Stimulsoft.Report.Wpf
{
	/// <summary>
	/// Icon Helper Class
	/// </summary>
	public static class StiScaleIconHelper
	{
        /// <summary>
        /// Used by the methods that build paths from parts; the AllSizes methods write the assembly
        /// name out directly.
        /// </summary>
        private static string dllName = "Stimulsoft.Report.Wpf";

		#region Methods
        private static string GetFactor100150200()
        {
            // Exactly 1 gives no suffix, and up to 1.5 gives _x1_5, which also holds for factors
            // below 1. Above 1.5 up to 2 gives _x2 (e.g. 1.75), and above 2 falls back to the base
            // file.
            if (StiScale.Factor == 1)
                return string.Empty;

            if (StiScale.Factor <= 1.5)
                return "_x1_5";

            if (StiScale.Factor <= 2)
                return "_x2";

            return string.Empty;
        }

		/// <summary>
		/// Return image for all sizes
		/// </summary>
		public static System.Windows.Controls.Image GetScaleImageAllSizes(string path, int size)
        {
            return new Image { Width = size, Height = size, Stretch = Stretch.Uniform, Source = new BitmapImage(new Uri("/Stimulsoft.Report.Wpf;component/" + path + GetFactor100150200() + ".png", UriKind.RelativeOrAbsolute)) };
        }

        /// <summary>
        /// Return image for all sizes
        /// </summary>
        public static void SetScaleImageAllSizes(Image icon, string path, int size)
        {
            icon.Width = size;
            icon.Height = size;
            icon.Stretch = Stretch.Uniform;
            icon.Source = new BitmapImage(new Uri("/Stimulsoft.Report.Wpf;component/" + path + GetFactor100150200() + ".png", UriKind.RelativeOrAbsolute));
        }

        /// <summary>
        /// Return bitmap image for all sizes
        /// </summary>
        public static BitmapImage GetScaleBitmapAllSizes(string path, bool addPack = false)
        {
            // With addPack the string becomes an absolute pack URI; without it the URI stays
            // relative.
            return new BitmapImage(new Uri((addPack ? "pack://application:,,," : "") + "/Stimulsoft.Report.Wpf;component/" + path + GetFactor100150200() + ".png", UriKind.RelativeOrAbsolute));
        }

        /// <summary>
        /// Return image control
        /// </summary>
        public static Image GetScaleImage(string icon, int width, int height)
        {
            var image = new Image();
            // Delegates so that a new Image and an existing one get the same path, size and
            // stretch rules.
            SetScaleImage(image, icon, width, height);

            return image;
        }

        public static void SetWithoutScale(Image image, string icon)
        {
            image.IsHitTestVisible = false;
            // Stretch.None draws the bitmap at its own size, and hit testing is off so clicks pass
            // through to the element beneath.
            image.Stretch = Stretch.None;
            image.Source = new BitmapImage(new Uri("/" + dllName + ";component/" + icon + ".png", UriKind.RelativeOrAbsolute));
        }

        /// <summary>
        /// Set image
        /// </summary>
        public static void SetScaleImage(Image image, string icon, int width, int height)
        {
            string path;
            Stretch stretch;

			if (StiScale.Id == SystemScaleID.x1)
			{
				path = "/" + dllName + ";component/" + icon + ".png";
				stretch = Stretch.None;
			}
			else
			{
				// Any scale other than x1 loads the double-size file and shrinks it uniformly into
				// the given width and height.
				path = "/" + dllName + ";component/" + icon + "_x2.png";
				stretch = Stretch.Uniform;
			}

            image.IsHitTestVisible = false;
            image.Width = width;
            image.Height = height;
            image.Stretch = stretch;
            image.Source = new BitmapImage(new Uri(path, UriKind.RelativeOrAbsolute));
        }

        /// <summary>
        /// Return BitmapImage for current scale
        /// </summary>
        /// <param name="icon">Path to png image</param>
        /// <param name="addPack">Add pack://application:,,, path at the beginning of a string</param>
        public static BitmapImage GetBitmapImage(string icon, bool addPack = false)
        {
            string packPath = addPack ? "pack://application:,,," : "";
            string path = StiScale.Id == SystemScaleID.x1 ?
                packPath + "/" + dllName + ";component/" + icon + ".png" : packPath + "/" + dllName + ";component/" + icon + "_x2.png";

            return new BitmapImage(new Uri(path, UriKind.RelativeOrAbsolute));
        }
		#endregion
	}
}
