/*
 * Builds WPF images from PNG resources embedded in the Stimulsoft.Accounts.Wpf assembly, picking a
 * plain or an "_x2" variant of each file from the current system scale. Every method makes the
 * same choice: at scale x1 it loads "{name}.png" from Images or Wizard/Images and shows it
 * unstretched, and at any other scale it loads "{name}_x2.png" with Uniform stretch so the larger
 * bitmap fits the requested box. The Get methods return a new Image and the Set methods
 * reconfigure an Image the caller already holds. All of them turn hit testing off on the image.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Stimulsoft.Accounts.Wpf
{
    internal static class StiImageLoadedHelper
    {
        #region Methods

        /// <summary>
        /// Returns only the bitmap, with no size or stretch, so the caller decides how an _x2 file
        /// is scaled. The pack URI is absolute even though the kind is RelativeOrAbsolute.
        /// </summary>
        public static BitmapImage GetImageSource(string name)
        {
            return new BitmapImage(new Uri((Base.StiScale.Id == Base.SystemScaleID.x1)
                ? $"pack://application:,,,/Stimulsoft.Accounts.Wpf;component/Images/{name}.png"
                : $"pack://application:,,,/Stimulsoft.Accounts.Wpf;component/Images/{name}_x2.png",
                UriKind.RelativeOrAbsolute));
        }

        /// <summary>
        /// Width and height set the layout box. At x1 the PNG is drawn at its own pixel size inside
        /// that box; at any other scale a name such as "Close" loads Images/Close_x2.png and
        /// shrinks it to fit.
        /// </summary>
        public static Image GetImage(string name, int width, int height)
        {
            string path = null;
            System.Windows.Media.Stretch stretch = System.Windows.Media.Stretch.None;
            if (Base.StiScale.Id == Base.SystemScaleID.x1)
            {
                path = $"pack://application:,,,/Stimulsoft.Accounts.Wpf;component/Images/{name}.png";
                stretch = System.Windows.Media.Stretch.None;
            }
            else
            {
                path = $"pack://application:,,,/Stimulsoft.Accounts.Wpf;component/Images/{name}_x2.png";
                // Uniform keeps the aspect ratio while the doubled bitmap is scaled into width by
                // height.
                stretch = System.Windows.Media.Stretch.Uniform;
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
        /// Makes the same choice as GetImage but applies it to an existing Image. The Source is
        /// replaced last, after size and stretch are set.
        /// </summary>
        public static void SetImage(Image image, string name, int width, int height)
        {
            string path = null;
            System.Windows.Media.Stretch stretch = System.Windows.Media.Stretch.None;
            if (Base.StiScale.Id == Base.SystemScaleID.x1)
            {
                path = $"pack://application:,,,/Stimulsoft.Accounts.Wpf;component/Images/{name}.png";
                stretch = System.Windows.Media.Stretch.None;
            }
            else
            {
                path = $"pack://application:,,,/Stimulsoft.Accounts.Wpf;component/Images/{name}_x2.png";
                stretch = System.Windows.Media.Stretch.Uniform;
            }
            image.Width = width;
            image.Height = height;
            image.Stretch = stretch;
            image.IsHitTestVisible = false;
            image.Source = new BitmapImage(new Uri(path, UriKind.RelativeOrAbsolute));
        }

        /// <summary>
        /// Wizard variant with a fixed 16 by 16 box, reading from the Wizard/Images folder instead
        /// of Images.
        /// </summary>
        public static Image GetWizardImage(string name)
        {
            string path = null;
            System.Windows.Media.Stretch stretch = System.Windows.Media.Stretch.None;
            if (Base.StiScale.Id == Base.SystemScaleID.x1)
            {
                path = $"pack://application:,,,/Stimulsoft.Accounts.Wpf;component/Wizard/Images/{name}.png";
                stretch = System.Windows.Media.Stretch.None;
            }
            else
            {
                path = $"pack://application:,,,/Stimulsoft.Accounts.Wpf;component/Wizard/Images/{name}_x2.png";
                stretch = System.Windows.Media.Stretch.Uniform;
            }
            return new Image
            {
                Width = 16,
                Height = 16,
                Stretch = stretch,
                IsHitTestVisible = false,
                Source = new BitmapImage(new Uri(path, UriKind.RelativeOrAbsolute))
            };
        }

        /// <summary>
        /// Matches GetImage except that it reads from Wizard/Images.
        /// </summary>
        public static Image GetWizardImage(string name, int width, int height)
        {
            string path = null;
            System.Windows.Media.Stretch stretch = System.Windows.Media.Stretch.None;
            if (Base.StiScale.Id == Base.SystemScaleID.x1)
            {
                path = $"pack://application:,,,/Stimulsoft.Accounts.Wpf;component/Wizard/Images/{name}.png";
                stretch = System.Windows.Media.Stretch.None;
            }
            else
            {
                path = $"pack://application:,,,/Stimulsoft.Accounts.Wpf;component/Wizard/Images/{name}_x2.png";
                stretch = System.Windows.Media.Stretch.Uniform;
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
        /// Updates the caller's Image in place from Wizard/Images and otherwise matches SetImage.
        /// </summary>
        public static void SetWizardImage(Image image, string name, int width, int height)
        {
            string path = null;
            System.Windows.Media.Stretch stretch = System.Windows.Media.Stretch.None;
            if (Base.StiScale.Id == Base.SystemScaleID.x1)
            {
                path = $"pack://application:,,,/Stimulsoft.Accounts.Wpf;component/Wizard/Images/{name}.png";
                stretch = System.Windows.Media.Stretch.None;
            }
            else
            {
                path = $"pack://application:,,,/Stimulsoft.Accounts.Wpf;component/Wizard/Images/{name}_x2.png";
                stretch = System.Windows.Media.Stretch.Uniform;
            }
            image.Width = width;
            image.Height = height;
            image.Stretch = stretch;
            image.IsHitTestVisible = false;
            image.Source = new BitmapImage(new Uri(path, UriKind.RelativeOrAbsolute));
        }

        #endregion
    }
}
