using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Stimulsoft.Report.Wpf.Images;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// Error balloon of the V2 controls: its theme template shows Icon beside Text.
    /// </summary>
    [DesignTimeVisible(false)]
    public class ErrorMessageControl : Control, IStiWpfV2Control
    {
        #region Properties
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(ErrorMessageControl));

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(BitmapImage), typeof(ErrorMessageControl));

        public BitmapImage Icon
        {
            get { return (BitmapImage)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }
        #endregion

        #region Methods
        public virtual StiWpfV2ControlID GetV2ID() => StiWpfV2ControlID.ErrorMessageControl;

        protected virtual BitmapImage GetIcon()
        {
            return StiReportWpfImages.ErrorMessageControl.Error().ToReportWpfBitmapImage();
        }
        #endregion

        public ErrorMessageControl()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this);
            this.Icon = GetIcon();
        }
    }
}
