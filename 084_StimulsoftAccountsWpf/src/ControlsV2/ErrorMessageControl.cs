using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Imaging;
using Stimulsoft.Accounts.Wpf.Images;

namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    /// <summary>
    /// The message that ErrorProviderHelper shows in a popup beside a control: its text, its icon and the
    /// side of the control it points to.
    /// </summary>
    [DesignTimeVisible(false)]
    public class ErrorMessageControl : Control, IStiAccountV2Control
    {
        #region Fields
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(ErrorMessageControl));

        public static readonly DependencyProperty TextAlignmentProperty = DependencyProperty.Register("TextAlignment", typeof(TextAlignment), typeof(ErrorMessageControl));

        public static readonly DependencyProperty ErrorAlignmentProperty = DependencyProperty.Register("ErrorAlignment", typeof(StiErrorAlignment), typeof(ErrorMessageControl));

        public static readonly DependencyProperty ShowMarkerProperty = DependencyProperty.Register("ShowMarker", typeof(Visibility), typeof(ErrorMessageControl), new PropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(BitmapImage), typeof(ErrorMessageControl));
        #endregion

        #region Properties
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public TextAlignment TextAlignment
        {
            get { return (TextAlignment)GetValue(TextAlignmentProperty); }
            set { SetValue(TextAlignmentProperty, value); }
        }

        public StiErrorAlignment ErrorAlignment
        {
            get { return (StiErrorAlignment)GetValue(ErrorAlignmentProperty); }
            set { SetValue(ErrorAlignmentProperty, value); }
        }

        /// <summary>
        /// Whether the marker that points to the control is shown.
        /// </summary>
        public Visibility ShowMarker
        {
            get { return (Visibility)GetValue(ShowMarkerProperty); }
            set { SetValue(ShowMarkerProperty, value); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Places the popup by the message's width: with no width it ends at left (the message stands to the
        /// left of that point), else it is centred over the span from left of that width.
        /// </summary>
        public void AutoSize(Popup popup, double left, double width)
        {
            Measure(new Size(MaxWidth, double.PositiveInfinity));
            var messageWidth = DesiredSize.Width;

            popup.HorizontalOffset = width == 0 ? left - messageWidth : left + (width - messageWidth) / 2;
        }

        public virtual StiAccountV2ControlID GetV2ID() => StiAccountV2ControlID.ErrorMessageControl;

        protected virtual BitmapImage GetIcon() => StiAccountImages.ToWpfBitmapImage(StiAccountImages.MessageBox.Error());
        #endregion

        public ErrorMessageControl()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiAccountV2ThemeHelper.LoadControlTheme(this);

            SetValue(IconProperty, GetIcon());
        }
    }
}
