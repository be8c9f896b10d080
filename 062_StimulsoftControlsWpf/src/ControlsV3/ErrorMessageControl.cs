using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Imaging;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.Images;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Error balloon shown by ErrorProviderHelper in a popup beside a control, and placed inline by
    /// dialogs under their input boxes. Its theme template shows Icon, Text and the marker that
    /// points at the control on the side given by ErrorAlignment.
    /// </summary>
    [DesignTimeVisible(false)]
    public class ErrorMessageControl : Control, IStiWpfV3Control
    {
        #region IStiWpfV3Control
        public virtual StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.ErrorMessageControl;
        }
        #endregion

        #region Properties
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(ErrorMessageControl));

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public static readonly DependencyProperty TextAlignmentProperty =
            DependencyProperty.Register("TextAlignment", typeof(TextAlignment), typeof(ErrorMessageControl), new PropertyMetadata(TextAlignment.Center));

        public TextAlignment TextAlignment
        {
            get { return (TextAlignment)GetValue(TextAlignmentProperty); }
            set { SetValue(TextAlignmentProperty, value); }
        }

        public static readonly DependencyProperty ErrorAlignmentProperty =
            DependencyProperty.Register("ErrorAlignment", typeof(StiErrorAlignment), typeof(ErrorMessageControl), new PropertyMetadata(StiErrorAlignment.Right));

        public StiErrorAlignment ErrorAlignment
        {
            get { return (StiErrorAlignment)GetValue(ErrorAlignmentProperty); }
            set { SetValue(ErrorAlignmentProperty, value); }
        }

        public static readonly DependencyProperty ShowMarkerProperty =
            DependencyProperty.Register("ShowMarker", typeof(Visibility), typeof(ErrorMessageControl), new PropertyMetadata(Visibility.Visible));

        public Visibility ShowMarker
        {
            get { return (Visibility)GetValue(ShowMarkerProperty); }
            set { SetValue(ShowMarkerProperty, value); }
        }

        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon", typeof(BitmapImage), typeof(ErrorMessageControl));

        public BitmapImage Icon
        {
            get { return (BitmapImage)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }
        #endregion

        #region Methods
        protected virtual BitmapImage GetIcon()
        {
            return StiControlsWpfImages.ToBitmapImage(StiControlsWpfImages.Actions.Error(StiImageSize.Size32));
        }

        /// <summary>
        /// Measures the balloon and places the popup horizontally: with width 0 the balloon ends at
        /// left (it stands left of the control), otherwise it is centred over the span from left of
        /// the given width (it stands under the control).
        /// </summary>
        internal void AutoSize(Popup popup, double left, double width)
        {
            this.Measure(new Size(this.MaxWidth, double.PositiveInfinity));
            var balloonWidth = this.DesiredSize.Width;

            popup.HorizontalOffset = width == 0
                ? left - balloonWidth
                : left + (width - balloonWidth) / 2;
        }
        #endregion

        public ErrorMessageControl()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
            this.Icon = GetIcon();
        }
    }
}
