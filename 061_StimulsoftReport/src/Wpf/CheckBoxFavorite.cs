/*
 * Shows a pin-style toggle: a WPF check box whose Icon dependency property holds the Pin image
 * while unchecked and the Pinned image while checked. The constructor sets the unchecked image,
 * and one handler on both Checked and Unchecked swaps the image to match IsChecked.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Stimulsoft.Report.Wpf
{
    [DesignTimeVisible(false)]
    public sealed class CheckBoxFavorite : CheckBox
    {
        /// <summary>
        /// Static, so each image loads once on first request and is then shared by every instance
        /// of this control.
        /// </summary>
        private static BitmapImage favoritesImage;
        private static BitmapImage favoritesYellowImage;

        public CheckBoxFavorite()
        {
            this.Icon = GetFavoritesImage();

            this.Checked += new RoutedEventHandler(CheckBoxFavorite_CheckedChanged);
            this.Unchecked += new RoutedEventHandler(CheckBoxFavorite_CheckedChanged);
        }

        private static BitmapImage GetFavoritesImage()
        {
            if (favoritesImage == null)
                favoritesImage = StiScaleIconHelper.GetBitmapImage("Themes/Office2013/Favorites", false);

            return favoritesImage;
        }

        private static BitmapImage GetFavoritesYellowImage()
        {
            if (favoritesYellowImage == null)
                favoritesYellowImage = StiScaleIconHelper.GetBitmapImage("Themes/Office2013/FavoritesYellow", false);

            return favoritesYellowImage;
        }

        /// <summary>
        /// Registered without metadata, so Icon defaults to null; the constructor assigns the
        /// unchecked image before any check-state change.
        /// </summary>
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(BitmapImage), typeof(CheckBoxFavorite));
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
            // IsChecked is a nullable bool, so the comparison with true sends the indeterminate
            // state (null) to the unchecked image, like false.
            this.Icon = this.IsChecked == true ? GetFavoritesYellowImage() : GetFavoritesImage();
        }
    }
}
