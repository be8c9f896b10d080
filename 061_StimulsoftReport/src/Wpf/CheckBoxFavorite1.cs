/*
 * Shows a pin-style toggle: a WPF check box whose Icon dependency property holds the Pin image
 * while unchecked and the Pinned image while checked. Loaded images are cached in static fields,
 * and one handler subscribed to both Checked and Unchecked picks the image from IsChecked.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Stimulsoft.Report.Wpf
{
    [DesignTimeVisible(false)]
    public sealed class CheckBoxFavorite1 : CheckBox
    {
        /// <summary>
        /// Cached per type rather than per instance; the null check in each getter loads the image
        /// on first use only.
        /// </summary>
        private static BitmapImage favoritesImage;
        private static BitmapImage favoritesYellowImage;

        public CheckBoxFavorite1()
        {
            this.Icon = GetFavoritesImage();

            this.Checked += new RoutedEventHandler(CheckBoxFavorite_CheckedChanged);
            this.Unchecked += new RoutedEventHandler(CheckBoxFavorite_CheckedChanged);
        }

        private static BitmapImage GetFavoritesImage()
        {
            if (favoritesImage == null)
                favoritesImage = StiScaleIconHelper.GetBitmapImage("Themes/Office2013/Pin", false);

            return favoritesImage;
        }

        private static BitmapImage GetFavoritesYellowImage()
        {
            if (favoritesYellowImage == null)
                favoritesYellowImage = StiScaleIconHelper.GetBitmapImage("Themes/Office2013/Pinned", false);

            return favoritesYellowImage;
        }

        /// <summary>
        /// No default value is registered, so Icon stays null until the constructor sets the Pin
        /// image.
        /// </summary>
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(BitmapImage), typeof(CheckBoxFavorite1));
        public BitmapImage Icon
        {
            get
            {
                return (BitmapImage)GetValue(IconProperty);
            }
            set
            {
                SetValue(IconProperty, value);
            }
        }        

        private void CheckBoxFavorite_CheckedChanged(object sender, RoutedEventArgs e)
        {
            // Only an IsChecked of exactly true shows Pinned; both false and the null
            // indeterminate state show Pin.
            this.Icon = this.IsChecked == true ? GetFavoritesYellowImage() : GetFavoritesImage();
        }
    }
}
