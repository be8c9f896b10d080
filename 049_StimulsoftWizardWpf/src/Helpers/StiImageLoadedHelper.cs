/*
 * Builds WPF images from PNG resources in the Images folder of the Stimulsoft.Wizard.Wpf assembly
 * and picks the file for the current display scale. The Get methods return a new Image element and
 * the Set methods fill in an existing one. All four use the same rule: the base file at scale x1,
 * and the _x2 file with uniform stretch at any other scale. GetSuperBitmapImage instead picks its
 * file by StiScale.IconId and returns only the bitmap, so the caller sizes and stretches it.
 */
using Stimulsoft.Base;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Stimulsoft.Wizard.Wpf.Helpers
{
    internal static class StiImageLoadedHelper
    {
        #region Methods

        public static Image GetImage(string name, int width, int height)
        {
            string path;
            var stretch = Stretch.None;

            // Only x1 uses the base file and any other StiScale.Id takes the _x2 file, so the name
            // "Open" at x1 resolves to .../Images/Open.png.
            if (StiScale.Id == SystemScaleID.x1)
            {
                path = string.Format("pack://application:,,,/Stimulsoft.Wizard.Wpf;component/Images/{0}.png", name);
            }

            else
            {
                path = string.Format("pack://application:,,,/Stimulsoft.Wizard.Wpf;component/Images/{0}_x2.png", name);
                // Uniform stretch shrinks the _x2 bitmap into the width and height box and keeps
                // its aspect ratio, whereas Stretch.None at x1 draws the bitmap at its own pixel
                // size.
                stretch = Stretch.Uniform;
            }

            // Hit testing is turned off so that clicks and hover pass through to the element under
            // the icon.
            return new Image
            {
                Width = width,
                Height = height,
                Stretch = stretch,
                IsHitTestVisible = false,
                Source = new BitmapImage(new Uri(path, UriKind.RelativeOrAbsolute)),
            };
        }

        public static void SetImage(Image image, string name, int width, int height)
        {
            string path;
            var stretch = Stretch.None;

            if (StiScale.Id == SystemScaleID.x1)
            {
                path = string.Format("pack://application:,,,/Stimulsoft.Wizard.Wpf;component/Images/{0}.png", name);
            }
            else
            {
                path = string.Format("pack://application:,,,/Stimulsoft.Wizard.Wpf;component/Images/{0}_x2.png", name);
                stretch = Stretch.Uniform;
            }

            // Overwrites the size, stretch and source of the given element, so a null image throws
            // a NullReferenceException here.
            image.Width = width;
            image.Height = height;
            image.Stretch = stretch;
            image.IsHitTestVisible = false;
            image.Source = new BitmapImage(new Uri(path, UriKind.RelativeOrAbsolute));
        }

        public static Image GetWizardImage(string name, int width, int height)
        {
            string path;
            var stretch = Stretch.None;

            if (StiScale.Id == SystemScaleID.x1)
            {
                path = string.Format("pack://application:,,,/Stimulsoft.Wizard.Wpf;component/Images/{0}.png", name);
            }

            else
            {
                path = string.Format("pack://application:,,,/Stimulsoft.Wizard.Wpf;component/Images/{0}_x2.png", name);
                stretch = Stretch.Uniform;
            }

            return new Image
            {
                Width = width,
                Height = height,
                Stretch = stretch,
                IsHitTestVisible = false,
                Source = new BitmapImage(new Uri(path, UriKind.RelativeOrAbsolute)),
            };
        }

        public static void SetWizardImage(Image image, string name, int width, int height)
        {
            string path;
            var stretch = Stretch.None;

            if (StiScale.Id == SystemScaleID.x1)
            {
                path = string.Format("pack://application:,,,/Stimulsoft.Wizard.Wpf;component/Images/{0}.png", name);
            }
            else
            {
                path = string.Format("pack://application:,,,/Stimulsoft.Wizard.Wpf;component/Images/{0}_x2.png", name);
                stretch = Stretch.Uniform;
            }

            image.Width = width;
            image.Height = height;
            image.Stretch = stretch;
            image.IsHitTestVisible = false;
            image.Source = new BitmapImage(new Uri(path, UriKind.RelativeOrAbsolute));
        }

        /// <summary>
        /// The icon-scale name from StiScaleUI.ToIconName is appended straight after path with no
        /// separator and before .png, so path must end exactly where that scale suffix belongs.
        /// </summary>
        public static BitmapImage GetSuperBitmapImage(string path)
        {
            var iconId = StiScale.IconId;
            // Caps the scale at x200 (128x128), so larger scales reuse that file and those files need not
            // exist.
            if (iconId > SystemScaleIconID.x200)
            {
                iconId = SystemScaleIconID.x200;
            }

            return new BitmapImage(new Uri(
                "/Stimulsoft.Wizard.Wpf;component/Images/" + path +
                StiScaleUI.ToIconName(iconId) + ".png",
                UriKind.RelativeOrAbsolute));
        }
        #endregion
    }
}
