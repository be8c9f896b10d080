/*
 * A themed button that holds a pin's display state for a recent-document entry: a ShowSelected
 * flag and two images, ImageNormal and ImageSelected, that a template can choose between by that
 * flag. The class only loads its theme and reports its control ID. It never sets these values
 * itself, so callers or bindings must keep ShowSelected in step with the pin state.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class Ribbon22RecentDocumentPinButton : Button, IStiWpfV3Control
    {
        #region Fields
        /// <summary>
        /// All three register without metadata, so ShowSelected starts false and both images start
        /// null.
        /// </summary>
        public static readonly DependencyProperty ShowSelectedProperty = DependencyProperty.Register(nameof(ShowSelected),     typeof(bool),   typeof(Ribbon22RecentDocumentPinButton));
        public static readonly DependencyProperty ImageNormalProperty = DependencyProperty.Register(nameof(ImageNormal),       typeof(object), typeof(Ribbon22RecentDocumentPinButton));
        public static readonly DependencyProperty ImageSelectedProperty = DependencyProperty.Register(nameof(ImageSelected),   typeof(object), typeof(Ribbon22RecentDocumentPinButton));
        #endregion

        #region Constructors
        public Ribbon22RecentDocumentPinButton()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion

        #region Methods.IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.Ribbon22RecentDocumentPinButton;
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
