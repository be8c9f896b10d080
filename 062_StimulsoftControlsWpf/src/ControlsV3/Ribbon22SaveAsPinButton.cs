/*
 * A themed button that holds a pin's display state for save-as entries: a ShowSelected flag and
 * two images, ImageNormal and ImageSelected, that a template can choose between by that flag. The
 * class loads its theme and reports its control ID but never sets these values, so the flag must
 * be kept in step with the pin state from outside.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class Ribbon22SaveAsPinButton : Button, IStiWpfV3Control
    {
        #region Fields
        /// <summary>
        /// Without metadata, ShowSelected starts false and both images are null until assigned.
        /// </summary>
        public static readonly DependencyProperty ShowSelectedProperty = DependencyProperty.Register(nameof(ShowSelected),     typeof(bool),   typeof(Ribbon22SaveAsPinButton));
        public static readonly DependencyProperty ImageNormalProperty = DependencyProperty.Register(nameof(ImageNormal),       typeof(object), typeof(Ribbon22SaveAsPinButton));
        public static readonly DependencyProperty ImageSelectedProperty = DependencyProperty.Register(nameof(ImageSelected),   typeof(object), typeof(Ribbon22SaveAsPinButton));
        #endregion

        #region Constructors
        public Ribbon22SaveAsPinButton()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion

        #region Methods.IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.Ribbon22SaveAsPinButton;
        }
        #endregion

        #region Properties
        public bool ShowSelected
        {
            get => (bool)GetValue(ShowSelectedProperty);
            set => SetValue(ShowSelectedProperty, value);
        }
        public object ImageNormal
        {
            get => GetValue(ImageNormalProperty);
            set => SetValue(ImageNormalProperty, value);
        }
        public object ImageSelected
        {
            get => GetValue(ImageSelectedProperty);
            set => SetValue(ImageSelectedProperty, value);
        }
        #endregion
    }
}
