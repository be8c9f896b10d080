/*
 * A toggle button that holds two bitmap images as dependency properties, one for the normal look
 * and one for the pressed look; the class only stores them, and nothing here switches between
 * them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Imaging;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Wpf
{
    /// <summary>
    /// Keeps the control out of design-time component lists.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiCloudFavoriteButton : ToggleButton
    {
        #region Properties
        /// <summary>
        /// Registered without metadata, so the property reads null until a value is set; the same
        /// holds for PressedSource.
        /// </summary>
        public static readonly DependencyProperty NormalSourceProperty = DependencyProperty.Register("NormalSource", typeof(BitmapImage), typeof(Stimulsoft.Report.Wpf.StiCloudFavoriteButton));
        public BitmapImage NormalSource
        {
            get { return (BitmapImage)GetValue(NormalSourceProperty); }
            set { SetValue(NormalSourceProperty, value); }
        }

        public static readonly DependencyProperty PressedSourceProperty = DependencyProperty.Register("PressedSource", typeof(BitmapImage), typeof(Stimulsoft.Report.Wpf.StiCloudFavoriteButton));
        public BitmapImage PressedSource
        {
            get { return (BitmapImage)GetValue(PressedSourceProperty); }
            set { SetValue(PressedSourceProperty, value); }
        }
        #endregion Properties

        #region Constructor
        public StiCloudFavoriteButton() { }
        #endregion Constructor
    }
}
