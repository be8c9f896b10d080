/*
 * A control that exposes IsActive and a Bitmap dependency property. Outside the designer, each
 * instance loads the default theme and then sets Bitmap to the white progress image converted to a
 * BitmapImage.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Wpf;
using Stimulsoft.Report.Wpf.Images;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class ProgressWhiteControl : Control, IStiWpfV2Control
    {
        #region DependencyProperty
        /// <summary>
        /// Defaults to false, and nothing in this class reads it.
        /// </summary>
        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register(
            "IsActive",
            typeof(bool),
            typeof(ProgressWhiteControl),
            new PropertyMetadata(false));

        /// <summary>
        /// Bitmap has no CLR wrapper. It is written only by the constructor through SetValue, so in
        /// the designer it stays null.
        /// </summary>
        public static readonly DependencyProperty BitmapProperty = DependencyProperty.Register(
            "Bitmap",
            typeof(System.Windows.Media.Imaging.BitmapImage),
            typeof(ProgressWhiteControl));
        #endregion

        #region IStiWpfV2Control
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.ProgressWhiteControl;
        }
        #endregion

        #region Properties
        public bool IsActive
        {
            get
            {
                return (bool)GetValue(IsActiveProperty);
            }
            set
            {
                SetValue(IsActiveProperty, value);
            }
        }
        #endregion

        public ProgressWhiteControl()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);

            SetValue(BitmapProperty, StiReportWpfImages.ProgressControl.White().ToReportWpfBitmapImage());
        }
    }
}
