/*
 * A check box whose Icon dependency property switches between a plain favorites bitmap and a
 * yellow one as the box is checked and unchecked. The constructor loads the default theme and sets
 * the plain icon as the starting value. It then wires both Checked and Unchecked to one handler,
 * which picks the image from the current IsChecked. In design mode the constructor returns early,
 * so no theme, icon or handler is set up.
 */
#region Using directives

using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
#endregion

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class CheckBoxFavorite : CheckBox, IStiWpfV2Control
    {
        #region Fields
        /// <summary>
        /// Registered with no CLR wrapper and no default value; it holds a BitmapImage that
        /// templates read by name.
        /// </summary>
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(BitmapImage), typeof(CheckBoxFavorite));
        #endregion

        #region Methods
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.CheckBoxFavorite;
        }
        #endregion

        #region EventHandlers
        private void CheckBoxFavorite_CheckedChanged(object sender, RoutedEventArgs e)
        {
            // IsChecked == true treats both false and the indeterminate null as not favorite, so
            // only a checked box shows the yellow icon.
            this.SetValue(IconProperty, IsChecked == true ?
                Images.StiReportWpfImages.ToReportWpfBitmapImage(Images.StiReportWpfImages.Editor.FavoritesYellow()) :
                Images.StiReportWpfImages.ToReportWpfBitmapImage(Images.StiReportWpfImages.Editor.Favorites()));
        }
        #endregion

        #region Constructors
        public CheckBoxFavorite()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);

            this.SetValue(IconProperty, Images.StiReportWpfImages.ToReportWpfBitmapImage(Images.StiReportWpfImages.Editor.Favorites()));

            this.Checked += new RoutedEventHandler(CheckBoxFavorite_CheckedChanged);
            this.Unchecked += new RoutedEventHandler(CheckBoxFavorite_CheckedChanged);
        }
        #endregion
    }
}
