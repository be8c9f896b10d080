/*
 * A themed WPF check box exposes its image through the Icon dependency property. It shows a pin
 * image and switches to a pinned image while checked. It returns to the pin image when unchecked.
 */
#pragma warning disable CS1591
namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class CheckBoxFavorite1 : System.Windows.Controls.CheckBox, IStiWpfV2Control
    {
        #region Properties
        /// <summary>
        /// Icon is registered without default metadata, so it is null until the constructor assigns
        /// the initial pin image.
        /// </summary>
        public static readonly System.Windows.DependencyProperty IconProperty = System.Windows.DependencyProperty.Register("Icon", typeof(System.Windows.Media.Imaging.BitmapImage), typeof(CheckBoxFavorite1));
        #endregion

        #region Methods
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.CheckBoxFavorite1;
        }
        #endregion

        public CheckBoxFavorite1()
        {
            // In the designer the constructor stops here, so no theme, icon or Checked and
            // Unchecked handlers are set up.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this);
            SetValue(IconProperty, Images.StiReportWpfImages.ToReportWpfBitmapImage(Images.StiReportWpfImages.Editor.Pin()));

            Checked += CheckBoxFavorite_CheckedChanged;
            Unchecked += CheckBoxFavorite_CheckedChanged;
        }

        #region Events
        /// <summary>
        /// One handler serves both Checked and Unchecked; because it tests IsChecked == true, an
        /// indeterminate (null) state shows the pin image like unchecked.
        /// </summary>
        private void CheckBoxFavorite_CheckedChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            SetValue(
                IconProperty,
                IsChecked == true
                    ? Images.StiReportWpfImages.ToReportWpfBitmapImage(Images.StiReportWpfImages.Editor.Pinned())
                    : Images.StiReportWpfImages.ToReportWpfBitmapImage(Images.StiReportWpfImages.Editor.Pin()));
        }
        #endregion
    }
}
#pragma warning restore CS1591
